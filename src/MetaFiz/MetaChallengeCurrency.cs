/*
 * Defines a challenge that bounds soft cash from below and from above with two integer
 * requirements.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaChallengeCurrency : MetaChallenge
    {
        [ProtoBuf.ProtoMember(1)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int softCashGreaterThanOrEqualTo { get; set; }
        [ProtoBuf.ProtoMember(2)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int softCashLessThanOrEqualTo { get; set; }

        public MetaChallengeCurrency()
        {
            // Both bounds start at -1 to match their DefaultValue, so a bound left at -1 is
            // omitted when saved and restored here on load.
            softCashGreaterThanOrEqualTo = -1;
            softCashLessThanOrEqualTo = -1;
        }
    }
}
