/*
 * Serializes a MetaFiz.MetaReward into protobuf wire format through protobuf-net's ProtoWriter, as
 * one partial piece of a TypeModel subclass. Fields are emitted in ascending field-number order
 * from 2 to 39, and each value is checked against its default before a header is written, so
 * defaults take no bytes on the wire. Integer arrays are written element by element, each with its
 * own field header. The nested TimedEventSetVisible entries go through a matching Write overload,
 * wrapped in a length-delimited sub-item.
 */
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MetaFizSerializer : TypeModel {
    private static void Write(MetaFiz.MetaReward reward, ProtoWriter writer) {
        // The check is an exact type match rather than an assignability test, so an instance of
        // any class derived from MetaReward is handed to ThrowUnexpectedSubtype with the expected
        // and actual types instead of being serialized as the base shape.
        if (reward.GetType() != typeof(MetaFiz.MetaReward)) {
            ThrowUnexpectedSubtype(typeof(MetaFiz.MetaReward), reward.GetType());
        }
        // A bool is only written when true, so false and an absent field look the same to a
        // reader. With protobuf-net's variant encoding, true becomes the tag byte 16 (field 2
        // shifted left three bits, wire type 0) followed by the byte 1.
        bool showNotification = reward.showNotification;
        if (showNotification) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(showNotification, writer);
        }
        // Zero is the skipped default for softPrice, softCash and storageAdded. For example,
        // softPrice = 5 writes the tag 56 ((7 << 3) | 0) and then the varint 5, while softPrice =
        // 0 writes nothing.
        int softPrice = reward.softPrice;
        if (softPrice != 0) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(softPrice, writer);
        }
        int softCash = reward.softCash;
        if (softCash != 0) {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(softCash, writer);
        }
        // Every int[] field follows the same rule: a null array is skipped and an empty array
        // produces no bytes. The two cases therefore cannot be told apart once written.
        int[] metaItemIds = reward.metaItemIds;
        if (metaItemIds != null) {
            // Repeated values are written unpacked, with one header per element rather than a
            // single length-prefixed block. For example, metaItemIds = {3, 4} emits tag 72, varint
            // 3, tag 72, varint 4. Element order is preserved, and it is the only thing that keeps
            // metaItemIds and metaItemQuantities aligned by index, because the two arrays are
            // written as separate fields.
            foreach (int value in metaItemIds) {
                ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] metaItemQuantities = reward.metaItemQuantities;
        if (metaItemQuantities != null) {
            foreach (int value in metaItemQuantities) {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] equipmentsVisible = reward.equipmentsVisible;
        if (equipmentsVisible != null) {
            foreach (int value in equipmentsVisible) {
                ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] equipmentsUnlocked = reward.equipmentsUnlocked;
        if (equipmentsUnlocked != null) {
            foreach (int value in equipmentsUnlocked) {
                ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] marketplacesVisible = reward.marketplacesVisible;
        if (marketplacesVisible != null) {
            foreach (int value in marketplacesVisible) {
                ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] marketplacesUnlocked = reward.marketplacesUnlocked;
        if (marketplacesUnlocked != null) {
            foreach (int value in marketplacesUnlocked) {
                ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] marketplacesNonVisible = reward.marketplacesNonVisible;
        if (marketplacesNonVisible != null) {
            foreach (int value in marketplacesNonVisible) {
                ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] employeesVisible = reward.employeesVisible;
        if (employeesVisible != null) {
            foreach (int value in employeesVisible) {
                ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] employeesUnlocked = reward.employeesUnlocked;
        if (employeesUnlocked != null) {
            foreach (int value in employeesUnlocked) {
                ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] eventsVisible = reward.eventsVisible;
        if (eventsVisible != null) {
            foreach (int value in eventsVisible) {
                ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] eventsNonVisible = reward.eventsNonVisible;
        if (eventsNonVisible != null) {
            foreach (int value in eventsNonVisible) {
                ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        // This field differs from the int arrays around it because it holds nested messages, and
        // it sits between fields 19 and 21 so that ascending field order is kept. Its elements use
        // wire type String, which is the length-delimited type, so each one is framed with a
        // length.
        MetaFiz.TimedEventSetVisible[] eventsVisibleLater = reward.eventsVisibleLater;
        if (eventsVisibleLater != null) {
            foreach (MetaFiz.TimedEventSetVisible timedEvent in eventsVisibleLater) {
                // Null entries inside the array are dropped silently. A reader therefore gets a
                // shorter list, and the positions of the remaining entries shift down.
                if (timedEvent != null) {
                    ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
                    // StartSubItem opens a length-delimited frame, and the token it returns must
                    // be passed to the matching EndSubItem after the nested Write call. Skipping
                    // or reordering these calls would leave the nested message unframed and
                    // corrupt every field that follows.
                    SubItemToken token = ProtoWriter.StartSubItem(timedEvent, writer);
                    Write(timedEvent, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        int[] itemsVisible = reward.itemsVisible;
        if (itemsVisible != null) {
            foreach (int value in itemsVisible) {
                ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] itemsUnlocked = reward.itemsUnlocked;
        if (itemsUnlocked != null) {
            foreach (int value in itemsUnlocked) {
                ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] itemShopSetsVisible = reward.itemShopSetsVisible;
        if (itemShopSetsVisible != null) {
            foreach (int value in itemShopSetsVisible) {
                ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] scrapSetsVisible = reward.scrapSetsVisible;
        if (scrapSetsVisible != null) {
            foreach (int value in scrapSetsVisible) {
                ProtoWriter.WriteFieldHeader(24, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] recipesVisible = reward.recipesVisible;
        if (recipesVisible != null) {
            foreach (int value in recipesVisible) {
                ProtoWriter.WriteFieldHeader(25, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] recipesUnlocked = reward.recipesUnlocked;
        if (recipesUnlocked != null) {
            foreach (int value in recipesUnlocked) {
                ProtoWriter.WriteFieldHeader(26, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] recipesNonVisible = reward.recipesNonVisible;
        if (recipesNonVisible != null) {
            foreach (int value in recipesNonVisible) {
                ProtoWriter.WriteFieldHeader(27, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] recipesLocked = reward.recipesLocked;
        if (recipesLocked != null) {
            foreach (int value in recipesLocked) {
                ProtoWriter.WriteFieldHeader(28, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] recipeScrapsGiven = reward.recipeScrapsGiven;
        if (recipeScrapsGiven != null) {
            foreach (int value in recipeScrapsGiven) {
                ProtoWriter.WriteFieldHeader(29, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] challengesUnlocked = reward.challengesUnlocked;
        if (challengesUnlocked != null) {
            foreach (int value in challengesUnlocked) {
                ProtoWriter.WriteFieldHeader(30, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] challengesVisible = reward.challengesVisible;
        if (challengesVisible != null) {
            foreach (int value in challengesVisible) {
                ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] challengesNotSecret = reward.challengesNotSecret;
        if (challengesNotSecret != null) {
            foreach (int value in challengesNotSecret) {
                ProtoWriter.WriteFieldHeader(32, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] challengesRecommended = reward.challengesRecommended;
        if (challengesRecommended != null) {
            foreach (int value in challengesRecommended) {
                ProtoWriter.WriteFieldHeader(33, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        int[] outfitsUnlocked = reward.outfitsUnlocked;
        if (outfitsUnlocked != null) {
            foreach (int value in outfitsUnlocked) {
                ProtoWriter.WriteFieldHeader(34, WireType.Variant, writer);
                ProtoWriter.WriteInt32(value, writer);
            }
        }
        // Here the sentinel for "not set" is -1 rather than 0, so a pointsToRewardId of 0 is
        // written like any other value, and only -1 is omitted.
        int pointsToRewardId = reward.pointsToRewardId;
        if (pointsToRewardId != -1) {
            ProtoWriter.WriteFieldHeader(35, WireType.Variant, writer);
            ProtoWriter.WriteInt32(pointsToRewardId, writer);
        }
        MetaFiz.EScene setSceneTo = reward.setSceneTo;
        // The default enum value is the member with numeric value 0, and it is skipped just as
        // zero integers are.
        if (setSceneTo != default(MetaFiz.EScene)) {
            ProtoWriter.WriteFieldHeader(36, WireType.Variant, writer);
            // The field header is written before the range check runs. When the value is out of
            // range, ThrowEnumException is called after the header is already in the stream.
            int sceneValue = (int)setSceneTo;
            // Only numeric values 0 through 4 are accepted for EScene. A value outside that range,
            // such as one cast from an arbitrary int, goes to ThrowEnumException instead of being
            // written.
            if (sceneValue >= 0 && sceneValue <= 4) {
                ProtoWriter.WriteInt32(sceneValue, writer);
            } else {
                ProtoWriter.ThrowEnumException(writer, setSceneTo);
            }
        }
        int storageAdded = reward.storageAdded;
        if (storageAdded != 0) {
            ProtoWriter.WriteFieldHeader(37, WireType.Variant, writer);
            ProtoWriter.WriteInt32(storageAdded, writer);
        }
        MetaFiz.ESpecialRewardType special = reward.special;
        if (special != default(MetaFiz.ESpecialRewardType)) {
            ProtoWriter.WriteFieldHeader(38, WireType.Variant, writer);
            int specialValue = (int)special;
            // ESpecialRewardType follows the same pattern as setSceneTo, with an accepted range of
            // 0 through 7. Value 0 never reaches this check because the default test above already
            // filtered it out.
            if (specialValue >= 0 && specialValue <= 7) {
                ProtoWriter.WriteInt32(specialValue, writer);
            } else {
                ProtoWriter.ThrowEnumException(writer, special);
            }
        }
        // Only null is treated as absent for overrideDescription. An empty string is still
        // written, as a header with a zero length, so a reader can tell an empty description from
        // one that was never set.
        string overrideDescription = reward.overrideDescription;
        if (overrideDescription != null) {
            ProtoWriter.WriteFieldHeader(39, WireType.String, writer);
            ProtoWriter.WriteString(overrideDescription, writer);
        }
    }
}
