using System;
using System.Collections.Generic;

namespace MetaFiz {
    /// <summary>
    /// What MetaFactory needs of every MetaManager&lt;T&gt;.
    /// </summary>
    public interface IMetaManager {
        bool Load();
        bool Save();
        bool PostLoad();
        bool Valid { get; }
        Type MetaType { get; }
        IEnumerable<Meta> RawData { get; }
    }

    /// <summary>
    /// Marks a MetaPointer&lt;T&gt;.
    /// </summary>
    public interface IMetaPointer {
    }

    public delegate void ChangedEventHandler();
}
