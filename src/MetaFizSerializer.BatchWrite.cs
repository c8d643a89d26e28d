/*
 * Serializes a MetaBeerBatch into protobuf wire format by hand through protobuf-net's ProtoWriter,
 * as one method of the partial MetaFizSerializer type model. Write emits scalar fields 1 to 39 in
 * tag order and skips each one that equals its default. It then writes workers and gossip counts
 * as nested length-delimited messages, handing each element to another Write overload on the same
 * class. All output goes to the single writer passed in, so the caller owns its position and any
 * enclosing sub-item, and nested items here are opened and closed in pairs around each element.
 */
using System.Collections.Generic;
using MetaFiz;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MetaFizSerializer : TypeModel {
    /// <summary>
    /// Encodes the batch onto writer and returns nothing. Fields equal to their default are left
    /// out, so an all-default batch with null collections yields no bytes, and an absent field on
    /// the wire stands for its default value rather than for missing data.
    /// </summary>
    private static void Write(MetaBeerBatch batch, ProtoWriter writer) {
        // The check compares exact types, not assignability, so an instance of a class derived
        // from MetaBeerBatch is rejected before any field is written instead of being serialized
        // as its base.
        if (batch.GetType() != typeof(MetaBeerBatch)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(MetaBeerBatch), batch.GetType());
        }
        // Each scalar follows one shape: read the member once into a local, compare it to its
        // default, and only then write the header (field number and wire type) followed by the
        // value. Ints use Variant; floats use Fixed32 and take four bytes each.
        int metaRecipeId = batch.metaRecipeId;
        if (metaRecipeId != 0) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(metaRecipeId, writer);
        }
        float unitsYield = batch.unitsYield;
        // Floats are tested with !=, so -0.0f compares equal to 0.0f and is dropped, while NaN is
        // unequal to everything and is written.
        if (unitsYield != 0.0f) {
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(unitsYield, writer);
        }
        float units = batch.units;
        if (units != 0.0f) {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(units, writer);
        }
        float chanceToSpawnMice = batch.chanceToSpawnMice;
        // Unlike the other floats, this default is 0.05f. A batch holding exactly 0.05f writes
        // nothing for field 4, whereas 0.0f is written as an explicit zero, so changing this
        // constant changes what an absent field 4 means.
        if (chanceToSpawnMice != 0.05f) {
            ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(chanceToSpawnMice, writer);
        }
        float unitsRemaining = batch.unitsRemaining;
        if (unitsRemaining != 0.0f) {
            ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(unitsRemaining, writer);
        }
        // Unknown is the default state and is omitted; every other state gets header 6 followed by
        // its explicit number.
        EBatchState state = batch.state;
        if (state != EBatchState.Unknown) {
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
            // Each named state is pinned to a fixed wire number from 0 to 12 by name rather than
            // by casting the enum. Reordering EBatchState members therefore leaves stored numbers
            // unchanged as long as these cases stay, and a new member needs its own case here.
            switch (state) {
                case EBatchState.Unknown:
                    ProtoWriter.WriteInt32(0, writer);
                    break;
                case EBatchState.AtMarket:
                    ProtoWriter.WriteInt32(1, writer);
                    break;
                case EBatchState.WaitingToBegin:
                    ProtoWriter.WriteInt32(2, writer);
                    break;
                case EBatchState.Cleaning:
                    ProtoWriter.WriteInt32(3, writer);
                    break;
                case EBatchState.MashingBoiling:
                    ProtoWriter.WriteInt32(4, writer);
                    break;
                case EBatchState.Fermenting:
                    ProtoWriter.WriteInt32(5, writer);
                    break;
                case EBatchState.Packaging:
                    ProtoWriter.WriteInt32(6, writer);
                    break;
                case EBatchState.PromptForAction:
                    ProtoWriter.WriteInt32(7, writer);
                    break;
                case EBatchState.InStorage:
                    ProtoWriter.WriteInt32(8, writer);
                    break;
                case EBatchState.SoldOut:
                    ProtoWriter.WriteInt32(9, writer);
                    break;
                case EBatchState.Expired:
                    ProtoWriter.WriteInt32(10, writer);
                    break;
                case EBatchState.RemovedByUser:
                    ProtoWriter.WriteInt32(11, writer);
                    break;
                case EBatchState.EnteredInEvent:
                    ProtoWriter.WriteInt32(12, writer);
                    break;
                default:
                    // A value with no named case, such as (EBatchState)13, reaches this throw
                    // after fields 1 to 5 and header 6 are already in the writer, so the failure
                    // happens mid-record.
                    ProtoWriter.ThrowEnumException(writer, state);
                    break;
            }
        }
        int originalMetaMarketplaceId = batch.originalMetaMarketplaceId;
        // Marketplace ids use -1 as their default, so -1 is omitted while 0 is treated as a real
        // id and written. Any other negative id is still written as a Variant.
        if (originalMetaMarketplaceId != -1) {
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
            ProtoWriter.WriteInt32(originalMetaMarketplaceId, writer);
        }
        int metaMarketplaceId = batch.metaMarketplaceId;
        if (metaMarketplaceId != -1) {
            ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
            ProtoWriter.WriteInt32(metaMarketplaceId, writer);
        }
        int salePrice = batch.salePrice;
        if (salePrice != 0) {
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
            ProtoWriter.WriteInt32(salePrice, writer);
        }
        bool isMarkedStatic = batch.isMarkedStatic;
        // Only true is written, because false is the default and produces no field.
        if (isMarkedStatic) {
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(isMarkedStatic, writer);
        }
        float eventRevenue = batch.eventRevenue;
        if (eventRevenue != 0.0f) {
            ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(eventRevenue, writer);
        }
        float salesRevenue = batch.salesRevenue;
        if (salesRevenue != 0.0f) {
            ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(salesRevenue, writer);
        }
        float recyclingRevenue = batch.recyclingRevenue;
        if (recyclingRevenue != 0.0f) {
            ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(recyclingRevenue, writer);
        }
        float comissionCost = batch.comissionCost;
        if (comissionCost != 0.0f) {
            ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(comissionCost, writer);
        }
        float laborCost = batch.laborCost;
        if (laborCost != 0.0f) {
            ProtoWriter.WriteFieldHeader(15, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(laborCost, writer);
        }
        int supplyCost = batch.supplyCost;
        if (supplyCost != 0) {
            ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
            ProtoWriter.WriteInt32(supplyCost, writer);
        }
        int stockFeeCost = batch.stockFeeCost;
        if (stockFeeCost != 0) {
            ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
            ProtoWriter.WriteInt32(stockFeeCost, writer);
        }
        float workedTime = batch.workedTime;
        if (workedTime != 0.0f) {
            ProtoWriter.WriteFieldHeader(18, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(workedTime, writer);
        }
        float qualityTimeAccumulation = batch.qualityTimeAccumulation;
        if (qualityTimeAccumulation != 0.0f) {
            ProtoWriter.WriteFieldHeader(19, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(qualityTimeAccumulation, writer);
        }
        // The month stamps in fields 20 to 25 are each dropped at 0.0f, so a stamp of exactly
        // month zero looks the same on the wire as one that was never set.
        float totalMonths = batch.totalMonths;
        if (totalMonths != 0.0f) {
            ProtoWriter.WriteFieldHeader(20, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(totalMonths, writer);
        }
        float monthsAtBrewStart = batch.monthsAtBrewStart;
        if (monthsAtBrewStart != 0.0f) {
            ProtoWriter.WriteFieldHeader(21, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(monthsAtBrewStart, writer);
        }
        float monthsAtBrewEnd = batch.monthsAtBrewEnd;
        if (monthsAtBrewEnd != 0.0f) {
            ProtoWriter.WriteFieldHeader(22, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(monthsAtBrewEnd, writer);
        }
        float monthsAtSaleStart = batch.monthsAtSaleStart;
        if (monthsAtSaleStart != 0.0f) {
            ProtoWriter.WriteFieldHeader(23, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(monthsAtSaleStart, writer);
        }
        float monthsAtSaleEnd = batch.monthsAtSaleEnd;
        if (monthsAtSaleEnd != 0.0f) {
            ProtoWriter.WriteFieldHeader(24, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(monthsAtSaleEnd, writer);
        }
        float shelfLifeMonths = batch.shelfLifeMonths;
        if (shelfLifeMonths != 0.0f) {
            ProtoWriter.WriteFieldHeader(25, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(shelfLifeMonths, writer);
        }
        float xp = batch.xp;
        if (xp != 0.0f) {
            ProtoWriter.WriteFieldHeader(26, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(xp, writer);
        }
        int quality = batch.quality;
        if (quality != 0) {
            ProtoWriter.WriteFieldHeader(27, WireType.Variant, writer);
            ProtoWriter.WriteInt32(quality, writer);
        }
        // Repeated ints are written unpacked, with one header plus one value per element. For
        // example, an array of three ids yields three field-28 entries in array order. A null
        // array and an empty array both produce nothing, so the two cannot be told apart on the
        // wire.
        int[] equipmentUsed = batch.equipmentUsed;
        if (equipmentUsed != null) {
            foreach (int equipmentId in equipmentUsed) {
                ProtoWriter.WriteFieldHeader(28, WireType.Variant, writer);
                ProtoWriter.WriteInt32(equipmentId, writer);
            }
        }
        // Flavors and triggered effect ids follow the same unpacked per-element pattern under
        // fields 29 and 30, keeping array order and duplicates.
        int[] flavors = batch.flavors;
        if (flavors != null) {
            foreach (int flavor in flavors) {
                ProtoWriter.WriteFieldHeader(29, WireType.Variant, writer);
                ProtoWriter.WriteInt32(flavor, writer);
            }
        }
        int[] triggeredEffectIds = batch.triggeredEffectIds;
        if (triggeredEffectIds != null) {
            foreach (int effectId in triggeredEffectIds) {
                ProtoWriter.WriteFieldHeader(30, WireType.Variant, writer);
                ProtoWriter.WriteInt32(effectId, writer);
            }
        }
        // The counters in fields 31 to 38 are plain Variant ints with default 0; a negative count
        // is still written.
        int numTimesRolledForQuality = batch.numTimesRolledForQuality;
        if (numTimesRolledForQuality != 0) {
            ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer);
            ProtoWriter.WriteInt32(numTimesRolledForQuality, writer);
        }
        int craftSpeed = batch.craftSpeed;
        if (craftSpeed != 0) {
            ProtoWriter.WriteFieldHeader(32, WireType.Variant, writer);
            ProtoWriter.WriteInt32(craftSpeed, writer);
        }
        int craftYield = batch.craftYield;
        if (craftYield != 0) {
            ProtoWriter.WriteFieldHeader(33, WireType.Variant, writer);
            ProtoWriter.WriteInt32(craftYield, writer);
        }
        int craftQuality = batch.craftQuality;
        if (craftQuality != 0) {
            ProtoWriter.WriteFieldHeader(34, WireType.Variant, writer);
            ProtoWriter.WriteInt32(craftQuality, writer);
        }
        int numTimesLostToCompetitor = batch.numTimesLostToCompetitor;
        if (numTimesLostToCompetitor != 0) {
            ProtoWriter.WriteFieldHeader(35, WireType.Variant, writer);
            ProtoWriter.WriteInt32(numTimesLostToCompetitor, writer);
        }
        int numTimesChosenByCustomer = batch.numTimesChosenByCustomer;
        if (numTimesChosenByCustomer != 0) {
            ProtoWriter.WriteFieldHeader(36, WireType.Variant, writer);
            ProtoWriter.WriteInt32(numTimesChosenByCustomer, writer);
        }
        int numTimesCouldNotBeAffordedByCustomer = batch.numTimesCouldNotBeAffordedByCustomer;
        if (numTimesCouldNotBeAffordedByCustomer != 0) {
            ProtoWriter.WriteFieldHeader(37, WireType.Variant, writer);
            ProtoWriter.WriteInt32(numTimesCouldNotBeAffordedByCustomer, writer);
        }
        int numTimesCustomerBoughtNothing = batch.numTimesCustomerBoughtNothing;
        if (numTimesCustomerBoughtNothing != 0) {
            ProtoWriter.WriteFieldHeader(38, WireType.Variant, writer);
            ProtoWriter.WriteInt32(numTimesCustomerBoughtNothing, writer);
        }
        // storageSlot shares the -1 default of the marketplace ids, so slot 0 is written and -1 is
        // not.
        int storageSlot = batch.storageSlot;
        if (storageSlot != -1) {
            ProtoWriter.WriteFieldHeader(39, WireType.Variant, writer);
            ProtoWriter.WriteInt32(storageSlot, writer);
        }
        // token is declared once and reused by both nested-message loops below. Each StartSubItem
        // must be closed by its matching EndSubItem before the next element starts, because the
        // writer tracks the open item to complete its length-delimited framing.
        BatchWorker[] workers = batch.workers;
        SubItemToken token;
        if (workers != null) {
            foreach (BatchWorker batchWorker in workers) {
                // Null entries are skipped without a header. For example, a three-slot array with
                // one null yields two field-40 messages, and positions after the null shift down
                // by one.
                if (batchWorker != null) {
                    ProtoWriter.WriteFieldHeader(40, WireType.String, writer);
                    // The worker is passed as the sub-item instance, and the BatchWorker overload
                    // of Write encodes the worker's own fields inside the nested message between
                    // the start and end calls.
                    token = ProtoWriter.StartSubItem(batchWorker, writer);
                    Write(batchWorker, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        // Each dictionary entry becomes its own field-41 message. Entries come out in the
        // dictionary's enumeration order, which Dictionary does not define, so the byte order of
        // field 41 is not stable across equal contents.
        Dictionary<int, int> gossipCounts = batch.gossipCountsByGossipId;
        if (gossipCounts != null) {
            // The explicit enumerator inside using is disposed when the loop ends. Adding or
            // removing keys in gossipCountsByGossipId during this loop would make MoveNext throw.
            using (Dictionary<int, int>.Enumerator enumerator = gossipCounts.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    KeyValuePair<int, int> entry = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(41, WireType.String, writer);
                    // Unlike the worker loop, no instance is passed to StartSubItem here. The
                    // KeyValuePair overload of Write encodes the entry's key and value between
                    // this start and the matching end.
                    token = ProtoWriter.StartSubItem(null, writer);
                    Write(entry, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
    }
}
