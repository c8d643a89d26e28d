/*
 * Defines Meta, the root record of a protobuf-net contract tree, and a first layer of records
 * derived from it; the classes carry data only, with no logic beyond property accessors. Each
 * ProtoInclude on Meta gives a listed subtype a tag. When a Meta reference holding, say, a
 * MetaTasteProfile is written, the subtype's own fields go into a nested sub-message under that
 * tag, so reading it back through Meta rebuilds the right class. Because each level is its own
 * sub-message, a derived class needs field numbers unique only among its own fields and include
 * tags, which is why MetaScrapSet and MetaTasteProfile can reuse numbers 1 to 4. Meta implements
 * IExtensible, so fields the contract doesn't know are kept and written back out.
 */
namespace MetaFiz
{
  using ProtoBuf;
  using System;
  using System.ComponentModel;
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Meta")]
  [global::ProtoBuf.ProtoInclude(100, typeof(RewardableMeta))]
  [global::ProtoBuf.ProtoInclude(101, typeof(MetaStyle))]
  [global::ProtoBuf.ProtoInclude(102, typeof(MetaPlayer))]
  [global::ProtoBuf.ProtoInclude(103, typeof(MetaBeerBatch))]
  [global::ProtoBuf.ProtoInclude(104, typeof(MetaEffect))]
  [global::ProtoBuf.ProtoInclude(105, typeof(MetaFlavor))]
  [global::ProtoBuf.ProtoInclude(106, typeof(MetaGossip))]
  [global::ProtoBuf.ProtoInclude(107, typeof(MetaItemShopSet))]
  [global::ProtoBuf.ProtoInclude(108, typeof(MetaOutfit))]
  [global::ProtoBuf.ProtoInclude(109, typeof(MetaReward))]
  [global::ProtoBuf.ProtoInclude(110, typeof(MetaScrapSet))]
  [global::ProtoBuf.ProtoInclude(111, typeof(MetaTasteProfile))]
  [global::ProtoBuf.ProtoInclude(112, typeof(MetaTip))]
  public partial class Meta : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net calls this parameterless constructor when it creates an instance to read into,
    /// so the field initializers below run first and any field missing from the input keeps its
    /// initializer value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public Meta() {}
    
