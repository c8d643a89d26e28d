/*
 * Keeps every object it creates and hands out one whose Available is true, creating a new T only
 * when none is; items are never removed from the list. Release and visiting go through the whole
 * list or only the items that are not available.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talbedex {
	public class InstancePool<T> where T : class, IPoolable {
		private List<T> _items = new List<T>();

		public T GetItem() {
			T item = _items.FirstOrDefault(x => x.Available);
			if (item == null) {
				// CreateInstance<T> needs a public parameterless constructor on T.
				item = Activator.CreateInstance<T>();
				_items.Add(item);
			}
			return item;
		}

		public T GetItem(Func<T, bool> predicate) {
			// Only searches existing items; returns null on no match and never creates one.
			return _items.FirstOrDefault(predicate);
		}

		public void ReleaseAll() {
			foreach (T item in _items) {
				item.Release();
			}
		}

		public void ForEach(Action<T> action) {
			// Iterates over a snapshot, so an action that calls GetItem and grows the pool neither
			// breaks the loop nor visits the new item.
			foreach (T item in _items.ToArray()) {
				action(item);
			}
		}

		public void ForEachUnavailable(Action<T> action) {
			foreach (T item in _items.Where(x => !x.Available).ToArray()) {
				action(item);
			}
		}
	}
}
