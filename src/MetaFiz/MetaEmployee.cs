/*
 * Describes an employee through editor-set text, stats, visual scale and hiring settings. Members
 * marked Browsable(false), such as xp, outfit, station and last job, are hidden from the property
 * editor. Members are tagged 1 to 20 for protobuf-net. The constructor sets the defaults that most
 * DefaultValue attributes declare, so omitted values reload unchanged. ToString builds a short
 * label from the inherited Name and Note.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaEmployee : RewardableMeta
    {
        [ProtoBuf.ProtoMember(1)]
        [Category("Base")]
        public string description { get; set; }
        [ProtoBuf.ProtoMember(2)]
        [Category("Base")]
        public string nonVisibleDescription { get; set; }
        /// <summary>
        /// This has no DefaultValue, so "they" from the constructor is written out when saved. A
        /// pronoun set to null is not written and reloads as "they".
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        [Category("Base")] // Defaults to "they"
        public string pronoun { get; set; }
        [ProtoBuf.ProtoMember(4)]
        [Category("Base")]
        public int sortOrderZeroIsFirst { get; set; }

        /// <summary>
        /// Level and salaryLevel both start at 1 in the constructor to match their DefaultValue, so
        /// a level of 0 is written explicitly.
        /// </summary>
        [ProtoBuf.ProtoMember(5)]
        [DefaultValue(1)]
        [Category("Stats")]
        public int level { get; set; }

        [ProtoBuf.ProtoMember(6)]
        [DefaultValue(1)]
        public int salaryLevel { get; set; }
        [DefaultValue(0)]
        [ProtoBuf.ProtoMember(7)]
        [Category("Stats")]
        public int monthlySalaryBase { get; set; }
        /// <summary>
        /// Created in the constructor, so a new employee never starts with null attributes.
        /// </summary>
        [ProtoBuf.ProtoMember(8)]
        [Category("Stats")]
        public EmployeeAttributes attributes { get; set; }

        [ProtoBuf.ProtoMember(9)]
        [Category("Stats")]
        public int effectId { get; set; }

        [ProtoBuf.ProtoMember(10)]
        [DefaultValue(1.0f)]
        [Category("Visual")]
        public float scale { get; set; }

        [ProtoBuf.ProtoMember(11)]
        [Browsable(false)]
        public int defaultOutfitId { get; set; }
        /// <summary>
        /// outfitId defaults to -1 through the constructor, while defaultOutfitId has no such
        /// default and starts at 0.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        [Browsable(false)]
        [DefaultValue(-1)]
        public int outfitId { get; set; }
        [ProtoBuf.ProtoMember(13)]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool isQuittingAfterBrew { get; set; }

        [ProtoBuf.ProtoMember(14)]
        [DefaultValue(false)]
        [Category("Settings")]
        public bool hireable { get; set; }
        [ProtoBuf.ProtoMember(15)]
        [DefaultValue(false)]
        [Category("Settings")]
        public bool fireable { get; set; }

        [ProtoBuf.ProtoMember(16)]
        [DefaultValue(0.0f)]
        [Browsable(false)]
        public float xp { get; set; }
        [ProtoBuf.ProtoMember(17)]
        [DefaultValue(0)]
        [Browsable(false)]
        public int pointsToSpend { get; set; }

        /// <summary>
        /// Defaults to -1, and the constructor sets -1 to match.
        /// </summary>
        [ProtoBuf.ProtoMember(18)]
        [DefaultValue(-1)]
        [Browsable(false)]
        public int copiedFromId { get; set; }


        [ProtoBuf.ProtoMember(19)]
        [DefaultValue(EBatchState.Unknown)]
        [Browsable(false)]
        public EBatchState lastJob { get; set; }

        [ProtoBuf.ProtoMember(20)]
        [DefaultValue(EWorkStation.Idle)]
        [Browsable(false)]
        public EWorkStation station { get; set; }

        public MetaEmployee()
        {
            level = 1;
            salaryLevel = 1;
            scale = 1f;
            attributes = new EmployeeAttributes();
            copiedFromId = -1;
            outfitId = -1;
            pronoun = "they";
            lastJob = EBatchState.Unknown;
        }

        public override string ToString()
        {
            // Formats as "Name - Note"; for example, Name "A" and Note "B" give "A - B". A null
            // part is rendered as empty text by string.Format.
            return string.Format("{0} - {1}", this.Name, this.Note);
        }
    }
}
