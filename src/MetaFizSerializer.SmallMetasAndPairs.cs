public sealed partial class MetaFizSerializer : ProtoBuf.Meta.TypeModel {
    #pragma warning disable CS1591, CS0612, CS3021, IDE1006
    /// <summary>
    /// Writes each MetaEffect field that differs from its skip value as a protobuf field numbered 1
    /// to 17; fields equal to their skip value are left out, and on read they keep whatever value
    /// the instance already holds.
    /// </summary>
    private static void Write(global::MetaFiz.MetaEffect obj, ProtoBuf.ProtoWriter dest)
    {
        // Only the exact MetaEffect type is written; a subclass instance goes to
        // ThrowUnexpectedSubtype instead, because this writer knows only MetaEffect's own fields.
        if (obj.GetType() != typeof(global::MetaFiz.MetaEffect)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaEffect), obj.GetType()); }
        // A null string counts as the default and is omitted, so description, floatingText and
        // spriteName stay null after a round trip only if a fresh MetaEffect also starts them as
        // null.
        if(obj.description != default(string)) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(obj.description, dest); }
        if(obj.floatingText != default(string)) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(obj.floatingText, dest); }
        if(obj.spriteName != default(string)) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(obj.spriteName, dest); }
        // chance uses 1, not 0, as its skip value: a chance of 1 writes nothing, and a chance of 0
        // is written as a Fixed32 float.
        if(obj.chance != (float)1) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.chance, dest); }
        if(obj.sortOrderZeroIsFirst != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(obj.sortOrderZeroIsFirst, dest); }
        // addFlavorId is skipped at -1, so 0 is a real value that is written; a reader keeps -1
        // for this field only if the instance it fills already holds -1.
        if(obj.addFlavorId != -1) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(obj.addFlavorId, dest); }
        if(obj.addXp != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(obj.addXp, dest); }
        if(obj.factorXp != (float)1) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.factorXp, dest); }
        if(obj.addQuality != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(obj.addQuality, dest); }
        if(obj.factorQuality != (float)1) { ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.factorQuality, dest); }
        if(obj.addMaxQualityAllowed != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(obj.addMaxQualityAllowed, dest); }
        if(obj.factorMaxQualityAllowed != (float)1) { ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.factorMaxQualityAllowed, dest); }
        if(obj.factorYield != (float)1) { ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.factorYield, dest); }
        if(obj.factorBrewTime != (float)1) { ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.factorBrewTime, dest); }
        if(obj.factorEmployeeStats != (float)1) { ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.factorEmployeeStats, dest); }
        // addChanceToSpawnMice is skipped at 0, unlike the factor fields around it, which are
        // skipped at 1; changing either skip value changes which values survive a round trip.
        if(obj.addChanceToSpawnMice != (float)0) { ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.addChanceToSpawnMice, dest); }
        if(obj.factorShelfLife != (float)1) { ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(obj.factorShelfLife, dest); }
    }
    /// <summary>
    /// Fills obj from source, or creates a MetaEffect if obj is null, reading fields in any order
    /// until the current message ends; a field that appears twice keeps its last value.
    /// </summary>
    private static global::MetaFiz.MetaEffect Read(global::MetaFiz.MetaEffect obj, ProtoBuf.ProtoReader source)
    {
        // ReadFieldHeader returns 0 or less at the end of the message or sub-item, which ends the
        // loop; each other header picks one case below.
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            // For string fields a null result from ReadString leaves the current value untouched
            // instead of clearing it.
            case 1:
                // The instance is created on the first field and passed to NoteObject so the
                // reader registers it; each later case finds obj non-null and reuses it.
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {string value = source.ReadString(); if (value != null) obj.description = value;}
                break;
            case 2:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {string value = source.ReadString(); if (value != null) obj.floatingText = value;}
                break;
            case 3:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {string value = source.ReadString(); if (value != null) obj.spriteName = value;}
                break;
            case 4:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.chance = value;}
                break;
            case 5:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {int value = source.ReadInt32(); obj.sortOrderZeroIsFirst = value;}
                break;
            case 6:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {int value = source.ReadInt32(); obj.addFlavorId = value;}
                break;
            case 7:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {int value = source.ReadInt32(); obj.addXp = value;}
                break;
            case 8:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.factorXp = value;}
                break;
            case 9:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {int value = source.ReadInt32(); obj.addQuality = value;}
                break;
            case 10:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.factorQuality = value;}
                break;
            case 11:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {int value = source.ReadInt32(); obj.addMaxQualityAllowed = value;}
                break;
            case 12:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.factorMaxQualityAllowed = value;}
                break;
            case 13:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.factorYield = value;}
                break;
            case 14:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.factorBrewTime = value;}
                break;
            case 15:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.factorEmployeeStats = value;}
                break;
            case 16:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.addChanceToSpawnMice = value;}
                break;
            case 17:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                {float value = source.ReadSingle(); obj.factorShelfLife = value;}
                break;
            // Unknown field numbers are skipped, not rejected, so data with extra fields still
            // loads; the instance is still created so that a message holding only unknown fields
            // yields an object.
            default:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
                source.SkipField();
                break;
        }
        // An empty message never enters the loop, so the instance is created here; the method
        // never returns null.
        if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEffect(), source);
        return obj;
    }
    
    /// <summary>
    /// MetaFlavor writes no fields, only the exact-type check, so any data it holds is not kept by
    /// this writer.
    /// </summary>
    private static void Write(global::MetaFiz.MetaFlavor obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::MetaFiz.MetaFlavor)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaFlavor), obj.GetType()); }
        
    }
    /// <summary>
    /// Every field in a MetaFlavor message is skipped; the result is a caller-supplied or freshly
    /// created MetaFlavor with its own initial values.
    /// </summary>
    private static global::MetaFiz.MetaFlavor Read(global::MetaFiz.MetaFlavor obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            default:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaFlavor(), source);
                source.SkipField();
                break;
        }
        if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaFlavor(), source);
        return obj;
    }
    
    private static void Write(global::MetaFiz.MetaGossip obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::MetaFiz.MetaGossip)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaGossip), obj.GetType()); }
        // MetaGossip uses field numbers 3 and 4 only; a null message and a false positive are both
        // omitted.
        if(obj.message != default(string)) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(obj.message, dest); }
        if(obj.positive != default(bool)) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteBoolean(obj.positive, dest); }
    }
    /// <summary>
    /// Reads fields 3 and 4 into obj, creating a MetaGossip on first need; a null string keeps the
    /// current message, and other numbers, 1 and 2 included, are skipped.
    /// </summary>
    private static global::MetaFiz.MetaGossip Read(global::MetaFiz.MetaGossip obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            case 3:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaGossip(), source);
                {string value = source.ReadString(); if (value != null) obj.message = value;}
                break;
            case 4:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaGossip(), source);
                {bool value = source.ReadBoolean(); obj.positive = value;}
                break;
            default:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaGossip(), source);
                source.SkipField();
                break;
        }
        if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaGossip(), source);
        return obj;
    }
    
    private static void Write(global::MetaFiz.MetaItemShopSet obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::MetaFiz.MetaItemShopSet)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaItemShopSet), obj.GetType()); }
        // Each non-null element of items goes out as its own field-1 entry, a length-delimited
        // sub-message framed by StartSubItem and EndSubItem around the ItemShopItem writer; null
        // elements are skipped, so an array of three with one null reads back as an array of two.
        if(obj.items != default(global::MetaFiz.ItemShopItem[])) { foreach(var tmp in obj.items) { if(tmp == null) continue; ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, dest); Write(tmp, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); } }
        if(obj.message != default(string)) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(obj.message, dest); }
    }
    /// <summary>
    /// Reads a MetaItemShopSet; field 1 appends ItemShopItem elements to any existing items array
    /// instead of replacing it.
    /// </summary>
    private static global::MetaFiz.MetaItemShopSet Read(global::MetaFiz.MetaItemShopSet obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            case 1:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaItemShopSet(), source);
                {global::MetaFiz.ItemShopItem[] oldArr = obj.items; global::MetaFiz.ItemShopItem[] newArr; int oldLen = oldArr == null ? 0 : oldArr.Length, newIndex = oldLen;
                System.Collections.Generic.List<global::MetaFiz.ItemShopItem> list = new System.Collections.Generic.List<global::MetaFiz.ItemShopItem>();
                // nextField holds the field number just read, so the loop below can gather a run
                // of consecutive entries with the same number.
                int nextField = source.FieldNumber;
                // Each element is read as a sub-item into a new instance, since null is passed;
                // TryReadFieldHeader consumes the next header only if it repeats nextField, so a
                // different field ends the run and is left for the outer loop.
                do { var tmp = ProtoBuf.ProtoReader.StartSubItem(source); list.Add(Read((global::MetaFiz.ItemShopItem)null, source)); ProtoBuf.ProtoReader.EndSubItem(tmp, source); } while (source.TryReadFieldHeader(nextField));
                
                // Worked example: items already holds 2 elements and the run holds 3, so newArr
                // has 5 slots, the old ones go to 0 and 1 and the new ones to 2, 3 and 4.
                newArr = new global::MetaFiz.ItemShopItem[oldLen + list.Count];
                if (oldLen != 0) oldArr.CopyTo(newArr, 0);
                list.CopyTo(newArr, newIndex);
                // The array is replaced as a whole; a later, separate run of field 1 grows it
                // again by the same steps.
                obj.items = newArr;
                }
                break;
            case 2:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaItemShopSet(), source);
                {string value = source.ReadString(); if (value != null) obj.message = value;}
                break;
            default:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaItemShopSet(), source);
                source.SkipField();
                break;
        }
        if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaItemShopSet(), source);
        return obj;
    }
    
    private static void Write(global::MetaFiz.MetaTasteProfileQuantityPair obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::MetaFiz.MetaTasteProfileQuantityPair)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaTasteProfileQuantityPair), obj.GetType()); }
        // Inside the subtype's own block, Id is omitted when 0; the base writer for
        // MetaQuantityPair uses -1 as the skip value for field 1 instead.
        if(obj.Id != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(obj.Id, dest); }
    }
    /// <summary>
    /// Reads only field 1 into Id, creating the instance if obj is null; anything else in the block
    /// is skipped.
    /// </summary>
    private static global::MetaFiz.MetaTasteProfileQuantityPair Read(global::MetaFiz.MetaTasteProfileQuantityPair obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            case 1:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaTasteProfileQuantityPair(), source);
                {int value = source.ReadInt32(); obj.Id = value;}
                break;
            default:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaTasteProfileQuantityPair(), source);
                source.SkipField();
                break;
        }
        if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaTasteProfileQuantityPair(), source);
        return obj;
    }
    
    /// <summary>
    /// Writes a MetaQuantityPair of MetaTasteProfile; a MetaTasteProfileQuantityPair instance gets
    /// its own fields nested in field 102, followed by the base fields 1 and 2.
    /// </summary>
    private static void Write(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile> val, ProtoBuf.ProtoWriter dest)
    {
        var subtype = val as global::MetaFiz.MetaTasteProfileQuantityPair;
        // The subtype block is written before the base fields, so the reader meets field 102 first
        // and builds the subtype before fields 1 and 2 need an instance.
        if(subtype != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(102, ProtoBuf.WireType.String, dest); var token = ProtoBuf.ProtoWriter.StartSubItem(null, dest); Write(subtype, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
        else if (val.GetType() != typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile>)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile>), val.GetType()); }
        // Id is omitted at -1 and quantity at 0, so a pair with Id 0 and quantity 0 writes only
        // field 1.
        if(val.Id != -1) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(val.Id, dest); }
        if(val.quantity != default(float)) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(val.quantity, dest); }
    }
    /// <summary>
    /// The base pair type is never created here: fields 1, 2 and unknown ones need obj to exist
    /// already, either passed in by the caller or built by an earlier field 102, and otherwise end
    /// in ThrowCannotCreateInstance.
    /// </summary>
    private static global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile> Read(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile> obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            case 1:
                if(obj == null) ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile>));
                {int value = source.ReadInt32(); obj.Id = value;}
                break;
            case 2:
                if(obj == null) ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile>));
                {float value = source.ReadSingle(); obj.quantity = value;}
                break;
            // Field 102 marks the MetaTasteProfileQuantityPair subtype and holds that subtype's
            // own fields as a nested message.
            case 102:
                // If the caller passed an instance that is not the subtype, a new subtype is
                // created and registered, and Merge carries the existing object's data over into
                // it; when obj is null this step is skipped and the nested read below creates the
                // subtype.
                if(obj != default(object) && !typeof(global::MetaFiz.MetaTasteProfileQuantityPair).IsAssignableFrom(obj.GetType())) { var created = new global::MetaFiz.MetaTasteProfileQuantityPair(); ProtoBuf.ProtoReader.NoteObject(created, source); obj = (global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile>)ProtoBuf.ProtoReader.Merge(source, obj, created); }
                // The nested read returns the filled subtype, which replaces obj, so later fields
                // 1 and 2 are stored on that same instance.
                var tmp0 = ProtoBuf.ProtoReader.StartSubItem(source); obj = Read((global::MetaFiz.MetaTasteProfileQuantityPair)obj, source); ProtoBuf.ProtoReader.EndSubItem(tmp0, source);
                break;
            default:
                if(obj == null) ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile>));
                source.SkipField();
                break;
        }
        // A message with no field 102 and no instance from the caller throws here, even when it is
        // empty.
        if(obj == null) ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaTasteProfile>));
        return obj;
    }
    
    private static void Write(global::MetaFiz.MetaRecipeQuantityPair obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::MetaFiz.MetaRecipeQuantityPair)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaRecipeQuantityPair), obj.GetType()); }
        // Id is omitted when 0 inside the subtype block, the same rule as the taste-profile pair.
        if(obj.Id != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(obj.Id, dest); }
    }
    /// <summary>
    /// Reads field 1 into Id and skips the rest, creating a MetaRecipeQuantityPair if obj is null.
    /// </summary>
    private static global::MetaFiz.MetaRecipeQuantityPair Read(global::MetaFiz.MetaRecipeQuantityPair obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            case 1:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaRecipeQuantityPair(), source);
                {int value = source.ReadInt32(); obj.Id = value;}
                break;
            default:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaRecipeQuantityPair(), source);
                source.SkipField();
                break;
        }
        if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaRecipeQuantityPair(), source);
        return obj;
    }
    
    /// <summary>
    /// Same layout as the taste-profile pair writer, but the MetaRecipeQuantityPair subtype is
    /// carried in field 100 instead of 102.
    /// </summary>
    private static void Write(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe> val, ProtoBuf.ProtoWriter dest)
    {
        var subtype = val as global::MetaFiz.MetaRecipeQuantityPair;
        // Writing the field-100 block first lets the reader create the subtype before it reaches
        // fields 1 and 2.
        if(subtype != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.String, dest); var token = ProtoBuf.ProtoWriter.StartSubItem(null, dest); Write(subtype, dest); ProtoBuf.ProtoWriter.EndSubItem(token, dest); }
        else if (val.GetType() != typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe>)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe>), val.GetType()); }
        // Skip values are -1 for Id and 0 for quantity, as in the taste-profile pair.
        if(val.Id != -1) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(val.Id, dest); }
        if(val.quantity != default(float)) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, dest); ProtoBuf.ProtoWriter.WriteSingle(val.quantity, dest); }
    }
    /// <summary>
    /// Like the taste-profile pair reader: only field 100 can produce an instance, so fields 1 and
    /// 2 arriving with no instance throw ThrowCannotCreateInstance.
    /// </summary>
    private static global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe> Read(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe> obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            case 1:
                if(obj == null) ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe>));
                {int value = source.ReadInt32(); obj.Id = value;}
                break;
            case 2:
                if(obj == null) ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe>));
                {float value = source.ReadSingle(); obj.quantity = value;}
                break;
            case 100:
                // An existing non-subtype instance is swapped for a new MetaRecipeQuantityPair,
                // with Merge copying its current data across; a null obj goes straight to the
                // nested read.
                if(obj != default(object) && !typeof(global::MetaFiz.MetaRecipeQuantityPair).IsAssignableFrom(obj.GetType())) { var created = new global::MetaFiz.MetaRecipeQuantityPair(); ProtoBuf.ProtoReader.NoteObject(created, source); obj = (global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe>)ProtoBuf.ProtoReader.Merge(source, obj, created); }
                // obj becomes the subtype instance returned by the nested read, so base fields
                // read later land on it.
                var tmp1 = ProtoBuf.ProtoReader.StartSubItem(source); obj = Read((global::MetaFiz.MetaRecipeQuantityPair)obj, source); ProtoBuf.ProtoReader.EndSubItem(tmp1, source);
                break;
            default:
                if(obj == null) ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe>));
                source.SkipField();
                break;
        }
        // With no field 100 and no caller-supplied instance the read fails here instead of
        // returning null.
        if(obj == null) ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaRecipe>));
        return obj;
    }
    
    /// <summary>
    /// Writes only Id, as field 1 and only when non-zero; no subtype or base field handling appears
    /// for this type here.
    /// </summary>
    private static void Write(global::MetaFiz.MetaStyleQuantityPair obj, ProtoBuf.ProtoWriter dest)
    {
        if (obj.GetType() != typeof(global::MetaFiz.MetaStyleQuantityPair)) { ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaStyleQuantityPair), obj.GetType()); }
        if(obj.Id != 0) { ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(obj.Id, dest); }
    }
    /// <summary>
    /// Reads field 1 into Id, skips unknown fields and always returns an instance, creating one
    /// when obj is null.
    /// </summary>
    private static global::MetaFiz.MetaStyleQuantityPair Read(global::MetaFiz.MetaStyleQuantityPair obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber; while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber) {
            case 1:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaStyleQuantityPair(), source);
                {int value = source.ReadInt32(); obj.Id = value;}
                break;
            default:
                if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaStyleQuantityPair(), source);
                source.SkipField();
                break;
        }
        if(obj == null)ProtoBuf.ProtoReader.NoteObject(obj = new global::MetaFiz.MetaStyleQuantityPair(), source);
        return obj;
    }
    
    #pragma warning restore CS1591, CS0612, CS3021, IDE1006
}
