public sealed partial class MetaFizSerializer : ProtoBuf.Meta.TypeModel {
  /// <summary>
  /// Reads one MetaReward message from the reader's current position and returns the filled
  /// instance. If obj is passed in, fields are merged into it: scalar fields overwrite, and each
  /// repeated field appends its new entries after the ones already there. If obj is null, the
  /// instance is created by the first field handled, or after the loop when the message has no
  /// fields, so the method never returns null.
  /// </summary>
  private static MetaFiz.MetaReward Read(MetaFiz.MetaReward obj, ProtoBuf.ProtoReader source) {
    // Holds the scene value that field 36 validates and then assigns. It is declared outside the
    // loop so that case can write through it. It starts at the enum's default, which is numeric
    // zero.
    MetaFiz.EScene _setSceneTo = default(MetaFiz.EScene);
    // Plays the same role for field 38, starting at the default ESpecialRewardType value.
    MetaFiz.ESpecialRewardType _special = default(MetaFiz.ESpecialRewardType);
    int num;
    // ReadFieldHeader returns the next field number, and returns zero at the end of the message or
    // of the current sub-item limit, which ends the loop. Field numbers the switch does not list,
    // such as 1 and 3 to 6, go to the default case.
    while ((num = source.ReadFieldHeader()) > 0) {
      switch (num) {
        // Fields 9 to 19 and 21 to 34 all use the integer-array pattern shown here. Only the field
        // number and the target member change between them.
        case 2: {
          // Every case repeats this lazy creation so the instance exists before any member is
          // written. NoteObject registers the new instance with the reader before any of its
          // fields are read, which protobuf-net's reference tracking relies on.
          if (obj == null) {
            MetaFiz.MetaReward result = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result, source);
            obj = result;
          }

          // Field 2 is a varint read as a bool. If field 2 appears more than once, the last
          // occurrence wins, which matches the protobuf rule for scalar fields.
          obj.showNotification = source.ReadBoolean();
          break;
        }

        case 7: {
          if (obj == null) {
            MetaFiz.MetaReward result_1 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_1, source);
            obj = result_1;
          }

          // Fields 7 and 8 are plain int32 values. Each new occurrence overwrites the previous
          // one, and they are never summed.
          obj.softPrice = source.ReadInt32();
          break;
        }

        case 8: {
          if (obj == null) {
            MetaFiz.MetaReward result_2 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_2, source);
            obj = result_2;
          }

          obj.softCash = source.ReadInt32();
          break;
        }

        case 9: {
          if (obj == null) {
            MetaFiz.MetaReward result_3 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_3, source);
            obj = result_3;
          }

          // Takes the array already on obj so the new values are appended rather than replacing
          // it. This is null for a fresh instance, or whatever a caller-supplied target or an
          // earlier occurrence of field 9 left there.
          int[] metaItemIds = obj.metaItemIds;
          // Collects the values decoded in this occurrence. A list is used because the count is
          // not known until the packed block or the run of repeated headers ends.
          System.Collections.Generic.List<int> result_4 = new System.Collections.Generic.List<System.Int32>();
          // Wire type String means the packed encoding: one length-delimited block of consecutive
          // varints. StartSubItem limits reading to that block, HasSubValue turns false at the
          // block's end, and EndSubItem must receive the same token to restore the outer limit
          // before the next header is read.
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_4.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            // This is the unpacked form, where each value carries its own header with the same
            // field number. The loop condition has already consumed the first header, hence the
            // do-while. TryReadFieldHeader consumes the next header only if it carries this field
            // number; otherwise it leaves it for the outer ReadFieldHeader.
            int fieldNumber = source.FieldNumber;
            do {
              result_4.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          // A missing array counts as length zero, so the first occurrence on a fresh object
          // copies nothing.
          int existingLength = (metaItemIds != null) ? metaItemIds.Length : 0;
          // Example: obj already holds {4, 9} and this occurrence decodes {12}. merged gets length
          // 3 and becomes {4, 9, 12}. With no existing array and an empty packed block, a
          // zero-length array is assigned, not null.
          int[] merged = new int[existingLength + result_4.Count];
          // Skips the copy when there is nothing to keep, which also avoids calling CopyTo on a
          // null array.
          if (existingLength != 0) {
            metaItemIds.CopyTo(merged, 0);
          }

          // New values go in starting at index existingLength, directly after the kept entries.
          result_4.CopyTo(merged, existingLength);
          // A new array replaces the member on every occurrence, so code holding the previous
          // array reference does not see the appended values.
          obj.metaItemIds = merged;
          break;
        }

