/*
 * Flavor definitions add no members beyond the shared Meta fields.
 */
using System;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	public class MetaFlavor : Meta
	{
	}
}
