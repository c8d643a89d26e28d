/*
 * Wraps a numeric id as a typed reference to a meta item whose manager is picked by the generic
 * argument, and provides one serializer shared by the meta code. MetaPointer converts implicitly
 * to and from int, so ids and pointers can be swapped in assignments, and a null pointer converts
 * to -1.
 */
using System;
using System.Collections.Generic;

namespace MetaFiz {
    [Serializable]
    public class MetaPointer<T> : IMetaPointer where T : IMetaManager {
        #region members

        /// <summary>
        /// Id of the target item; a pointer built with the parameterless constructor holds 0 until
        /// ID is set.
        /// </summary>
        private int _id;

        #endregion members

        #region constructors

        public MetaPointer() {}

        public MetaPointer(int id) {
            _id = id;
        }

        #endregion constructors

        #region properties

        public int ID {
            get { return _id; }
            set { _id = value; }
        }

        #endregion properties

        #region overrides

        /// <summary>
        /// Returns the string of the pointing to the object
        /// </summary>
        public override string ToString() {
            //this is only used in the editor when expanding references
            IMetaManager manager = MetaFactory.Instance.Get(GetType().GetGenericArguments()[0]);
            // Looks up the manager registered for T in MetaFactory and scans it in order for the
            // first item with a matching ID, so the cost grows with the manager's size.
            if (manager != null) {
                foreach (var item in (System.Collections.IEnumerable)manager) {
                    var meta = item as Meta;
                    if (meta.ID == _id) {
                        return meta.ToString();
                    }
                }
            }

            return _id + " blah";
        }

        #endregion overrides

        #region operators

        public static implicit operator MetaPointer<T>(int id) {
            return new MetaPointer<T>(id);
        }

        public static implicit operator int(MetaPointer<T> p) {
            if (p == null) return -1;
            return p._id;
        }

        #endregion operators
    }

    public static class MetaHelper {
        private static MetaFizSerializer _pfSerializer;

        /// <summary>
        /// Created on first access and then reused by every caller.
        /// </summary>
        public static MetaFizSerializer PFSerializer {
            get {
                if (_pfSerializer == null) {
                    _pfSerializer = new MetaFizSerializer();
                }

                return _pfSerializer;
            }
        }
    }
}
