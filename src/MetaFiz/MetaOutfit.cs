/*
 * Models a character outfit as four sprite animations (idle, walking, working, celebrate) plus
 * default and in-use flags and an optional employee restriction. CharacterAnimation stores frame
 * sprite names and a frame rate, and derives seconds per frame from the rate. MetaOutfit exposes
 * the first idle frame as its still image. In both classes the constructor values match the
 * DefaultValue attributes, so values that protobuf-net skips on save come back the same on load.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    [TypeConverter (typeof(ExpandableObjectConverter))]
    public class CharacterAnimation
    {
        [ProtoMemberAttribute(1), DefaultValue(true)]
        public bool loop { get; set; }

        [ProtoMemberAttribute(2), DefaultValue(2.0f)]
        public float framesPerSecond {
            get;
            set;
        }

        /// <summary>
        /// Not serialized; computed as 1 / framesPerSecond. The default of 2.0 fps gives 0.5
        /// seconds per frame. A rate of 0 gives float infinity, not an exception.
        /// </summary>
        public float SecondsPerFrame
        {
            get {
                return 1.0f / framesPerSecond;
            }
        }

        [ProtoMemberAttribute(3)]
        public string[] frameSpriteNames {
            get;
            set;
        }

        public CharacterAnimation()
        {
            loop = true;
            framesPerSecond = 2.0f;
            // Empty, not null, so code reading frames sees a zero-length array instead of a null
            // reference.
            frameSpriteNames = new string[]{};
        }
    }

    [Serializable]
    [ProtoContract]
    public class MetaOutfit : Meta
    {
        [ProtoMemberAttribute(1), DefaultValue(-1)]
        public int exclusiveToEmployeeId {
            get;
            set;
        }

        [ProtoMemberAttribute(2), DefaultValue(true)]
        public bool isDefault {
            get;
            set;
        }

        [ProtoMemberAttribute(3), DefaultValue(true)]
        public bool inUse {
            get;
            set;
        }

        [ProtoMemberAttribute(4)]
        public string description {
            get;
            set;
        }

        [ProtoMemberAttribute(5)]
        public CharacterAnimation idle {
            get;
            set;
        }

        [ProtoMemberAttribute(6)]
        public CharacterAnimation walking {
            get;
            set;
        }

        [ProtoMemberAttribute(7)]
        public CharacterAnimation working {
            get;
            set;
        }

        [ProtoMemberAttribute(8)]
        public CharacterAnimation celebrate {
            get;
            set;
        }

        public MetaOutfit ()
        {
            // -1 is the default for exclusiveToEmployeeId and matches its DefaultValue.
            exclusiveToEmployeeId = -1;
            isDefault = true;
            inUse = true;
            idle = new CharacterAnimation();
            walking = new CharacterAnimation();
            working = new CharacterAnimation();
            celebrate = new CharacterAnimation();
        }

        public string StillFrameName
        {
            get {
                // Reads the first idle frame, so the idle animation needs at least one sprite
                // name. With the constructor's empty array this throws IndexOutOfRangeException.
                return idle.frameSpriteNames[0];
            }
        }

        public override string ToString ()
        {
            // Shows Name and Note from the Meta base, separated by " - ".
            return String.Format ("{0} - {1}", Name, Note);
        }
    }
}