        case 10: {
          if (obj == null) {
            MetaFiz.MetaReward result_5 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_5, source);
            obj = result_5;
          }

          // Field 10 follows the same packed-or-repeated pattern as field 9, but it appends to its
          // own array independently of field 9's.
          int[] metaItemQuantities = obj.metaItemQuantities;
          System.Collections.Generic.List<int> result_6 = new System.Collections.Generic.List<System.Int32>();
          // Either encoding may arrive for any of these integer fields, and occurrences of one
          // field may mix them. Each occurrence simply appends its values in the order they were
          // decoded.
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_6.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            // A run of repeated headers stops at the first header with a different number. If a
            // field's values are split by another field, this case runs twice and the second run
            // is appended after the first.
            int fieldNumber = source.FieldNumber;
            do {
              result_6.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          // Worked case: a packed block with three varints and no prior array gives existingLength
          // 0 and a merged length of 3.
          int existingLength = (metaItemQuantities != null) ? metaItemQuantities.Length : 0;
          int[] merged = new int[existingLength + result_6.Count];
          if (existingLength != 0) {
            metaItemQuantities.CopyTo(merged, 0);
          }

          result_6.CopyTo(merged, existingLength);
          obj.metaItemQuantities = merged;
          break;
        }

        case 11: {
          if (obj == null) {
            MetaFiz.MetaReward result_7 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_7, source);
            obj = result_7;
          }

          int[] equipmentsVisible = obj.equipmentsVisible;
          System.Collections.Generic.List<int> result_8 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            // HasSubValue is given WireType.Variant, which sets the reader's wire type so that
            // ReadInt32 decodes each packed element as a varint.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_8.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            // FieldNumber still holds the number from the header just read, 11 here. It is
            // captured before the loop because TryReadFieldHeader compares later headers against
            // it.
            int fieldNumber = source.FieldNumber;
            do {
              result_8.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (equipmentsVisible != null) ? equipmentsVisible.Length : 0;
          // Each occurrence allocates a fresh array of the combined size. For example, three
          // separate unpacked runs of one value each allocate arrays of length 1, 2 and 3, copying
          // the older entries each time.
          int[] merged = new int[existingLength + result_8.Count];
          if (existingLength != 0) {
            equipmentsVisible.CopyTo(merged, 0);
          }

          result_8.CopyTo(merged, existingLength);
          obj.equipmentsVisible = merged;
          break;
        }

        case 12: {
          if (obj == null) {
            MetaFiz.MetaReward result_9 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_9, source);
            obj = result_9;
          }

          // Field 12 keeps values in wire order: existing entries first, then new ones as decoded.
          // No sorting or duplicate removal happens, so an id sent twice appears twice.
          int[] equipmentsUnlocked = obj.equipmentsUnlocked;
          System.Collections.Generic.List<int> result_10 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_10.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_10.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (equipmentsUnlocked != null) ? equipmentsUnlocked.Length : 0;
          int[] merged = new int[existingLength + result_10.Count];
          if (existingLength != 0) {
            equipmentsUnlocked.CopyTo(merged, 0);
          }

