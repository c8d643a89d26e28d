/*
 * Declares the contract each data manager meets: load, save, a post-load step, validity, element
 * type and raw data, together with a marker interface and a change delegate.
 */
using System;
using System.Collections.Generic;

namespace MetaFiz {
    public interface IMetaManager {
        bool Load();
        bool Save();
        bool PostLoad();
        bool Valid { get; }
        Type MetaType { get; }
        IEnumerable<Meta> RawData { get; }
    }

    public interface IMetaPointer {
    }

    public delegate void ChangedEventHandler();
}
