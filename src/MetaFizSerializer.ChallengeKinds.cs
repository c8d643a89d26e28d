/*
 * Static Write and Read routines encode and decode several challenge condition classes in the
 * protocol buffers wire format, through protobuf-net's ProtoWriter and ProtoReader, as part of a
 * TypeModel subclass. Each Write first refuses any subtype of its class. It then emits each member
 * under a fixed field number, leaving out integers and floats equal to -1, a NotBegun tutorial
 * step, a false flag and null arrays. Each Read loops over field headers, creates its target the
 * first time it needs one, assigns members by field number in whatever order they arrive and skips
 * numbers it does not know. The routines share no state beyond the reader or writer passed in, and
 * Read and Write for the same class agree only through the field numbers and wire types both use.
 */
using MetaFiz;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

public sealed partial class MetaFizSerializer : TypeModel {

    /// <summary>
    /// Decodes one MetaChallengeBeerBatch message: field numbers 1 to 4 are read as varint Int32
    /// values into the four threshold members, and anything else is skipped. If a is non-null, the
    /// fields are merged into that existing instance, so members absent from the stream keep their
    /// current values. If a is null, a new instance is created and returned.
    /// </summary>
    private static MetaChallengeBeerBatch Read(MetaChallengeBeerBatch a, ProtoReader b) {
        int num;
        // ReadFieldHeader returns the next field number, or 0 once the message or stream ends, so
        // the loop runs until no fields remain. A field that appears twice simply overwrites the
        // earlier value.
        while ((num = b.ReadFieldHeader()) > 0) {
            int num2;
            // Field 1 is handled in the final else branch, after 2, 3, 4 and the unknown-number
            // case. Each of those ends with continue, so control goes straight back to the header
            // read.
            if (num != 1) {
                if (num == 2) {
                    // The target is built lazily inside each branch rather than once up front. A
                    // caller-supplied instance is used as is, and NoteObject registers a new one
                    // with the reader as soon as it exists, before any member is assigned.
                    if (a == null) {
                        MetaChallengeBeerBatch metaChallengeBeerBatch = new MetaChallengeBeerBatch();
                        ProtoReader.NoteObject(metaChallengeBeerBatch, b);
                        a = metaChallengeBeerBatch;
                    }
                    // ReadInt32 decodes the varint payload. A negative value sent by a protobuf
                    // writer takes ten bytes on the wire but still comes back as the same Int32.
                    num2 = b.ReadInt32();
                    a.batchYieldGreaterThanOrEqualTo = num2;
                    continue;
                }
                if (num == 3) {
                    if (a == null) {
                        MetaChallengeBeerBatch metaChallengeBeerBatch2 = new MetaChallengeBeerBatch();
                        ProtoReader.NoteObject(metaChallengeBeerBatch2, b);
                        a = metaChallengeBeerBatch2;
                    }
                    num2 = b.ReadInt32();
                    a.isRecipeId = num2;
                    continue;
                }
                if (num == 4) {
                    if (a == null) {
                        MetaChallengeBeerBatch metaChallengeBeerBatch3 = new MetaChallengeBeerBatch();
                        ProtoReader.NoteObject(metaChallengeBeerBatch3, b);
                        a = metaChallengeBeerBatch3;
                    }
                    num2 = b.ReadInt32();
                    a.totalBatchesBrewedGreaterThanOrEqualTo = num2;
                    continue;
                }
                // A number other than 1 to 4 still forces the target to exist, so a message
                // carrying only unknown fields yields an empty instance rather than null.
                if (a == null) {
                    MetaChallengeBeerBatch metaChallengeBeerBatch4 = new MetaChallengeBeerBatch();
                    ProtoReader.NoteObject(metaChallengeBeerBatch4, b);
                    a = metaChallengeBeerBatch4;
                }
                // SkipField consumes the payload according to the field's wire type. This lets a
                // stream carry field numbers this reader does not handle without derailing the
                // rest of the read.
                b.SkipField();
            } else {
                if (a == null) {
                    MetaChallengeBeerBatch metaChallengeBeerBatch5 = new MetaChallengeBeerBatch();
                    ProtoReader.NoteObject(metaChallengeBeerBatch5, b);
                    a = metaChallengeBeerBatch5;
                }
                num2 = b.ReadInt32();
                a.batchQualityGreaterThanOrEqualTo = num2;
            }
        }
        // An empty message never enters the loop, so this last check makes sure the caller
        // receives an instance instead of null. For example, zero bytes of input with a null a
        // returns a new MetaChallengeBeerBatch holding only its constructor defaults.
        if (a == null) {
            MetaChallengeBeerBatch metaChallengeBeerBatch6 = new MetaChallengeBeerBatch();
            ProtoReader.NoteObject(metaChallengeBeerBatch6, b);
            a = metaChallengeBeerBatch6;
        }
        return a;
    }

