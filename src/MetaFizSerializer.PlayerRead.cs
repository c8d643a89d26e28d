/*
 * Rebuilds a MetaFiz.MetaPlayer from a protobuf-net ProtoReader stream by reading field headers
 * one at a time and routing each numbered field to the matching player member. The player is
 * created lazily on the first field, or at the end if the stream has none, and registered with the
 * reader through NoteObject before any value is stored. Scalars overwrite the member they target,
 * repeated int fields append to the current arrays, and the nested queued batch is merged into the
 * existing one through another Read overload. Field numbers with no case are skipped, and enum
 * values outside the listed ranges raise through ThrowEnumException.
 */
using System.Collections.Generic;

public sealed partial class MetaFizSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Merges the serialized fields into obj, or into a new MetaPlayer when obj is null, and
    /// returns the instance that was filled. Callers that pass an existing player get the same
    /// reference back with only the fields present in the stream changed. Callers that pass null
    /// always get a non-null player, even for an empty message.
    /// </summary>
    private static global::MetaFiz.MetaPlayer Read(global::MetaFiz.MetaPlayer obj, ProtoBuf.ProtoReader reader)
    {
        // Enum holders are declared outside the loop and start at the enum default. They are
        // overwritten by every successful mapping before being stored, so a stale value from an
        // earlier field is never written.
        global::MetaFiz.EScene scene = default(global::MetaFiz.EScene);
        global::MetaFiz.ETutorialStep tutorialStep = default(global::MetaFiz.ETutorialStep);
        int field;
        // ReadFieldHeader returns 0 at the end of the message or the current sub-item, which ends
        // the loop. Each case ends with continue, so exactly one field is consumed per pass.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            int value;
            // The field numbers 1 to 37 are the wire contract for MetaPlayer. Renumbering a case
            // would make existing data land in the wrong member, so new members need new, unused
            // numbers.
            switch (field)
            {
                // Every case repeats the same lazy construction before touching obj. Field order
                // in the stream does not matter, because whichever field arrives first creates and
                // registers the player.
                case 1:
                    {
                        // The player is created and passed to NoteObject before its value is read.
                        // The reader therefore knows about this instance before any nested
                        // content, such as the batch in field 22, is parsed.
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        // ReadInt32 decodes the value according to the field's wire type. Whatever
                        // was stored in versionMajor before is simply replaced.
                        value = reader.ReadInt32();
                        obj.versionMajor = value;
                        continue;
                    }
                case 2:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.versionMinor = value;
                        continue;
                    }
                case 3:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.versionRevision = value;
                        continue;
                    }
                // Float fields follow the same pattern with ReadSingle. A later occurrence of the
                // same field number in the stream replaces the earlier value, because the last
                // write wins.
                case 4:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.softCash = floatValue;
                        continue;
                    }
                case 5:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.playthru = value;
                        continue;
                    }
                case 6:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.monthInSeconds = floatValue;
                        continue;
                    }
                case 7:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.timePlayedSeconds = floatValue;
                        continue;
                    }
                case 8:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.gameTimeSecondsAtCurrentMonthInSecondsRate = floatValue;
                        continue;
                    }
                case 9:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.baseMonth = floatValue;
                        continue;
                    }
                // Field 10 arrives as a raw int and is translated case by case into EScene rather
                // than cast. A stored 2 becomes Downtown, while a stored 7 has no case and is
                // rejected.
                case 10:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        // The explicit mapping ties the wire values to these enum members by
                        // position in the switch. Reordering or renumbering EScene without
                        // changing this table would still map 2 to Downtown.
                        switch (value)
                        {
                            case 0:
                                scene = global::MetaFiz.EScene.Unknown;
                                break;
                            case 1:
                                scene = global::MetaFiz.EScene.Garage;
                                break;
                            case 2:
                                scene = global::MetaFiz.EScene.Downtown;
                                break;
                            case 3:
                                scene = global::MetaFiz.EScene.Sleek;
                                break;
                            case 4:
                                scene = global::MetaFiz.EScene.Intro;
                                break;
                            // Any integer outside 0 to 4 goes to ThrowEnumException, which reports
                            // the enum type and the offending value. In that case mainScene is not
                            // updated by this field.
                            default:
                                reader.ThrowEnumException(typeof(global::MetaFiz.EScene), value);
                                break;
                        }
                        // mainScene is set only after the switch. A value that reached
                        // ThrowEnumException never gets here through normal flow.
                        obj.mainScene = scene;
                        continue;
                    }
                case 11:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.storageSlots = value;
                        continue;
                    }
                // maxStorageSlots and storageSlots are read independently. Nothing here checks
                // that one is within the other, so any relation between them has to be enforced
                // after loading.
                case 12:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.maxStorageSlots = value;
                        continue;
                    }
                case 13:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.recyclingFactor = floatValue;
                        continue;
                    }
                case 14:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.gossipChance = floatValue;
                        continue;
                    }
                case 15:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.marketplaceRestockIntervalMonths = value;
                        continue;
                    }
                case 16:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.lastEventOpenMonths = floatValue;
                        continue;
                    }
                case 17:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.maxPeriodBetweenEventsMonths = floatValue;
                        continue;
                    }
                // Field 18 maps 0 to 24 onto ETutorialStep in the same explicit way. For example,
                // 16 becomes WaitForBrewingToFinish and 24 becomes DoneNewUserTutorial.
                case 18:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        // The table must list every tutorial step that can be saved. Adding a step
                        // to ETutorialStep without a matching case here makes saves containing it
                        // fail on load.
                        switch (value)
                        {
                            case 0:
                                tutorialStep = global::MetaFiz.ETutorialStep.NotBegun;
                                break;
                            case 1:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickMenu;
                                break;
                            case 2:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickBrewOption;
                                break;
                            case 3:
                                tutorialStep = global::MetaFiz.ETutorialStep.RecipeView;
                                break;
                            case 4:
                                tutorialStep = global::MetaFiz.ETutorialStep.RecipeFill;
                                break;
                            case 5:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickPurchaseIngredientsBuy;
                                break;
                            case 6:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickBrewMenuNext;
                                break;
                            case 7:
                                tutorialStep = global::MetaFiz.ETutorialStep.ReadAboutJobs;
                                break;
                            case 8:
                                tutorialStep = global::MetaFiz.ETutorialStep.ReadAboutAttributes;
                                break;
                            case 9:
                                tutorialStep = global::MetaFiz.ETutorialStep.AssignJob;
                                break;
                            case 10:
                                tutorialStep = global::MetaFiz.ETutorialStep.AssignAllJobs;
                                break;
                            case 11:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickBrewMenuNext2;
                                break;
                            case 12:
                                tutorialStep = global::MetaFiz.ETutorialStep.ReadAboutReview;
                                break;
                            case 13:
                                tutorialStep = global::MetaFiz.ETutorialStep.ReadAboutCraftPoints;
                                break;
                            case 14:
                                tutorialStep = global::MetaFiz.ETutorialStep.SpendCraftPoints;
                                break;
                            case 15:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickToStartBrewing;
                                break;
                            case 16:
                                tutorialStep = global::MetaFiz.ETutorialStep.WaitForBrewingToFinish;
                                break;
                            case 17:
                                tutorialStep = global::MetaFiz.ETutorialStep.SendToMarket;
                                break;
                            case 18:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickDoResearchFromMenu;
                                break;
                            case 19:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickInstantOption;
                                break;
                            case 20:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickDoResearchFromModal;
                                break;
                            case 21:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickSellBatch;
                                break;
                            case 22:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickBeginSale;
                                break;
                            case 23:
                                tutorialStep = global::MetaFiz.ETutorialStep.ClickBatchDetailX;
                                break;
                            case 24:
                                tutorialStep = global::MetaFiz.ETutorialStep.DoneNewUserTutorial;
                                break;
                            // Values above 24 or below 0 reach ThrowEnumException, so tutorialStep
                            // keeps whatever it had before this field.
                            default:
                                reader.ThrowEnumException(typeof(global::MetaFiz.ETutorialStep), value);
                                break;
                        }
                        obj.tutorialStep = tutorialStep;
                        continue;
                    }
                // Field 19 is a repeated int32 that may arrive packed as one length-delimited
                // block, or unpacked as one header per element. Both forms are accepted.
                case 19:
                    {
                        int[] existing;
                        List<int> list;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        // The current array is copied into a list, so new elements are appended
                        // instead of replacing it. If staffIds holds {4, 7} and the stream carries
                        // 9, the result is {4, 7, 9}.
                        existing = obj.staffIds;
                        // A null array is treated as empty. A player without staffIds therefore
                        // ends up with exactly the streamed elements.
                        list = existing == null ? new List<int>() : new List<int>(existing);
                        // Any wire type other than String means unpacked encoding. In that form
                        // each element is its own field, starting with the header that was just
                        // read.
                        if (reader.WireType != ProtoBuf.WireType.String)
                        {
                            // The current field number is saved so that TryReadFieldHeader
                            // consumes further headers only while they repeat this same number.
                            // Three consecutive field-19 entries become three elements in one
                            // pass, and the next different field is left for the outer loop.
                            value = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadInt32());
                            }
                            while (reader.TryReadFieldHeader(value));
                        }
                        else
                        {
                            // In packed form the elements sit inside a length-delimited block.
                            // StartSubItem limits reading to that block, and HasSubValue reports
                            // when its bytes are exhausted.
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            // Elements are read as varints until the block ends. An empty packed
                            // block adds nothing but still replaces staffIds with a fresh copy of
                            // the prior contents.
                            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                            {
                                list.Add(reader.ReadInt32());
                            }
                            // EndSubItem must receive the token from the matching StartSubItem.
                            // This returns the reader to the enclosing message before the next
                            // header is read.
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        // The list is always turned into a new array, even when no element was
                        // added. staffIds never keeps the old array instance after this field.
                        obj.staffIds = list.ToArray();
                        continue;
                    }
                // Field 20 fills equipment with the same packed-or-unpacked logic as field 19.
                // Streamed values are appended to the existing array.
                case 20:
                    {
                        int[] existing;
                        List<int> list;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        existing = obj.equipment;
                        list = existing == null ? new List<int>() : new List<int>(existing);
                        // The same wire-type test as for staffIds selects between per-element
                        // headers and a single packed block.
                        if (reader.WireType != ProtoBuf.WireType.String)
                        {
                            value = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadInt32());
                            }
                            while (reader.TryReadFieldHeader(value));
                        }
                        else
                        {
                            ProtoBuf.SubItemToken subItemToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
                            {
                                list.Add(reader.ReadInt32());
                            }
                            // This closes the packed equipment block. Skipping it would leave the
                            // reader positioned inside the block for the next field header.
                            ProtoBuf.ProtoReader.EndSubItem(subItemToken, reader);
                        }
                        obj.equipment = list.ToArray();
                        continue;
                    }
                // gameslot is a plain int with no range check here. Any value in the stream is
                // stored as is.
                case 21:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.gameslot = value;
                        continue;
                    }
                case 22:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        // The current queuedBatch is passed on, so the nested read merges into it
                        // instead of always building a fresh batch.
                        global::MetaFiz.MetaBeerBatch queuedBatch = obj.queuedBatch;
                        // Field 22 is a length-delimited nested message. StartSubItem bounds the
                        // nested read so that the batch cannot consume the player's later fields.
                        ProtoBuf.SubItemToken batchToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                        // Another Read overload, typed on MetaFiz.Meta, parses the nested content.
                        // Its result is cast back to MetaBeerBatch, so it must be a MetaBeerBatch
                        // or null.
                        global::MetaFiz.MetaBeerBatch readBatch = (global::MetaFiz.MetaBeerBatch)Read((global::MetaFiz.Meta)queuedBatch, reader);
                        // Ends the nested block with the same token, returning the reader to the
                        // player's own fields.
                        ProtoBuf.ProtoReader.EndSubItem(batchToken, reader);
                        global::MetaFiz.MetaBeerBatch batch = readBatch;
                        // A null result leaves queuedBatch as it was, so an existing batch is
                        // never cleared by this field.
                        if (batch != null)
                        {
                            obj.queuedBatch = batch;
                        }
                        continue;
                    }
                // Boolean flags use ReadBoolean and overwrite the member on every occurrence.
                // Flags that are absent from the stream keep the value the player already had.
                case 23:
                    {
                        bool boolValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        boolValue = reader.ReadBoolean();
                        obj.hasSameJobsAsLastBatchButton = boolValue;
                        continue;
                    }
                case 24:
                    {
                        bool boolValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        boolValue = reader.ReadBoolean();
                        obj.dynamicEventsEnabled = boolValue;
                        continue;
                    }
                case 25:
                    {
                        bool boolValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        boolValue = reader.ReadBoolean();
                        obj.sissyFussEventEnabled = boolValue;
                        continue;
                    }
                case 26:
                    {
                        bool boolValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        boolValue = reader.ReadBoolean();
                        obj.reducedYieldEnabled = boolValue;
                        continue;
                    }
                case 27:
                    {
                        bool boolValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        boolValue = reader.ReadBoolean();
                        obj.careerComplete = boolValue;
                        continue;
                    }
                // Field 28 is a boolean stored in se in the same way as the other flags.
                case 28:
                    {
                        bool boolValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        boolValue = reader.ReadBoolean();
                        obj.se = boolValue;
                        continue;
                    }
                case 29:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.numHires = value;
                        continue;
                    }
                case 30:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.twelveBellsKeyStyleId = value;
                        continue;
                    }
                // Field 31 is a length-prefixed string read with ReadString.
                case 31:
                    {
                        string text;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        text = reader.ReadString();
                        string promoCodes = text;
                        // The member is updated only for a non-null string. An empty string is not
                        // null, so it still replaces the previous promoCodesUsed value.
                        if (text != null)
                        {
                            obj.promoCodesUsed = promoCodes;
                        }
                        continue;
                    }
                case 32:
                    {
                        bool boolValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        boolValue = reader.ReadBoolean();
                        obj.quickModeOptionEnabled = boolValue;
                        continue;
                    }
                case 33:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.nextItemShopAppearanceMonths = floatValue;
                        continue;
                    }
                case 34:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.noFundsWarningCount = value;
                        continue;
                    }
                // Unlike scene and tutorialStep, recipeView is scoped to this case and is reset to
                // its default each time field 35 is read.
                case 35:
                    {
                        global::MetaFiz.EBrewMenuRecipeView recipeView = default(global::MetaFiz.EBrewMenuRecipeView);
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        // Only 0 (Default) and 1 (Favorites) are accepted. A stored 2 has no case
                        // and is rejected.
                        switch (value)
                        {
                            case 0:
                                recipeView = global::MetaFiz.EBrewMenuRecipeView.Default;
                                break;
                            case 1:
                                recipeView = global::MetaFiz.EBrewMenuRecipeView.Favorites;
                                break;
                            // Out-of-range values go to ThrowEnumException in the same way as the
                            // other enum fields.
                            default:
                                reader.ThrowEnumException(typeof(global::MetaFiz.EBrewMenuRecipeView), value);
                                break;
                        }
                        obj.brewMenuRecipeView = recipeView;
                        continue;
                    }
                case 36:
                    {
                        float floatValue;
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        floatValue = reader.ReadSingle();
                        obj.monthsAtCompletion = floatValue;
                        continue;
                    }
                case 37:
                    {
                        // miceCaught is the highest numbered field handled here. Any field above
                        // 37, or with no case, falls through to the default branch.
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        value = reader.ReadInt32();
                        obj.miceCaught = value;
                        continue;
                    }
                // Unknown field numbers still cause the player to be created. A stream made up
                // only of unrecognised fields yields a new, registered MetaPlayer.
                default:
                    {
                        if (obj == null)
                        {
                            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
                            ProtoBuf.ProtoReader.NoteObject(player, reader);
                            obj = player;
                        }
                        // SkipField moves past the unknown field using its wire type. Data written
                        // with extra fields can therefore be loaded without error, but those
                        // values are dropped.
                        reader.SkipField();
                        continue;
                    }
            }
        }
        // This covers an empty message, where the loop body never runs. The method thus always
        // returns a registered player when it is given null.
        if (obj == null)
        {
            global::MetaFiz.MetaPlayer player = new global::MetaFiz.MetaPlayer();
            ProtoBuf.ProtoReader.NoteObject(player, reader);
            obj = player;
        }
        // The returned reference is either the caller's obj or the single instance created in this
        // call. At most one MetaPlayer is created per call, because every branch checks for null
        // first.
        return obj;
    }
}
