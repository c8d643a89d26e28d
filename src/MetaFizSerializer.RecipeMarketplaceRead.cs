/*
 * Decodes MetaMarketplace and MetaRecipe objects from protobuf wire data with protobuf-net's
 * ProtoReader, and encodes MetaRecipe with ProtoWriter, as static members of a TypeModel subclass.
 * Each Read loops over field headers and creates its target only when the first field arrives,
 * registering it with the reader. It then assigns scalars directly, merges nested messages into
 * any instance already present, and appends repeated values to whatever array the object already
 * holds. Nested elements are decoded by calling the other Read overloads between
 * StartSubItem/EndSubItem pairs. Write emits fields in ascending number order and leaves out
 * values equal to their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using ProtoBuf.Meta;
using MetaFiz;

    public sealed partial class MetaFizSerializer : TypeModel
    {
        /// <summary>
        /// Merges the fields of one MetaMarketplace message into obj, or into a new instance when
        /// obj is null, and returns it. Fields absent from the data keep their current values, so
        /// passing an existing object performs a merge rather than a replacement.
        /// </summary>
        private static MetaFiz.MetaMarketplace Read(MetaFiz.MetaMarketplace obj, ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the current message or stream, which ends
            // the loop. Every case ends in continue, so fieldNumber is reassigned here before it
            // is tested again; that is why the repeated-field cases can reuse it as a scratch
            // variable.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                // Unknown field numbers are skipped with SkipField, so data carrying extra fields
                // still decodes. The object is created first, so a message holding only unknown
                // fields still yields a registered instance.
                default:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    reader.SkipField();
                    continue;
                // The null check repeats in every case because any field may arrive first.
                // NoteObject registers the fresh instance with the reader as soon as it is
                // created, before its contents are read; protobuf-net uses this registration for
                // reference tracking.
                case 1:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.sortOrderZeroIsFirst = reader.ReadInt32();
                    continue;
                case 2:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    string str_a;
                    // A null result leaves description unchanged, so a merge never clears an
                    // existing description.
                    if ((str_a = reader.ReadString()) != null) obj.description = str_a;
                    continue;
                case 3:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.parentMarketplaceId = reader.ReadInt32();
                    continue;
                case 4:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.openMonth = reader.ReadSingle();
                    continue;
                case 5:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.closeMonth = reader.ReadSingle();
                    continue;
                case 6:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.isRotatingMarketplace = reader.ReadBoolean();
                    continue;
                case 7:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.customersPerMonth = reader.ReadInt32();
                    continue;
                case 8:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    string str_b;
                    if ((str_b = reader.ReadString()) != null) obj.customersPerMonthStringOverride = str_b;
                    continue;
                case 9:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.accumulatedTime = reader.ReadSingle();
                    continue;
                case 10:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.customerBudgetMin = reader.ReadInt32();
                    continue;
                case 11:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.customerBudgetMax = reader.ReadInt32();
                    continue;
                case 12:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.customerThirstMin = reader.ReadSingle();
                    continue;
                case 13:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.customerThirstMax = reader.ReadSingle();
                    continue;
                case 14:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.customerPriceSensitivityMin = reader.ReadSingle();
                    continue;
                case 15:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.customerPriceSensitivityMax = reader.ReadSingle();
                    continue;
                case 16:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.numCompetingBeersMin = reader.ReadInt32();
                    continue;
                case 17:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.numCompetingBeersMax = reader.ReadInt32();
                    continue;
                case 18:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.competitionScoreMin = reader.ReadSingle();
                    continue;
                case 19:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.competitionScoreMax = reader.ReadSingle();
                    continue;
                case 20:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.competitionMarkupMin = reader.ReadSingle();
                    continue;
                case 21:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.competitionMarkupMax = reader.ReadSingle();
                    continue;
                case 22:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.bonusCoefficientOverride = reader.ReadSingle();
                    continue;
                case 23:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.markupBonusPivotAddition = reader.ReadSingle();
                    continue;
                case 24:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.notifyOnOpen = reader.ReadBoolean();
                    continue;
                case 25:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.nextCompetitorRestockMonths = reader.ReadSingle();
                    continue;
                case 26:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    // Field 26 is a repeated message. All consecutive entries with this number are
                    // collected into lst_a, then appended after the elements already in
                    // competitiveBatches.
                    MarketplaceCompetitorBatch[] arr_a = obj.competitiveBatches;
                    List<MarketplaceCompetitorBatch> lst_a = new List<MarketplaceCompetitorBatch>();
                    // fieldNumber now holds the number being repeated. TryReadFieldHeader below
                    // consumes the next header only when it carries this same number; any other
                    // header is left for the outer loop.
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        // Each element is length-prefixed. StartSubItem limits the reader to that
                        // element, and the matching EndSubItem must follow, or the reader's
                        // position and nesting get out of step.
                        SubItemToken tok = ProtoReader.StartSubItem(reader);
                        // Passing null makes the element reader build a fresh
                        // MarketplaceCompetitorBatch for each entry instead of merging into one.
                        lst_a.Add(Read((MetaFiz.MarketplaceCompetitorBatch)null, reader));
                        ProtoReader.EndSubItem(tok, reader);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    MarketplaceCompetitorBatch[] newArr_a = arr_a;
                    // For example, an existing array of 2 and 3 newly read items give oldLen_a 2
                    // and a resized array of 5. The old items sit at indexes 0 to 1 and the new
                    // ones at 2 to 4.
                    int oldLen_a = arr_a == null ? 0 : newArr_a.Length;
                    // fieldNumber is reused here as the copy offset. The loop header overwrites it
                    // before the next switch, so the outer loop is unaffected.
                    fieldNumber = oldLen_a;
                    // Array.Resize allocates a new array when newArr_a is null, and otherwise
                    // replaces it with a larger copy. arr_a still references the original array.
                    Array.Resize<MarketplaceCompetitorBatch>(ref newArr_a, oldLen_a + lst_a.Count);
                    if (fieldNumber != 0) arr_a.CopyTo(newArr_a, 0);
                    // Entries are appended rather than replaced. A field 26 block that appears
                    // twice in one message, or a merge into an object that already has batches,
                    // therefore yields the concatenation of both.
                    lst_a.CopyTo(newArr_a, fieldNumber);
                    MarketplaceCompetitorBatch[] mergedArr_a = newArr_a;
                    if (mergedArr_a != null)
                       obj.competitiveBatches = mergedArr_a;
                    continue;
                case 27:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.stockFee = reader.ReadInt32();
                    continue;
                case 28:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.commission = reader.ReadSingle();
                    continue;
                case 29:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.stockSizeAvailable = reader.ReadInt32();
                    continue;
                case 30:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.stockSizeMax = reader.ReadInt32();
                    continue;
                case 31:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.isOpen = reader.ReadBoolean();
                    continue;
                case 32:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    MetaStyleQuantityPair[] arr_b = obj.weightedPossibleCompetitionBatches;
                    List<MetaStyleQuantityPair> lst_b = new List<MetaStyleQuantityPair>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken tok = ProtoReader.StartSubItem(reader);
                        // The generic MetaQuantityPair<MetaStyle> reader is used, and its result
                        // is cast to MetaStyleQuantityPair; the cast throws InvalidCastException
                        // if the returned object is not of that type. The merge below follows the
                        // same steps as field 26.
                        lst_b.Add((MetaStyleQuantityPair)(Read((MetaFiz.MetaQuantityPair<MetaFiz.MetaStyle>)null, reader)));
                        ProtoReader.EndSubItem(tok, reader);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    MetaStyleQuantityPair[] newArr_b = arr_b;
                    int oldLen_b = arr_b == null ? 0 : newArr_b.Length;
                    fieldNumber = oldLen_b;
                    Array.Resize<MetaStyleQuantityPair>(ref newArr_b, oldLen_b + lst_b.Count);
                    if (fieldNumber != 0) arr_b.CopyTo(newArr_b, 0);
                    lst_b.CopyTo(newArr_b, fieldNumber);
                    MetaStyleQuantityPair[] mergedArr_b = newArr_b;
                    if (mergedArr_b != null)
                       obj.weightedPossibleCompetitionBatches = mergedArr_b;
                    continue;
                case 33:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    MetaTasteProfileQuantityPair[] arr_c = obj.weightedCustomerTasteProfiles;
                    List<MetaTasteProfileQuantityPair> lst_c = new List<MetaTasteProfileQuantityPair>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken tok = ProtoReader.StartSubItem(reader);
                        // Same pattern as field 32, but for taste-profile pairs. The cast throws
                        // if the returned object is not a MetaTasteProfileQuantityPair.
                        lst_c.Add((MetaTasteProfileQuantityPair)(Read((MetaFiz.MetaQuantityPair<MetaFiz.MetaTasteProfile>)null, reader)));
                        ProtoReader.EndSubItem(tok, reader);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    MetaTasteProfileQuantityPair[] newArr_c = arr_c;
                    int oldLen_c = arr_c == null ? 0 : newArr_c.Length;
                    fieldNumber = oldLen_c;
                    Array.Resize<MetaTasteProfileQuantityPair>(ref newArr_c, oldLen_c + lst_c.Count);
                    if (fieldNumber != 0) arr_c.CopyTo(newArr_c, 0);
                    lst_c.CopyTo(newArr_c, fieldNumber);
                    MetaTasteProfileQuantityPair[] mergedArr_c = newArr_c;
                    if (mergedArr_c != null)
                       obj.weightedCustomerTasteProfiles = mergedArr_c;
                    continue;
                case 34:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    // Field 34 is a single nested message. The current researchData is passed in
                    // so its existing values are merged rather than discarded; when it is null,
                    // the nested Read creates a new one.
                    MarketplaceResearchData val_d = obj.researchData;
                    SubItemToken sTok = ProtoReader.StartSubItem(reader);
                    MarketplaceResearchData val_d_out = Read(val_d, reader);
                    ProtoReader.EndSubItem(sTok, reader);
                    MarketplaceResearchData result_d_out = val_d_out;
                    // Only a non-null result replaces researchData.
                    if (result_d_out != null) obj.researchData = result_d_out;
                    continue;
                case 35:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.pendingResearchLevel = reader.ReadInt32();
                    continue;
                case 36:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.pendingResearchCompletionMonths = reader.ReadSingle();
                    continue;
                case 37:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
                    obj.pendingResearchCustomerNumber = reader.ReadInt32();
                    continue;
            }
            // Reached when the message contains no fields at all, so the method never returns null
            // and an empty message still yields a registered default instance.
            if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaMarketplace(), reader);
            return obj;
        }

        /// <summary>
        /// Encodes a MetaRecipe as fields 1 to 11 in ascending order, matching the numbers the
        /// MetaRecipe Read decodes. obj must be non-null, because GetType is called on it first.
        /// </summary>
        private static void Write(MetaFiz.MetaRecipe obj, ProtoWriter writer)
        {
            // Only the exact MetaRecipe type is accepted. A derived instance makes
            // ThrowUnexpectedSubtype throw before anything is written.
            if (obj.GetType() != typeof(MetaFiz.MetaRecipe)) TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.MetaRecipe), obj.GetType());
            int num = obj.sortOrderZeroIsFirst;
            // Zero is the omitted default. A reader building a new instance then leaves
            // sortOrderZeroIsFirst at its constructed value; styleId below follows the same rule.
            if (num != 0)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num, writer);
            }
            // Repeated ints are written unpacked, with one Variant header plus value per element,
            // so [5, 7] becomes two field-2 entries. A null or empty array writes nothing, and a
            // reader cannot tell the two cases apart.
            int[] val = obj.requiredIngredients;
            if (val != null)
            {
                int j = 0;
                int num2 = val.Length;
                while (j < num2)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(val[j], writer);
                    j++;
                }
            }
            int num3 = obj.styleId;
            if (num3 != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num3, writer);
            }
            int[] val2 = obj.inherentEffects;
            if (val2 != null)
            {
                int j = 0;
                int num2 = val2.Length;
                while (j < num2)
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(val2[j], writer);
                    j++;
                }
            }
            int num4 = obj.parentRecipeId;
            // For parentRecipeId the omitted default is -1, not 0, so a value of 0 is written
            // explicitly.
            if (num4 != -1)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num4, writer);
            }
            string text_a = obj.overrideDescription;
            // Null means absent; an empty string is still written as a zero-length field.
            if (text_a != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(text_a, writer);
            }
            // Field 7 holds each swap as a length-prefixed sub-message. Null elements are skipped,
            // so an array [a, null, b] reads back as [a, b], shifting the later indexes.
            MetaFiz.IngredientSwap[] overrideArr = obj.ingredientSwaps;
            if (overrideArr != null)
            {
                int n = 0;
                int num5 = overrideArr.Length;
                while (n < num5)
                {
                    MetaFiz.IngredientSwap overrideElem = overrideArr[n];
                    if (overrideElem != null)
                    {
                        ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                        // EndSubItem completes the length-prefixed block opened by StartSubItem,
                        // so the pair must stay around the nested Write call.
                        SubItemToken tok_7 = ProtoWriter.StartSubItem(overrideElem, writer);
                        Write(overrideElem, writer);
                        ProtoWriter.EndSubItem(tok_7, writer);
                    }
                    n++;
                }
            }
            bool flag_a = obj.isNewToUser;
            // The check is inverted: isNewToUser is written only when false, so true is the value
            // left out. A reader building a fresh MetaRecipe keeps whatever the constructor
            // assigns when field 8 is missing.
            if (!flag_a)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(flag_a, writer);
            }
            int num6 = obj.copiedFromId;
            // copiedFromId uses the same -1 default as parentRecipeId.
            if (num6 != -1)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num6, writer);
            }
            int num7 = obj.numScraps;
            if (num7 != 0)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteInt32(num7, writer);
            }
            bool flag_b = obj.favorited;
            // favorited is written only when true, the opposite of field 8.
            if (flag_b)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(flag_b, writer);
            }
        }
        /// <summary>
        /// Mirror of the MetaRecipe Write. It merges fields 1 to 11 into obj or a new instance,
        /// with the same lazy creation, skipping of unknown fields and appending of repeated fields
        /// as the MetaMarketplace reader.
        /// </summary>
        private static MetaFiz.MetaRecipe Read(MetaFiz.MetaRecipe obj, ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0)
            switch (fieldNumber)
            {
                default:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    reader.SkipField();
                    continue;
                case 1:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    obj.sortOrderZeroIsFirst = reader.ReadInt32();
                    continue;
                case 2:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    int[] arr_a = obj.requiredIngredients;
                    List<int> lst_a = new List<int>();
                    // Repeated ints may arrive unpacked (one Variant entry per value, as Write
                    // emits) or packed in a single length-delimited block. The wire type of the
                    // current header tells the two apart, and both decode into the same list.
                    if (reader.WireType != WireType.String)
                    {
                        fieldNumber = reader.FieldNumber;
                        do
                        {
                            lst_a.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        // Packed form: HasSubValue returns true while bytes remain inside the
                        // block, and each ReadInt32 consumes one varint. A block holding three
                        // varints therefore adds three values.
                        SubItemToken tok = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            lst_a.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(tok, reader);
                    }
                    int[] oldArr_a = arr_a;
                    int oldLen_a = oldArr_a == null ? 0 : oldArr_a.Length;
                    fieldNumber = oldLen_a;
                    // A plain new array is used here instead of Array.Resize. With an existing
                    // array of 1 and 2 values read, the result has length 3, with the old value
                    // first.
                    int[] newArr_a = new int[oldLen_a + lst_a.Count];
                    if (fieldNumber != 0) arr_a.CopyTo(newArr_a, 0);
                    lst_a.CopyTo(newArr_a, fieldNumber);
                    int[] mergedArr_a = newArr_a;
                    if (mergedArr_a != null)
                       obj.requiredIngredients = mergedArr_a;
                    continue;
                case 3:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    obj.styleId = reader.ReadInt32();
                    continue;
                case 4:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    int[] arr_b = obj.inherentEffects;
                    List<int> lst_b = new List<int>();
                    // Same unpacked/packed handling as field 2, applied to inherentEffects.
                    if (reader.WireType != WireType.String)
                    {
                        fieldNumber = reader.FieldNumber;
                        do
                        {
                            lst_b.Add(reader.ReadInt32());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                    }
                    else
                    {
                        SubItemToken tok = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            lst_b.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(tok, reader);
                    }
                    int[] oldArr_b = arr_b;
                    int oldLen_b = oldArr_b == null ? 0 : oldArr_b.Length;
                    fieldNumber = oldLen_b;
                    int[] newArr_b = new int[oldLen_b + lst_b.Count];
                    if (fieldNumber != 0) arr_b.CopyTo(newArr_b, 0);
                    lst_b.CopyTo(newArr_b, fieldNumber);
                    int[] mergedArr_b = newArr_b;
                    if (mergedArr_b != null)
                       obj.inherentEffects = mergedArr_b;
                    continue;
                case 5:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    obj.parentRecipeId = reader.ReadInt32();
                    continue;
                case 6:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    string str_a;
                    // As in the marketplace reader, a null result leaves overrideDescription
                    // unchanged.
                    if ((str_a = reader.ReadString()) != null) obj.overrideDescription = str_a;
                    continue;
                case 7:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    MetaFiz.IngredientSwap[] arr_c = obj.ingredientSwaps;
                    List<MetaFiz.IngredientSwap> lst_c = new List<MetaFiz.IngredientSwap>();
                    fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken tok = ProtoReader.StartSubItem(reader);
                        // Each swap is read fresh from null and appended after any existing
                        // ingredientSwaps, in the same way as field 26 of MetaMarketplace.
                        lst_c.Add(Read((MetaFiz.IngredientSwap)null, reader));
                        ProtoReader.EndSubItem(tok, reader);
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                    MetaFiz.IngredientSwap[] newArr_c = arr_c;
                    int oldLen_c = arr_c == null ? 0 : newArr_c.Length;
                    fieldNumber = oldLen_c;
                    Array.Resize<MetaFiz.IngredientSwap>(ref newArr_c, oldLen_c + lst_c.Count);
                    if (fieldNumber != 0) arr_c.CopyTo(newArr_c, 0);
                    lst_c.CopyTo(newArr_c, fieldNumber);
                    MetaFiz.IngredientSwap[] mergedArr_c = newArr_c;
                    if (mergedArr_c != null)
                       obj.ingredientSwaps = mergedArr_c;
                    continue;
                case 8:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    obj.isNewToUser = reader.ReadBoolean();
                    continue;
                case 9:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    obj.copiedFromId = reader.ReadInt32();
                    continue;
                case 10:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    obj.numScraps = reader.ReadInt32();
                    continue;
                case 11:
                    if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
                    obj.favorited = reader.ReadBoolean();
                    continue;
            }
            // Guarantees a non-null, registered MetaRecipe even for an empty message. Write
            // produces an empty message when every member holds its omitted default.
            if (obj == null) ProtoReader.NoteObject(obj = new MetaFiz.MetaRecipe(), reader);
            return obj;
        }
    }