    private int _id = default(int);
    /// <summary>
    /// Field 1 is a TwosComplement varint: an id of 300 takes two bytes, while a negative id such
    /// as -1 is sign-extended to 64 bits and takes ten. With DefaultValue(0), an id of 0 is not
    /// written at all, and it reads back as the initializer's 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Name starts as an empty string, so a new Meta has a non-null Name until a caller assigns
    /// null.
    /// </summary>
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }
    private bool _PlayerCreated = default(bool);
    /// <summary>
    /// Like Visible and ShouldBeDeleted, this flag declares DefaultValue(false), so it is written
    /// only when true and costs no bytes when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"PlayerCreated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool PlayerCreated
    {
      get { return _PlayerCreated; }
      set { _PlayerCreated = value; }
    }
    private bool _Visible = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Visible", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool Visible
    {
      get { return _Visible; }
      set { _Visible = value; }
    }
    /// <summary>
    /// Unlike PlayerCreated, Visible and ShouldBeDeleted, Locked starts as true, so every newly
    /// constructed record begins locked, including each subclass instance; MetaScrapSet declares a
    /// separate Locked of its own that starts false.
    /// </summary>
    private bool _Locked = true;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Locked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Locked
    {
      get { return _Locked; }
      set { _Locked = value; }
    }
    private bool _ShouldBeDeleted = default(bool);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"ShouldBeDeleted", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool ShouldBeDeleted
    {
      get { return _ShouldBeDeleted; }
      set { _ShouldBeDeleted = value; }
    }
    /// <summary>
    /// Holds the extension that stores unrecognised fields; it stays null until GetExtensionObject
    /// is called with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so it is reachable only through an IExtensible reference; the field
    /// is passed by ref so the library helper can store a newly created extension in it.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RewardableMeta")]
  [global::ProtoBuf.ProtoInclude(157939, typeof(MetaRecipe))]
  [global::ProtoBuf.ProtoInclude(147124, typeof(MetaCollectible))]
  [global::ProtoBuf.ProtoInclude(145562, typeof(MetaOutput))]
  [global::ProtoBuf.ProtoInclude(147637, typeof(MetaBrew))]
  [global::ProtoBuf.ProtoInclude(157959, typeof(Recipe))]
  [global::ProtoBuf.ProtoInclude(156133, typeof(Customer))]
  [global::ProtoBuf.ProtoInclude(146857, typeof(Ingredient))]
  [global::ProtoBuf.ProtoInclude(157545, typeof(Glass))]
  [global::ProtoBuf.ProtoInclude(146671, typeof(Liquid))]
  public partial class RewardableMeta : Meta
  {
    /// <summary>
    /// RewardableMeta is both a Meta subtype and a base in its own right: a Customer written
    /// through a Meta reference nests Meta's fields, then RewardableMeta's under include 100, then
    /// Customer's under include 156133.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public RewardableMeta() {}
    
    private int _rewardIfFirstEncountered = default(int);
    /// <summary>
    /// Field 200 shares one number space with the include tags listed on RewardableMeta, so a new
    /// field or include here needs a number that neither already uses; a value of 0 is skipped on
    /// the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(200, IsRequired = false, Name=@"rewardIfFirstEncountered", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rewardIfFirstEncountered
    {
      get { return _rewardIfFirstEncountered; }
      set { _rewardIfFirstEncountered = value; }
    }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaStyle")]
  public partial class MetaStyle : Meta
  {
    /// <summary>
    /// MetaStyle adds no fields, so its sub-message under include 101 is empty and only the type
    /// itself is recorded beyond Meta's fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaStyle() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaPlayer")]
  public partial class MetaPlayer : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaPlayer() {}
    
    /// <summary>
    /// Both name fields start empty and declare DefaultValue of the empty string, so an empty name
    /// writes nothing and reads back as empty; a null value also writes nothing and comes back as
    /// the empty initializer.
    /// </summary>
    private string _firstName = "";
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"firstName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string firstName
    {
      get { return _firstName; }
      set { _firstName = value; }
    }
    private string _lastName = "";
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"lastName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lastName
    {
      get { return _lastName; }
      set { _lastName = value; }
    }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaBeerBatch")]
  public partial class MetaBeerBatch : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaBeerBatch() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaEffect")]
  public partial class MetaEffect : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaEffect() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaFlavor")]
  public partial class MetaFlavor : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaFlavor() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaGossip")]
  public partial class MetaGossip : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaGossip() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaItemShopSet")]
  public partial class MetaItemShopSet : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaItemShopSet() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaOutfit")]
  public partial class MetaOutfit : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaOutfit() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaReward")]
  public partial class MetaReward : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaReward() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaScrapSet")]
  public partial class MetaScrapSet : Meta
  {
    /// <summary>
    /// MetaScrapSet's numbers 1 to 4 live in its sub-message under include 110, so they don't clash
    /// with Meta's fields of the same numbers.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaScrapSet() {}
    
    /// <summary>
    /// Each element becomes its own nested message repeated under field 1, in array order; a null
    /// array and an empty one both write nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"weightedCollectibleRecipes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MetaRecipeQuantityPair[] weightedCollectibleRecipes { get; set; }
    
    /// <summary>
    /// Not packed, so each id carries its own tag: three ids produce three separate tag-and-varint
    /// entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"recipeIdsFinished", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] recipeIdsFinished { get; set; }
    
    private bool _recipeIngredientsHaveBeenUnlocked = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"recipeIngredientsHaveBeenUnlocked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool recipeIngredientsHaveBeenUnlocked
    {
      get { return _recipeIngredientsHaveBeenUnlocked; }
      set { _recipeIngredientsHaveBeenUnlocked = value; }
    }
    private bool _Locked = default(bool);
    /// <summary>
    /// The new modifier hides Meta.Locked instead of overriding it. This copy starts false and is
    /// stored as field 4 here, while code that holds the object as a Meta reads and writes the base
    /// Locked, which starts true and is Meta's field 5. The two values are independent, so setting
    /// one leaves the other as it was.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Locked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public new bool Locked
    {
      get { return _Locked; }
      set { _Locked = value; }
    }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaTasteProfile")]
  public partial class MetaTasteProfile : Meta
  {
    /// <summary>
    /// MetaTasteProfile holds a style id, four int arrays of flavors, a budget and a style-match
    /// flag, all as plain stored values; the class computes nothing from them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaTasteProfile() {}
    
    private int _styleId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"styleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int styleId
    {
      get { return _styleId; }
      set { _styleId = value; }
    }
    /// <summary>
    /// The four flavor arrays are separate repeated fields 2 to 5, each kept in its own order. The
    /// class enforces no relation between them, so the same id can sit in both the desired and the
    /// forbidden list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"desiredFlavors", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] desiredFlavors { get; set; }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dislikedFlavors", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] dislikedFlavors { get; set; }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"requiredFlavors", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] requiredFlavors { get; set; }
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"forbiddenFlavors", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] forbiddenFlavors { get; set; }
    
    private int _addedBudget = default(int);
    /// <summary>
    /// Any int is accepted; a negative budget is sign-extended under TwosComplement and takes ten
    /// bytes, and 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"addedBudget", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int addedBudget
    {
      get { return _addedBudget; }
      set { _addedBudget = value; }
    }
    private bool _requiresStyleToMatch = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"requiresStyleToMatch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool requiresStyleToMatch
    {
      get { return _requiresStyleToMatch; }
      set { _requiresStyleToMatch = value; }
    }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaTip")]
  public partial class MetaTip : Meta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaTip() {}
    
    
  }
  
}