    /// <summary>
    /// Encodes a MetaChallengeCurrency as up to two varint fields: 1 from
    /// softCashGreaterThanOrEqualTo and 2 from softCashLessThanOrEqualTo. A member equal to -1 is
    /// left out, so an instance with both members at -1 produces no bytes at all.
    /// </summary>
    private static void Write(MetaChallengeCurrency a, ProtoWriter b) {
        // The check compares exact runtime types. An instance of any class derived from
        // MetaChallengeCurrency makes ThrowUnexpectedSubtype throw, instead of being written with
        // only this class's fields.
        if (a.GetType() != typeof(MetaChallengeCurrency)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallengeCurrency), a.GetType());
        }
        // -1 is the marker for an unset bound; any other value, including 0 and other negatives,
        // is written. For example, 500 becomes the header byte 0x08 followed by the varint bytes
        // 0xF4 0x03.
        int num = a.softCashGreaterThanOrEqualTo;
        if (num != -1) {
            // WriteFieldHeader emits the tag that combines the field number with the wire type. It
            // must come directly before the value it describes, because ProtoWriter checks that
            // the next write matches the announced wire type.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int num2 = a.softCashLessThanOrEqualTo;
        if (num2 != -1) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num2, b);
        }
    }

    /// <summary>
    /// Decodes field 1 into softCashGreaterThanOrEqualTo and field 2 into
    /// softCashLessThanOrEqualTo, merging into a when it is supplied. Because Write omits -1, a
    /// bound that was -1 when written is not assigned here and keeps whatever value the target
    /// already holds.
    /// </summary>
    private static MetaChallengeCurrency Read(MetaChallengeCurrency a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (num != 1) {
                if (num == 2) {
                    if (a == null) {
                        MetaChallengeCurrency metaChallengeCurrency = new MetaChallengeCurrency();
                        ProtoReader.NoteObject(metaChallengeCurrency, b);
                        a = metaChallengeCurrency;
                    }
                    int num2 = b.ReadInt32();
                    a.softCashLessThanOrEqualTo = num2;
                } else {
                    if (a == null) {
                        MetaChallengeCurrency metaChallengeCurrency2 = new MetaChallengeCurrency();
                        ProtoReader.NoteObject(metaChallengeCurrency2, b);
                        a = metaChallengeCurrency2;
                    }
                    b.SkipField();
                }
            } else {
                if (a == null) {
                    MetaChallengeCurrency metaChallengeCurrency3 = new MetaChallengeCurrency();
                    ProtoReader.NoteObject(metaChallengeCurrency3, b);
                    a = metaChallengeCurrency3;
                }
                int num2 = b.ReadInt32();
                a.softCashGreaterThanOrEqualTo = num2;
            }
        }
        // Reached with a still null only when the stream had no fields at all.
        if (a == null) {
            MetaChallengeCurrency metaChallengeCurrency4 = new MetaChallengeCurrency();
            ProtoReader.NoteObject(metaChallengeCurrency4, b);
            a = metaChallengeCurrency4;
        }
        return a;
    }

    /// <summary>
    /// Encodes MetaChallengeMarketplace as field 1 from numMarketplacesUnlockedGreaterThanOrEqualTo
    /// and field 2 from marketplaceIdIsUnlocked, each as a varint and each omitted when -1. The
    /// output always puts field 1 before field 2, though the matching Read accepts either order.
    /// </summary>
    private static void Write(MetaChallengeMarketplace a, ProtoWriter b) {
        if (a.GetType() != typeof(MetaChallengeMarketplace)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallengeMarketplace), a.GetType());
        }
        int num = a.numMarketplacesUnlockedGreaterThanOrEqualTo;
        if (num != -1) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int num2 = a.marketplaceIdIsUnlocked;
        if (num2 != -1) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num2, b);
        }
    }

    /// <summary>
    /// Reverses the Marketplace Write: field 1 sets numMarketplacesUnlockedGreaterThanOrEqualTo and
    /// field 2 sets marketplaceIdIsUnlocked. Other numbers are skipped, and a repeated field keeps
    /// only its last value.
    /// </summary>
    private static MetaChallengeMarketplace Read(MetaChallengeMarketplace a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (num != 1) {
                if (num == 2) {
                    if (a == null) {
                        MetaChallengeMarketplace metaChallengeMarketplace = new MetaChallengeMarketplace();
                        ProtoReader.NoteObject(metaChallengeMarketplace, b);
                        a = metaChallengeMarketplace;
                    }
                    int num2 = b.ReadInt32();
                    a.marketplaceIdIsUnlocked = num2;
                } else {
                    if (a == null) {
                        MetaChallengeMarketplace metaChallengeMarketplace2 = new MetaChallengeMarketplace();
                        ProtoReader.NoteObject(metaChallengeMarketplace2, b);
                        a = metaChallengeMarketplace2;
                    }
                    b.SkipField();
                }
            } else {
                if (a == null) {
                    MetaChallengeMarketplace metaChallengeMarketplace3 = new MetaChallengeMarketplace();
                    ProtoReader.NoteObject(metaChallengeMarketplace3, b);
                    a = metaChallengeMarketplace3;
                }
                int num2 = b.ReadInt32();
                a.numMarketplacesUnlockedGreaterThanOrEqualTo = num2;
            }
        }
        if (a == null) {
            MetaChallengeMarketplace metaChallengeMarketplace4 = new MetaChallengeMarketplace();
            ProtoReader.NoteObject(metaChallengeMarketplace4, b);
            a = metaChallengeMarketplace4;
        }
        return a;
    }

    /// <summary>
    /// Encodes MetaChallengeMisc in five fields with mixed wire types. Field 1 is the tutorial step
    /// as a varint, fields 2 and 4 are Int32 counts as varints, field 3 is a float as Fixed32, and
    /// field 5 is a flag as a varint boolean. Each field is left out when it holds its sentinel, so
    /// the output ranges from zero bytes up to all five fields.
    /// </summary>
    private static void Write(MetaChallengeMisc a, ProtoWriter b) {
        if (a.GetType() != typeof(MetaChallengeMisc)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallengeMisc), a.GetType());
        }
        ETutorialStep eTutorialStep = a.tutorialStepEqualTo;
        // NotBegun plays the role that -1 plays for the integer members: a step equal to it writes
        // no field at all.
        if (eTutorialStep != ETutorialStep.NotBegun) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            // The switch maps each named step to an explicit number from 0 to 24 rather than
            // casting, so the wire value stays tied to this table. For example, ClickBeginSale is
            // written as 22 whatever integer the enum member itself holds.
            switch (eTutorialStep) {
                case ETutorialStep.NotBegun:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case ETutorialStep.ClickMenu:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case ETutorialStep.ClickBrewOption:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case ETutorialStep.RecipeView:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                case ETutorialStep.RecipeFill:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case ETutorialStep.ClickPurchaseIngredientsBuy:
                    ProtoWriter.WriteInt32(5, b);
                    break;
                case ETutorialStep.ClickBrewMenuNext:
                    ProtoWriter.WriteInt32(6, b);
                    break;
                case ETutorialStep.ReadAboutJobs:
                    ProtoWriter.WriteInt32(7, b);
                    break;
                case ETutorialStep.ReadAboutAttributes:
                    ProtoWriter.WriteInt32(8, b);
                    break;
                case ETutorialStep.AssignJob:
                    ProtoWriter.WriteInt32(9, b);
                    break;
                case ETutorialStep.AssignAllJobs:
                    ProtoWriter.WriteInt32(10, b);
                    break;
                case ETutorialStep.ClickBrewMenuNext2:
                    ProtoWriter.WriteInt32(11, b);
                    break;
                case ETutorialStep.ReadAboutReview:
                    ProtoWriter.WriteInt32(12, b);
                    break;
                case ETutorialStep.ReadAboutCraftPoints:
                    ProtoWriter.WriteInt32(13, b);
                    break;
                case ETutorialStep.SpendCraftPoints:
                    ProtoWriter.WriteInt32(14, b);
                    break;
                case ETutorialStep.ClickToStartBrewing:
                    ProtoWriter.WriteInt32(15, b);
                    break;
                case ETutorialStep.WaitForBrewingToFinish:
                    ProtoWriter.WriteInt32(16, b);
                    break;
                case ETutorialStep.SendToMarket:
                    ProtoWriter.WriteInt32(17, b);
                    break;
                case ETutorialStep.ClickDoResearchFromMenu:
                    ProtoWriter.WriteInt32(18, b);
                    break;
                case ETutorialStep.ClickInstantOption:
                    ProtoWriter.WriteInt32(19, b);
                    break;
                case ETutorialStep.ClickDoResearchFromModal:
                    ProtoWriter.WriteInt32(20, b);
                    break;
                case ETutorialStep.ClickSellBatch:
                    ProtoWriter.WriteInt32(21, b);
                    break;
                case ETutorialStep.ClickBeginSale:
                    ProtoWriter.WriteInt32(22, b);
                    break;
                case ETutorialStep.ClickBatchDetailX:
                    ProtoWriter.WriteInt32(23, b);
                    break;
                case ETutorialStep.DoneNewUserTutorial:
                    ProtoWriter.WriteInt32(24, b);
                    break;
                // A value outside the listed members, such as a step cast from an arbitrary
                // integer, goes to ThrowEnumException, which raises an error instead of writing a
                // number.
                default:
                    ProtoWriter.ThrowEnumException(b, eTutorialStep);
                    break;
            }
        }
        int num = a.numEquipmentUnlockedGreaterThanOrEqualTo;
        if (num != -1) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        // The float sentinel is compared exactly, so only a stored -1 is omitted. A value such as
        // -0.999, or NaN, compares unequal and is written as four little-endian IEEE bytes under
        // the Fixed32 wire type.
        float num2 = a.monthsIsGreaterThan;
        if (num2 != -1f) {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, b);
            ProtoWriter.WriteSingle(num2, b);
        }
        int num3 = a.numStorageSlotsGreaterThanOrEqualTo;
        if (num3 != -1) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt32(num3, b);
        }
        // Only true is written, as a varint 1. A false flag produces no field, and Read then
        // leaves endGameWithHalfYield unassigned.
        bool flag = a.endGameWithHalfYield;
        if (flag) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            ProtoWriter.WriteBoolean(flag, b);
        }
    }

    /// <summary>
    /// Decodes MetaChallengeMisc fields 1 to 5 with the reader call that matches each wire type
    /// Write uses: ReadInt32 for 1, 2 and 4, ReadSingle for 3 and ReadBoolean for 5. Field 1 goes
    /// through a switch back to an ETutorialStep value, and unknown numbers are skipped once the
    /// target exists.
    /// </summary>
    private static MetaChallengeMisc Read(MetaChallengeMisc a, ProtoReader b) {
        // Holds the step decoded from the current field 1. When the switch below matches a listed
        // number, it replaces this value before the store into the target.
        ETutorialStep eTutorialStep = ETutorialStep.NotBegun;
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            int num2;
            if (num != 1) {
                if (num == 2) {
                    if (a == null) {
                        MetaChallengeMisc metaChallengeMisc = new MetaChallengeMisc();
                        ProtoReader.NoteObject(metaChallengeMisc, b);
                        a = metaChallengeMisc;
                    }
                    num2 = b.ReadInt32();
                    a.numEquipmentUnlockedGreaterThanOrEqualTo = num2;
                    continue;
                }
                if (num == 3) {
                    if (a == null) {
                        MetaChallengeMisc metaChallengeMisc2 = new MetaChallengeMisc();
                        ProtoReader.NoteObject(metaChallengeMisc2, b);
                        a = metaChallengeMisc2;
                    }
                    // ReadSingle expects the four-byte Fixed32 payload that Write uses for field
                    // 3.
                    float num3 = b.ReadSingle();
                    a.monthsIsGreaterThan = num3;
                    continue;
                }
                if (num == 4) {
                    if (a == null) {
                        MetaChallengeMisc metaChallengeMisc3 = new MetaChallengeMisc();
                        ProtoReader.NoteObject(metaChallengeMisc3, b);
                        a = metaChallengeMisc3;
                    }
                    num2 = b.ReadInt32();
                    a.numStorageSlotsGreaterThanOrEqualTo = num2;
                    continue;
                }
                if (num == 5) {
                    if (a == null) {
                        MetaChallengeMisc metaChallengeMisc4 = new MetaChallengeMisc();
                        ProtoReader.NoteObject(metaChallengeMisc4, b);
                        a = metaChallengeMisc4;
                    }
                    bool flag = b.ReadBoolean();
                    a.endGameWithHalfYield = flag;
                    continue;
                }
                if (a == null) {
                    MetaChallengeMisc metaChallengeMisc5 = new MetaChallengeMisc();
                    ProtoReader.NoteObject(metaChallengeMisc5, b);
                    a = metaChallengeMisc5;
                }
                b.SkipField();
                continue;
            }
            // Only field 1 reaches this point, because every branch above ends in continue.
            if (a == null) {
                MetaChallengeMisc m = new MetaChallengeMisc();
                ProtoReader.NoteObject(m, b);
                a = m;
            }
            num2 = b.ReadInt32();
            // This is the inverse of the Write table: numbers 0 to 24 map back to the same steps
            // Write used. For example, a wire value of 17 becomes SendToMarket.
            switch (num2) {
                case 0:
                    eTutorialStep = ETutorialStep.NotBegun;
                    break;
                case 1:
                    eTutorialStep = ETutorialStep.ClickMenu;
                    break;
                case 2:
                    eTutorialStep = ETutorialStep.ClickBrewOption;
                    break;
                case 3:
                    eTutorialStep = ETutorialStep.RecipeView;
                    break;
                case 4:
                    eTutorialStep = ETutorialStep.RecipeFill;
                    break;
                case 5:
                    eTutorialStep = ETutorialStep.ClickPurchaseIngredientsBuy;
                    break;
                case 6:
                    eTutorialStep = ETutorialStep.ClickBrewMenuNext;
                    break;
                case 7:
                    eTutorialStep = ETutorialStep.ReadAboutJobs;
                    break;
                case 8:
                    eTutorialStep = ETutorialStep.ReadAboutAttributes;
                    break;
                case 9:
                    eTutorialStep = ETutorialStep.AssignJob;
                    break;
                case 10:
                    eTutorialStep = ETutorialStep.AssignAllJobs;
                    break;
                case 11:
                    eTutorialStep = ETutorialStep.ClickBrewMenuNext2;
                    break;
                case 12:
                    eTutorialStep = ETutorialStep.ReadAboutReview;
                    break;
                case 13:
                    eTutorialStep = ETutorialStep.ReadAboutCraftPoints;
                    break;
                case 14:
                    eTutorialStep = ETutorialStep.SpendCraftPoints;
                    break;
                case 15:
                    eTutorialStep = ETutorialStep.ClickToStartBrewing;
                    break;
                case 16:
                    eTutorialStep = ETutorialStep.WaitForBrewingToFinish;
                    break;
                case 17:
                    eTutorialStep = ETutorialStep.SendToMarket;
                    break;
                case 18:
                    eTutorialStep = ETutorialStep.ClickDoResearchFromMenu;
                    break;
                case 19:
                    eTutorialStep = ETutorialStep.ClickInstantOption;
                    break;
                case 20:
                    eTutorialStep = ETutorialStep.ClickDoResearchFromModal;
                    break;
                case 21:
                    eTutorialStep = ETutorialStep.ClickSellBatch;
                    break;
                case 22:
                    eTutorialStep = ETutorialStep.ClickBeginSale;
                    break;
                case 23:
                    eTutorialStep = ETutorialStep.ClickBatchDetailX;
                    break;
                case 24:
                    eTutorialStep = ETutorialStep.DoneNewUserTutorial;
                    break;
                default:
                    // Any number outside 0 to 24 is passed to ThrowEnumException together with the
                    // enum type, which raises an error naming ETutorialStep and the number.
                    b.ThrowEnumException(typeof(ETutorialStep), num2);
                    break;
            }
            // The decoded step is stored for each occurrence of field 1, so if the field appears
            // twice the later step wins.
            a.tutorialStepEqualTo = eTutorialStep;
        }
        if (a == null) {
            MetaChallengeMisc metaChallengeMisc6 = new MetaChallengeMisc();
            ProtoReader.NoteObject(metaChallengeMisc6, b);
            a = metaChallengeMisc6;
        }
        return a;
    }

    /// <summary>
    /// Encodes MetaChallengeSale as six varint Int32 fields numbered 1 to 6 in member order, each
    /// omitted when it equals -1. An instance whose members are all -1 writes nothing. One with
    /// only atSpecificMarketplaceId set, say to 3, writes the header 0x20 followed by 0x03.
    /// </summary>
    private static void Write(MetaChallengeSale a, ProtoWriter b) {
        if (a.GetType() != typeof(MetaChallengeSale)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallengeSale), a.GetType());
        }
        int num = a.batchStyleIsEqualTo;
        if (num != -1) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int num2 = a.batchRecipeIdIsEqualTo;
        if (num2 != -1) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num2, b);
        }
        int num3 = a.batchContainsFlavorIdEqualTo;
        if (num3 != -1) {
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
            ProtoWriter.WriteInt32(num3, b);
        }
        int num4 = a.atSpecificMarketplaceId;
        if (num4 != -1) {
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
            ProtoWriter.WriteInt32(num4, b);
        }
        // The two sum thresholds follow the same -1 rule, so a threshold of 0 is still written and
        // differs on the wire from an unset one.
        int num5 = a.sumUnitsSoldInAllBatchesIsGreaterThanOrEqualTo;
        if (num5 != -1) {
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
            ProtoWriter.WriteInt32(num5, b);
        }
        int num6 = a.sumProfitInAllBatchesIsGreaterThanOrEqualTo;
        if (num6 != -1) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
            ProtoWriter.WriteInt32(num6, b);
        }
    }

    /// <summary>
    /// Decodes MetaChallengeSale fields 1 to 6 through a chain of nested inequality tests. Field 6
    /// and unknown numbers sit innermost, and field 1 sits in the outermost else. Each handled
    /// number continues the loop after one ReadInt32, and other numbers are skipped.
    /// </summary>
    private static MetaChallengeSale Read(MetaChallengeSale a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            int num2;
            if (num != 1) {
                if (num != 2) {
                    if (num != 3) {
                        if (num != 4) {
                            if (num != 5) {
                                if (num == 6) {
                                    if (a == null) {
                                        MetaChallengeSale metaChallengeSale = new MetaChallengeSale();
                                        ProtoReader.NoteObject(metaChallengeSale, b);
                                        a = metaChallengeSale;
                                    }
                                    num2 = b.ReadInt32();
                                    a.sumProfitInAllBatchesIsGreaterThanOrEqualTo = num2;
                                    continue;
                                }
                                if (a == null) {
                                    MetaChallengeSale metaChallengeSale2 = new MetaChallengeSale();
                                    ProtoReader.NoteObject(metaChallengeSale2, b);
                                    a = metaChallengeSale2;
                                }
                                b.SkipField();
                                continue;
                            } else {
                                if (a == null) {
                                    MetaChallengeSale metaChallengeSale3 = new MetaChallengeSale();
                                    ProtoReader.NoteObject(metaChallengeSale3, b);
                                    a = metaChallengeSale3;
                                }
                                num2 = b.ReadInt32();
                                a.sumUnitsSoldInAllBatchesIsGreaterThanOrEqualTo = num2;
                                continue;
                            }
                        } else {
                            if (a == null) {
                                MetaChallengeSale metaChallengeSale4 = new MetaChallengeSale();
                                ProtoReader.NoteObject(metaChallengeSale4, b);
                                a = metaChallengeSale4;
                            }
                            num2 = b.ReadInt32();
                            a.atSpecificMarketplaceId = num2;
                            continue;
                        }
                    } else {
                        if (a == null) {
                            MetaChallengeSale metaChallengeSale5 = new MetaChallengeSale();
                            ProtoReader.NoteObject(metaChallengeSale5, b);
                            a = metaChallengeSale5;
                        }
                        num2 = b.ReadInt32();
                        a.batchContainsFlavorIdEqualTo = num2;
                        continue;
                    }
                } else {
                    if (a == null) {
                        MetaChallengeSale metaChallengeSale6 = new MetaChallengeSale();
                        ProtoReader.NoteObject(metaChallengeSale6, b);
                        a = metaChallengeSale6;
                    }
                    num2 = b.ReadInt32();
                    a.batchRecipeIdIsEqualTo = num2;
                    continue;
                }
            } else {
                if (a == null) {
                    MetaChallengeSale metaChallengeSale7 = new MetaChallengeSale();
                    ProtoReader.NoteObject(metaChallengeSale7, b);
                    a = metaChallengeSale7;
                }
                num2 = b.ReadInt32();
                a.batchStyleIsEqualTo = num2;
            }
        }
        if (a == null) {
            MetaChallengeSale metaChallengeSale8 = new MetaChallengeSale();
            ProtoReader.NoteObject(metaChallengeSale8, b);
            a = metaChallengeSale8;
        }
        return a;
    }

    /// <summary>
    /// Encodes MetaChallengeEmployee as two optional varint fields: 1 from
    /// numHiresIsGreaterThanOrEqualTo and 2 from numEmployeesHireableIsGreaterThanOrEqualTo, with
    /// -1 meaning the field is left out.
    /// </summary>
    private static void Write(MetaChallengeEmployee a, ProtoWriter b) {
        if (a.GetType() != typeof(MetaChallengeEmployee)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallengeEmployee), a.GetType());
        }
        int num = a.numHiresIsGreaterThanOrEqualTo;
        if (num != -1) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            ProtoWriter.WriteInt32(num, b);
        }
        int num2 = a.numEmployeesHireableIsGreaterThanOrEqualTo;
        if (num2 != -1) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
            ProtoWriter.WriteInt32(num2, b);
        }
    }

    /// <summary>
    /// Decodes the two MetaChallengeEmployee fields back into their members by number. It merges
    /// into a if one is given, skips any other number, and creates a new instance when a is null.
    /// </summary>
    private static MetaChallengeEmployee Read(MetaChallengeEmployee a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (num != 1) {
                if (num == 2) {
                    if (a == null) {
                        MetaChallengeEmployee metaChallengeEmployee = new MetaChallengeEmployee();
                        ProtoReader.NoteObject(metaChallengeEmployee, b);
                        a = metaChallengeEmployee;
                    }
                    int num2 = b.ReadInt32();
                    a.numEmployeesHireableIsGreaterThanOrEqualTo = num2;
                } else {
                    if (a == null) {
                        MetaChallengeEmployee metaChallengeEmployee2 = new MetaChallengeEmployee();
                        ProtoReader.NoteObject(metaChallengeEmployee2, b);
                        a = metaChallengeEmployee2;
                    }
                    b.SkipField();
                }
            } else {
                if (a == null) {
                    MetaChallengeEmployee metaChallengeEmployee3 = new MetaChallengeEmployee();
                    ProtoReader.NoteObject(metaChallengeEmployee3, b);
                    a = metaChallengeEmployee3;
                }
                int num2 = b.ReadInt32();
                a.numHiresIsGreaterThanOrEqualTo = num2;
            }
        }
        if (a == null) {
            MetaChallengeEmployee metaChallengeEmployee4 = new MetaChallengeEmployee();
            ProtoReader.NoteObject(metaChallengeEmployee4, b);
            a = metaChallengeEmployee4;
        }
        return a;
    }

    /// <summary>
    /// Encodes the two int arrays of MetaChallengeCompletion as repeated field 1 and repeated field
    /// 2. Elements are written one by one in the unpacked form, in array order, so an array of n
    /// values costs n headers. A null array writes nothing, and so does an empty one, so both read
    /// back the same way.
    /// </summary>
    private static void Write(MetaChallengeCompletion a, ProtoWriter b) {
        if (a.GetType() != typeof(MetaChallengeCompletion)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(MetaChallengeCompletion), a.GetType());
        }
        int[] array = a.challengesUnlocked;
        if (array != null) {
            int[] array2 = array;
            // Each element gets its own field header, so challengesUnlocked holding [4, 9] becomes
            // 0x08 0x04 0x08 0x09. Duplicates are kept as separate entries.
            for (int i = 0; i < array2.Length; i++) {
                int value = array2[i];
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
                ProtoWriter.WriteInt32(value, b);
            }
        }
        int[] array3 = a.eventsCompleted;
        if (array3 != null) {
            int[] array4 = array3;
            for (int j = 0; j < array4.Length; j++) {
                int value2 = array4[j];
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
                ProtoWriter.WriteInt32(value2, b);
            }
        }
    }

    /// <summary>
    /// Decodes the two repeated int fields of MetaChallengeCompletion. Each occurrence of field 1
    /// or 2 is gathered into a list, accepting either the packed form (one length-delimited block
    /// of varints) or a run of unpacked entries. The list is then appended to whatever array the
    /// member already holds, and unknown numbers are skipped.
    /// </summary>
    private static MetaChallengeCompletion Read(MetaChallengeCompletion a, ProtoReader b) {
        int num;
        while ((num = b.ReadFieldHeader()) > 0) {
            if (num != 1) {
                if (num == 2) {
                    if (a == null) {
                        MetaChallengeCompletion metaChallengeCompletion = new MetaChallengeCompletion();
                        ProtoReader.NoteObject(metaChallengeCompletion, b);
                        a = metaChallengeCompletion;
                    }
                    // Captured before reading so that the new values are appended after existing
                    // ones rather than replacing them. This matters when a is supplied already
                    // filled, or when field 2 appears again later in the stream.
                    int[] oldArray = a.eventsCompleted;
                    List<int> list = new List<int>();
                    // String is the length-delimited wire type, and here it marks a packed block.
                    // StartSubItem limits reading to the block's length, HasSubValue stays true
                    // until those bytes are used up, and EndSubItem then returns the reader to the
                    // outer message.
                    if (b.WireType == WireType.String) {
                        SubItemToken subItemToken = ProtoReader.StartSubItem(b);
                        while (ProtoReader.HasSubValue(WireType.Variant, b)) {
                            list.Add(b.ReadInt32());
                        }
                        ProtoReader.EndSubItem(subItemToken, b);
                    } else {
                        // In the unpacked form the current header has already been consumed, so
                        // the loop reads one value first. It then keeps consuming directly
                        // following headers with the same field number; a header with a different
                        // number is left for the outer loop.
                        int fieldNumber = b.FieldNumber;
                        do {
                            list.Add(b.ReadInt32());
                        }
                        while (b.TryReadFieldHeader(fieldNumber));
                    }
                    // A new array sized to the old length plus the new count receives the old
                    // elements, then the new ones. For example, an existing eventsCompleted of [3,
                    // 5] and a field carrying 7 and 8 produce [3, 5, 7, 8]. A packed block with no
                    // values and a null old array stores an empty array.
                    int num2 = (oldArray != null) ? oldArray.Length : 0;
                    int[] newArray = new int[num2 + list.Count];
                    if (num2 != 0) {
                        oldArray.CopyTo(newArray, 0);
                    }
                    // List.CopyTo starts at index num2, right after the copied old elements.
                    list.CopyTo(newArray, num2);
                    int[] array = newArray;
                    if (array != null) {
                        a.eventsCompleted = array;
                    }
                } else {
                    if (a == null) {
                        MetaChallengeCompletion metaChallengeCompletion3 = new MetaChallengeCompletion();
                        ProtoReader.NoteObject(metaChallengeCompletion3, b);
                        a = metaChallengeCompletion3;
                    }
                    b.SkipField();
                }
            } else {
                if (a == null) {
                    MetaChallengeCompletion metaChallengeCompletion2 = new MetaChallengeCompletion();
                    ProtoReader.NoteObject(metaChallengeCompletion2, b);
                    a = metaChallengeCompletion2;
                }
                // Field 1 repeats the same gather-and-append sequence for challengesUnlocked, with
                // oldArray2, list2 and num3 in the roles of the field 2 names.
                int[] oldArray2 = a.challengesUnlocked;
                List<int> list2 = new List<int>();
                if (b.WireType == WireType.String) {
                    SubItemToken subItemToken2 = ProtoReader.StartSubItem(b);
                    while (ProtoReader.HasSubValue(WireType.Variant, b)) {
                        list2.Add(b.ReadInt32());
                    }
                    ProtoReader.EndSubItem(subItemToken2, b);
                } else {
                    int fieldNumber2 = b.FieldNumber;
                    do {
                        list2.Add(b.ReadInt32());
                    }
                    while (b.TryReadFieldHeader(fieldNumber2));
                }
                int num3 = (oldArray2 != null) ? oldArray2.Length : 0;
                int[] newArray2 = new int[num3 + list2.Count];
                if (num3 != 0) {
                    oldArray2.CopyTo(newArray2, 0);
                }
                list2.CopyTo(newArray2, num3);
                int[] array2 = newArray2;
                if (array2 != null) {
                    a.challengesUnlocked = array2;
                }
            }
        }
        // A message with no fields at all returns a new instance whose arrays are whatever its
        // constructor leaves, since neither array is assigned here.
        if (a == null) {
            MetaChallengeCompletion metaChallengeCompletion4 = new MetaChallengeCompletion();
            ProtoReader.NoteObject(metaChallengeCompletion4, b);
            a = metaChallengeCompletion4;
        }
        return a;
    }
}
