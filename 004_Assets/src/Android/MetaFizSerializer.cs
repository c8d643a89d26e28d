using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MetaFizSerializer : TypeModel {
  private static void Write(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle> value, ProtoWriter writer) {
    global::MetaFiz.MetaStyleQuantityPair stylePair = value as global::MetaFiz.MetaStyleQuantityPair;
    if(value is global::MetaFiz.MetaStyleQuantityPair) {
      ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
      SubItemToken token_ = ProtoWriter.StartSubItem(null, writer);
      Write(stylePair, writer);
      ProtoWriter.EndSubItem(token_, writer);
    } else
    if(value.GetType() != typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)) { TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>), value.GetType()); }

    int id = value.Id;
    if(id != -1) {
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt32(id, writer);
    }
    float quantity = value.quantity;
    if(quantity != 0f) {
      ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
      ProtoWriter.WriteSingle(quantity, writer);
    }
  }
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
          if(value != null && !(value is global::MetaFiz.MetaStyleQuantityPair)) {
            global::MetaFiz.MetaStyleQuantityPair subtype = new global::MetaFiz.MetaStyleQuantityPair();
            ProtoReader.NoteObject(subtype, reader);
            value = (global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)ProtoReader.Merge(reader, value, subtype);
          }
          global::MetaFiz.MetaStyleQuantityPair stylePair = ((global::MetaFiz.MetaStyleQuantityPair)(value));
          SubItemToken token_ = ProtoReader.StartSubItem(reader);
          value = Read(stylePair, reader);
          ProtoReader.EndSubItem(token_, reader);
          break;
        }
        default: {
          if(value == null) { TypeModel.ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)); value = null; }
          reader.SkipField();
          break;
        }
      }
    }
    if(value == null) { TypeModel.ThrowCannotCreateInstance(typeof(global::MetaFiz.MetaQuantityPair<global::MetaFiz.MetaStyle>)); value = null; }
    return value;
  }
  private static void Write(global::MetaFiz.DOOptionsProto value, ProtoWriter writer) {
    if(value.GetType() != typeof(global::MetaFiz.DOOptionsProto)) { TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.DOOptionsProto), value.GetType()); }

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
  private static global::MetaFiz.DOOptionsProto Read(global::MetaFiz.DOOptionsProto value, ProtoReader reader) {
    int field;
    while((field = reader.ReadFieldHeader()) > 0) {
      switch(field) {
        case 1: {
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
        default: {
          if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
          reader.SkipField();
          break;
        }
      }
    }
    if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.DOOptionsProto(), reader); }
    return value;
  }
  private static void Write(global::MetaFiz.EChallengeCategory value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.EChallengeCategory.none) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.EChallengeCategory.DailyChallenge) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.EChallengeCategory.StepBasedChallenge) { ProtoWriter.WriteInt32(2, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  private static global::MetaFiz.EChallengeCategory Read(global::MetaFiz.EChallengeCategory value, ProtoReader reader) {
    global::MetaFiz.EChallengeCategory result = default(global::MetaFiz.EChallengeCategory);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.EChallengeCategory.none;
    else if(field == 1) result = global::MetaFiz.EChallengeCategory.DailyChallenge;
    else if(field == 2) result = global::MetaFiz.EChallengeCategory.StepBasedChallenge;
    else reader.ThrowEnumException(typeof(global::MetaFiz.EChallengeCategory), field);
    return result;
  }
  private static void Write(global::MetaFiz.ETutorialStep value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.ETutorialStep.none) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.ETutorialStep.Intro) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.ETutorialStep.JIT) { ProtoWriter.WriteInt32(2, writer); }
    else if(value == global::MetaFiz.ETutorialStep.EmployeesModeButton) { ProtoWriter.WriteInt32(3, writer); }
    else if(value == global::MetaFiz.ETutorialStep.SafetyWarning) { ProtoWriter.WriteInt32(4, writer); }
    else if(value == global::MetaFiz.ETutorialStep.QuickMode) { ProtoWriter.WriteInt32(5, writer); }
    else if(value == global::MetaFiz.ETutorialStep.CraftButton) { ProtoWriter.WriteInt32(6, writer); }
    else if(value == global::MetaFiz.ETutorialStep.Enqueue) { ProtoWriter.WriteInt32(7, writer); }
    else if(value == global::MetaFiz.ETutorialStep.KitMode) { ProtoWriter.WriteInt32(8, writer); }
    else if(value == global::MetaFiz.ETutorialStep.NextPage) { ProtoWriter.WriteInt32(9, writer); }
    else if(value == global::MetaFiz.ETutorialStep.InspectModeButton) { ProtoWriter.WriteInt32(10, writer); }
    else if(value == global::MetaFiz.ETutorialStep.InspectInfo) { ProtoWriter.WriteInt32(11, writer); }
    else if(value == global::MetaFiz.ETutorialStep.Interrupt) { ProtoWriter.WriteInt32(12, writer); }
    else if(value == global::MetaFiz.ETutorialStep.InterruptResume) { ProtoWriter.WriteInt32(13, writer); }
    else if(value == global::MetaFiz.ETutorialStep.InterruptTable) { ProtoWriter.WriteInt32(14, writer); }
    else if(value == global::MetaFiz.ETutorialStep.UpgradeModeButton) { ProtoWriter.WriteInt32(15, writer); }
    else if(value == global::MetaFiz.ETutorialStep.UpgradeButton) { ProtoWriter.WriteInt32(16, writer); }
    else if(value == global::MetaFiz.ETutorialStep.SelectUpgradePage) { ProtoWriter.WriteInt32(17, writer); }
    else if(value == global::MetaFiz.ETutorialStep.SelectUpgradeChain) { ProtoWriter.WriteInt32(18, writer); }
    else if(value == global::MetaFiz.ETutorialStep.SelectUpgradeNode) { ProtoWriter.WriteInt32(19, writer); }
    else if(value == global::MetaFiz.ETutorialStep.UpgradePip) { ProtoWriter.WriteInt32(20, writer); }
    else if(value == global::MetaFiz.ETutorialStep.UpgradeConfirm) { ProtoWriter.WriteInt32(21, writer); }
    else if(value == global::MetaFiz.ETutorialStep.BackToWork) { ProtoWriter.WriteInt32(22, writer); }
    else if(value == global::MetaFiz.ETutorialStep.UpgradeWorkstation) { ProtoWriter.WriteInt32(23, writer); }
    else if(value == global::MetaFiz.ETutorialStep.Complete) { ProtoWriter.WriteInt32(24, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  private static global::MetaFiz.ETutorialStep Read(global::MetaFiz.ETutorialStep value, ProtoReader reader) {
    global::MetaFiz.ETutorialStep result = default(global::MetaFiz.ETutorialStep);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.ETutorialStep.none;
    else if(field == 1) result = global::MetaFiz.ETutorialStep.Intro;
    else if(field == 2) result = global::MetaFiz.ETutorialStep.JIT;
    else if(field == 3) result = global::MetaFiz.ETutorialStep.EmployeesModeButton;
    else if(field == 4) result = global::MetaFiz.ETutorialStep.SafetyWarning;
    else if(field == 5) result = global::MetaFiz.ETutorialStep.QuickMode;
    else if(field == 6) result = global::MetaFiz.ETutorialStep.CraftButton;
    else if(field == 7) result = global::MetaFiz.ETutorialStep.Enqueue;
    else if(field == 8) result = global::MetaFiz.ETutorialStep.KitMode;
    else if(field == 9) result = global::MetaFiz.ETutorialStep.NextPage;
    else if(field == 10) result = global::MetaFiz.ETutorialStep.InspectModeButton;
    else if(field == 11) result = global::MetaFiz.ETutorialStep.InspectInfo;
    else if(field == 12) result = global::MetaFiz.ETutorialStep.Interrupt;
    else if(field == 13) result = global::MetaFiz.ETutorialStep.InterruptResume;
    else if(field == 14) result = global::MetaFiz.ETutorialStep.InterruptTable;
    else if(field == 15) result = global::MetaFiz.ETutorialStep.UpgradeModeButton;
    else if(field == 16) result = global::MetaFiz.ETutorialStep.UpgradeButton;
    else if(field == 17) result = global::MetaFiz.ETutorialStep.SelectUpgradePage;
    else if(field == 18) result = global::MetaFiz.ETutorialStep.SelectUpgradeChain;
    else if(field == 19) result = global::MetaFiz.ETutorialStep.SelectUpgradeNode;
    else if(field == 20) result = global::MetaFiz.ETutorialStep.UpgradePip;
    else if(field == 21) result = global::MetaFiz.ETutorialStep.UpgradeConfirm;
    else if(field == 22) result = global::MetaFiz.ETutorialStep.BackToWork;
    else if(field == 23) result = global::MetaFiz.ETutorialStep.UpgradeWorkstation;
    else if(field == 24) result = global::MetaFiz.ETutorialStep.Complete;
    else reader.ThrowEnumException(typeof(global::MetaFiz.ETutorialStep), field);
    return result;
  }
  private static void Write(global::MetaFiz.EmployeeAttributes value, ProtoWriter writer) {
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
    if(value == null) { ProtoReader.NoteObject(value = new global::MetaFiz.EmployeeAttributes(), reader); }
    return value;
  }
  private static void Write(global::MetaFiz.EBatchState value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.EBatchState.None) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.EBatchState.Interrupt) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.EBatchState.NotEnoughMaterial) { ProtoWriter.WriteInt32(2, writer); }
    else if(value == global::MetaFiz.EBatchState.NotEnoughContainer) { ProtoWriter.WriteInt32(3, writer); }
    else if(value == global::MetaFiz.EBatchState.NoResult) { ProtoWriter.WriteInt32(4, writer); }
    else if(value == global::MetaFiz.EBatchState.NotEnoughEmployees) { ProtoWriter.WriteInt32(5, writer); }
    else if(value == global::MetaFiz.EBatchState.Starting) { ProtoWriter.WriteInt32(6, writer); }
    else if(value == global::MetaFiz.EBatchState.Testing) { ProtoWriter.WriteInt32(7, writer); }
    else if(value == global::MetaFiz.EBatchState.Working) { ProtoWriter.WriteInt32(8, writer); }
    else if(value == global::MetaFiz.EBatchState.Judging) { ProtoWriter.WriteInt32(9, writer); }
    else if(value == global::MetaFiz.EBatchState.Cleanup) { ProtoWriter.WriteInt32(10, writer); }
    else if(value == global::MetaFiz.EBatchState.Success) { ProtoWriter.WriteInt32(11, writer); }
    else if(value == global::MetaFiz.EBatchState.Failure) { ProtoWriter.WriteInt32(12, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  private static global::MetaFiz.EBatchState Read(global::MetaFiz.EBatchState value, ProtoReader reader) {
    global::MetaFiz.EBatchState result = default(global::MetaFiz.EBatchState);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.EBatchState.None;
    else if(field == 1) result = global::MetaFiz.EBatchState.Interrupt;
    else if(field == 2) result = global::MetaFiz.EBatchState.NotEnoughMaterial;
    else if(field == 3) result = global::MetaFiz.EBatchState.NotEnoughContainer;
    else if(field == 4) result = global::MetaFiz.EBatchState.NoResult;
    else if(field == 5) result = global::MetaFiz.EBatchState.NotEnoughEmployees;
    else if(field == 6) result = global::MetaFiz.EBatchState.Starting;
    else if(field == 7) result = global::MetaFiz.EBatchState.Testing;
    else if(field == 8) result = global::MetaFiz.EBatchState.Working;
    else if(field == 9) result = global::MetaFiz.EBatchState.Judging;
    else if(field == 10) result = global::MetaFiz.EBatchState.Cleanup;
    else if(field == 11) result = global::MetaFiz.EBatchState.Success;
    else if(field == 12) result = global::MetaFiz.EBatchState.Failure;
    else reader.ThrowEnumException(typeof(global::MetaFiz.EBatchState), field);
    return result;
  }
  private static void Write(global::MetaFiz.EWorkStation value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.EWorkStation.Empty) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.EWorkStation.Forge) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.EWorkStation.Microscope) { ProtoWriter.WriteInt32(2, writer); }
    else if(value == global::MetaFiz.EWorkStation.Safety) { ProtoWriter.WriteInt32(3, writer); }
    else if(value == global::MetaFiz.EWorkStation.Inspection) { ProtoWriter.WriteInt32(4, writer); }
    else if(value == global::MetaFiz.EWorkStation.ShippingDock) { ProtoWriter.WriteInt32(5, writer); }
    else if(value == global::MetaFiz.EWorkStation.Managers) { ProtoWriter.WriteInt32(6, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  private static global::MetaFiz.EWorkStation Read(global::MetaFiz.EWorkStation value, ProtoReader reader) {
    global::MetaFiz.EWorkStation result = default(global::MetaFiz.EWorkStation);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.EWorkStation.Empty;
    else if(field == 1) result = global::MetaFiz.EWorkStation.Forge;
    else if(field == 2) result = global::MetaFiz.EWorkStation.Microscope;
    else if(field == 3) result = global::MetaFiz.EWorkStation.Safety;
    else if(field == 4) result = global::MetaFiz.EWorkStation.Inspection;
    else if(field == 5) result = global::MetaFiz.EWorkStation.ShippingDock;
    else if(field == 6) result = global::MetaFiz.EWorkStation.Managers;
    else reader.ThrowEnumException(typeof(global::MetaFiz.EWorkStation), field);
    return result;
  }
  private static void Write(global::MetaFiz.EJudgingType value, ProtoWriter writer) {
    ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
    if(value == global::MetaFiz.EJudgingType.Good) { ProtoWriter.WriteInt32(0, writer); }
    else if(value == global::MetaFiz.EJudgingType.Fix) { ProtoWriter.WriteInt32(1, writer); }
    else if(value == global::MetaFiz.EJudgingType.Destroy) { ProtoWriter.WriteInt32(2, writer); }
    else if(value == global::MetaFiz.EJudgingType.Inspect) { ProtoWriter.WriteInt32(3, writer); }
    else ProtoWriter.ThrowEnumException(writer, value);
  }
  private static global::MetaFiz.EJudgingType Read(global::MetaFiz.EJudgingType value, ProtoReader reader) {
    global::MetaFiz.EJudgingType result = default(global::MetaFiz.EJudgingType);
    int field = reader.ReadInt32();
    if(field == 0) result = global::MetaFiz.EJudgingType.Good;
    else if(field == 1) result = global::MetaFiz.EJudgingType.Fix;
    else if(field == 2) result = global::MetaFiz.EJudgingType.Destroy;
    else if(field == 3) result = global::MetaFiz.EJudgingType.Inspect;
    else reader.ThrowEnumException(typeof(global::MetaFiz.EJudgingType), field);
    return result;
  }
}