          result_10.CopyTo(merged, existingLength);
          obj.equipmentsUnlocked = merged;
          break;
        }

        // Field 13 follows the same pattern. A caller that passes a partly filled MetaReward keeps
        // its earlier field-13 entries ahead of the decoded ones.
        case 13: {
          if (obj == null) {
            MetaFiz.MetaReward result_11 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_11, source);
            obj = result_11;
          }

          int[] marketplacesVisible = obj.marketplacesVisible;
          System.Collections.Generic.List<int> result_12 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_12.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_12.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          // Unlike the enum fields 36 and 38, these ids get no range check, so negative or very
          // large int32 values are stored as read.
          int existingLength = (marketplacesVisible != null) ? marketplacesVisible.Length : 0;
          int[] merged = new int[existingLength + result_12.Count];
          if (existingLength != 0) {
            marketplacesVisible.CopyTo(merged, 0);
          }

          result_12.CopyTo(merged, existingLength);
          obj.marketplacesVisible = merged;
          break;
        }

        // Field 14 is one of three marketplace arrays, with 13 and 15. Each is filled only from
        // its own field number, and nothing here stops one id from appearing in more than one of
        // them.
        case 14: {
          if (obj == null) {
            MetaFiz.MetaReward result_13 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_13, source);
            obj = result_13;
          }

          int[] marketplacesUnlocked = obj.marketplacesUnlocked;
          System.Collections.Generic.List<int> result_14 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_14.Add(source.ReadInt32());
            }

            // After EndSubItem the reader sits just past the packed block, so the next
            // ReadFieldHeader in the outer loop continues with the following field.
            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_14.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (marketplacesUnlocked != null) ? marketplacesUnlocked.Length : 0;
          int[] merged = new int[existingLength + result_14.Count];
          if (existingLength != 0) {
            marketplacesUnlocked.CopyTo(merged, 0);
          }

          result_14.CopyTo(merged, existingLength);
          obj.marketplacesUnlocked = merged;
          break;
        }

        // Field 15 is decoded the same way. An empty packed block leaves the list empty, and the
        // member is still replaced by a new array holding only the previous entries.
        case 15: {
          if (obj == null) {
            MetaFiz.MetaReward result_15 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_15, source);
            obj = result_15;
          }

          int[] marketplacesNonVisible = obj.marketplacesNonVisible;
          System.Collections.Generic.List<int> result_16 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_16.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_16.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (marketplacesNonVisible != null) ? marketplacesNonVisible.Length : 0;
          int[] merged = new int[existingLength + result_16.Count];
          if (existingLength != 0) {
            marketplacesNonVisible.CopyTo(merged, 0);
          }

          result_16.CopyTo(merged, existingLength);
          obj.marketplacesNonVisible = merged;
          break;
        }

        // Field 16 maps to employeesVisible. The mapping from field numbers to members is fixed by
        // this switch, so data written with one numbering cannot be read correctly if a case's
        // number is changed.
        case 16: {
          if (obj == null) {
            MetaFiz.MetaReward result_17 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_17, source);
            obj = result_17;
          }

          int[] employeesVisible = obj.employeesVisible;
          System.Collections.Generic.List<int> result_18 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_18.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_18.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (employeesVisible != null) ? employeesVisible.Length : 0;
          int[] merged = new int[existingLength + result_18.Count];
          if (existingLength != 0) {
            employeesVisible.CopyTo(merged, 0);
          }

          result_18.CopyTo(merged, existingLength);
          obj.employeesVisible = merged;
          break;
        }

        // Field 17 appends to employeesUnlocked, separate from field 16's array.
        case 17: {
          if (obj == null) {
            MetaFiz.MetaReward result_19 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_19, source);
            obj = result_19;
          }

          int[] employeesUnlocked = obj.employeesUnlocked;
          System.Collections.Generic.List<int> result_20 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_20.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_20.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (employeesUnlocked != null) ? employeesUnlocked.Length : 0;
          int[] merged = new int[existingLength + result_20.Count];
          if (existingLength != 0) {
            employeesUnlocked.CopyTo(merged, 0);
          }

          result_20.CopyTo(merged, existingLength);
          obj.employeesUnlocked = merged;
          break;
        }

        // Field 18 maps to eventsVisible, and field 19 to eventsNonVisible. Field 20 is the only
        // event field that holds nested messages instead of integers.
        case 18: {
          if (obj == null) {
            MetaFiz.MetaReward result_21 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_21, source);
            obj = result_21;
          }

          int[] eventsVisible = obj.eventsVisible;
          System.Collections.Generic.List<int> result_22 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_22.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_22.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (eventsVisible != null) ? eventsVisible.Length : 0;
          int[] merged = new int[existingLength + result_22.Count];
          if (existingLength != 0) {
            eventsVisible.CopyTo(merged, 0);
          }

          result_22.CopyTo(merged, existingLength);
          obj.eventsVisible = merged;
          break;
        }

        case 19: {
          if (obj == null) {
            MetaFiz.MetaReward result_23 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_23, source);
            obj = result_23;
          }

          int[] eventsNonVisible = obj.eventsNonVisible;
          System.Collections.Generic.List<int> result_24 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_24.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_24.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          // The length check covers both a fresh object and a caller-supplied object whose array
          // was left null.
          int existingLength = (eventsNonVisible != null) ? eventsNonVisible.Length : 0;
          int[] merged = new int[existingLength + result_24.Count];
          if (existingLength != 0) {
            eventsNonVisible.CopyTo(merged, 0);
          }

          result_24.CopyTo(merged, existingLength);
          obj.eventsNonVisible = merged;
          break;
        }

        // Field 20 carries embedded messages, so every element is length-delimited. There is no
        // packed branch, because only scalar values can be packed.
        case 20: {
          if (obj == null) {
            MetaFiz.MetaReward result_25 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_25, source);
            obj = result_25;
          }

          MetaFiz.TimedEventSetVisible[] eventsVisibleLater = obj.eventsVisibleLater;
          System.Collections.Generic.List<MetaFiz.TimedEventSetVisible> result_26 = new System.Collections.Generic.List<MetaFiz.TimedEventSetVisible>();
          // The element loop starts immediately because the header for the first element has
          // already been read.
          int fieldNumber = source.FieldNumber;
          do {
            // StartSubItem limits the reader to one element's bytes. EndSubItem then restores the
            // outer limit so the next header check reads from the enclosing MetaReward.
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            // The cast selects the TimedEventSetVisible overload of Read rather than recursing
            // into this one. Passing null asks that overload to build a new element instead of
            // merging into an existing one.
            MetaFiz.TimedEventSetVisible item = Read((MetaFiz.TimedEventSetVisible)null, source);
            ProtoBuf.ProtoReader.EndSubItem(token, source);
            result_26.Add(item);
          }
          while (source.TryReadFieldHeader(fieldNumber));

          // Existing elements keep their positions and the new ones follow in wire order, the same
          // append rule as the integer arrays.
          int existingLength = (eventsVisibleLater != null) ? eventsVisibleLater.Length : 0;
          MetaFiz.TimedEventSetVisible[] merged = new MetaFiz.TimedEventSetVisible[existingLength + result_26.Count];
          if (existingLength != 0) {
            eventsVisibleLater.CopyTo(merged, 0);
          }

          result_26.CopyTo(merged, existingLength);
          obj.eventsVisibleLater = merged;
          break;
        }

        // Fields 21 and 22 mirror the visible/unlocked pair used for equipment, employees and
        // marketplaces, each filling its own array.
        case 21: {
          if (obj == null) {
            MetaFiz.MetaReward result_27 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_27, source);
            obj = result_27;
          }

          int[] itemsVisible = obj.itemsVisible;
          System.Collections.Generic.List<int> result_28 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_28.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_28.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (itemsVisible != null) ? itemsVisible.Length : 0;
          int[] merged = new int[existingLength + result_28.Count];
          if (existingLength != 0) {
            itemsVisible.CopyTo(merged, 0);
          }

          result_28.CopyTo(merged, existingLength);
          obj.itemsVisible = merged;
          break;
        }

        case 22: {
          if (obj == null) {
            MetaFiz.MetaReward result_29 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_29, source);
            obj = result_29;
          }

          int[] itemsUnlocked = obj.itemsUnlocked;
          System.Collections.Generic.List<int> result_30 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_30.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_30.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (itemsUnlocked != null) ? itemsUnlocked.Length : 0;
          int[] merged = new int[existingLength + result_30.Count];
          if (existingLength != 0) {
            itemsUnlocked.CopyTo(merged, 0);
          }

          result_30.CopyTo(merged, existingLength);
          obj.itemsUnlocked = merged;
          break;
        }

        // Field 23 appends to itemShopSetsVisible. Repeated ids are kept as they arrive.
        case 23: {
          if (obj == null) {
            MetaFiz.MetaReward result_31 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_31, source);
            obj = result_31;
          }

          int[] itemShopSetsVisible = obj.itemShopSetsVisible;
          System.Collections.Generic.List<int> result_32 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_32.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_32.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (itemShopSetsVisible != null) ? itemShopSetsVisible.Length : 0;
          int[] merged = new int[existingLength + result_32.Count];
          if (existingLength != 0) {
            itemShopSetsVisible.CopyTo(merged, 0);
          }

          result_32.CopyTo(merged, existingLength);
          obj.itemShopSetsVisible = merged;
          break;
        }

        // Field 24 appends to scrapSetsVisible in the same way.
        case 24: {
          if (obj == null) {
            MetaFiz.MetaReward result_33 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_33, source);
            obj = result_33;
          }

          int[] scrapSetsVisible = obj.scrapSetsVisible;
          System.Collections.Generic.List<int> result_34 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_34.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_34.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (scrapSetsVisible != null) ? scrapSetsVisible.Length : 0;
          int[] merged = new int[existingLength + result_34.Count];
          if (existingLength != 0) {
            scrapSetsVisible.CopyTo(merged, 0);
          }

          result_34.CopyTo(merged, existingLength);
          obj.scrapSetsVisible = merged;
          break;
        }

        // Recipe ids are spread over four separate arrays, fields 25 to 28. Each field fills only
        // its own member.
        case 25: {
          if (obj == null) {
            MetaFiz.MetaReward result_35 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_35, source);
            obj = result_35;
          }

          int[] recipesVisible = obj.recipesVisible;
          System.Collections.Generic.List<int> result_36 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_36.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_36.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (recipesVisible != null) ? recipesVisible.Length : 0;
          int[] merged = new int[existingLength + result_36.Count];
          if (existingLength != 0) {
            recipesVisible.CopyTo(merged, 0);
          }

          result_36.CopyTo(merged, existingLength);
          obj.recipesVisible = merged;
          break;
        }

        case 26: {
          if (obj == null) {
            MetaFiz.MetaReward result_37 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_37, source);
            obj = result_37;
          }

          int[] recipesUnlocked = obj.recipesUnlocked;
          System.Collections.Generic.List<int> result_38 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_38.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_38.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (recipesUnlocked != null) ? recipesUnlocked.Length : 0;
          int[] merged = new int[existingLength + result_38.Count];
          if (existingLength != 0) {
            recipesUnlocked.CopyTo(merged, 0);
          }

          result_38.CopyTo(merged, existingLength);
          obj.recipesUnlocked = merged;
          break;
        }

        // Field 27 is decoded like field 26. An id in both lists stays in both, because no
        // cross-list check is made here.
        case 27: {
          if (obj == null) {
            MetaFiz.MetaReward result_39 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_39, source);
            obj = result_39;
          }

          int[] recipesNonVisible = obj.recipesNonVisible;
          System.Collections.Generic.List<int> result_40 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_40.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_40.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (recipesNonVisible != null) ? recipesNonVisible.Length : 0;
          int[] merged = new int[existingLength + result_40.Count];
          if (existingLength != 0) {
            recipesNonVisible.CopyTo(merged, 0);
          }

          result_40.CopyTo(merged, existingLength);
          obj.recipesNonVisible = merged;
          break;
        }

        case 28: {
          if (obj == null) {
            MetaFiz.MetaReward result_41 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_41, source);
            obj = result_41;
          }

          int[] recipesLocked = obj.recipesLocked;
          System.Collections.Generic.List<int> result_42 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_42.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_42.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (recipesLocked != null) ? recipesLocked.Length : 0;
          int[] merged = new int[existingLength + result_42.Count];
          if (existingLength != 0) {
            recipesLocked.CopyTo(merged, 0);
          }

          result_42.CopyTo(merged, existingLength);
          obj.recipesLocked = merged;
          break;
        }

        // Field 29 appends to recipeScrapsGiven. Duplicate ids are not merged, so a repeated id
        // shows up as two entries.
        case 29: {
          if (obj == null) {
            MetaFiz.MetaReward result_43 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_43, source);
            obj = result_43;
          }

          int[] recipeScrapsGiven = obj.recipeScrapsGiven;
          System.Collections.Generic.List<int> result_44 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_44.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_44.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (recipeScrapsGiven != null) ? recipeScrapsGiven.Length : 0;
          int[] merged = new int[existingLength + result_44.Count];
          if (existingLength != 0) {
            recipeScrapsGiven.CopyTo(merged, 0);
          }

          result_44.CopyTo(merged, existingLength);
          obj.recipeScrapsGiven = merged;
          break;
        }

        // Fields 30 to 33 fill four separate challenge arrays with the same append rule.
        case 30: {
          if (obj == null) {
            MetaFiz.MetaReward result_45 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_45, source);
            obj = result_45;
          }

          int[] challengesUnlocked = obj.challengesUnlocked;
          System.Collections.Generic.List<int> result_46 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_46.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_46.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (challengesUnlocked != null) ? challengesUnlocked.Length : 0;
          int[] merged = new int[existingLength + result_46.Count];
          if (existingLength != 0) {
            challengesUnlocked.CopyTo(merged, 0);
          }

          result_46.CopyTo(merged, existingLength);
          obj.challengesUnlocked = merged;
          break;
        }

        case 31: {
          if (obj == null) {
            MetaFiz.MetaReward result_47 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_47, source);
            obj = result_47;
          }

          int[] challengesVisible = obj.challengesVisible;
          System.Collections.Generic.List<int> result_48 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_48.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_48.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (challengesVisible != null) ? challengesVisible.Length : 0;
          int[] merged = new int[existingLength + result_48.Count];
          if (existingLength != 0) {
            challengesVisible.CopyTo(merged, 0);
          }

          result_48.CopyTo(merged, existingLength);
          obj.challengesVisible = merged;
          break;
        }

        // Field 32 maps to challengesNotSecret. Values from a caller-supplied object come first
        // and the new ones follow.
        case 32: {
          if (obj == null) {
            MetaFiz.MetaReward result_49 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_49, source);
            obj = result_49;
          }

          int[] challengesNotSecret = obj.challengesNotSecret;
          System.Collections.Generic.List<int> result_50 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_50.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_50.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (challengesNotSecret != null) ? challengesNotSecret.Length : 0;
          int[] merged = new int[existingLength + result_50.Count];
          if (existingLength != 0) {
            challengesNotSecret.CopyTo(merged, 0);
          }

          result_50.CopyTo(merged, existingLength);
          obj.challengesNotSecret = merged;
          break;
        }

        case 33: {
          if (obj == null) {
            MetaFiz.MetaReward result_51 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_51, source);
            obj = result_51;
          }

          int[] challengesRecommended = obj.challengesRecommended;
          System.Collections.Generic.List<int> result_52 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_52.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_52.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (challengesRecommended != null) ? challengesRecommended.Length : 0;
          int[] merged = new int[existingLength + result_52.Count];
          if (existingLength != 0) {
            challengesRecommended.CopyTo(merged, 0);
          }

          result_52.CopyTo(merged, existingLength);
          obj.challengesRecommended = merged;
          break;
        }

        // Field 34 is the last integer-array field. After it, the switch handles only
        // single-valued fields.
        case 34: {
          if (obj == null) {
            MetaFiz.MetaReward result_53 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_53, source);
            obj = result_53;
          }

          int[] outfitsUnlocked = obj.outfitsUnlocked;
          System.Collections.Generic.List<int> result_54 = new System.Collections.Generic.List<System.Int32>();
          if (source.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
              result_54.Add(source.ReadInt32());
            }

            ProtoBuf.ProtoReader.EndSubItem(token, source);
          }
          else {
            int fieldNumber = source.FieldNumber;
            do {
              result_54.Add(source.ReadInt32());
            }
            while (source.TryReadFieldHeader(fieldNumber));
          }

          int existingLength = (outfitsUnlocked != null) ? outfitsUnlocked.Length : 0;
          int[] merged = new int[existingLength + result_54.Count];
          if (existingLength != 0) {
            outfitsUnlocked.CopyTo(merged, 0);
          }

          result_54.CopyTo(merged, existingLength);
          obj.outfitsUnlocked = merged;
          break;
        }

        // Field 35 is a single int32. A later occurrence replaces the earlier one rather than
        // appending.
        case 35: {
          if (obj == null) {
            MetaFiz.MetaReward result_55 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_55, source);
            obj = result_55;
          }

          obj.pointsToRewardId = source.ReadInt32();
          break;
        }

        case 36: {
          if (obj == null) {
            MetaFiz.MetaReward result_56 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_56, source);
            obj = result_56;
          }

          // The raw int32 is accepted only in the range 0 to 4. For example, 3 is cast to EScene.
          // 5 or -1 goes to ThrowEnumException, which raises an exception, so the read stops
          // before obj.setSceneTo is assigned.
          int num_56 = source.ReadInt32();
          if (num_56 >= 0 && num_56 <= 4) {
            _setSceneTo = (MetaFiz.EScene)num_56;
          }
          else {
            source.ThrowEnumException(typeof(MetaFiz.EScene), num_56);
          }

          // This assignment is reached only after a value in range has been stored in _setSceneTo.
          obj.setSceneTo = _setSceneTo;
          break;
        }

        case 37: {
          if (obj == null) {
            MetaFiz.MetaReward result_57 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_57, source);
            obj = result_57;
          }

          // Field 37 is read as a plain int32 and overwrites any earlier value. It has no range
          // check, so zero and negative values are stored as read.
          obj.storageAdded = source.ReadInt32();
          break;
        }

        case 38: {
          if (obj == null) {
            MetaFiz.MetaReward result_58 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_58, source);
            obj = result_58;
          }

          // The accepted range here is 0 to 7. For example, 8 reaches ThrowEnumException, and 6 is
          // cast to ESpecialRewardType.
          int num_58 = source.ReadInt32();
          if (num_58 >= 0 && num_58 <= 7) {
            _special = (MetaFiz.ESpecialRewardType)num_58;
          }
          else {
            source.ThrowEnumException(typeof(MetaFiz.ESpecialRewardType), num_58);
          }

          obj.special = _special;
          break;
        }

        case 39: {
          if (obj == null) {
            MetaFiz.MetaReward result_59 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_59, source);
            obj = result_59;
          }

          // Field 39 is read as a length-delimited string.
          string overrideDescription = source.ReadString();
          // Only a non-null result replaces the member. Otherwise any description already on a
          // caller-supplied object is kept.
          if (overrideDescription != null) {
            obj.overrideDescription = overrideDescription;
          }

          break;
        }

        default: {
          // Even an unrecognised field creates the instance. A message made only of unknown fields
          // therefore still yields a new, registered MetaReward.
          if (obj == null) {
            MetaFiz.MetaReward result_60 = new MetaFiz.MetaReward();
            ProtoBuf.ProtoReader.NoteObject(result_60, source);
            obj = result_60;
          }

          // SkipField discards the field's payload according to its wire type, keeping the reader
          // aligned with the next header. Without it, payload bytes would be read as the next
          // field header.
          source.SkipField();
          break;
        }
      }
    }

    // Covers an empty message, where the loop body never runs. The instance is created and
    // registered here so the caller gets a default MetaReward instead of null. A non-null obj
    // passed in skips this and is returned unchanged.
    if (obj == null) {
      MetaFiz.MetaReward result_61 = new MetaFiz.MetaReward();
      ProtoBuf.ProtoReader.NoteObject(result_61, source);
      obj = result_61;
    }

    // When obj was supplied, the same reference is returned after merging. Otherwise it is the
    // instance created inside this method.
    return obj;
  }
}
