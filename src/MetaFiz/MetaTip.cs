/*
 * A tip holds a key string and a description string.
 */
using System;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	public class MetaTip : Meta
	{
		[ProtoMember(1)]
		public string key { get; set; }

		[ProtoMember(2)]
		public string description { get; set; }
	}
}
