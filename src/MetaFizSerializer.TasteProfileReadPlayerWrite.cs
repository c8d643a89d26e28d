/*
 * Converts game data to and from the protocol-buffer wire format using protobuf-net's low-level
 * ProtoReader and ProtoWriter. Read decodes one MetaTasteProfile. It loops over field headers,
 * dispatches on each field number, and merges the values into either an instance passed in or one
 * it creates when the first field arrives. Write emits a MetaPlayer one field at a time in
 * ascending field-number order and skips any field that holds its default value. The nested queued
 * batch is handed to another Write overload through a cast to Meta, inside a sub-item that Write
 * opens and closes around that call.
 */
using MetaFiz;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class MetaFizSerializer : TypeModel
{
    /// <summary>
    /// The result is the given instance if one was passed, otherwise a new one, so the method never
    /// returns null. Fields 1, 6 and 7 overwrite what the instance holds. Fields 2 to 5 append to
    /// the existing arrays, so reading two messages into one object concatenates their flavor
    /// lists.
    /// </summary>
    private static MetaTasteProfile Read(MetaTasteProfile value, ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns the next field number, or zero when the current message or
        // sub-item ends, which stops the loop. The nested tests map 1 to styleId, 2 to
        // desiredFlavors, 3 to dislikedFlavors, 4 to requiredFlavors, 5 to forbiddenFlavors, 6 to
        // addedBudget and 7 to requiresStyleToMatch.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            if (num != 1)
            {
                if (num != 2)
                {
                    if (num != 3)
                    {
                        if (num != 4)
                        {
                            if (num != 5)
                            {
                                if (num != 6)
                                {
                                    if (num != 7)
                                    {
                                        // Any other field number is not handled here. The instance
                                        // is still created, so a message made only of unrecognised
                                        // fields still yields an object. SkipField then discards
                                        // the value according to its wire type, which leaves the
                                        // reader positioned at the next header.
                                        if (value == null)
                                        {
                                            value = new MetaTasteProfile();
                                            // NoteObject registers the new instance with the
                                            // reader as soon as it exists and before any of its
                                            // fields are read. Every creation site in this method
                                            // pairs the two calls in this order.
                                            ProtoReader.NoteObject(value, source);
                                        }
                                        source.SkipField();
                                    }
                                    else
                                    {
                                        if (value == null)
                                        {
                                            value = new MetaTasteProfile();
                                            ProtoReader.NoteObject(value, source);
                                        }
                                        // Field 7 is read as a varint boolean; if the field
                                        // repeats, the last occurrence wins.
                                        value.requiresStyleToMatch = source.ReadBoolean();
                                    }
                                }
                                else
                                {
                                    if (value == null)
                                    {
                                        value = new MetaTasteProfile();
                                        ProtoReader.NoteObject(value, source);
                                    }
                                    // If field 6 appears more than once, each read overwrites the
                                    // previous one, so the last value in the stream is kept.
                                    value.addedBudget = source.ReadInt32();
                                }
                            }
                            else
                            {
                                if (value == null)
                                {
                                    value = new MetaTasteProfile();
                                    ProtoReader.NoteObject(value, source);
                                }
                                // The current array is kept so that incoming values are appended
                                // after it rather than replacing it.
                                int[] array = value.forbiddenFlavors;
                                List<int> list = new List<int>();
                                // A length-delimited wire type means the values arrive packed: one
                                // header, a byte length, then varints back to back. HasSubValue
                                // reports whether bytes remain inside that block. EndSubItem must
                                // be called with the token from StartSubItem to return the reader
                                // to the enclosing message.
                                if (source.WireType == WireType.String)
                                {
                                    SubItemToken token = ProtoReader.StartSubItem(source);
                                    while (ProtoReader.HasSubValue(WireType.Variant, source))
                                    {
                                        list.Add(source.ReadInt32());
                                    }
                                    ProtoReader.EndSubItem(token, source);
                                }
                                else
                                {
                                    // Otherwise each value carries its own header, and the first
                                    // header has already been consumed. The loop reads one value,
                                    // then TryReadFieldHeader consumes the next header only if it
                                    // repeats this field number, leaving any other header for the
                                    // outer loop.
                                    int fieldNumber = source.FieldNumber;
                                    do
                                    {
                                        list.Add(source.ReadInt32());
                                    }
                                    while (source.TryReadFieldHeader(fieldNumber));
                                }
                                // The old length is zero when no array exists yet, so the merge
                                // below starts with an empty prefix.
                                int num2;
                                if (array == null)
                                {
                                    num2 = 0;
                                }
                                else
                                {
                                    num2 = array.Length;
                                }
                                int num3 = num2;
                                // Example merge: with an existing [3, 5] and incoming [7, 9], the
                                // new array has length 2 + 2 = 4. The old items go to indexes 0
                                // and 1 and the list goes in from index 2, giving [3, 5, 7, 9].
                                int[] array2 = new int[num3 + list.Count];
                                // The copy is skipped when the old length is zero, which covers a
                                // null array, so CopyTo is never called on null.
                                if (num3 != 0)
                                {
                                    array.CopyTo(array2, 0);
                                }
                                list.CopyTo(array2, num3);
                                if (array2 != null)
                                {
                                    value.forbiddenFlavors = array2;
                                }
                            }
                        }
                        else
                        {
                            if (value == null)
                            {
                                value = new MetaTasteProfile();
                                ProtoReader.NoteObject(value, source);
                            }
                            // Field 4 uses the same packed-or-repeated read and append merge as
                            // field 5, targeting requiredFlavors.
                            int[] array3 = value.requiredFlavors;
                            List<int> list2 = new List<int>();
                            if (source.WireType == WireType.String)
                            {
                                SubItemToken token2 = ProtoReader.StartSubItem(source);
                                while (ProtoReader.HasSubValue(WireType.Variant, source))
                                {
                                    list2.Add(source.ReadInt32());
                                }
                                ProtoReader.EndSubItem(token2, source);
                            }
                            else
                            {
                                int fieldNumber2 = source.FieldNumber;
                                do
                                {
                                    list2.Add(source.ReadInt32());
                                }
                                while (source.TryReadFieldHeader(fieldNumber2));
                            }
                            int num4;
                            if (array3 == null)
                            {
                                num4 = 0;
                            }
                            else
                            {
                                num4 = array3.Length;
                            }
                            int num5 = num4;
                            int[] array4 = new int[num5 + list2.Count];
                            if (num5 != 0)
                            {
                                array3.CopyTo(array4, 0);
                            }
                            list2.CopyTo(array4, num5);
                            if (array4 != null)
                            {
                                value.requiredFlavors = array4;
                            }
                        }
                    }
                    else
                    {
                        if (value == null)
                        {
                            value = new MetaTasteProfile();
                            ProtoReader.NoteObject(value, source);
                        }
                        // Field 3 uses the same read and append merge, targeting dislikedFlavors;
                        // for example, an existing [1] and incoming [2] give [1, 2].
                        int[] array5 = value.dislikedFlavors;
                        List<int> list3 = new List<int>();
                        if (source.WireType == WireType.String)
                        {
                            SubItemToken token3 = ProtoReader.StartSubItem(source);
                            while (ProtoReader.HasSubValue(WireType.Variant, source))
                            {
                                list3.Add(source.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token3, source);
                        }
                        else
                        {
                            int fieldNumber3 = source.FieldNumber;
                            do
                            {
                                list3.Add(source.ReadInt32());
                            }
                            while (source.TryReadFieldHeader(fieldNumber3));
                        }
                        int num6;
                        if (array5 == null)
                        {
                            num6 = 0;
                        }
                        else
                        {
                            num6 = array5.Length;
                        }
                        int num7 = num6;
                        int[] array6 = new int[num7 + list3.Count];
                        if (num7 != 0)
                        {
                            array5.CopyTo(array6, 0);
                        }
                        list3.CopyTo(array6, num7);
                        if (array6 != null)
                        {
                            value.dislikedFlavors = array6;
                        }
                    }
                }
                else
                {
                    if (value == null)
                    {
                        value = new MetaTasteProfile();
                        ProtoReader.NoteObject(value, source);
                    }
                    // Field 2 uses the same read and append merge, targeting desiredFlavors.
                    // Packed and unpacked runs of this field may alternate in one message, and
                    // each run is appended in stream order.
                    int[] array7 = value.desiredFlavors;
                    List<int> list4 = new List<int>();
                    if (source.WireType == WireType.String)
                    {
                        SubItemToken token4 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(WireType.Variant, source))
                        {
                            list4.Add(source.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token4, source);
                    }
                    else
                    {
                        int fieldNumber4 = source.FieldNumber;
                        do
                        {
                            list4.Add(source.ReadInt32());
                        }
                        while (source.TryReadFieldHeader(fieldNumber4));
                    }
                    int num8;
                    if (array7 == null)
                    {
                        num8 = 0;
                    }
                    else
                    {
                        num8 = array7.Length;
                    }
                    int num9 = num8;
                    int[] array8 = new int[num9 + list4.Count];
                    if (num9 != 0)
                    {
                        array7.CopyTo(array8, 0);
                    }
                    list4.CopyTo(array8, num9);
                    if (array8 != null)
                    {
                        value.desiredFlavors = array8;
                    }
                }
            }
            else
            {
                if (value == null)
                {
                    value = new MetaTasteProfile();
                    ProtoReader.NoteObject(value, source);
                }
                // Field 1 is a single varint, so the last occurrence in the stream is the one
                // kept.
                value.styleId = source.ReadInt32();
            }
        }
        // This is reached with a null value only when the stream held no fields at all; an empty
        // message still produces a default instance.
        if (value == null)
        {
            value = new MetaTasteProfile();
            ProtoReader.NoteObject(value, source);
        }
        return value;
    }

    /// <summary>
    /// Writes fields in ascending number order and omits every field at its default: zero numbers,
    /// false flags, null strings and references, null or empty arrays, and an enum's zero member. A
    /// player whose fields all hold those defaults therefore produces no bytes.
    /// </summary>
    private static void Write(MetaPlayer obj, ProtoWriter dest)
    {
        // Only the exact MetaPlayer type is accepted, and a derived instance makes
        // ThrowUnexpectedSubtype throw. obj must not be null, because GetType on null throws
        // before any bytes are written.
        if (obj.GetType() != typeof(MetaPlayer))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MetaPlayer), obj.GetType());
        }
        // Ints go out as varints. Zero is omitted, while a negative value is still written and
        // takes ten bytes as a plain int32 varint.
        int num = obj.versionMajor;
        if (num != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num, dest);
        }
        // The three version parts are separate fields, so version 0.0.0 writes nothing and 1.0.3
        // writes only fields 1 and 3.
        int num2 = obj.versionMinor;
        if (num2 != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num2, dest);
        }
        int num3 = obj.versionRevision;
        if (num3 != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num3, dest);
        }
        // Floats go out as four-byte Fixed32. The != 0f test is false for both 0 and -0, so
        // negative zero is omitted like zero, while NaN compares unequal to zero and is written.
        float num4 = obj.softCash;
        if (num4 != 0f)
        {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num4, dest);
        }
        int num5 = obj.playthru;
        if (num5 != 0)
        {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num5, dest);
        }
        float num6 = obj.monthInSeconds;
        if (num6 != 0f)
        {
            ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num6, dest);
        }
        float num7 = obj.timePlayedSeconds;
        if (num7 != 0f)
        {
            ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num7, dest);
        }
        float num8 = obj.gameTimeSecondsAtCurrentMonthInSecondsRate;
        if (num8 != 0f)
        {
            ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num8, dest);
        }
        float num9 = obj.baseMonth;
        if (num9 != 0f)
        {
            ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num9, dest);
        }
        // The scene is mapped to explicit wire numbers rather than cast: Garage is 1, Downtown 2,
        // Sleek 3 and Intro 4. Any value outside these named members makes ThrowEnumException
        // abort the write partway through the message.
        EScene escene = obj.mainScene;
        if (escene != EScene.Unknown)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
            EScene escene2 = escene;
            if (escene2 == EScene.Unknown)
            {
                ProtoWriter.WriteInt32(0, dest);
            }
            else if (escene2 == EScene.Garage)
            {
                ProtoWriter.WriteInt32(1, dest);
            }
            else if (escene2 == EScene.Downtown)
            {
                ProtoWriter.WriteInt32(2, dest);
            }
            else if (escene2 == EScene.Sleek)
            {
                ProtoWriter.WriteInt32(3, dest);
            }
            else if (escene2 == EScene.Intro)
            {
                ProtoWriter.WriteInt32(4, dest);
            }
            else
            {
                ProtoWriter.ThrowEnumException(dest, escene2);
            }
        }
        // The two storage counts are written independently; nothing here checks storageSlots
        // against maxStorageSlots.
        int num10 = obj.storageSlots;
        if (num10 != 0)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num10, dest);
        }
        int num11 = obj.maxStorageSlots;
        if (num11 != 0)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num11, dest);
        }
        float num12 = obj.recyclingFactor;
        if (num12 != 0f)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num12, dest);
        }
        float num13 = obj.gossipChance;
        if (num13 != 0f)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num13, dest);
        }
        int num14 = obj.marketplaceRestockIntervalMonths;
        if (num14 != 0)
        {
            ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num14, dest);
        }
        float num15 = obj.lastEventOpenMonths;
        if (num15 != 0f)
        {
            ProtoWriter.WriteFieldHeader(16, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num15, dest);
        }
        float num16 = obj.maxPeriodBetweenEventsMonths;
        if (num16 != 0f)
        {
            ProtoWriter.WriteFieldHeader(17, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num16, dest);
        }
        // The same explicit mapping covers the 25 tutorial members, from NotBegun as 0 to
        // DoneNewUserTutorial as 24; for example, AssignJob is written as 9. The case list fixes
        // the wire numbers, so reordering the enum declaration does not change the output, but a
        // new member needs its own case or it throws.
        ETutorialStep etutorialStep = obj.tutorialStep;
        if (etutorialStep != ETutorialStep.NotBegun)
        {
            ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
            ETutorialStep etutorialStep2 = etutorialStep;
            switch (etutorialStep2)
            {
            case ETutorialStep.NotBegun:
                ProtoWriter.WriteInt32(0, dest);
                break;
            case ETutorialStep.ClickMenu:
                ProtoWriter.WriteInt32(1, dest);
                break;
            case ETutorialStep.ClickBrewOption:
                ProtoWriter.WriteInt32(2, dest);
                break;
            case ETutorialStep.RecipeView:
                ProtoWriter.WriteInt32(3, dest);
                break;
            case ETutorialStep.RecipeFill:
                ProtoWriter.WriteInt32(4, dest);
                break;
            case ETutorialStep.ClickPurchaseIngredientsBuy:
                ProtoWriter.WriteInt32(5, dest);
                break;
            case ETutorialStep.ClickBrewMenuNext:
                ProtoWriter.WriteInt32(6, dest);
                break;
            case ETutorialStep.ReadAboutJobs:
                ProtoWriter.WriteInt32(7, dest);
                break;
            case ETutorialStep.ReadAboutAttributes:
                ProtoWriter.WriteInt32(8, dest);
                break;
            case ETutorialStep.AssignJob:
                ProtoWriter.WriteInt32(9, dest);
                break;
            case ETutorialStep.AssignAllJobs:
                ProtoWriter.WriteInt32(10, dest);
                break;
            case ETutorialStep.ClickBrewMenuNext2:
                ProtoWriter.WriteInt32(11, dest);
                break;
            case ETutorialStep.ReadAboutReview:
                ProtoWriter.WriteInt32(12, dest);
                break;
            case ETutorialStep.ReadAboutCraftPoints:
                ProtoWriter.WriteInt32(13, dest);
                break;
            case ETutorialStep.SpendCraftPoints:
                ProtoWriter.WriteInt32(14, dest);
                break;
            case ETutorialStep.ClickToStartBrewing:
                ProtoWriter.WriteInt32(15, dest);
                break;
            case ETutorialStep.WaitForBrewingToFinish:
                ProtoWriter.WriteInt32(16, dest);
                break;
            case ETutorialStep.SendToMarket:
                ProtoWriter.WriteInt32(17, dest);
                break;
            case ETutorialStep.ClickDoResearchFromMenu:
                ProtoWriter.WriteInt32(18, dest);
                break;
            case ETutorialStep.ClickInstantOption:
                ProtoWriter.WriteInt32(19, dest);
                break;
            case ETutorialStep.ClickDoResearchFromModal:
                ProtoWriter.WriteInt32(20, dest);
                break;
            case ETutorialStep.ClickSellBatch:
                ProtoWriter.WriteInt32(21, dest);
                break;
            case ETutorialStep.ClickBeginSale:
                ProtoWriter.WriteInt32(22, dest);
                break;
            case ETutorialStep.ClickBatchDetailX:
                ProtoWriter.WriteInt32(23, dest);
                break;
            case ETutorialStep.DoneNewUserTutorial:
                ProtoWriter.WriteInt32(24, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, etutorialStep2);
                break;
            }
        }
        // Repeated ints are written unpacked, with a field-19 header before each element: [4, 8]
        // becomes header 19, 4, header 19, 8. An empty array writes nothing, just like null, so
        // the two cannot be told apart on the wire.
        int[] array = obj.staffIds;
        if (array != null)
        {
            int[] array2 = array;
            for (int i = 0; i < array2.Length; i++)
            {
                int num17 = array2[i];
                ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num17, dest);
            }
        }
        // Equipment uses the same unpacked layout under field 20, one header per element, in array
        // order.
        int[] array3 = obj.equipment;
        if (array3 != null)
        {
            int[] array4 = array3;
            for (int j = 0; j < array4.Length; j++)
            {
                int num18 = array4[j];
                ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
                ProtoWriter.WriteInt32(num18, dest);
            }
        }
        // A game slot of 0 is omitted, so on the wire it cannot be distinguished from an absent
        // field.
        int num19 = obj.gameslot;
        if (num19 != 0)
        {
            ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num19, dest);
        }
        // The batch is nested as a length-delimited sub-item. StartSubItem and EndSubItem bracket
        // the body so the writer can record its length, so the header, start, body and end must
        // stay in this order and use the same token. The cast to Meta selects the overload that
        // takes Meta.
        MetaBeerBatch metaBeerBatch = obj.queuedBatch;
        if (metaBeerBatch != null)
        {
            ProtoWriter.WriteFieldHeader(22, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(metaBeerBatch, dest);
            MetaFizSerializer.Write((Meta)metaBeerBatch, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
        // Booleans from here to field 28 are written only when true, as a varint field; false is
        // the omitted default.
        bool flag = obj.hasSameJobsAsLastBatchButton;
        if (flag)
        {
            ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(flag, dest);
        }
        bool flag2 = obj.dynamicEventsEnabled;
        if (flag2)
        {
            ProtoWriter.WriteFieldHeader(24, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(flag2, dest);
        }
        bool flag3 = obj.sissyFussEventEnabled;
        if (flag3)
        {
            ProtoWriter.WriteFieldHeader(25, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(flag3, dest);
        }
        bool flag4 = obj.reducedYieldEnabled;
        if (flag4)
        {
            ProtoWriter.WriteFieldHeader(26, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(flag4, dest);
        }
        bool flag5 = obj.careerComplete;
        if (flag5)
        {
            ProtoWriter.WriteFieldHeader(27, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(flag5, dest);
        }
        bool flag6 = obj.se;
        if (flag6)
        {
            ProtoWriter.WriteFieldHeader(28, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(flag6, dest);
        }
        int num20 = obj.numHires;
        if (num20 != 0)
        {
            ProtoWriter.WriteFieldHeader(29, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num20, dest);
        }
        int num21 = obj.twelveBellsKeyStyleId;
        if (num21 != 0)
        {
            ProtoWriter.WriteFieldHeader(30, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num21, dest);
        }
        // A null string is omitted; a non-null one is written length-prefixed in UTF-8 under field
        // 31.
        string text = obj.promoCodesUsed;
        if (text != null)
        {
            ProtoWriter.WriteFieldHeader(31, WireType.String, dest);
            ProtoWriter.WriteString(text, dest);
        }
        bool flag7 = obj.quickModeOptionEnabled;
        if (flag7)
        {
            ProtoWriter.WriteFieldHeader(32, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(flag7, dest);
        }
        float num22 = obj.nextItemShopAppearanceMonths;
        if (num22 != 0f)
        {
            ProtoWriter.WriteFieldHeader(33, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num22, dest);
        }
        int num23 = obj.noFundsWarningCount;
        if (num23 != 0)
        {
            ProtoWriter.WriteFieldHeader(34, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num23, dest);
        }
        // Default maps to 0 and is omitted; Favorites is written as 1. Any other value makes
        // ThrowEnumException abort the write.
        EBrewMenuRecipeView ebrewMenuRecipeView = obj.brewMenuRecipeView;
        if (ebrewMenuRecipeView != EBrewMenuRecipeView.Default)
        {
            ProtoWriter.WriteFieldHeader(35, WireType.Variant, dest);
            EBrewMenuRecipeView ebrewMenuRecipeView2 = ebrewMenuRecipeView;
            if (ebrewMenuRecipeView2 == EBrewMenuRecipeView.Default)
            {
                ProtoWriter.WriteInt32(0, dest);
            }
            else if (ebrewMenuRecipeView2 == EBrewMenuRecipeView.Favorites)
            {
                ProtoWriter.WriteInt32(1, dest);
            }
            else
            {
                ProtoWriter.ThrowEnumException(dest, ebrewMenuRecipeView2);
            }
        }
        // Fields 36 and 37 close the message. Write adds no end marker, because the enclosing
        // sub-item or stream length bounds the message.
        float num24 = obj.monthsAtCompletion;
        if (num24 != 0f)
        {
            ProtoWriter.WriteFieldHeader(36, WireType.Fixed32, dest);
            ProtoWriter.WriteSingle(num24, dest);
        }
        // The mouse count follows the int rule: omitted at zero and written as a varint otherwise.
        int num25 = obj.miceCaught;
        if (num25 != 0)
        {
            ProtoWriter.WriteFieldHeader(37, WireType.Variant, dest);
            ProtoWriter.WriteInt32(num25, dest);
        }
    }
}
