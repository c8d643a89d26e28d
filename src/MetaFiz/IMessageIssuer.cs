/*
 * Message text contract shared by MetaChallenge and MetaEvent, which protobuf-net serializes as
 * subtypes under tags 100 and 101.
 */
using System.ComponentModel;
using ProtoBuf;

namespace MetaFiz
{
	[ProtoInclude(100, typeof(MetaChallenge))]
	[ProtoInclude(101, typeof(MetaEvent))]
	[ProtoContract]
	public interface IMessageIssuer
	{
		/// <summary>
		/// Tags 1 to 4 must stay stable and distinct from 100 and 101.
		/// </summary>
		[ProtoMember(1)]
		[Category("Messages")]
		string messageTitle { get; set; }

		[Category("Messages")]
		[ProtoMember(2)]
		string[] availableMessages { get; set; }

		[ProtoMember(3)]
		[Category("Messages")]
		string[] successMessages { get; set; }

		[Category("Messages")]
		[ProtoMember(4)]
		string[] failureMessages { get; set; }
	}
}
