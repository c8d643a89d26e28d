/*
 * Abstract root of every definition: a numeric id, a name, visibility and lock flags, a deletion
 * mark, and a display name derived from the runtime type. protobuf-net tags 100 to 112 select the
 * concrete subtype, and comparison orders definitions by id.
 */
using System;
using System.ComponentModel;

using ProtoBuf;

namespace MetaFiz
{
	[Serializable, ProtoContract]
	[ProtoInclude(100, typeof(RewardableMeta))]
	[ProtoInclude(101, typeof(MetaStyle))]
	[ProtoInclude(102, typeof(MetaPlayer))]
	[ProtoInclude(103, typeof(MetaBeerBatch))]
	[ProtoInclude(104, typeof(MetaEffect))]
	[ProtoInclude(105, typeof(MetaFlavor))]
	[ProtoInclude(106, typeof(MetaGossip))]
	[ProtoInclude(107, typeof(MetaItemShopSet))]
	[ProtoInclude(108, typeof(MetaOutfit))]
	[ProtoInclude(109, typeof(MetaReward))]
	[ProtoInclude(110, typeof(MetaScrapSet))]
	[ProtoInclude(111, typeof(MetaTasteProfile))]
	[ProtoInclude(112, typeof(MetaTip))]
	public abstract class Meta : IComparable
	{
		[Browsable(false)]
		[ProtoMember(1)]
		public int id { get; set; }

		[DisplayName("ID")]
		[Category("Base")]
		public int ID { get { return this.id; } }

		[DisplayName("Name")]
		[Category("Base")]
		[ProtoMember(2)]
		public string Name { get; set; }

		[DisplayName("Developer Note")]
		[Category("Base")]
		public string Note { get; set; }

		[Browsable(false)]
		[ProtoMember(3)]
		public bool PlayerCreated { get; set; }

		[Category("Base")]
		[ProtoMember(4)]
		public virtual bool Visible { get; set; }

		/// <summary>
		/// IsRequired forces this value to be written even when false. Without it, false would be
		/// skipped, and reading would leave the constructor's true.
		/// </summary>
		[Category("Base")]
		[ProtoMember(5, IsRequired = true)]
		public virtual bool Locked { get; set; }

		[Category("Base")]
		[DefaultValue(false)]
		[ProtoMember(6)]
		public bool ShouldBeDeleted { get; set; }

		protected Meta()
		{
			// TypeName reads the runtime type, so when a MetaEffect is being constructed its name
			// becomes "New Effect".
			Name = "New " + this.TypeName;
			Visible = false;
			Locked = true;
			ShouldBeDeleted = false;
		}

		[Browsable(false)]
		public string TypeName
		{
			get
			{
				string typeName = this.GetType().UnderlyingSystemType.Name;
				// Removes every occurrence, not only a prefix, so MetaChallengeBeerBatch becomes
				// ChallengeBeerBatch.
				typeName = typeName.Replace("Meta", string.Empty);
				return typeName.Trim();
			}
		}

		public override string ToString()
		{
			return string.Format("{0}", Name);
		}

		public virtual int CompareTo(object obj)
		{
			Meta meta = obj as Meta;
			if (meta != null)
			{
				return this.id.CompareTo(meta.id);
			}
			// A null or non-Meta argument compares as smaller than this object.
			return 1;
		}
	}
}
