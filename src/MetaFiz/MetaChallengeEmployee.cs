/*
 * Defines a challenge with two employee thresholds: the number of hires made and the number of
 * employees hireable.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class MetaChallengeEmployee : MetaChallenge
    {
        [ProtoBuf.ProtoMember(1)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int numHiresIsGreaterThanOrEqualTo { get; set; }
        [ProtoBuf.ProtoMember(2)]
        [DefaultValue(-1)]
        [Category("Requirement")]
        public int numEmployeesHireableIsGreaterThanOrEqualTo { get; set; }

        public MetaChallengeEmployee()
        {
            // -1 mirrors each DefaultValue. A requirement left at -1 is not written, and on reload
            // this constructor supplies the -1.
            numHiresIsGreaterThanOrEqualTo = -1;
            numEmployeesHireableIsGreaterThanOrEqualTo = -1;
        }
    }
}
