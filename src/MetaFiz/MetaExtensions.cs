/*
 * Extension helpers that resolve stored ids to meta objects through the singleton managers, and
 * copy a manager's version, next id and list reference into its serializable data object.
 */
using System.Linq;

namespace MetaFiz {
    public static class MetaExtensions {
        public static T GetMetaItem<T>(this MetaQuantityPair<T> qp) where T : Meta {
            Meta meta = MetaFactory.Instance.GetFromMetaType(typeof(T)).RawData.FirstOrDefault(x => x.id == qp.Id);

            if (meta == null) {
                return null;
            }

            return meta as T;
        }

        public static MetaReward GetReward(this RewardableMeta rm) {
            return MetaRewardManager.Instance.Get(rm.rewardId);
        }

        public static void AssignFrom<T>(this DOMetaManager<T> domm, MetaManager<T> manager) where T : Meta, new() {
            domm.versionNumber = manager.VersionNumber;
            domm.nextUniqueId = manager.NextUniqueId;
            // Assigns the manager's live list rather than a copy, so later edits to the manager
            // show through domm.
            domm.array = manager.Data;
        }
    }
}
