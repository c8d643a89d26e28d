/*
 * Describes a taste profile: a style id, four lists of flavor ids (desired, disliked, required,
 * forbidden), an added budget and a flag for whether the style must match.
 * MetaTasteProfileQuantityPair serializes a profile reference by its overridden Id, for lists such
 * as MarketplaceResearchData.tasteProfiles.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    // Used for arrays of tasteprofiles
    public class MetaTasteProfileQuantityPair : MetaQuantityPair<MetaTasteProfile>
    {
        [ProtoMemberAttribute(1)]
        public override int Id {
            get;
            set;
        }
    }

    [Serializable]
    [ProtoContract]
    public class MetaTasteProfile : Meta
    {
        [ProtoMemberAttribute(1), DefaultValue(0)]
        public int styleId { get; set; }

        [ProtoMemberAttribute(2), BeginExpanded]
        public int[] desiredFlavors { get; set; }

        [ProtoMemberAttribute(3), BeginExpanded]
        public int[] dislikedFlavors { get; set; }

        // Fail instantly
        [ProtoMemberAttribute(4), BeginExpanded]
        public int[] requiredFlavors { get; set; }

        // Fail instantly
        [ProtoMemberAttribute(5), BeginExpanded]
        public int[] forbiddenFlavors { get; set; }

        // all meta items may have a budget contribution
        // including base budget, carafe budget, etc
        [ProtoMemberAttribute(6), DefaultValue(0)]
        public int addedBudget { get; set; }

        [ProtoMemberAttribute(7), DefaultValue(false)]
        public bool requiresStyleToMatch { get; set; }

        /// <summary>
        /// All four flavor arrays start empty instead of null, so they can be scanned without null
        /// checks. styleId and addedBudget stay 0, their DefaultValue.
        /// </summary>
        public MetaTasteProfile()
        {
            desiredFlavors = new int[]{};
            dislikedFlavors = new int[]{};
            requiredFlavors = new int[]{};
            forbiddenFlavors = new int[]{};
            requiresStyleToMatch = false;
        }
    }
}
