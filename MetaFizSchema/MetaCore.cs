/*
 * Continues the contract tree below RewardableMeta with art, collectible, event, output, zone and
 * game records, and with deeper chains such as MetaEnvironment to MetaMap to MetaBar. Most classes
 * here add no fields and differ from their base only by type; the rest add int arrays, a string, a
 * flag, an int or an array of quantity pairs. Field numbers are scoped to each class's own
 * sub-message, which is why MetaEvent and MetaGame can both use 100, and MetaZone and
 * MetaEnvironment can both use 51.
 */
namespace MetaFiz
{
  using ProtoBuf;
  using System;
  using System.ComponentModel;
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaArt")]
  public partial class MetaArt : RewardableMeta
  {
    /// <summary>
    /// MetaArt adds nothing itself and is the shared base of MetaColor and MetaEnglish.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaArt() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaCollectible")]
  public partial class MetaCollectible : RewardableMeta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaCollectible() {}
    
    private MetaQuantityPair<MetaCollectible>[] _scrapGenerationChances = null;
    /// <summary>
    /// Starts null and declares DefaultValue(null), so a collectible without a list writes nothing
    /// here. Each pair is written as a nested message that holds the whole MetaCollectible under
    /// field 50 and its count under 51, not an id, so a collectible that reaches itself through
    /// these pairs can't be written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name=@"scrapGenerationChances", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MetaQuantityPair<MetaCollectible>[] scrapGenerationChances
    {
      get { return _scrapGenerationChances; }
      set { _scrapGenerationChances = value; }
    }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaEvent")]
  public partial class MetaEvent : RewardableMeta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaEvent() {}
    
    /// <summary>
    /// Requirements are stored as ints under field 100, one tag per element, with no check on their
    /// values or on duplicates.
    /// </summary>
    [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"requirements", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] requirements { get; set; }
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaOutput")]
  public partial class MetaOutput : RewardableMeta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaOutput() {}
    
    /// <summary>
    /// This requirements is a separate property from MetaEvent's property of the same name,
    /// numbered 120 in MetaOutput's own sub-message; the two classes share only RewardableMeta as a
    /// base.
    /// </summary>
    [global::ProtoBuf.ProtoMember(120, IsRequired = false, Name=@"requirements", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] requirements { get; set; }
    
    /// <summary>
    /// Subclasses such as MetaRecipe, MetaClean and MetaMoney inherit both arrays without adding
    /// fields of their own.
    /// </summary>
    [global::ProtoBuf.ProtoMember(121, IsRequired = false, Name=@"ingredients", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] ingredients { get; set; }
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaBrew")]
  public partial class MetaBrew : MetaOutput
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaBrew() {}
    
    private bool _blocked = default(bool);
    /// <summary>
    /// blocked is a stored flag, not computed from blockingRequirements or failingRequirements;
    /// setting one leaves the others unchanged, and false is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(112, IsRequired = false, Name=@"blocked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool blocked
    {
      get { return _blocked; }
      set { _blocked = value; }
    }
    [global::ProtoBuf.ProtoMember(114, IsRequired = false, Name=@"blockingRequirements", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] blockingRequirements { get; set; }
    
    [global::ProtoBuf.ProtoMember(116, IsRequired = false, Name=@"failingRequirements", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] failingRequirements { get; set; }
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaRecipe")]
  public partial class MetaRecipe : MetaOutput
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaRecipe() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaZone")]
  public partial class MetaZone : RewardableMeta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaZone() {}
    
    private int _Area = default(int);
    /// <summary>
    /// The property is Area but the contract name is "_Area". The binary encoding uses only the
    /// number 51, so the name matters only where names are emitted, such as a generated .proto
    /// schema.
    /// </summary>
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"_Area", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Area
    {
      get { return _Area; }
      set { _Area = value; }
    }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaGame")]
  public partial class MetaGame : RewardableMeta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaGame() {}
    
    private string _finishingSummary = "";
    /// <summary>
    /// Starts empty with DefaultValue of the empty string, so an empty or null summary writes
    /// nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"finishingSummary", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string finishingSummary
    {
      get { return _finishingSummary; }
      set { _finishingSummary = value; }
    }
    /// <summary>
    /// The four stage arrays are independent repeated fields 101 to 104; nothing ties their lengths
    /// together, and an empty or null stage writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name=@"firstStageControllerEvent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] firstStageControllerEvent { get; set; }
    
    [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name=@"secondStageControllerEvent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] secondStageControllerEvent { get; set; }
    
    [global::ProtoBuf.ProtoMember(103, IsRequired = false, Name=@"thirdStageControllerEvent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] thirdStageControllerEvent { get; set; }
    
    [global::ProtoBuf.ProtoMember(104, IsRequired = false, Name=@"fourthStageControllerEvent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int[] fourthStageControllerEvent { get; set; }
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaColor")]
  public partial class MetaColor : MetaArt
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaColor() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaEnglish")]
  public partial class MetaEnglish : MetaArt
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaEnglish() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaEnvironment")]
  public partial class MetaEnvironment : MetaCollectible
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaEnvironment() {}
    
    /// <summary>
    /// This id hides Meta.id: it starts at 0, is stored as field 51 of MetaEnvironment's
    /// sub-message, and is separate from the id seen through a Meta or MetaCollectible reference,
    /// which stays Meta's field 1. MetaMap and MetaBar inherit it, so on them obj.id and
    /// ((Meta)obj).id can differ.
    /// </summary>
    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaMusic")]
  public partial class MetaMusic : MetaCollectible
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaMusic() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaQuirk")]
  public partial class MetaQuirk : MetaCollectible
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaQuirk() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaClean")]
  public partial class MetaClean : MetaOutput
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaClean() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaIntro")]
  public partial class MetaIntro : MetaEvent
  {
    /// <summary>
    /// MetaIntro inherits MetaEvent's requirements array and adds nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaIntro() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaMoney")]
  public partial class MetaMoney : MetaOutput
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaMoney() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaRitual")]
  public partial class MetaRitual : MetaOutput
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaRitual() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaStorefront")]
  public partial class MetaStorefront : MetaOutput
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaStorefront() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaTutorialPrompt")]
  public partial class MetaTutorialPrompt : MetaOutput
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaTutorialPrompt() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaMap")]
  public partial class MetaMap : MetaEnvironment
  {
    /// <summary>
    /// MetaMap adds no fields; a MetaBar below it carries the fields of Meta, RewardableMeta,
    /// MetaCollectible and MetaEnvironment through inheritance, including the hidden id.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaMap() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaNewShelf")]
  public partial class MetaNewShelf : MetaStorefront
  {
    /// <summary>
    /// MetaNewShelf sits two levels below MetaOutput, through MetaStorefront, and carries its
    /// requirements and ingredients arrays.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaNewShelf() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MetaBar")]
  public partial class MetaBar : MetaMap
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public MetaBar() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Recipe")]
  public partial class Recipe : MetaRecipe
  {
    /// <summary>
    /// Recipe derives from MetaRecipe and so has MetaOutput's requirements and ingredients arrays,
    /// adding none of its own.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public Recipe() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Customer")]
  public partial class Customer : RewardableMeta
  {
    /// <summary>
    /// Customer, Ingredient, Glass and Liquid add no fields here beyond Meta's fields and
    /// rewardIfFirstEncountered.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public Customer() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ingredient")]
  public partial class Ingredient : RewardableMeta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public Ingredient() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Glass")]
  public partial class Glass : RewardableMeta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public Glass() {}
    
    
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Liquid")]
  public partial class Liquid : RewardableMeta
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    public Liquid() {}
    
    
  }
  
}
