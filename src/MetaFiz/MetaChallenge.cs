/*
 * Describes a challenge: display flags, how many completions are required and how many are
 * recorded, secret and normal texts, message lists, and links to the previous and next challenge.
 * It extends RewardableMeta, so it also carries a reward id, and it is the base of eight challenge
 * subtypes. The hierarchy is declared twice, once with ProtoInclude tags for protobuf-net and once
 * with XmlInclude for XmlSerializer. A subtype added to one list must also be added to the other.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using ProtoBuf;

namespace MetaFiz
{
	/// <summary>
	/// Subtype tags start at 100 so they cannot collide with this class's own member numbers, 1 to
	/// 19. An existing tag must never be renumbered, or stored data decodes as the wrong subtype.
	/// </summary>
	[Serializable, ProtoContract]
	[ProtoInclude(100, typeof(MetaChallengeBeerBatch))]
	[ProtoInclude(101, typeof(MetaChallengeCurrency))]
	[ProtoInclude(102, typeof(MetaChallengeMarketplace))]
	[ProtoInclude(103, typeof(MetaChallengeMisc))]
	[ProtoInclude(104, typeof(MetaChallengeRecipe))]
	[ProtoInclude(105, typeof(MetaChallengeSale))]
	[ProtoInclude(106, typeof(MetaChallengeEmployee))]
	[ProtoInclude(107, typeof(MetaChallengeCompletion))]
	[XmlInclude(typeof(MetaChallengeBeerBatch))]
	[XmlInclude(typeof(MetaChallengeCurrency))]
	[XmlInclude(typeof(MetaChallengeMarketplace))]
	[XmlInclude(typeof(MetaChallengeMisc))]
	[XmlInclude(typeof(MetaChallengeRecipe))]
	[XmlInclude(typeof(MetaChallengeSale))]
	[XmlInclude(typeof(MetaChallengeEmployee))]
	[XmlInclude(typeof(MetaChallengeCompletion))]
	public class MetaChallenge : RewardableMeta, IMessageIssuer
	{
		[Category("Base (cont.)")]
		[DefaultValue(false)]
		[ProtoMember(1)]
		public bool secret { get; set; }

		[Category("Base (cont.)")]
		[DefaultValue(false)]
		[ProtoMember(2)]
		public bool recommended { get; set; }

		[Category("Base (cont.)")]
		[DefaultValue(0)]
		[ProtoMember(3)]
		public int sortOrderZeroIsFirst { get; set; }

		[Category("Base (cont.)")]
		[DefaultValue(true)]
		[ProtoMember(4)]
		public bool resetOnNewGamePlus { get; set; }

		[Category("Base (cont.)")]
		[DefaultValue(true)]
		[ProtoMember(5)]
		public bool expandedByDefault { get; set; }

		[Category("Base (cont.)")]
		[DefaultValue(EChallengeCategory.Story)]
		[ProtoMember(6)]
		public EChallengeCategory category { get; set; }

		[Category("Requirement")]
		[DefaultValue(1)]
		[ProtoMember(7)]
		public int numTimesRequired { get; set; }

		/// <summary>
		/// Browsable(false) keeps this progress counter out of the editor, but it is still
		/// serialized as field 8.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(0)]
		[ProtoMember(8)]
		public int numTimesMet { get; set; }

		[Category("Details")]
		[ProtoMember(9)]
		public string secretRewardDescription { get; set; }

		[Category("Details")]
		[ProtoMember(10)]
		public string secretDescription { get; set; }

		[Category("Details")]
		[ProtoMember(11)]
		public string description { get; set; }

		[Category("Details")]
		[ProtoMember(12)]
		public string overrideRewardDescription { get; set; }

		[Category("Messages")]
		[ProtoMember(13)]
		public string messageTitle { get; set; }

		[Category("Messages")]
		[BeginExpanded]
		[ProtoMember(14)]
		public string[] availableMessages { get; set; }

		[Category("Messages")]
		[BeginExpanded]
		[ProtoMember(15)]
		public string[] successMessages { get; set; }

		[Category("Messages")]
		[BeginExpanded]
		[ProtoMember(16)]
		public string[] failureMessages { get; set; }

		/// <summary>
		/// Both links start at -1, the same as their DefaultValue, so an unlinked challenge writes
		/// neither field.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(-1)]
		[ProtoMember(17)]
		public int prevChallengeId { get; set; }

		[Browsable(false)]
		[DefaultValue(-1)]
		[ProtoMember(18)]
		public int nextChallengeId { get; set; }

		[Category("Messages")]
		[DefaultValue(false)]
		[ProtoMember(19)]
		public bool showAlertAfterMessages { get; set; }

		/// <summary>
		/// Every value set here equals its DefaultValue. protobuf-net skips a member whose value
		/// equals DefaultValue and keeps the constructor's value when reading, so
		/// resetOnNewGamePlus stays true without ever being stored.
		/// </summary>
		public MetaChallenge()
		{
			prevChallengeId = -1;
			nextChallengeId = -1;
			rewardId = -1;
			numTimesRequired = 1;
			numTimesMet = 0;
			recommended = false;
			resetOnNewGamePlus = true;
			expandedByDefault = true;
			showAlertAfterMessages = false;
			// The message arrays start empty rather than null.
			successMessages = new string[0];
			failureMessages = new string[0];
			availableMessages = new string[0];
			category = EChallengeCategory.Story;
		}
	}
}
