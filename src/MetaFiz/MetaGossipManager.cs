/*
 * Singleton manager for MetaGossip records read only from metaGossip.xml; AddGossipEnabled is a
 * plain settable flag with no logic here.
 */
using Talbedex;

namespace MetaFiz
{
	public class MetaGossipManager : MetaManager<MetaGossip>
	{
		protected MetaGossipManager() { }
		private static MetaGossipManager _sInstance = new MetaGossipManager();

		#region Properties
		public static MetaGossipManager Instance
		{
			get
			{
				return _sInstance;
			}
		}

		public bool AddGossipEnabled
		{
			get;
			set;
		}

		#endregion // Properties

		#region Methods

		public override bool LoadsFromFileOnly()
		{
			return true;
		}

		public override string GetFilename()
		{
			return "metaGossip.xml";
		}

		#endregion // Methods
	}
}
