/*
 * Pairs a value of type T with an int count as a protobuf-net contract, with the value under field
 * 50 and the count under 51. It backs arrays such as MetaCollectible.scrapGenerationChances, and
 * like Meta it keeps unrecognised fields through IExtensible.
 */
namespace MetaFiz
{
  using ProtoBuf;
  using System;
  using System.ComponentModel;
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaQuantityPair")]
  public partial class MetaQuantityPair<T> : global::ProtoBuf.IExtensible
  {
    
    public MetaQuantityPair() {}
    
    private T _metaObject = default(T);
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"metaObject", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public T metaObject
    {
      get { return _metaObject; }
      set { _metaObject = value; }
    }
    private int _quantity = default(int);
    /// <summary>
    /// There is no range check: zero or negative counts are stored as given, and 0 is not written
    /// on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int quantity
    {
      get { return _quantity; }
      set { _quantity = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
