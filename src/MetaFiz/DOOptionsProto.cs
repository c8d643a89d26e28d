/*
 * Protobuf data object for the player's options: two volume levels and a set of on/off switches
 * for analytics, display, navigation and prompts. There is no constructor, so a fresh instance has
 * both volumes at 0 and every switch off. Each tag number must keep its field, or saved options
 * would load into the wrong settings.
 */
using ProtoBuf;

namespace MetaFiz
{
    // Options data object proto
    [ProtoContract]
    public class DOOptionsProto
    {

        [ProtoMemberAttribute(1)]
        public float musicVolume { get; set; }

        [ProtoMemberAttribute(2)]
        public float sfxVolume { get; set; }

        [ProtoMemberAttribute(3)]
        public bool analyticsEnabled { get; set; }

        [ProtoMemberAttribute(4)]
        public bool useScrollingBackground { get; set; }

        [ProtoMemberAttribute(5)]
        public bool notificationsOnBottom { get; set; }

        [ProtoMemberAttribute(6)]
        public bool backButtonGoesHome { get; set; }

        [ProtoMemberAttribute(7)]
        public bool showExtraCraftInfo { get; set; }

        [ProtoMemberAttribute(8)]
        public bool quickModeEnabled { get; set; }

        [ProtoMemberAttribute(9)]
        public bool skipEnqueueBatchPrompt { get; set; }
    }
}
