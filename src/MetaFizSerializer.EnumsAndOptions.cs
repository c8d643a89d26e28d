/*
 * Encodes and decodes several game types to and from protobuf wire format with protobuf-net's
 * ProtoWriter and ProtoReader, using a paired Write and Read overload per type that must agree on
 * field numbers and wire types. Class-like types are written field by field and read in a loop
 * over field headers, where unknown fields are skipped. Most readers create the instance when the
 * first field arrives. Enumerations go through a fixed table of integers in both directions, and
 * any value outside the table throws. The quantity pair is the only type here with a subtype,
 * which travels as a nested sub-item in field 101 ahead of the base fields.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MetaFizSerializer : TypeModel {
  /// <summary>
  /// Serializes a style quantity pair. When the runtime object is the derived pair type, its own
  /// fields go first into a sub-item under field 101, and the shared Id and quantity follow at the
  /// outer level. Any other derived type is rejected by ThrowUnexpectedSubtype, so a new subclass
  /// needs its own branch both here and in Read.
  /// </summary>
  private static void Write(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle> value, ProtoWriter writer) {
    // The as cast gives null for a plain base instance, but it is only used inside the branch
    // where the is test has passed.
    global::MetaFiz.MetaStyleQuantityPair stylePair = value as global::MetaFiz.MetaStyleQuantityPair;
    if(value is global::MetaFiz.MetaStyleQuantityPair) {
      // Field 101 is written before fields 1 and 2. This lets Read, starting from a null value,
      // reach the branch that produces the derived instance before cases 1 or 2 demand an existing
      // object.
      ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
      // StartSubItem with a null instance opens a length-delimited block, and the returned token
      // must be handed to EndSubItem once the nested Write has finished.
      SubItemToken token_ = ProtoWriter.StartSubItem(null, writer);
      // The derived overload writes the subtype's own fields inside the open block.
      Write(stylePair, writer);
      ProtoWriter.EndSubItem(token_, writer);
    } else
    if(value.GetType() != typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)) { TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>), value.GetType()); }

    // Id is omitted when it equals -1, so -1 acts as the unset marker, and on read Id keeps
    // whatever the target instance already holds.
    int id = value.Id;
    if(id != -1) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt32(id, writer);
    }
    // A quantity of exactly 0f is not written; for example, a pair with Id 3 and quantity 0 emits
    // only field 1.
    float quantity = value.quantity;
    if(quantity != 0f) {
      ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
      ProtoWriter.WriteSingle(quantity, writer);
    }
  }
  /// <summary>
  /// Reads a pair by looping over field headers until ReadFieldHeader returns 0 at the end of the
  /// current message or sub-item. Unlike the other readers here, it never constructs the base type.
  /// A null value reaching field 1, field 2, an unknown field or the end throws
  /// ThrowCannotCreateInstance, so a null start only gets past those points once field 101 has
  /// replaced it.
  /// </summary>
  private static global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle> Read(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle> value, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0) {
      switch(field) {
        case 1: {
          if(value == null) { TypeModel.ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)); value = null; }
          value.Id = reader.ReadInt32();
          break;
        }
        case 2: {
          if(value == null) { TypeModel.ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)); value = null; }
          value.quantity = reader.ReadSingle();
          break;
        }
        case 101: {
          // An existing plain base instance cannot hold the derived fields. So a new derived
          // object is created, registered with NoteObject for reference tracking, and given the
          // existing data through Merge, and the merged object becomes value.
          if(value != null && !(value is global::MetaFiz.MetaStyleQuantityPair)) {
            global::MetaFiz.MetaStyleQuantityPair subtype = new global::MetaFiz.MetaStyleQuantityPair();
            ProtoReader.NoteObject(subtype, reader);
            value = (global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)ProtoReader.Merge(reader, value, subtype);
          }
          // When value is null, this cast yields null and the derived Read overload receives null;
          // when value is already derived, it is read into directly.
          global::MetaFiz.MetaStyleQuantityPair stylePair = ((global::MetaFiz.MetaStyleQuantityPair)(value));
          // The nested fields sit inside a sub-item, so StartSubItem bounds the inner read and
          // EndSubItem returns the reader to the outer message before the loop continues with
          // fields 1 and 2.
          SubItemToken token_ = ProtoReader.StartSubItem(reader);
          value = Read(stylePair, reader);
          ProtoReader.EndSubItem(token_, reader);
          break;
        }
        default: {
          if(value == null) { TypeModel.ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)); value = null; }
          // Unknown field numbers are skipped rather than rejected, so data carrying extra fields
          // still loads, provided a target object already exists.
          reader.SkipField();
          break;
        }
      }
    }
    // An empty message read into a null value also ends here, so reading zero bytes into null
    // throws.
    if(value == null) { TypeModel.ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)); value = null; }
    return value;
  }
  /// <summary>
  /// Writes the options leaving out every default: volumes of 0f and flags that are false produce
  /// no bytes, so an all-default options object serializes to an empty message.
  /// </summary>
  private static void Write(global::MetaFiz.DOOptionsProto value, ProtoWriter writer) {
    // This is an exact type check: a subclass instance throws ThrowUnexpectedSubtype because this
    // layout has no field for subtypes.
    if(value.GetType() != typeof(global::MetaFiz.DOOptionsProto)) { TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.DOOptionsProto), value.GetType()); }

    // Because zero is skipped, a muted volume comes back on read as whatever the target already
    // holds, which for a null target is the value new DOOptionsProto() gives it. For example,
    // musicVolume 0 with sfxVolume 0.5 writes only field 2.
    float musicVolume = value.musicVolume;
    if(musicVolume != 0f) {
      ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
      ProtoWriter.WriteSingle(musicVolume, writer);
    }
    float sfxVolume = value.sfxVolume;
    if(sfxVolume != 0f) {
      ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
      ProtoWriter.WriteSingle(sfxVolume, writer);
    }
    // Only true flags are written, each as a varint under its own field number from 3 to 9. A
    // false flag is therefore restored on read only if the target instance already holds false.
    bool analyticsEnabled = value.analyticsEnabled;
    if(analyticsEnabled) {
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(analyticsEnabled, writer);
    }
    bool useScrollingBackground = value.useScrollingBackground;
    if(useScrollingBackground) {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(useScrollingBackground, writer);
    }
    bool notificationsOnBottom = value.notificationsOnBottom;
    if(notificationsOnBottom) {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(notificationsOnBottom, writer);
    }
    bool backButtonGoesHome = value.backButtonGoesHome;
    if(backButtonGoesHome) {
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(backButtonGoesHome, writer);
    }
    bool showExtraCraftInfo = value.showExtraCraftInfo;
    if(showExtraCraftInfo) {
      ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(showExtraCraftInfo, writer);
    }
    bool quickModeEnabled = value.quickModeEnabled;
    if(quickModeEnabled) {
      ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(quickModeEnabled, writer);
    }
    bool skipEnqueueBatchPrompt = value.skipEnqueueBatchPrompt;
    if(skipEnqueueBatchPrompt) {
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
      ProtoWriter.WriteBoolean(skipEnqueueBatchPrompt, writer);
    }
  }
  /// <summary>
  /// Reads options field by field, creating and registering a new DOOptionsProto on the first field
  /// seen when none is supplied. An existing instance is updated in place, so fields absent from
  /// the data keep their current values.
  /// </summary>
  private static global::MetaFiz.DOOptionsProto Read(global::MetaFiz.DOOptionsProto value, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0) {
      switch(field) {
        case 1: {
          // NoteObject records the new instance with the reader for reference tracking. The same
          // create-on-first-use line is repeated in every case so that whichever field arrives
          // first builds the object.
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.musicVolume = reader.ReadSingle();
          break;
        }
        case 2: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.sfxVolume = reader.ReadSingle();
          break;
        }
        case 3: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.analyticsEnabled = reader.ReadBoolean();
          break;
        }
        case 4: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.useScrollingBackground = reader.ReadBoolean();
          break;
        }
        case 5: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.notificationsOnBottom = reader.ReadBoolean();
          break;
        }
        case 6: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.backButtonGoesHome = reader.ReadBoolean();
          break;
        }
        case 7: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.showExtraCraftInfo = reader.ReadBoolean();
          break;
        }
        case 8: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.quickModeEnabled = reader.ReadBoolean();
          break;
        }
        case 9: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          value.skipEnqueueBatchPrompt = reader.ReadBoolean();
          break;
        }
        // Unknown fields still force creation before being skipped, so the result is non-null
        // whenever any header was read.
        default: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          reader.SkipField();
          break;
        }
      }
    }
    // With no fields at all, such as an all-default options object that wrote nothing, a new
    // instance is still returned rather than null.
    if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
    return value;
  }
  /// <summary>
  /// Encodes the challenge category under field header 1 as a varint from a fixed table: Story 0,
  /// Progression 1, Ultimate 2. The table matches by name, so the stored numbers do not follow the
  /// enum's own underlying values, and a value not in the table goes to ThrowEnumException.
  /// </summary>
  private static void Write(global::MetaFiz.EChallengeCategory value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.EChallengeCategory.Story) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.EChallengeCategory.Progression) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.EChallengeCategory.Ultimate) { ProtoWriter.WriteInt32(2, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// Decodes a category from a single Int32 at the reader's current position, without a header
  /// loop. The incoming value argument is not used, and an integer outside 0 to 2 goes to
  /// ThrowEnumException.
  /// </summary>
  private static global::MetaFiz.EChallengeCategory Read(global::MetaFiz.EChallengeCategory value, ProtoReader reader) {
    global::MetaFiz.EChallengeCategory result = default(global::MetaFiz.EChallengeCategory);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.EChallengeCategory.Story;
    else if(field == 1) result = global::MetaFiz.EChallengeCategory.Progression;
    else if(field == 2) result = global::MetaFiz.EChallengeCategory.Ultimate;
    else reader.ThrowEnumException(typeof(global::MetaFiz.EChallengeCategory), field);
    return result;
  }
  /// <summary>
  /// Writes the tutorial step as an index, from 0 for NotBegun to 24 for DoneNewUserTutorial.
  /// Inserting a step in the middle of this table would shift every later number and change how
  /// stored progress reads back, so a new step needs the next unused number in both Write and Read.
  /// </summary>
  private static void Write(global::MetaFiz.ETutorialStep value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.ETutorialStep.NotBegun) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickMenu) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickBrewOption) { ProtoWriter.WriteInt32(2, writer); }
    else if(value == global::MetaFiz.ETutorialStep.RecipeView) { ProtoWriter.WriteInt32(3, writer); }
    else if(value == global::MetaFiz.ETutorialStep.RecipeFill) { ProtoWriter.WriteInt32(4, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickPurchaseIngredientsBuy) { ProtoWriter.WriteInt32(5, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickBrewMenuNext) { ProtoWriter.WriteInt32(6, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ReadAboutJobs) { ProtoWriter.WriteInt32(7, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ReadAboutAttributes) { ProtoWriter.WriteInt32(8, writer); }
    else if(value == global::MetaFiz.ETutorialStep.AssignJob) { ProtoWriter.WriteInt32(9, writer); }
    else if(value == global::MetaFiz.ETutorialStep.AssignAllJobs) { ProtoWriter.WriteInt32(10, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickBrewMenuNext2) { ProtoWriter.WriteInt32(11, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ReadAboutReview) { ProtoWriter.WriteInt32(12, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ReadAboutCraftPoints) { ProtoWriter.WriteInt32(13, writer); }
    else if(value == global::MetaFiz.ETutorialStep.SpendCraftPoints) { ProtoWriter.WriteInt32(14, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickToStartBrewing) { ProtoWriter.WriteInt32(15, writer); }
    else if(value == global::MetaFiz.ETutorialStep.WaitForBrewingToFinish) { ProtoWriter.WriteInt32(16, writer); }
    else if(value == global::MetaFiz.ETutorialStep.SendToMarket) { ProtoWriter.WriteInt32(17, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickDoResearchFromMenu) { ProtoWriter.WriteInt32(18, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickInstantOption) { ProtoWriter.WriteInt32(19, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickDoResearchFromModal) { ProtoWriter.WriteInt32(20, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickSellBatch) { ProtoWriter.WriteInt32(21, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickBeginSale) { ProtoWriter.WriteInt32(22, writer); }
    else if(value == global::MetaFiz.ETutorialStep.ClickBatchDetailX) { ProtoWriter.WriteInt32(23, writer); }
    else if(value == global::MetaFiz.ETutorialStep.DoneNewUserTutorial) { ProtoWriter.WriteInt32(24, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// Mirrors the step table in Write: for example, a stored 17 becomes SendToMarket, while 25 or
  /// any negative number goes to ThrowEnumException.
  /// </summary>
  private static global::MetaFiz.ETutorialStep Read(global::MetaFiz.ETutorialStep value, ProtoReader reader) {
    global::MetaFiz.ETutorialStep result = default(global::MetaFiz.ETutorialStep);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.ETutorialStep.NotBegun;
    else if(field == 1) result = global::MetaFiz.ETutorialStep.ClickMenu;
    else if(field == 2) result = global::MetaFiz.ETutorialStep.ClickBrewOption;
    else if(field == 3) result = global::MetaFiz.ETutorialStep.RecipeView;
    else if(field == 4) result = global::MetaFiz.ETutorialStep.RecipeFill;
    else if(field == 5) result = global::MetaFiz.ETutorialStep.ClickPurchaseIngredientsBuy;
    else if(field == 6) result = global::MetaFiz.ETutorialStep.ClickBrewMenuNext;
    else if(field == 7) result = global::MetaFiz.ETutorialStep.ReadAboutJobs;
    else if(field == 8) result = global::MetaFiz.ETutorialStep.ReadAboutAttributes;
    else if(field == 9) result = global::MetaFiz.ETutorialStep.AssignJob;
    else if(field == 10) result = global::MetaFiz.ETutorialStep.AssignAllJobs;
    else if(field == 11) result = global::MetaFiz.ETutorialStep.ClickBrewMenuNext2;
    else if(field == 12) result = global::MetaFiz.ETutorialStep.ReadAboutReview;
    else if(field == 13) result = global::MetaFiz.ETutorialStep.ReadAboutCraftPoints;
    else if(field == 14) result = global::MetaFiz.ETutorialStep.SpendCraftPoints;
    else if(field == 15) result = global::MetaFiz.ETutorialStep.ClickToStartBrewing;
    else if(field == 16) result = global::MetaFiz.ETutorialStep.WaitForBrewingToFinish;
    else if(field == 17) result = global::MetaFiz.ETutorialStep.SendToMarket;
    else if(field == 18) result = global::MetaFiz.ETutorialStep.ClickDoResearchFromMenu;
    else if(field == 19) result = global::MetaFiz.ETutorialStep.ClickInstantOption;
    else if(field == 20) result = global::MetaFiz.ETutorialStep.ClickDoResearchFromModal;
    else if(field == 21) result = global::MetaFiz.ETutorialStep.ClickSellBatch;
    else if(field == 22) result = global::MetaFiz.ETutorialStep.ClickBeginSale;
    else if(field == 23) result = global::MetaFiz.ETutorialStep.ClickBatchDetailX;
    else if(field == 24) result = global::MetaFiz.ETutorialStep.DoneNewUserTutorial;
    else reader.ThrowEnumException(typeof(global::MetaFiz.ETutorialStep), field);
    return result;
  }
  /// <summary>
  /// Unlike the options writer, every attribute is written even when it is zero, so four headers
  /// with varint values always appear. WriteInt32 encodes a negative attribute as a ten-byte
  /// varint.
  /// </summary>
  private static void Write(global::MetaFiz.EmployeeAttributes value, ProtoWriter writer) {
    // This is an exact type check, so a subclass instance throws instead of being written with
    // this layout.
    if(value.GetType() != typeof(global::MetaFiz.EmployeeAttributes)) { TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.EmployeeAttributes), value.GetType()); }

    int patience = value.patience;
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    ProtoWriter.WriteInt32(patience, writer);
    int intelligence = value.intelligence;
    ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
    ProtoWriter.WriteInt32(intelligence, writer);
    int dexterity = value.dexterity;
    ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
    ProtoWriter.WriteInt32(dexterity, writer);
    int ingenuity = value.ingenuity;
    ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
    ProtoWriter.WriteInt32(ingenuity, writer);
  }
  /// <summary>
  /// Reads attributes with the same create-on-first-field pattern as the options reader. Because
  /// Write always emits all four fields, reading its output overwrites every attribute of an
  /// existing target.
  /// </summary>
  private static global::MetaFiz.EmployeeAttributes Read(global::MetaFiz.EmployeeAttributes value, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0) {
      switch(field) {
        case 1: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.EmployeeAttributes(), reader); }
          value.patience = reader.ReadInt32();
          break;
        }
        case 2: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.EmployeeAttributes(), reader); }
          value.intelligence = reader.ReadInt32();
          break;
        }
        case 3: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.EmployeeAttributes(), reader); }
          value.dexterity = reader.ReadInt32();
          break;
        }
        case 4: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.EmployeeAttributes(), reader); }
          value.ingenuity = reader.ReadInt32();
          break;
        }
        default: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.EmployeeAttributes(), reader); }
          reader.SkipField();
          break;
        }
      }
    }
    // An empty message still yields a fresh EmployeeAttributes, holding whatever its constructor
    // sets.
    if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.EmployeeAttributes(), reader); }
    return value;
  }
  /// <summary>
  /// Batch states map Unknown 0 through EnteredInEvent 12 under field header 1. These numbers are
  /// local to this table, so Fermenting is 5 here while the work station's Fermenting is 4.
  /// </summary>
  private static void Write(global::MetaFiz.EBatchState value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.EBatchState.Unknown) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.EBatchState.AtMarket) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.EBatchState.WaitingToBegin) { ProtoWriter.WriteInt32(2, writer); }
    else if(value == global::MetaFiz.EBatchState.Cleaning) { ProtoWriter.WriteInt32(3, writer); }
    else if(value == global::MetaFiz.EBatchState.MashingBoiling) { ProtoWriter.WriteInt32(4, writer); }
    else if(value == global::MetaFiz.EBatchState.Fermenting) { ProtoWriter.WriteInt32(5, writer); }
    else if(value == global::MetaFiz.EBatchState.Packaging) { ProtoWriter.WriteInt32(6, writer); }
    else if(value == global::MetaFiz.EBatchState.PromptForAction) { ProtoWriter.WriteInt32(7, writer); }
    else if(value == global::MetaFiz.EBatchState.InStorage) { ProtoWriter.WriteInt32(8, writer); }
    else if(value == global::MetaFiz.EBatchState.SoldOut) { ProtoWriter.WriteInt32(9, writer); }
    else if(value == global::MetaFiz.EBatchState.Expired) { ProtoWriter.WriteInt32(10, writer); }
    else if(value == global::MetaFiz.EBatchState.RemovedByUser) { ProtoWriter.WriteInt32(11, writer); }
    else if(value == global::MetaFiz.EBatchState.EnteredInEvent) { ProtoWriter.WriteInt32(12, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// Turns a stored integer back into a batch state; the value parameter is ignored and only 0 to
  /// 12 are accepted.
  /// </summary>
  private static global::MetaFiz.EBatchState Read(global::MetaFiz.EBatchState value, ProtoReader reader) {
    global::MetaFiz.EBatchState result = default(global::MetaFiz.EBatchState);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.EBatchState.Unknown;
    else if(field == 1) result = global::MetaFiz.EBatchState.AtMarket;
    else if(field == 2) result = global::MetaFiz.EBatchState.WaitingToBegin;
    else if(field == 3) result = global::MetaFiz.EBatchState.Cleaning;
    else if(field == 4) result = global::MetaFiz.EBatchState.MashingBoiling;
    else if(field == 5) result = global::MetaFiz.EBatchState.Fermenting;
    else if(field == 6) result = global::MetaFiz.EBatchState.Packaging;
    else if(field == 7) result = global::MetaFiz.EBatchState.PromptForAction;
    else if(field == 8) result = global::MetaFiz.EBatchState.InStorage;
    else if(field == 9) result = global::MetaFiz.EBatchState.SoldOut;
    else if(field == 10) result = global::MetaFiz.EBatchState.Expired;
    else if(field == 11) result = global::MetaFiz.EBatchState.RemovedByUser;
    else if(field == 12) result = global::MetaFiz.EBatchState.EnteredInEvent;
    else reader.ThrowEnumException(typeof(global::MetaFiz.EBatchState), field);
    return result;
  }
  /// <summary>
  /// Work stations use the table Idle 0 through Tv 6 under field header 1, and values outside it go
  /// to ThrowEnumException.
  /// </summary>
  private static void Write(global::MetaFiz.EWorkStation value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.EWorkStation.Idle) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.EWorkStation.Cleaning) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.EWorkStation.Mashing) { ProtoWriter.WriteInt32(2, writer); }
    else if(value == global::MetaFiz.EWorkStation.Boiling) { ProtoWriter.WriteInt32(3, writer); }
    else if(value == global::MetaFiz.EWorkStation.Fermenting) { ProtoWriter.WriteInt32(4, writer); }
    else if(value == global::MetaFiz.EWorkStation.Packaging) { ProtoWriter.WriteInt32(5, writer); }
    else if(value == global::MetaFiz.EWorkStation.Tv) { ProtoWriter.WriteInt32(6, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// Inverse of the station table: a stored 7 goes to ThrowEnumException rather than falling back
  /// to Idle.
  /// </summary>
  private static global::MetaFiz.EWorkStation Read(global::MetaFiz.EWorkStation value, ProtoReader reader) {
    global::MetaFiz.EWorkStation result = default(global::MetaFiz.EWorkStation);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.EWorkStation.Idle;
    else if(field == 1) result = global::MetaFiz.EWorkStation.Cleaning;
    else if(field == 2) result = global::MetaFiz.EWorkStation.Mashing;
    else if(field == 3) result = global::MetaFiz.EWorkStation.Boiling;
    else if(field == 4) result = global::MetaFiz.EWorkStation.Fermenting;
    else if(field == 5) result = global::MetaFiz.EWorkStation.Packaging;
    else if(field == 6) result = global::MetaFiz.EWorkStation.Tv;
    else reader.ThrowEnumException(typeof(global::MetaFiz.EWorkStation), field);
    return result;
  }
  /// <summary>
  /// Judging types are numbered BestScore 0, AverageScore 1, RepeatingDigits 2 and AllGrownUprum 3,
  /// so Write and Read must change together if any entry moves.
  /// </summary>
  private static void Write(global::MetaFiz.EJudgingType value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.EJudgingType.BestScore) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.EJudgingType.AverageScore) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.EJudgingType.RepeatingDigits) { ProtoWriter.WriteInt32(2, writer); }
    else if(value == global::MetaFiz.EJudgingType.AllGrownUprum) { ProtoWriter.WriteInt32(3, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  /// <summary>
  /// Reads the judging type integer. The result starts at the enum default, each accepted number
  /// replaces it, and numbers above 3 or below 0 go to ThrowEnumException.
  /// </summary>
  private static global::MetaFiz.EJudgingType Read(global::MetaFiz.EJudgingType value, ProtoReader reader) {
    global::MetaFiz.EJudgingType result = default(global::MetaFiz.EJudgingType);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.EJudgingType.BestScore;
    else if(field == 1) result = global::MetaFiz.EJudgingType.AverageScore;
    else if(field == 2) result = global::MetaFiz.EJudgingType.RepeatingDigits;
    else if(field == 3) result = global::MetaFiz.EJudgingType.AllGrownUprum;
    else reader.ThrowEnumException(typeof(global::MetaFiz.EJudgingType), field);
    return result;
  }
}
