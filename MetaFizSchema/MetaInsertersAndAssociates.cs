/*
 * Gives MetaQuantityPair fixed non-generic forms for MetaRecipe and MetaMap; neither adds members,
 * and MetaRecipeQuantityPair is the element type of MetaScrapSet.weightedCollectibleRecipes.
 */
namespace MetaFiz
{
  using ProtoBuf;
  using System;
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaRecipeQuantityPair")]
  public partial class MetaRecipeQuantityPair : MetaQuantityPair<MetaFiz.MetaRecipe>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaRecipeQuantityPair() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaMapQuantityPair")]
  public partial class MetaMapQuantityPair : MetaQuantityPair<MetaFiz.MetaMap>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaMapQuantityPair() {}
    
    
  }
  
}
