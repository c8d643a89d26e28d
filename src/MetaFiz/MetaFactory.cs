using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MetaFiz
{
    /// <summary>
    /// Holds MetaManagers in a way that they can all be type-cast into IMeta, and thereby serialized
    /// </summary>
    public class MetaFactory : IEnumerator, IEnumerable
    {
        #region IEnumerator Stuff
        /// <summary>
        /// Current position of the enumerator within the managers.
        ///</summary>
        protected int _position = -1;

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A System.Collections.IEnumerator that can be used to iterate through the collection.</returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator GetEnumerator()
        {
            // Walks the list independently of _position. MoveNext and Current share one cursor on
            // the singleton, so call Reset before walking that way again.
            if (_managers == null)
                yield break;
            
            for (var i = 0; i < Count; ++i)
                yield return _managers[i];
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>
        /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        /// </returns>
        /// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
        public bool MoveNext()
        {
            _position++;
            return _position < Count;
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        /// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
        public void Reset()
        {
            _position = -1;
        }

        /// <summary>
        /// Gets the element in the collection at the current position of the enumerator.
        /// </summary>
        /// <returns>
        /// The element in the collection at the current position of the enumerator.
        /// </returns>
        public object Current
        {
            // Throws before the first MoveNext or after the end.
            get { return _managers[_position]; }
        }
        #endregion

        #region Singleton
        private static MetaFactory _sInstance = new MetaFactory();

        /// <summary>
        /// Returns the singleton instance.
        /// </summary>
        public static MetaFactory Instance { get { return _sInstance; } }

        #endregion

        private List<IMetaManager> _managers = new List<IMetaManager>();

        public void Add(IMetaManager manager)
        {
            // Each MetaManager.Load re-adds itself. The Contains check keeps the list unchanged
            // during the loops below.
            if (!_managers.Contains(manager))
                _managers.Add(manager);
        }

        public int Count
        {
            get { return _managers.Count; }
        }

        public bool Load()
        {
            var result = true;

            // Keeps going after a failure so every manager still loads. PostLoad runs only when
            // the data list exists.
            foreach (var manager in _managers)
            {
                if (!manager.Load())
                    result = false;

                if (manager.Valid && !manager.PostLoad())
                    result = false;
            }

            return result;
        }

        public bool Save()
        {
            var result = true;

            foreach (var manager in _managers)
            {
                // Save is evaluated first, so every manager saves even after an earlier one fails.
                result = manager.Save() && result;
            }

            return result;
        }

        public IMetaManager Get(Type t)
        {
            // Exact type match, so a subclass does not match its base. The first registered
            // manager wins.
            return _managers.FirstOrDefault(x => x.GetType() == t);
        }

        public IMetaManager GetFromMetaType(Type t)
        {
            // Matches by element type rather than manager type.
            return _managers.FirstOrDefault(x => x.MetaType == t);
        }
    }

    public class MetaUITypeEditor<T>
    {
    }
}
