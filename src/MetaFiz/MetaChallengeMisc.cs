/*
 * Defines a challenge that mixes unrelated requirements. These are a tutorial step to match,
 * minimum equipment and storage-slot counts, a month mark to pass, and a flag about ending the
 * game with half yield.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaChallengeMisc : MetaChallenge
    {
        [ProtoBuf.ProtoMember(1)]
        [DefaultValue(ETutorialStep.NotBegun)]
        [Category("Requirement")]
        public ETutorialStep tutorialStepEqualTo { get; set; }

        [ProtoBuf.ProtoMember(2)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int numEquipmentUnlockedGreaterThanOrEqualTo { get; set; }

        /// <summary>
        /// A float rather than an int, so the threshold can fall partway through a month; it
        /// defaults to -1.0.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        [DefaultValue(-1.0f)]
        [Category("Requirement")]
        public float monthsIsGreaterThan { get; set; }

        [ProtoBuf.ProtoMember(4)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int numStorageSlotsGreaterThanOrEqualTo { get; set; }
        [ProtoBuf.ProtoMember(5)]
        [DefaultValue(false)]
        [Category("Requirement")]
        public bool endGameWithHalfYield { get; set; }

        public MetaChallengeMisc()
        {
            // Each value matches its DefaultValue attribute. Unchanged requirements are omitted
            // when serialized and come back from this constructor on load.
            tutorialStepEqualTo = ETutorialStep.NotBegun;
            numEquipmentUnlockedGreaterThanOrEqualTo = -1;
            monthsIsGreaterThan = -1;
            numStorageSlotsGreaterThanOrEqualTo = -1;
            endGameWithHalfYield = false;
        }
    }
}
