/*
 * Converts a MetaFiz.MetaEvent to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, as one part of a partial TypeModel. Write emits fields 1 to 41 in
 * ascending order and leaves out any field that holds the value this code treats as skippable.
 * Each event entry is nested as a length-delimited sub-message written by the EventEntry overload
 * of Write. Read loops over field headers until the current message ends, creating the event on
 * the first header and registering it with NoteObject. It then assigns each known field, appends
 * repeated values to any arrays already present, and skips unknown numbers. The two methods must
 * agree on field numbers and wire types for a round trip to hold.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MetaFizSerializer : TypeModel {
    /// <summary>
    /// Writes obj to dest field by field, in ascending field-number order. obj must not be null,
    /// since GetType is called on it first. A field equal to its skip value produces no bytes, so
    /// an event whose every field sits at those values serialises to an empty message.
    /// </summary>
    private static void Write(global::MetaFiz.MetaEvent obj, ProtoWriter dest) {
        // Only the exact MetaEvent type is accepted. A derived instance throws instead of being
        // written with just the base fields, because this layout writes no subtype marker.
        if (obj.GetType() != typeof(global::MetaFiz.MetaEvent)) TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaEvent), obj.GetType());
        bool vis = obj.visibleBeforeOpen;
        // For this boolean the skipped value is true, so only false reaches the stream. Read
        // assigns field 1 only when it is present, so true comes back only if the object being
        // read into already holds true.
        if(!vis) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(vis, dest);
        }
        bool vis2 = obj.visibleAfterClose;
        // Same rule as field 1: only false is written.
        if(!vis2) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(vis2, dest);
        }
        string description = obj.description;
        // Null strings are left out. An empty string is not null, so it is written as a
        // zero-length field 3.
        if (description != null)
        {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(description, dest);
        }
        int yearStart = obj.validYearBeginInclusive;
        // -1 is the skipped value for the start year, so any other value, including 0, is written.
        if(yearStart != -1) {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(yearStart, dest);
        }
        int yearEnd = obj.validYearEndInclusive;
        // The end year uses the same -1 skip value as the start year.
        if(yearEnd != -1) {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt32(yearEnd, dest);
        }
        float openMonth = obj.openMonth;
        // Float comparisons here are exact. 1F is skipped but 0.99999994F is written, and NaN
        // never equals 1F, so a NaN month is always written.
        if(openMonth != 1F) {
                ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(openMonth, dest);
        }
        float closeMonth = obj.closeMonth;
        // The close month is skipped at 13F, unlike the open month at 1F, so the two bounds have
        // different omitted values.
        if(closeMonth != 13F) {
                ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(closeMonth, dest);
        }
        float chanceToOpen = obj.chanceToOpen;
        // A chance of exactly 1F is left out; any other value, including 0F, is written.
        if(chanceToOpen != 1F) {
                ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(chanceToOpen, dest);
        }
        float visibleMonth = obj.visibleAtMonths;
        // -1F is the skip value here, so 0F is written.
        if(visibleMonth != -1F) {
                ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(visibleMonth, dest);
        }
        int entryFee = obj.entryFee;
        // Entry fee and units required are both skipped at 0.
        if(entryFee != 0) {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
                ProtoWriter.WriteInt32(entryFee, dest);
        }
        int unitsRequiered = obj.unitsRequired;
        if(unitsRequiered != 0) {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
                ProtoWriter.WriteInt32(unitsRequiered, dest);
        }
        int styleRequired = obj.styleRequired;
        // Style is skipped at -1, not 0, so style 0 is written explicitly.
        if(styleRequired != -1) {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, dest);
                ProtoWriter.WriteInt32(styleRequired, dest);
        }
        float scoreToWinMin = obj.scoreToWinMin;
        // -0F compares equal to 0F, so a negative-zero score is omitted and reads back as whatever
        // the target object holds.
        if(scoreToWinMin != 0F) {
                ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(scoreToWinMin, dest);
        }
        float scoreToWinMax = obj.scoreToWinMax;
        if(scoreToWinMax != 0F) {
                ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(scoreToWinMax, dest);
        }
        int numTimesWinnable = obj.numTimesWinnable;
        // Times winnable is skipped at 1. The three counts that follow are skipped at -1, and
        // times opened (field 40) at 0.
        if(numTimesWinnable != 1) {
                ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
                ProtoWriter.WriteInt32(numTimesWinnable, dest);
        }
        int numTimesEnterable = obj.numTimesEnterable;
        if(numTimesEnterable != -1) {
                ProtoWriter.WriteFieldHeader(16, WireType.Variant, dest);
                ProtoWriter.WriteInt32(numTimesEnterable, dest);
        }
        int numTimesOpenable = obj.numTimesOpenable;
        if(numTimesOpenable != -1) {
                ProtoWriter.WriteFieldHeader(17, WireType.Variant, dest);
                ProtoWriter.WriteInt32(numTimesOpenable, dest);
        }
        int numTimesEnterablePerCycle = obj.numTimesEnterablePerCycle;
        if(numTimesEnterablePerCycle != -1) {
                ProtoWriter.WriteFieldHeader(18, WireType.Variant, dest);
                ProtoWriter.WriteInt32(numTimesEnterablePerCycle, dest);
        }
        // Judge ids are written unpacked: every element gets its own field 19 header followed by a
        // varint, and zero elements are written too. For {4, 0} the output is header 19, 4, header
        // 19, 0. Read accepts this form as well as the packed one.
        int[] judges = obj.judgesTasteProfileIds;
        if (judges != null)
        {
            for(int i = 0; i < judges.Length; i++) {
                int judgesTasteProfileIds = judges[i];
                    ProtoWriter.WriteFieldHeader(19, WireType.Variant, dest);
                    ProtoWriter.WriteInt32(judgesTasteProfileIds, dest);
            }
        }
        global::MetaFiz.EJudgingType judType = obj.judgingType;
        // BestScore is the skipped value.
        if(judType != global::MetaFiz.EJudgingType.BestScore) {
                // The header is written before the switch. A value outside the four named members
                // therefore throws from ThrowEnumException after field 20's header is already in
                // dest.
                ProtoWriter.WriteFieldHeader(20, WireType.Variant, dest);
            global::MetaFiz.EJudgingType x = judType;
            // Each member is written as a fixed wire number from 0 to 3, not as the enum's
            // underlying value. Read maps the same numbers back, so the numbers on both sides must
            // stay in step.
            switch(x) {
                case global::MetaFiz.EJudgingType.BestScore: ProtoWriter.WriteInt32(0, dest); break;
                case global::MetaFiz.EJudgingType.AverageScore: ProtoWriter.WriteInt32(1, dest); break;
                case global::MetaFiz.EJudgingType.RepeatingDigits: ProtoWriter.WriteInt32(2, dest); break;
                case global::MetaFiz.EJudgingType.AllGrownUprum: ProtoWriter.WriteInt32(3, dest); break;
                default: ProtoWriter.ThrowEnumException(dest ,judType); break;
            }
        }
        bool isDynamic = obj.isDynamicEvent;
        // isDynamicEvent is written only when false.
        if(!isDynamic) {
                ProtoWriter.WriteFieldHeader(21, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(isDynamic, dest);
        }
        float dynGoldFactor = obj.dynamicGoldRewardFactor;
        // The dynamic factors in fields 22 to 24 and 26 to 28 are each skipped at exactly 0F.
        if(dynGoldFactor != 0F) {
                ProtoWriter.WriteFieldHeader(22, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(dynGoldFactor, dest);
        }
        float dynUnitFactor = obj.dynamicUnitsRequiredFactor;
        if(dynUnitFactor != 0F) {
                ProtoWriter.WriteFieldHeader(23, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(dynUnitFactor, dest);
        }
        float dynEntryFactor = obj.dynamicEntryFeeFactor;
        if(dynEntryFactor != 0F) {
                ProtoWriter.WriteFieldHeader(24, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(dynEntryFactor, dest);
        }
        bool dynamicRequireRandomStyle = obj.dynamicRequireRandomStyle;
        // Unlike the other dynamic flag below, this boolean is written only when true, so false is
        // its omitted value.
        if(dynamicRequireRandomStyle) {
                ProtoWriter.WriteFieldHeader(25, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(dynamicRequireRandomStyle, dest);
        }
        float dynamicOpenDuration = obj.dynamicOpenDurationMonths;
        if(dynamicOpenDuration != 0F) {
                ProtoWriter.WriteFieldHeader(26, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(dynamicOpenDuration, dest);
        }
        float dynQRangeMinFact = obj.dynamicQualityRangeMinFactor;
        if(dynQRangeMinFact != 0F) {
                ProtoWriter.WriteFieldHeader(27, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(dynQRangeMinFact, dest);
        }
        float dynQRangeMaxFact = obj.dynamicQualityRangeMaxFactor;
        if(dynQRangeMaxFact != 0F) {
                ProtoWriter.WriteFieldHeader(28, WireType.Fixed32, dest);
                ProtoWriter.WriteSingle(dynQRangeMaxFact, dest);
        }
        bool dynamicUseRangeToSetBoth = obj.dynamicUseRangeToSetBothLowAndHigh;
        // Written only when false, like field 21.
        if(!dynamicUseRangeToSetBoth) {
                ProtoWriter.WriteFieldHeader(29, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(dynamicUseRangeToSetBoth, dest);
        }
        int rewardIid = obj.rewardIdToBeGivenOnFirstOpen;
        // -1 is skipped for this reward id, and also for the after-messages reward id in field 41.
        if(rewardIid != -1) {
                ProtoWriter.WriteFieldHeader(30, WireType.Variant, dest);
                ProtoWriter.WriteInt32(rewardIid, dest);
        }
        string overrideRewardDescription = obj.overrideRewardDescription;
        // Null is skipped; empty strings are written.
        if (overrideRewardDescription != null)
        {
                ProtoWriter.WriteFieldHeader(31, WireType.String, dest);
                ProtoWriter.WriteString(overrideRewardDescription, dest);
        }
        bool notifyPlayer = obj.notifyOnOpen;
        // notifyOnOpen is written only when false.
        if(!notifyPlayer) {
                ProtoWriter.WriteFieldHeader(32, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(notifyPlayer, dest);
        }
        string msgTitle = obj.messageTitle;
        // A null title is left out of the stream.
        if (msgTitle != null)
        {
                ProtoWriter.WriteFieldHeader(33, WireType.String, dest);
                ProtoWriter.WriteString(msgTitle, dest);
        }
        // Each non-null message becomes its own field 34 entry in array order. Null elements are
        // dropped, so {"a", null, "b"} reads back as {"a", "b"} and later indices shift down.
        string[] avail = obj.availableMessages;
        if (avail != null)
        {
            for(int i = 0; i < avail.Length; i++) {
                string availableMessage = avail[i];
                if (availableMessage != null)
                {
                    ProtoWriter.WriteFieldHeader(34, WireType.String, dest);
                    ProtoWriter.WriteString(availableMessage, dest);
                }
            }
        }
        string[] msgsSuccess = obj.successMessages;
        // Same per-element layout as field 34, under field 35.
        if (msgsSuccess != null)
        {
            for(int i = 0; i < msgsSuccess.Length; i++) {
                string successMessage = msgsSuccess[i];
                if (successMessage != null)
                {
                    ProtoWriter.WriteFieldHeader(35, WireType.String, dest);
                    ProtoWriter.WriteString(successMessage, dest);
                }
            }
        }
        string[] msgsFailure = obj.failureMessages;
        // Same per-element layout again, under field 36.
        if (msgsFailure != null)
        {
            for(int i = 0; i < msgsFailure.Length; i++) {
                string failureMessage = msgsFailure[i];
                if (failureMessage != null)
                {
                    ProtoWriter.WriteFieldHeader(36, WireType.String, dest);
                    ProtoWriter.WriteString(failureMessage, dest);
                }
            }
        }
        // Each non-null entry is framed as a length-delimited sub-message. StartSubItem opens the
        // frame, the EventEntry overload of Write fills it, and EndSubItem closes it with the
        // returned token. The three calls must stay paired in this order, or the length prefix is
        // wrong.
        global::MetaFiz.EventEntry[] entries = obj.entries;
        if (entries != null)
        {
            for(int i = 0; i < entries.Length; i++) {
                global::MetaFiz.EventEntry entry = entries[i];
                if (entry != null)
                {
                    ProtoWriter.WriteFieldHeader(37, WireType.String, dest);
                    SubItemToken entryToken = ProtoWriter.StartSubItem(entry, dest);
                    Write(entry, dest);
                    ProtoWriter.EndSubItem(entryToken, dest);
                }
            }
        }
        bool isOpen = obj.isOpen;
        // isOpen and openAttempted are written only when true.
        if(isOpen) {
                ProtoWriter.WriteFieldHeader(38, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(isOpen, dest);
        }
        bool openAttempted = obj.openAttempted;
        if(openAttempted) {
                ProtoWriter.WriteFieldHeader(39, WireType.Variant, dest);
                ProtoWriter.WriteBoolean(openAttempted, dest);
        }
        int numOpened = obj.numTimesOpened;
        // A times-opened count of 0 is omitted.
        if(numOpened != 0) {
                ProtoWriter.WriteFieldHeader(40, WireType.Variant, dest);
                ProtoWriter.WriteInt32(numOpened, dest);
        }
        int rewardafterMessage = obj.rewardIdToBeGivenOnFirstOpenAfterMessages;
        if(rewardafterMessage != -1) {
                ProtoWriter.WriteFieldHeader(41, WireType.Variant, dest);
                ProtoWriter.WriteInt32(rewardafterMessage, dest);
        }
    }
    /// <summary>
    /// Reads fields from source into obj, or into a new MetaEvent when obj is null, and returns the
    /// result. Passing an existing object merges into it: scalar fields present in the data
    /// overwrite, absent ones keep their current values, and repeated fields are appended.
    /// </summary>
    private static global::MetaFiz.MetaEvent Read(global::MetaFiz.MetaEvent obj, ProtoReader source) {
        int field;
        // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop.
        // Fields may arrive in any order, and a field seen twice keeps its last value.
        while((field = source.ReadFieldHeader()) > 0) {
            switch (field) {
                case 1: {
                    // Every case creates the event on first need and passes it to NoteObject
                    // before assigning anything. This records the new object with the reader for
                    // reference tracking.
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    bool val = (bool)(source.ReadBoolean());
            obj.visibleBeforeOpen = val;
                    break;
                }
                case 2: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    bool val = (bool)(source.ReadBoolean());
            obj.visibleAfterClose = val;
                    break;
                }
                case 3: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    string val = source.ReadString();
                    // A null result from ReadString leaves the current description unchanged.
                    if (val != null) obj.description = val;
                    break;
                }
                case 4: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.validYearBeginInclusive = val;
                    break;
                }
                case 5: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.validYearEndInclusive = val;
                    break;
                }
                case 6: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.openMonth = val;
                    break;
                }
                case 7: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.closeMonth = val;
                    break;
                }
                case 8: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.chanceToOpen = val;
                    break;
                }
                case 9: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.visibleAtMonths = val;
                    break;
                }
                case 10: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.entryFee = val;
                    break;
                }
                case 11: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.unitsRequired = val;
                    break;
                }
                case 12: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.styleRequired = val;
                    break;
                }
                case 13: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.scoreToWinMin = val;
                    break;
                }
                case 14: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.scoreToWinMax = val;
                    break;
                }
                case 15: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.numTimesWinnable = val;
                    break;
                }
                case 16: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.numTimesEnterable = val;
                    break;
                }
                case 17: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.numTimesOpenable = val;
                    break;
                }
                case 18: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.numTimesEnterablePerCycle = val;
                    break;
                }
                case 19: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    // Ids gathered in this case are appended to whatever array the object already
                    // holds, not substituted for it.
                    int[] orig = obj.judgesTasteProfileIds;
                    int[] newArr;
                    List<int> valist;
            valist = new List<int>();
            // Unpacked data is read as one varint per header, using TryReadFieldHeader to consume
            // further headers only while they carry the same field number. A packed field arrives
            // as WireType.String: a length-delimited block read until HasSubValue reports no more
            // varints.
            if(source.WireType != WireType.String) {
                    int num = source.FieldNumber;
                    do {
                        int i8 = (int)(source.ReadInt32());
                        valist.Add(i8);
                    } while (source.TryReadFieldHeader(num));
            } else {
                    SubItemToken arrayToken = ProtoReader.StartSubItem(source);
                    while (true)
                    {
                        if (!ProtoReader.HasSubValue(WireType.Variant, source)) break;
                        int i8 = (int)(source.ReadInt32());
                        valist.Add(i8);
                    }
                    ProtoReader.EndSubItem(arrayToken, source);
            }
                    // If the object already holds ids, an array of the combined length is built.
                    // For example, existing {7} plus read {2, 3} gives {7, 2, 3]. A later,
                    // non-adjacent run of field 19 comes back through this case and is appended as
                    // well.
                    if (orig == null || orig.Length == 0) { newArr = valist.ToArray(); }
                    else
                    {
                        int origLen = orig.Length;
                        newArr = new int[origLen + valist.Count];
                        Array.Copy(orig, newArr, origLen);
                        (valist).CopyTo(newArr, origLen);
                    }
            // The array reference is replaced, so any outside holder of the old array does not see
            // the new ids.
            obj.judgesTasteProfileIds = newArr;
                    break;
                }
                case 20: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    // Only wire numbers 0 to 3 are mapped. Any other value throws through
                    // ThrowEnumException instead of storing an undefined member.
                    int i = source.ReadInt32();
                    switch (i) {
                        case 0: obj.judgingType = global::MetaFiz.EJudgingType.BestScore; break;
                        case 1: obj.judgingType = global::MetaFiz.EJudgingType.AverageScore; break;
                        case 2: obj.judgingType = global::MetaFiz.EJudgingType.RepeatingDigits; break;
                        case 3: obj.judgingType = global::MetaFiz.EJudgingType.AllGrownUprum; break;
                        default: source.ThrowEnumException(typeof(global::MetaFiz.EJudgingType), i); break;
                    }
                    break;
                }
                case 21: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    bool val = (bool)(source.ReadBoolean());
            obj.isDynamicEvent = val;
                    break;
                }
                case 22: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.dynamicGoldRewardFactor = val;
                    break;
                }
                case 23: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.dynamicUnitsRequiredFactor = val;
                    break;
                }
                case 24: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.dynamicEntryFeeFactor = val;
                    break;
                }
                case 25: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    bool val = (bool)(source.ReadBoolean());
            obj.dynamicRequireRandomStyle = val;
                    break;
                }
                case 26: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.dynamicOpenDurationMonths = val;
                    break;
                }
                case 27: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.dynamicQualityRangeMinFactor = val;
                    break;
                }
                case 28: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    float val = (float)(source.ReadSingle());
            obj.dynamicQualityRangeMaxFactor = val;
                    break;
                }
                case 29: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    bool val = (bool)(source.ReadBoolean());
            obj.dynamicUseRangeToSetBothLowAndHigh = val;
                    break;
                }
                case 30: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.rewardIdToBeGivenOnFirstOpen = val;
                    break;
                }
                case 31: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    string val = source.ReadString();
                    // A null read leaves the override description as it was.
                    if (val != null) obj.overrideRewardDescription = val;
                    break;
                }
                case 32: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    bool val = (bool)(source.ReadBoolean());
            obj.notifyOnOpen = val;
                    break;
                }
                case 33: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    string val = source.ReadString();
                    // A null read keeps the current title.
                    if (val != null) obj.messageTitle = val;
                    break;
                }
                case 34: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    string[] orig = obj.availableMessages;
                    string[] newArr;
                    List<string> valist = new List<string>();
                    // The run continues while the next header is field 34 again, so consecutive
                    // messages are collected in one pass. The do loop always reads at least one,
                    // because this case was entered on such a header.
                    int num24 = source.FieldNumber;
                    do {
                        string i23 = source.ReadString();
                        valist.Add(i23);
                    } while (source.TryReadFieldHeader(num24));
                    // New messages are appended after any existing ones, in the same way as the
                    // judge ids.
                    if (orig == null || orig.Length == 0) { newArr = valist.ToArray(); }
                    else
                    {
                        int origLen = orig.Length;
                        newArr = new string[origLen + valist.Count];
                        Array.Copy(orig, newArr, origLen);
                        (valist).CopyTo(newArr, origLen);
                    }
            obj.availableMessages = newArr;
                    break;
                }
                case 35: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    string[] orig = obj.successMessages;
                    string[] newArr;
                    List<string> valist = new List<string>();
                    // Gathers consecutive field 35 headers and appends them, exactly as for field
                    // 34.
                    int num26 = source.FieldNumber;
                    do {
                        string i25 = source.ReadString();
                        valist.Add(i25);
                    } while (source.TryReadFieldHeader(num26));
                    if (orig == null || orig.Length == 0) { newArr = valist.ToArray(); }
                    else
                    {
                        int origLen = orig.Length;
                        newArr = new string[origLen + valist.Count];
                        Array.Copy(orig, newArr, origLen);
                        (valist).CopyTo(newArr, origLen);
                    }
            obj.successMessages = newArr;
                    break;
                }
                case 36: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    string[] orig = obj.failureMessages;
                    string[] newArr;
                    List<string> valist = new List<string>();
                    // Gathers consecutive field 36 headers and appends them, exactly as for field
                    // 34.
                    int num28 = source.FieldNumber;
                    do {
                        string i27 = source.ReadString();
                        valist.Add(i27);
                    } while (source.TryReadFieldHeader(num28));
                    if (orig == null || orig.Length == 0) { newArr = valist.ToArray(); }
                    else
                    {
                        int origLen = orig.Length;
                        newArr = new string[origLen + valist.Count];
                        Array.Copy(orig, newArr, origLen);
                        (valist).CopyTo(newArr, origLen);
                    }
            obj.failureMessages = newArr;
                    break;
                }
                case 37: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    global::MetaFiz.EventEntry[] orig = obj.entries;
                    global::MetaFiz.EventEntry[] newArr;
                    List<global::MetaFiz.EventEntry> valist = new List<global::MetaFiz.EventEntry>();
                    int num30 = source.FieldNumber;
                    do {
                        // Each entry is its own length-delimited frame. StartSubItem bounds the
                        // reader to that frame, the EventEntry overload of Read called with null
                        // builds a fresh entry, and EndSubItem returns the reader to the outer
                        // message.
                        SubItemToken entryToken = ProtoReader.StartSubItem(source);
                        global::MetaFiz.EventEntry i29 = Read((global::MetaFiz.EventEntry)null, source);
                        ProtoReader.EndSubItem(entryToken, source);
                        valist.Add(i29);
                    } while (source.TryReadFieldHeader(num30));
                    // Read entries are appended after any entries the object already holds.
                    if (orig == null || orig.Length == 0) { newArr = valist.ToArray(); }
                    else
                    {
                        int origLen = orig.Length;
                        newArr = new global::MetaFiz.EventEntry[origLen + valist.Count];
                        Array.Copy(orig, newArr, origLen);
                        (valist).CopyTo(newArr, origLen);
                    }
            obj.entries = newArr;
                    break;
                }
                case 38: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    bool val = (bool)(source.ReadBoolean());
            obj.isOpen = val;
                    break;
                }
                case 39: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    bool val = (bool)(source.ReadBoolean());
            obj.openAttempted = val;
                    break;
                }
                case 40: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.numTimesOpened = val;
                    break;
                }
                case 41: {
                    if(obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                    int val = (int)(source.ReadInt32());
            obj.rewardIdToBeGivenOnFirstOpenAfterMessages = val;
                    break;
                }
                // Unknown field numbers are skipped whole by SkipField, so data carrying extra
                // fields still reads. The event is created even here, so input containing only
                // unknown fields still yields an object.
                default: {
                    if (obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
                     source.SkipField(); break;
                }
            }
        }
            // An empty message creates the event here, so the method returns a non-null object.
            if (obj == null) ProtoReader.NoteObject(obj = new global::MetaFiz.MetaEvent(), source);
        return obj;
    }
}
