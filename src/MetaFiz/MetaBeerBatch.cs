/*
 * Holds the saved state of one beer batch: recipe and yields, revenue and cost totals, month marks
 * for brewing and sale, quality data, customer outcome counters, storage slot and assigned
 * workers. Every property carries a protobuf-net ProtoMember tag, so the stored format depends on
 * the tag numbers rather than the names. The constructor sets the same non-zero values that the
 * DefaultValue attributes declare. This matters because protobuf-net skips writing a value equal
 * to its DefaultValue, and on reload the member keeps whatever the constructor set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaBeerBatch : Meta
    {
        public const int kStorageSlotHolding = 0;
        public const int kStorageSlotNotInStorage = -1;
        /// <summary>
        /// A cap of 100 kept beside numTimesRolledForQuality; this class only stores the counter
        /// and does not enforce the cap.
        /// </summary>
        public const int kNumQualityRollsAllowed = 100;

        [ProtoBuf.ProtoMember(1)]
        public int metaRecipeId { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public float unitsYield { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public float units { get; set; }
        /// <summary>
        /// The DefaultValue of 0.05 matches the constructor. A batch saved at 0.05 omits the field
        /// and reads back 0.05 from the constructor, while a value of 0 is written out explicitly.
        /// </summary>
        [DefaultValue(0.05f)]
        [ProtoBuf.ProtoMember(4)]
        public float chanceToSpawnMice { get; set; }

        [ProtoBuf.ProtoMember(5)]
        public float unitsRemaining { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public EBatchState state { get; set; }

        /// <summary>
        /// Both marketplace ids default to -1. The constructor must keep setting -1, or a batch
        /// saved with -1 would omit the field and reload as 0.
        /// </summary>
        [ProtoBuf.ProtoMember(7)]
        [DefaultValue(-1)]
        public int originalMetaMarketplaceId { get; set; }
        [ProtoBuf.ProtoMember(8)]
        [DefaultValue(-1)]
        public int metaMarketplaceId { get; set; }
        [ProtoBuf.ProtoMember(9)]
        public int salePrice { get; set; }

        [ProtoBuf.ProtoMember(10)]
        [DefaultValue(false)]
        public bool isMarkedStatic { get; set; }
        [ProtoBuf.ProtoMember(11)]
        [DefaultValue(0.0f)]
        public float eventRevenue { get; set; }
        [DefaultValue(0.0f)]
        [ProtoBuf.ProtoMember(12)]
        public float salesRevenue { get; set; }
        [DefaultValue(0.0f)]
        [ProtoBuf.ProtoMember(13)]
        public float recyclingRevenue { get; set; }

        [DefaultValue(0.0f)]
        [ProtoBuf.ProtoMember(14)]
        public float comissionCost { get; set; }
        [DefaultValue(0.0f)]
        [ProtoBuf.ProtoMember(15)]
        public float laborCost { get; set; }
        [ProtoBuf.ProtoMember(16)]
        public int supplyCost { get; set; }
        [ProtoBuf.ProtoMember(17)]
        [DefaultValue(0)]
        public int stockFeeCost { get; set; }

        [ProtoBuf.ProtoMember(18)]
        public float workedTime { get; set; }
        [ProtoBuf.ProtoMember(19)]
        public float qualityTimeAccumulation { get; set; }
        [ProtoBuf.ProtoMember(20)]
        public float totalMonths { get; set; }
        [ProtoBuf.ProtoMember(21)]
        public float monthsAtBrewStart { get; set; }
        [ProtoBuf.ProtoMember(22)]
        public float monthsAtBrewEnd { get; set; }
        [DefaultValue(0f)]
        [ProtoBuf.ProtoMember(23)]
        public float monthsAtSaleStart { get; set; }
        [DefaultValue(0f)]
        [ProtoBuf.ProtoMember(24)]
        public float monthsAtSaleEnd { get; set; }
        [ProtoBuf.ProtoMember(25)]
        public float shelfLifeMonths { get; set; }
        [ProtoBuf.ProtoMember(26)]
        public float xp { get; set; }
        [ProtoBuf.ProtoMember(27)]
        public int quality { get; set; }
        /// <summary>
        /// A public field rather than a property; protobuf-net still serializes it by its tag. The
        /// constructor starts it as an empty array, so any loaded ids are appended to nothing.
        /// </summary>
        [ProtoBuf.ProtoMember(28)]
        public int[] equipmentUsed;
        
        [ProtoBuf.ProtoMember(29)]
        public int[] flavors { get; set; }
        [ProtoBuf.ProtoMember(30)]
        public int[] triggeredEffectIds { get; set; }

        [ProtoBuf.ProtoMember(31)]
        public int numTimesRolledForQuality { get; set; }

        [ProtoBuf.ProtoMember(32)]
        [DefaultValue(0)]
        public int craftSpeed { get; set; }
        [ProtoBuf.ProtoMember(33)]
        [DefaultValue(0)]
        public int craftYield { get; set; }
        [ProtoBuf.ProtoMember(34)]
        [DefaultValue(0)]
        public int craftQuality { get; set; }

        [ProtoBuf.ProtoMember(35)]
        [DefaultValue(0)]
        public int numTimesLostToCompetitor { get; set; }
        [ProtoBuf.ProtoMember(36)]
        [DefaultValue(0)]
        public int numTimesChosenByCustomer { get; set; }
        [ProtoBuf.ProtoMember(37)]
        [DefaultValue(0)]
        public int numTimesCouldNotBeAffordedByCustomer { get; set; }
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(38)]
        public int numTimesCustomerBoughtNothing { get; set; }

        // -1 = not in storage slot, 0 is empty or actively holding a slot
        [ProtoBuf.ProtoMember(39)]
        [DefaultValue(kStorageSlotNotInStorage)]
        [Browsable(false)]
        public int storageSlot { get; set; }
        /// <summary>
        /// OverwriteList makes protobuf-net replace the array instead of appending to it. Without
        /// it, the 4 null slots from the constructor would stay, and a saved 4-worker array would
        /// reload with 8 entries.
        /// </summary>
        [ProtoBuf.ProtoMember(40, OverwriteList = true)]
        [Browsable(false)]
        public BatchWorker[] workers { get; set; }

        /// <summary>
        /// The constructor does not create this dictionary. It stays null on a new batch, and an
        /// empty dictionary that is saved and reloaded comes back null.
        /// </summary>
        [ProtoBuf.ProtoMember(41)]
        [Browsable(false)]
        public Dictionary<int, int> gossipCountsByGossipId { get; set; }

        public MetaBeerBatch()
        {
            // Four worker slots, all null at first.
            workers = new BatchWorker[4];
            metaMarketplaceId = -1;
            originalMetaMarketplaceId = -1;
            // Flavors and equipment start as empty arrays rather than null so they can be iterated
            // on a fresh batch; triggeredEffectIds gets no array and stays null.
            flavors = new int[0];
            equipmentUsed = new int[0];
            storageSlot = kStorageSlotNotInStorage;
            chanceToSpawnMice = 0.05f;
        }
    }
}
