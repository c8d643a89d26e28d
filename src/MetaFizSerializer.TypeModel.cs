/*
 * A protobuf-net TypeModel that encodes the game's data classes and save managers. The static
 * constructor gives the listed Meta types key 0 and each DOMetaManager and the options type keys 1
 * to 20; protobuf-net asks GetKeyImpl for a key and then calls Serialize or Deserialize, which
 * switch on that key to the typed Write and Read pairs. Meta subtypes are stored as inheritance: a
 * Meta message holds one sub-message for the concrete class in fields 100 to 112, plus the shared
 * base fields 1 to 6. Readers loop over field headers until none remain, create the object at the
 * first field when none was given, skip unknown fields, and add repeated values to those already
 * present.
 */
using System;
using System.Collections.Generic;
using MetaFiz;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MetaFizSerializer : TypeModel
{
	/// <summary>
	/// All the listed Meta types share key 0 because case 0 sends every one of them through the
	/// single Meta writer and reader, which pick the subtype from the object or from the stream.
	/// </summary>
	static MetaFizSerializer()
	{
		knownTypes = new Dictionary<Type, int>();
		Type[] metaTypes = new Type[]
		{
			typeof(Meta), typeof(RewardableMeta), typeof(MetaStyle), typeof(MetaPlayer), typeof(MetaBeerBatch), typeof(MetaEffect),
			typeof(MetaFlavor), typeof(MetaGossip), typeof(MetaItemShopSet), typeof(MetaOutfit), typeof(MetaReward), typeof(MetaScrapSet),
			typeof(MetaTasteProfile), typeof(MetaTip), typeof(MetaChallenge), typeof(MetaEmployee), typeof(MetaEquipment), typeof(MetaEvent),
			typeof(MetaItem), typeof(MetaMarketplace), typeof(MetaRecipe), typeof(MetaChallengeBeerBatch), typeof(MetaChallengeCurrency),
			typeof(MetaChallengeMarketplace), typeof(MetaChallengeMisc), typeof(MetaChallengeRecipe), typeof(MetaChallengeSale),
			typeof(MetaChallengeEmployee), typeof(MetaChallengeCompletion)
		};
		foreach (Type type in metaTypes)
		{
			knownTypes.Add(type, 0);
		}
		// Keys 1 to 20 must match the cases in Serialize and Deserialize; a new type needs a key
		// here and a case in both switches.
		knownTypes.Add(typeof(DOMetaManager<MetaBeerBatch>), 1);
		knownTypes.Add(typeof(DOMetaManager<MetaChallenge>), 2);
		knownTypes.Add(typeof(DOMetaManager<MetaEffect>), 3);
		knownTypes.Add(typeof(DOMetaManager<MetaEmployee>), 4);
		knownTypes.Add(typeof(DOMetaManager<MetaEquipment>), 5);
		knownTypes.Add(typeof(DOMetaManager<MetaEvent>), 6);
		knownTypes.Add(typeof(DOMetaManager<MetaFlavor>), 7);
		knownTypes.Add(typeof(DOMetaManager<MetaGossip>), 8);
		knownTypes.Add(typeof(DOMetaManager<MetaItem>), 9);
		knownTypes.Add(typeof(DOMetaManager<MetaItemShopSet>), 10);
		knownTypes.Add(typeof(DOMetaManager<MetaMarketplace>), 11);
		knownTypes.Add(typeof(DOMetaManager<MetaOutfit>), 12);
		knownTypes.Add(typeof(DOMetaManager<MetaPlayer>), 13);
		knownTypes.Add(typeof(DOMetaManager<MetaRecipe>), 14);
		knownTypes.Add(typeof(DOMetaManager<MetaReward>), 15);
		knownTypes.Add(typeof(DOMetaManager<MetaScrapSet>), 16);
		knownTypes.Add(typeof(DOMetaManager<MetaStyle>), 17);
		knownTypes.Add(typeof(DOMetaManager<MetaTasteProfile>), 18);
		knownTypes.Add(typeof(DOMetaManager<MetaTip>), 19);
		knownTypes.Add(typeof(DOOptionsProto), 20);
	}

	/// <summary>
	/// Gives -1 for any type that is not in the table.
	/// </summary>
	protected override int GetKeyImpl(Type key)
	{
		int num;
		if (knownTypes.TryGetValue(key, out num))
		{
			return num;
		}
		return -1;
	}

	/// <summary>
	/// Casts value to the type registered for the key and writes it; an unknown key writes nothing.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		switch (key)
		{
		case 0: Write((Meta)value, dest); return;
		case 1: Write((DOMetaManager<MetaBeerBatch>)value, dest); return;
		case 2: Write((DOMetaManager<MetaChallenge>)value, dest); return;
		case 3: Write((DOMetaManager<MetaEffect>)value, dest); return;
		case 4: Write((DOMetaManager<MetaEmployee>)value, dest); return;
		case 5: Write((DOMetaManager<MetaEquipment>)value, dest); return;
		case 6: Write((DOMetaManager<MetaEvent>)value, dest); return;
		case 7: Write((DOMetaManager<MetaFlavor>)value, dest); return;
		case 8: Write((DOMetaManager<MetaGossip>)value, dest); return;
		case 9: Write((DOMetaManager<MetaItem>)value, dest); return;
		case 10: Write((DOMetaManager<MetaItemShopSet>)value, dest); return;
		case 11: Write((DOMetaManager<MetaMarketplace>)value, dest); return;
		case 12: Write((DOMetaManager<MetaOutfit>)value, dest); return;
		case 13: Write((DOMetaManager<MetaPlayer>)value, dest); return;
		case 14: Write((DOMetaManager<MetaRecipe>)value, dest); return;
		case 15: Write((DOMetaManager<MetaReward>)value, dest); return;
		case 16: Write((DOMetaManager<MetaScrapSet>)value, dest); return;
		case 17: Write((DOMetaManager<MetaStyle>)value, dest); return;
		case 18: Write((DOMetaManager<MetaTasteProfile>)value, dest); return;
		case 19: Write((DOMetaManager<MetaTip>)value, dest); return;
		case 20: Write((DOOptionsProto)value, dest); return;
		}
	}

	/// <summary>
	/// Reads into value, or builds a new object when value is null; an unknown key returns null.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		switch (key)
		{
		case 0: return Read((Meta)value, source);
		case 1: return Read((DOMetaManager<MetaBeerBatch>)value, source);
		case 2: return Read((DOMetaManager<MetaChallenge>)value, source);
		case 3: return Read((DOMetaManager<MetaEffect>)value, source);
		case 4: return Read((DOMetaManager<MetaEmployee>)value, source);
		case 5: return Read((DOMetaManager<MetaEquipment>)value, source);
		case 6: return Read((DOMetaManager<MetaEvent>)value, source);
		case 7: return Read((DOMetaManager<MetaFlavor>)value, source);
		case 8: return Read((DOMetaManager<MetaGossip>)value, source);
		case 9: return Read((DOMetaManager<MetaItem>)value, source);
		case 10: return Read((DOMetaManager<MetaItemShopSet>)value, source);
		case 11: return Read((DOMetaManager<MetaMarketplace>)value, source);
		case 12: return Read((DOMetaManager<MetaOutfit>)value, source);
		case 13: return Read((DOMetaManager<MetaPlayer>)value, source);
		case 14: return Read((DOMetaManager<MetaRecipe>)value, source);
		case 15: return Read((DOMetaManager<MetaReward>)value, source);
		case 16: return Read((DOMetaManager<MetaScrapSet>)value, source);
		case 17: return Read((DOMetaManager<MetaStyle>)value, source);
		case 18: return Read((DOMetaManager<MetaTasteProfile>)value, source);
		case 19: return Read((DOMetaManager<MetaTip>)value, source);
		case 20: return Read((DOOptionsProto)value, source);
		}
		return null;
	}

	/// <summary>
	/// The subtype's own fields are written first, as one length-delimited sub-message under that
	/// subtype's field number, and then the base Meta fields follow at the outer level.
	/// </summary>
	private static void Write(Meta obj, ProtoWriter writer)
	{
		// The checks run in order, so a subclass of RewardableMeta goes under field 100 before the
		// later checks are reached; a plain Meta gets no sub-message, and any other class derived
		// from Meta throws.
		if (obj is RewardableMeta)
		{
			ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((RewardableMeta)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaStyle)
		{
			ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaStyle)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaPlayer)
		{
			ProtoWriter.WriteFieldHeader(102, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaPlayer)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaBeerBatch)
		{
			ProtoWriter.WriteFieldHeader(103, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaBeerBatch)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaEffect)
		{
			ProtoWriter.WriteFieldHeader(104, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaEffect)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaFlavor)
		{
			ProtoWriter.WriteFieldHeader(105, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaFlavor)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaGossip)
		{
			ProtoWriter.WriteFieldHeader(106, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaGossip)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaItemShopSet)
		{
			ProtoWriter.WriteFieldHeader(107, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaItemShopSet)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaOutfit)
		{
			ProtoWriter.WriteFieldHeader(108, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaOutfit)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaReward)
		{
			ProtoWriter.WriteFieldHeader(109, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaReward)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaScrapSet)
		{
			ProtoWriter.WriteFieldHeader(110, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaScrapSet)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaTasteProfile)
		{
			ProtoWriter.WriteFieldHeader(111, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaTasteProfile)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj is MetaTip)
		{
			ProtoWriter.WriteFieldHeader(112, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			Write((MetaTip)obj, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else if (obj.GetType() != typeof(Meta))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(Meta), obj.GetType());
		}
		// Defaults are left out: an id of 0, a null Name and the false flags are not written.
		if (obj.id != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.id, writer);
		}
		if (obj.Name != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(obj.Name, writer);
		}
		if (obj.PlayerCreated)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.PlayerCreated, writer);
		}
		if (obj.Visible)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.Visible, writer);
		}
		// Locked is the exception and is written even when false.
		ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(obj.Locked, writer);
		if (obj.ShouldBeDeleted)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.ShouldBeDeleted, writer);
		}
	}

	/// <summary>
	/// Base fields and subtype sub-messages may arrive in any order. When a subtype field arrives
	/// while obj is some other type, a new instance of that subtype is created, merged with obj and
	/// takes obj's place, and the sub-message is then read into it. When obj is null, the subtype
	/// reader receives null.
	/// </summary>
	private static Meta Read(Meta obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			// Base fields need an object to land in; Meta itself is never created here, so a base
			// field that comes before any subtype field, with no object given, throws.
			case 1:
				if (obj == null)
				{
					TypeModel.ThrowCannotCreateInstance(typeof(Meta));
				}
				obj.id = reader.ReadInt32();
				break;
			case 2:
				{
					if (obj == null)
					{
						TypeModel.ThrowCannotCreateInstance(typeof(Meta));
					}
					string value = reader.ReadString();
					// A null string keeps the Name already set.
					if (value != null)
					{
						obj.Name = value;
					}
					break;
				}
			case 3:
				if (obj == null)
				{
					TypeModel.ThrowCannotCreateInstance(typeof(Meta));
				}
				obj.PlayerCreated = reader.ReadBoolean();
				break;
			case 4:
				if (obj == null)
				{
					TypeModel.ThrowCannotCreateInstance(typeof(Meta));
				}
				obj.Visible = reader.ReadBoolean();
				break;
			case 5:
				if (obj == null)
				{
					TypeModel.ThrowCannotCreateInstance(typeof(Meta));
				}
				obj.Locked = reader.ReadBoolean();
				break;
			case 6:
				if (obj == null)
				{
					TypeModel.ThrowCannotCreateInstance(typeof(Meta));
				}
				obj.ShouldBeDeleted = reader.ReadBoolean();
				break;
			case 100:
				{
					if (obj != null && !(obj is RewardableMeta))
					{
						RewardableMeta created = new RewardableMeta();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					// The sub-message's length bounds the subtype reader, and EndSubItem returns
					// to the outer Meta fields.
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((RewardableMeta)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 101:
				{
					if (obj != null && !(obj is MetaStyle))
					{
						MetaStyle created = new MetaStyle();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaStyle)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 102:
				{
					if (obj != null && !(obj is MetaPlayer))
					{
						MetaPlayer created = new MetaPlayer();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaPlayer)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 103:
				{
					if (obj != null && !(obj is MetaBeerBatch))
					{
						MetaBeerBatch created = new MetaBeerBatch();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaBeerBatch)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 104:
				{
					if (obj != null && !(obj is MetaEffect))
					{
						MetaEffect created = new MetaEffect();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaEffect)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 105:
				{
					if (obj != null && !(obj is MetaFlavor))
					{
						MetaFlavor created = new MetaFlavor();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaFlavor)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 106:
				{
					if (obj != null && !(obj is MetaGossip))
					{
						MetaGossip created = new MetaGossip();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaGossip)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 107:
				{
					if (obj != null && !(obj is MetaItemShopSet))
					{
						MetaItemShopSet created = new MetaItemShopSet();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaItemShopSet)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 108:
				{
					if (obj != null && !(obj is MetaOutfit))
					{
						MetaOutfit created = new MetaOutfit();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaOutfit)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 109:
				{
					if (obj != null && !(obj is MetaReward))
					{
						MetaReward created = new MetaReward();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaReward)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 110:
				{
					if (obj != null && !(obj is MetaScrapSet))
					{
						MetaScrapSet created = new MetaScrapSet();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaScrapSet)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 111:
				{
					if (obj != null && !(obj is MetaTasteProfile))
					{
						MetaTasteProfile created = new MetaTasteProfile();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaTasteProfile)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			case 112:
				{
					if (obj != null && !(obj is MetaTip))
					{
						MetaTip created = new MetaTip();
						ProtoReader.NoteObject(created, reader);
						obj = (Meta)ProtoReader.Merge(reader, obj, created);
					}
					SubItemToken token = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read((MetaTip)obj, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
			// Unknown fields are skipped, but only once an object exists.
			default:
				if (obj == null)
				{
					TypeModel.ThrowCannotCreateInstance(typeof(Meta));
				}
				reader.SkipField();
				break;
			}
		}
		// An empty Meta message with no object given throws instead of returning null.
		if (obj == null)
		{
			TypeModel.ThrowCannotCreateInstance(typeof(Meta));
		}
		return obj;
	}

	/// <summary>
	/// Recipe weights go as one sub-message per non-null pair on field 1, finished recipe ids as
	/// one unpacked field 2 entry per id, and the two flags only when true.
	/// </summary>
	private static void Write(MetaScrapSet obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(MetaScrapSet))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MetaScrapSet), obj.GetType());
		}
		MetaRecipeQuantityPair[] pairs = obj.weightedCollectibleRecipes;
		if (pairs != null)
		{
			foreach (MetaRecipeQuantityPair pair in pairs)
			{
				if (pair != null)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(pair, writer);
					// Each pair is written with its MetaQuantityPair<MetaRecipe> writer.
					Write((MetaQuantityPair<MetaRecipe>)pair, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		int[] recipeIds = obj.recipeIdsFinished;
		if (recipeIds != null)
		{
			foreach (int recipeId in recipeIds)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt32(recipeId, writer);
			}
		}
		if (obj.recipeIngredientsHaveBeenUnlocked)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.recipeIngredientsHaveBeenUnlocked, writer);
		}
		// Here Locked is written only when true, unlike in the base Meta writer.
		if (obj.Locked)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.Locked, writer);
		}
	}

	private static MetaScrapSet Read(MetaScrapSet obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			// The object is created at the first field header; an empty message still yields a new
			// instance through the check after the loop.
			if (obj == null)
			{
				obj = new MetaScrapSet();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1:
				{
					List<MetaRecipeQuantityPair> list = new List<MetaRecipeQuantityPair>();
					// TryReadFieldHeader consumes the next header only when it has the same field
					// number, so the loop takes one run of consecutive field 1 entries and stops
					// at any other field, which the outer loop then reads.
					int field = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						list.Add((MetaRecipeQuantityPair)Read((MetaQuantityPair<MetaRecipe>)null, reader));
						ProtoReader.EndSubItem(token, reader);
					}
					while (reader.TryReadFieldHeader(field));
					// The run is appended to the pairs already on the object; for example, 2
					// existing pairs and 3 read give 5.
					obj.weightedCollectibleRecipes = Append(obj.weightedCollectibleRecipes, list);
					break;
				}
			case 2:
				// ReadInt32List accepts both packed and unpacked encodings.
				obj.recipeIdsFinished = Append(obj.recipeIdsFinished, ReadInt32List(reader));
				break;
			case 3:
				obj.recipeIngredientsHaveBeenUnlocked = reader.ReadBoolean();
				break;
			case 4:
				obj.Locked = reader.ReadBoolean();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new MetaScrapSet();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// The four flavor lists go through WriteInt32List as repeated unpacked ints on fields 2 to 5;
	/// a zero styleId, a zero budget and a false flag are left out.
	/// </summary>
	private static void Write(MetaTasteProfile obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(MetaTasteProfile))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MetaTasteProfile), obj.GetType());
		}
		if (obj.styleId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.styleId, writer);
		}
		WriteInt32List(2, obj.desiredFlavors, writer);
		WriteInt32List(3, obj.dislikedFlavors, writer);
		WriteInt32List(4, obj.requiredFlavors, writer);
		WriteInt32List(5, obj.forbiddenFlavors, writer);
		if (obj.addedBudget != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.addedBudget, writer);
		}
		if (obj.requiresStyleToMatch)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.requiresStyleToMatch, writer);
		}
	}

	/// <summary>
	/// Attributes go as a nested sub-message on field 2, and quality as a fixed 32-bit float on
	/// field 3 that is left out at zero.
	/// </summary>
	private static void Write(BatchWorker obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(BatchWorker))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BatchWorker), obj.GetType());
		}
		if (obj.metaEmployeeId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.metaEmployeeId, writer);
		}
		EmployeeAttributes attributes = obj.attributes;
		if (attributes != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(attributes, writer);
			Write(attributes, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		if (obj.quality != 0f)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(obj.quality, writer);
		}
	}

	private static BatchWorker Read(BatchWorker obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new BatchWorker();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1:
				obj.metaEmployeeId = reader.ReadInt32();
				break;
			case 2:
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// Reads into the attributes already present, if any, and replaces them only
					// when the reader returns an object.
					EmployeeAttributes attributes = Read(obj.attributes, reader);
					ProtoReader.EndSubItem(token, reader);
					if (attributes != null)
					{
						obj.attributes = attributes;
					}
					break;
				}
			case 3:
				obj.quality = reader.ReadSingle();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new BatchWorker();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// The defaults differ here: loop is written only when false, and framesPerSecond only when it
	/// is not 2. A freshly created CharacterAnimation must therefore already hold true and 2 for an
	/// omitted field to read back as the same value.
	/// </summary>
	private static void Write(CharacterAnimation obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(CharacterAnimation))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(CharacterAnimation), obj.GetType());
		}
		if (!obj.loop)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.loop, writer);
		}
		if (obj.framesPerSecond != 2f)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(obj.framesPerSecond, writer);
		}
		string[] names = obj.frameSpriteNames;
		if (names != null)
		{
			foreach (string name in names)
			{
				// Null frame names are dropped, so the array read back can be shorter than the one
				// written.
				if (name != null)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
					ProtoWriter.WriteString(name, writer);
				}
			}
		}
	}

	private static CharacterAnimation Read(CharacterAnimation obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new CharacterAnimation();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1:
				obj.loop = reader.ReadBoolean();
				break;
			case 2:
				obj.framesPerSecond = reader.ReadSingle();
				break;
			case 3:
				{
					List<string> list = new List<string>();
					int field = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(field));
					// The names read are appended to any existing array.
					obj.frameSpriteNames = Append(obj.frameSpriteNames, list);
					break;
				}
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new CharacterAnimation();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Batch id, submission month and success flag go on fields 1 to 3, each left out at its
	/// default.
	/// </summary>
	private static void Write(EventEntry obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(EventEntry))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(EventEntry), obj.GetType());
		}
		if (obj.batchId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.batchId, writer);
		}
		if (obj.monthsAtSubmission != 0f)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(obj.monthsAtSubmission, writer);
		}
		if (obj.successful)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(obj.successful, writer);
		}
	}

	private static EventEntry Read(EventEntry obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new EventEntry();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1:
				obj.batchId = reader.ReadInt32();
				break;
			case 2:
				obj.monthsAtSubmission = reader.ReadSingle();
				break;
			case 3:
				obj.successful = reader.ReadBoolean();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new EventEntry();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Both ids are left out at zero.
	/// </summary>
	private static void Write(IngredientSwap obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(IngredientSwap))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(IngredientSwap), obj.GetType());
		}
		if (obj.toBeReplacedId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.toBeReplacedId, writer);
		}
		if (obj.newId != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.newId, writer);
		}
	}

	private static IngredientSwap Read(IngredientSwap obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new IngredientSwap();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1:
				obj.toBeReplacedId = reader.ReadInt32();
				break;
			case 2:
				obj.newId = reader.ReadInt32();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new IngredientSwap();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// The inclusion chance is written as a fixed 32-bit float, and the reward id and quantity as
	/// varints, each left out at zero.
	/// </summary>
	private static void Write(ItemShopItem obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(ItemShopItem))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(ItemShopItem), obj.GetType());
		}
		if (obj.chanceToBeIncluded != 0f)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(obj.chanceToBeIncluded, writer);
		}
		if (obj.rewardId != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.rewardId, writer);
		}
		if (obj.quantityAvailable != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.quantityAvailable, writer);
		}
	}

	private static ItemShopItem Read(ItemShopItem obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new ItemShopItem();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1:
				obj.chanceToBeIncluded = reader.ReadSingle();
				break;
			case 2:
				obj.rewardId = reader.ReadInt32();
				break;
			case 3:
				obj.quantityAvailable = reader.ReadInt32();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new ItemShopItem();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Six floats go on fields 1 to 6 through WriteSingle, each left out at zero, and the style id
	/// follows on field 7.
	/// </summary>
	private static void Write(MarketplaceCompetitorBatch obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(MarketplaceCompetitorBatch))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MarketplaceCompetitorBatch), obj.GetType());
		}
		WriteSingle(1, obj.researchAvgQuality, writer);
		WriteSingle(2, obj.researchMinQuality, writer);
		WriteSingle(3, obj.researchMaxQuality, writer);
		WriteSingle(4, obj.qualityRangeMin, writer);
		WriteSingle(5, obj.qualityRangeMax, writer);
		WriteSingle(6, obj.markup, writer);
		if (obj.styleId != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.styleId, writer);
		}
	}

	private static MarketplaceCompetitorBatch Read(MarketplaceCompetitorBatch obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new MarketplaceCompetitorBatch();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1:
				obj.researchAvgQuality = reader.ReadSingle();
				break;
			case 2:
				obj.researchMinQuality = reader.ReadSingle();
				break;
			case 3:
				obj.researchMaxQuality = reader.ReadSingle();
				break;
			case 4:
				obj.qualityRangeMin = reader.ReadSingle();
				break;
			case 5:
				obj.qualityRangeMax = reader.ReadSingle();
				break;
			case 6:
				obj.markup = reader.ReadSingle();
				break;
			case 7:
				obj.styleId = reader.ReadInt32();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new MarketplaceCompetitorBatch();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	private static void Write(MarketplaceResearchData obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(MarketplaceResearchData))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MarketplaceResearchData), obj.GetType());
		}
		// Each field number is the array position plus one: numCustomersPolled is field 1 and
		// budgetMax is field 7, which matches the reader's cases 1 to 7.
		int[] ints = new int[] { obj.numCustomersPolled, obj.monthCustomersPolled, obj.numCompetitorsPolled, obj.monthCompetitorsPolled, obj.budgetAvg, obj.budgetMin, obj.budgetMax };
		for (int i = 0; i < ints.Length; i++)
		{
			if (ints[i] != 0)
			{
				ProtoWriter.WriteFieldHeader(i + 1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(ints[i], writer);
			}
		}
		WriteSingle(8, obj.thirstAvg, writer);
		WriteSingle(9, obj.thirstMin, writer);
		WriteSingle(10, obj.thirstMax, writer);
		// Taste profiles go as sub-messages on field 11 through the
		// MetaQuantityPair<MetaTasteProfile> writer, with null entries skipped.
		List<MetaTasteProfileQuantityPair> tasteProfiles = obj.tasteProfiles;
		if (tasteProfiles != null)
		{
			foreach (MetaTasteProfileQuantityPair pair in tasteProfiles)
			{
				if (pair != null)
				{
					ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(pair, writer);
					Write((MetaQuantityPair<MetaTasteProfile>)pair, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
	}

	private static MarketplaceResearchData Read(MarketplaceResearchData obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new MarketplaceResearchData();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1: obj.numCustomersPolled = reader.ReadInt32(); break;
			case 2: obj.monthCustomersPolled = reader.ReadInt32(); break;
			case 3: obj.numCompetitorsPolled = reader.ReadInt32(); break;
			case 4: obj.monthCompetitorsPolled = reader.ReadInt32(); break;
			case 5: obj.budgetAvg = reader.ReadInt32(); break;
			case 6: obj.budgetMin = reader.ReadInt32(); break;
			case 7: obj.budgetMax = reader.ReadInt32(); break;
			case 8: obj.thirstAvg = reader.ReadSingle(); break;
			case 9: obj.thirstMin = reader.ReadSingle(); break;
			case 10: obj.thirstMax = reader.ReadSingle(); break;
			case 11:
				{
					// Unlike the array fields elsewhere, this list is filled in place and is
					// created only when the object has none.
					List<MetaTasteProfileQuantityPair> list = obj.tasteProfiles;
					if (list == null)
					{
						list = new List<MetaTasteProfileQuantityPair>();
						obj.tasteProfiles = list;
					}
					int field = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						list.Add((MetaTasteProfileQuantityPair)Read((MetaQuantityPair<MetaTasteProfile>)null, reader));
						ProtoReader.EndSubItem(token, reader);
					}
					while (reader.TryReadFieldHeader(field));
					break;
				}
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new MarketplaceResearchData();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// The event id goes on field 1, and the months range as two floats on fields 2 and 3, each
	/// left out at zero.
	/// </summary>
	private static void Write(TimedEventSetVisible obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(TimedEventSetVisible))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(TimedEventSetVisible), obj.GetType());
		}
		if (obj.eventId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.eventId, writer);
		}
		WriteSingle(2, obj.inMonthsMin, writer);
		WriteSingle(3, obj.inMonthsMax, writer);
	}

	private static TimedEventSetVisible Read(TimedEventSetVisible obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (obj == null)
			{
				obj = new TimedEventSetVisible();
				ProtoReader.NoteObject(obj, reader);
			}
			switch (num)
			{
			case 1:
				obj.eventId = reader.ReadInt32();
				break;
			case 2:
				obj.inMonthsMin = reader.ReadSingle();
				break;
			case 3:
				obj.inMonthsMax = reader.ReadSingle();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		if (obj == null)
		{
			obj = new TimedEventSetVisible();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a dictionary entry with the key on field 1 and the value on field 2, each left out at
	/// zero.
	/// </summary>
	private static void Write(KeyValuePair<int, int> obj, ProtoWriter writer)
	{
		if (obj.Key != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.Key, writer);
		}
		if (obj.Value != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(obj.Value, writer);
		}
	}

	/// <summary>
	/// KeyValuePair cannot be changed in place, so the key and value start from the given pair, are
	/// overwritten by any fields read, and a new pair is built; an empty message gives back a pair
	/// equal to the input.
	/// </summary>
	private static KeyValuePair<int, int> Read(KeyValuePair<int, int> obj, ProtoReader reader)
	{
		int key = obj.Key;
		int value = obj.Value;
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				key = reader.ReadInt32();
				break;
			case 2:
				value = reader.ReadInt32();
				break;
			default:
				reader.SkipField();
				break;
			}
		}
		return new KeyValuePair<int, int>(key, value);
	}

	/// <summary>
	/// Zero is the default and is not written; -0f compares equal to 0f, so it is skipped as well.
	/// </summary>
	private static void WriteSingle(int field, float value, ProtoWriter writer)
	{
		if (value != 0f)
		{
			ProtoWriter.WriteFieldHeader(field, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(value, writer);
		}
	}

	/// <summary>
	/// Writes each value under its own header as an unpacked varint, zeros included; a null array
	/// writes nothing.
	/// </summary>
	private static void WriteInt32List(int field, int[] values, ProtoWriter writer)
	{
		if (values != null)
		{
			foreach (int value in values)
			{
				ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
				ProtoWriter.WriteInt32(value, writer);
			}
		}
	}

	/// <summary>
	/// Handles both encodings of a repeated int: a length-delimited packed block read until it runs
	/// out, or a run of consecutive unpacked entries with the same field number. Example: field 2
	/// packed as [4, 5], or written as 4 and then 5, gives [4, 5] either way.
	/// </summary>
	private static List<int> ReadInt32List(ProtoReader reader)
	{
		List<int> list = new List<int>();
		if (reader.WireType == WireType.String)
		{
			SubItemToken token = ProtoReader.StartSubItem(reader);
			while (ProtoReader.HasSubValue(WireType.Variant, reader))
			{
				list.Add(reader.ReadInt32());
			}
			ProtoReader.EndSubItem(token, reader);
		}
		else
		{
			int field = reader.FieldNumber;
			do
			{
				list.Add(reader.ReadInt32());
			}
			while (reader.TryReadFieldHeader(field));
		}
		return list;
	}

	/// <summary>
	/// Returns a new array with the existing elements first and the list after them, treating a
	/// null array as empty; for example, [1, 2] with [3] gives [1, 2, 3].
	/// </summary>
	private static T[] Append<T>(T[] array, List<T> list)
	{
		int length = array == null ? 0 : array.Length;
		T[] result = new T[length + list.Count];
		if (length != 0)
		{
			array.CopyTo(result, 0);
		}
		list.CopyTo(result, length);
		return result;
	}
}
