/*
 * Converts several game data types to and from protobuf-net wire format using reader/writer
 * methods written out per type. RewardableMeta acts as a base: its writer nests the concrete
 * subtype's fields in a sub-message tagged 100–106 and then appends its own rewardId as field 1.
 * Its reader dispatches on those tags and hands off to the subtype readers. Every reader creates
 * its object lazily on the first field, registers it with NoteObject, and returns a fresh instance
 * when the message has no fields. Writers omit any field equal to its default, so a missing field
 * leaves whatever value the newly constructed object holds.
 */
using System;
using MetaFiz;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MetaFizSerializer : TypeModel
{
	/// <summary>
	/// Reads a MetaStyle from the current message; field 1 is the only recognized field and sets
	/// description, while every other field is skipped.
	/// </summary>
	private static MetaStyle Read(MetaStyle obj, ProtoReader reader)
	{
		for (;;)
		{
			int expected = reader.ReadFieldHeader();
			// A header of zero or less means the current message or sub-item has ended, which
			// stops the loop.
			if (expected <= 0)
			{
				break;
			}
			switch (expected)
			{
			case 1:
				// A caller-supplied instance is reused; a new one is built only on the first field
				// and registered with the reader before its fields are filled.
				if (obj == null)
				{
					obj = new MetaStyle();
					ProtoReader.NoteObject(obj, reader);
				}
				{
					string value = reader.ReadString();
					// A null result leaves any existing description unchanged rather than clearing
					// it.
					if (value != null)
					{
						obj.description = value;
					}
				}
				break;
			default:
				// Unknown fields still force creation, so the object exists before the
				// unrecognized payload is skipped.
				if (obj == null)
				{
					obj = new MetaStyle();
					ProtoReader.NoteObject(obj, reader);
				}
				reader.SkipField();
				break;
			}
		}
		// An empty message yields a default MetaStyle, never null.
		if (obj == null)
		{
			obj = new MetaStyle();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes the concrete subtype first, as a length-prefixed sub-message under its own tag (100
	/// MetaChallenge through 106 MetaRecipe), and rewardId after it. For example, a MetaEquipment
	/// goes out as field 102 holding fields 1–8, followed by field 1 with the rewardId.
	/// </summary>
	private static void Write(RewardableMeta obj, ProtoWriter writer)
	{
		MetaChallenge metaChallenge = obj as MetaChallenge;
		if (obj is MetaChallenge)
		{
			ProtoWriter.WriteFieldHeader(100, WireType.String, writer);
			// The token returned by StartSubItem must be handed to the matching EndSubItem so the
			// sub-message's length prefix is completed.
			SubItemToken token = ProtoWriter.StartSubItem(null, writer);
			MetaFizSerializer.Write(metaChallenge, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		else
		{
			MetaEmployee metaEmployee = obj as MetaEmployee;
			if (obj is MetaEmployee)
			{
				ProtoWriter.WriteFieldHeader(101, WireType.String, writer);
				SubItemToken token2 = ProtoWriter.StartSubItem(null, writer);
				MetaFizSerializer.Write(metaEmployee, writer);
				ProtoWriter.EndSubItem(token2, writer);
			}
			else
			{
				MetaEquipment metaEquipment = obj as MetaEquipment;
				if (obj is MetaEquipment)
				{
					ProtoWriter.WriteFieldHeader(102, WireType.String, writer);
					SubItemToken token3 = ProtoWriter.StartSubItem(null, writer);
					MetaFizSerializer.Write(metaEquipment, writer);
					ProtoWriter.EndSubItem(token3, writer);
				}
				else
				{
					MetaEvent metaEvent = obj as MetaEvent;
					if (obj is MetaEvent)
					{
						ProtoWriter.WriteFieldHeader(103, WireType.String, writer);
						SubItemToken token4 = ProtoWriter.StartSubItem(null, writer);
						MetaFizSerializer.Write(metaEvent, writer);
						ProtoWriter.EndSubItem(token4, writer);
					}
					else
					{
						MetaItem metaItem = obj as MetaItem;
						if (obj is MetaItem)
						{
							ProtoWriter.WriteFieldHeader(104, WireType.String, writer);
							SubItemToken token5 = ProtoWriter.StartSubItem(null, writer);
							MetaFizSerializer.Write(metaItem, writer);
							ProtoWriter.EndSubItem(token5, writer);
						}
						else
						{
							MetaMarketplace metaMarketplace = obj as MetaMarketplace;
							if (obj is MetaMarketplace)
							{
								ProtoWriter.WriteFieldHeader(105, WireType.String, writer);
								SubItemToken token6 = ProtoWriter.StartSubItem(null, writer);
								MetaFizSerializer.Write(metaMarketplace, writer);
								ProtoWriter.EndSubItem(token6, writer);
							}
							else
							{
								MetaRecipe metaRecipe = obj as MetaRecipe;
								if (obj is MetaRecipe)
								{
									ProtoWriter.WriteFieldHeader(106, WireType.String, writer);
									SubItemToken token7 = ProtoWriter.StartSubItem(null, writer);
									MetaFizSerializer.Write(metaRecipe, writer);
									ProtoWriter.EndSubItem(token7, writer);
								}
								else if (obj.GetType() != typeof(RewardableMeta))
								{
									TypeModel.ThrowUnexpectedSubtype(typeof(RewardableMeta), obj.GetType());
								}
							}
						}
					}
				}
			}
		}
		int num = obj.rewardId;
		// -1 is the default rewardId and is not written; any other value, including 0, goes out as
		// field 1.
		if (num == -1)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		ProtoWriter.WriteInt32(num, writer);
	}

	/// <summary>
	/// Reads a RewardableMeta. Field 1 sets rewardId, and fields 100–106 choose the concrete
	/// subtype and read its sub-message through that subtype's reader. The returned object may
	/// therefore be a different instance from the one passed in.
	/// </summary>
	private static RewardableMeta Read(RewardableMeta obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				switch (num)
				{
				case 100:
				{
					// If an object already exists but is of another type, for example a base
					// RewardableMeta built when rewardId arrived first, a MetaChallenge is
					// created. Merge then moves what has been read so far into it and returns it.
					if (obj != null && !(obj is MetaChallenge))
					{
						MetaChallenge created = new MetaChallenge();
						ProtoReader.NoteObject(created, reader);
						obj = (RewardableMeta)ProtoReader.Merge(reader, obj, created);
					}
					// Here obj is either null or already a MetaChallenge, so the cast succeeds; a
					// null is passed on, and the subtype reader creates the instance.
					MetaChallenge obj2 = (MetaChallenge)obj;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// The subtype reader's result replaces obj, so an instance it creates becomes
					// the value this method returns.
					obj = MetaFizSerializer.Read(obj2, reader);
					ProtoReader.EndSubItem(token, reader);
					break;
				}
				case 101:
				{
					if (obj != null && !(obj is MetaEmployee))
					{
						MetaEmployee created = new MetaEmployee();
						ProtoReader.NoteObject(created, reader);
						obj = (RewardableMeta)ProtoReader.Merge(reader, obj, created);
					}
					MetaEmployee obj3 = (MetaEmployee)obj;
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read(obj3, reader);
					ProtoReader.EndSubItem(token2, reader);
					break;
				}
				case 102:
				{
					// Same pattern as tag 100: any existing non-equipment object is merged into a
					// new MetaEquipment before the sub-message is read.
					if (obj != null && !(obj is MetaEquipment))
					{
						MetaEquipment created = new MetaEquipment();
						ProtoReader.NoteObject(created, reader);
						obj = (RewardableMeta)ProtoReader.Merge(reader, obj, created);
					}
					// With a null obj, Read(MetaEquipment) below creates and registers the
					// MetaEquipment itself.
					MetaEquipment obj4 = (MetaEquipment)obj;
					SubItemToken token3 = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read(obj4, reader);
					ProtoReader.EndSubItem(token3, reader);
					break;
				}
				case 103:
				{
					if (obj != null && !(obj is MetaEvent))
					{
						MetaEvent created = new MetaEvent();
						ProtoReader.NoteObject(created, reader);
						obj = (RewardableMeta)ProtoReader.Merge(reader, obj, created);
					}
					MetaEvent obj5 = (MetaEvent)obj;
					SubItemToken token4 = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read(obj5, reader);
					ProtoReader.EndSubItem(token4, reader);
					break;
				}
				case 104:
				{
					if (obj != null && !(obj is MetaItem))
					{
						MetaItem created = new MetaItem();
						ProtoReader.NoteObject(created, reader);
						obj = (RewardableMeta)ProtoReader.Merge(reader, obj, created);
					}
					MetaItem obj6 = (MetaItem)obj;
					SubItemToken token5 = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read(obj6, reader);
					ProtoReader.EndSubItem(token5, reader);
					break;
				}
				case 105:
				{
					if (obj != null && !(obj is MetaMarketplace))
					{
						MetaMarketplace created = new MetaMarketplace();
						ProtoReader.NoteObject(created, reader);
						obj = (RewardableMeta)ProtoReader.Merge(reader, obj, created);
					}
					MetaMarketplace obj7 = (MetaMarketplace)obj;
					SubItemToken token6 = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read(obj7, reader);
					ProtoReader.EndSubItem(token6, reader);
					break;
				}
				case 106:
				{
					if (obj != null && !(obj is MetaRecipe))
					{
						MetaRecipe created = new MetaRecipe();
						ProtoReader.NoteObject(created, reader);
						obj = (RewardableMeta)ProtoReader.Merge(reader, obj, created);
					}
					MetaRecipe obj8 = (MetaRecipe)obj;
					SubItemToken token7 = ProtoReader.StartSubItem(reader);
					obj = MetaFizSerializer.Read(obj8, reader);
					ProtoReader.EndSubItem(token7, reader);
					break;
				}
				// An unknown field creates a base RewardableMeta when nothing exists yet; a
				// subtype tag arriving later converts it through the Merge path above.
				default:
					if (obj == null)
					{
						obj = new RewardableMeta();
						ProtoReader.NoteObject(obj, reader);
					}
					reader.SkipField();
					break;
				}
			}
			else
			{
				// rewardId may arrive before or after the subtype sub-message; if it comes first
				// it lands on a base instance and is carried over when a subtype tag is read.
				if (obj == null)
				{
					obj = new RewardableMeta();
					ProtoReader.NoteObject(obj, reader);
				}
				obj.rewardId = reader.ReadInt32();
			}
		}
		// A message with no fields yields a plain RewardableMeta.
		if (obj == null)
		{
			obj = new RewardableMeta();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes MetaEquipment fields 1–8. The exact-type check rejects derived instances. Each field
	/// is omitted at its default: null for strings, 0 for price, sortOrder and effectId, -1 for
	/// requiredEquipmentId, and Idle for type.
	/// </summary>
	private static void Write(MetaEquipment obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(MetaEquipment))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MetaEquipment), obj.GetType());
		}
		string prefabName = obj.prefabName;
		if (prefabName != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(prefabName, writer);
		}
		EWorkStation type = obj.type;
		// Idle is never written, so the Idle case in the switch is not reached from here. The
		// other stations map to wire values 1–6, and an undefined enum value throws.
		if (type != EWorkStation.Idle)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			switch (type)
			{
			case EWorkStation.Idle:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case EWorkStation.Cleaning:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case EWorkStation.Mashing:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case EWorkStation.Boiling:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case EWorkStation.Fermenting:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case EWorkStation.Packaging:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case EWorkStation.Tv:
				ProtoWriter.WriteInt32(6, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, type);
				break;
			}
		}
		int price = obj.price;
		if (price != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(price, writer);
		}
		int sortOrder = obj.sortOrder;
		if (sortOrder != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(sortOrder, writer);
		}
		string description = obj.description;
		if (description != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			ProtoWriter.WriteString(description, writer);
		}
		int effectId = obj.effectId;
		if (effectId != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(effectId, writer);
		}
		int requiredEquipmentId = obj.requiredEquipmentId;
		// Because -1 is this field's default, a requiredEquipmentId of 0 is still written as field
		// 7 with value 0.
		if (requiredEquipmentId != -1)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(requiredEquipmentId, writer);
		}
		string iconPrefabName = obj.iconPrefabName;
		// iconPrefabName is the last field, so a null value simply ends the method.
		if (iconPrefabName == null)
		{
			return;
		}
		ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
		ProtoWriter.WriteString(iconPrefabName, writer);
	}

	/// <summary>
	/// Reads MetaEquipment fields 1–8 and skips any others. The workStation local holds the station
	/// decoded from field 2 before it is stored on the object.
	/// </summary>
	private static MetaEquipment Read(MetaEquipment obj, ProtoReader reader)
	{
		EWorkStation workStation = EWorkStation.Idle;
		for (;;)
		{
			int expected = reader.ReadFieldHeader();
			if (expected <= 0)
			{
				break;
			}
			switch (expected)
			{
			case 1:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				{
					string value = reader.ReadString();
					if (value != null)
					{
						obj.prefabName = value;
						break;
					}
					break;
				}
			case 2:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				{
					int wireValue = reader.ReadInt32();
					// Wire values 0–6 map back to the same stations the writer produced; any other
					// value throws an enum exception.
					switch (wireValue)
					{
					case 0:
						workStation = EWorkStation.Idle;
						break;
					case 1:
						workStation = EWorkStation.Cleaning;
						break;
					case 2:
						workStation = EWorkStation.Mashing;
						break;
					case 3:
						workStation = EWorkStation.Boiling;
						break;
					case 4:
						workStation = EWorkStation.Fermenting;
						break;
					case 5:
						workStation = EWorkStation.Packaging;
						break;
					case 6:
						workStation = EWorkStation.Tv;
						break;
					default:
						reader.ThrowEnumException(typeof(EWorkStation), wireValue);
						break;
					}
				}
				// When field 2 appears more than once, each occurrence overwrites type, so the
				// last one wins.
				obj.type = workStation;
				break;
			case 3:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				// The value assigned to expected has no effect on the loop, because the next
				// iteration overwrites it with the next field header.
				expected = (obj.price = reader.ReadInt32());
				break;
			case 4:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				expected = (obj.sortOrder = reader.ReadInt32());
				break;
			case 5:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				{
					string value = reader.ReadString();
					if (value != null)
					{
						obj.description = value;
						break;
					}
					break;
				}
			case 6:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				expected = (obj.effectId = reader.ReadInt32());
				break;
			case 7:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				expected = (obj.requiredEquipmentId = reader.ReadInt32());
				break;
			case 8:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				{
					string value = reader.ReadString();
					if (value != null)
					{
						obj.iconPrefabName = value;
						break;
					}
					break;
				}
			default:
				if (obj == null)
				{
					obj = new MetaEquipment();
					ProtoReader.NoteObject(obj, reader);
				}
				reader.SkipField();
				break;
			}
		}
		// An empty message yields a default MetaEquipment.
		if (obj == null)
		{
			obj = new MetaEquipment();
			ProtoReader.NoteObject(obj, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes MetaEmployee fields 1–20 and rejects derived types. Defaults vary by field: 1 for
	/// level, salaryLevel and scale, -1 for outfitId and copiedFromId, Unknown for lastJob, Idle
	/// for station, and 0, null or false elsewhere.
	/// </summary>
	private static void Write(MetaEmployee obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(MetaEmployee))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(MetaEmployee), obj.GetType());
		}
		string description = obj.description;
		if (description != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(description, writer);
		}
		string nonVisibleDescription = obj.nonVisibleDescription;
		if (nonVisibleDescription != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(nonVisibleDescription, writer);
		}
		string pronoun = obj.pronoun;
		if (pronoun != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			ProtoWriter.WriteString(pronoun, writer);
		}
		int sortOrderZeroIsFirst = obj.sortOrderZeroIsFirst;
		if (sortOrderZeroIsFirst != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
			ProtoWriter.WriteInt32(sortOrderZeroIsFirst, writer);
		}
		int level = obj.level;
		// For example, level 1 writes nothing, while level 3 writes field 5 with value 3; a reader
		// therefore relies on the object's own initial value when the field is absent.
		if (level != 1)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt32(level, writer);
		}
		int salaryLevel = obj.salaryLevel;
		if (salaryLevel != 1)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(salaryLevel, writer);
		}
		int monthlySalaryBase = obj.monthlySalaryBase;
		if (monthlySalaryBase != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
			ProtoWriter.WriteInt32(monthlySalaryBase, writer);
		}
		EmployeeAttributes attributes = obj.attributes;
		// attributes is nested as a length-prefixed sub-message in field 8, filled by the
		// EmployeeAttributes writer; a null attributes writes nothing.
		if (attributes != null)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(attributes, writer);
			MetaFizSerializer.Write(attributes, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		int effectId = obj.effectId;
		if (effectId != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
			ProtoWriter.WriteInt32(effectId, writer);
		}
		float scale = obj.scale;
		// Floats are written as Fixed32 and compared exactly against the default, so any value
		// that is not exactly 1f, however close, is written.
		if (scale != 1f)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(scale, writer);
		}
		int defaultOutfitId = obj.defaultOutfitId;
		if (defaultOutfitId != 0)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
			ProtoWriter.WriteInt32(defaultOutfitId, writer);
		}
		int outfitId = obj.outfitId;
		if (outfitId != -1)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
			ProtoWriter.WriteInt32(outfitId, writer);
		}
		bool isQuittingAfterBrew = obj.isQuittingAfterBrew;
		// Booleans are written only when true; false is the default and is omitted.
		if (isQuittingAfterBrew)
		{
			ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(isQuittingAfterBrew, writer);
		}
		bool hireable = obj.hireable;
		if (hireable)
		{
			ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(hireable, writer);
		}
		bool fireable = obj.fireable;
		if (fireable)
		{
			ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(fireable, writer);
		}
		float xp = obj.xp;
		if (xp != 0f)
		{
			ProtoWriter.WriteFieldHeader(16, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(xp, writer);
		}
		int pointsToSpend = obj.pointsToSpend;
		if (pointsToSpend != 0)
		{
			ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
			ProtoWriter.WriteInt32(pointsToSpend, writer);
		}
		int copiedFromId = obj.copiedFromId;
		if (copiedFromId != -1)
		{
			ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
			ProtoWriter.WriteInt32(copiedFromId, writer);
		}
		EBatchState lastJob = obj.lastJob;
		// Unknown is omitted. The other batch states map explicitly to wire values 1–12, and an
		// undefined value throws.
		if (lastJob != EBatchState.Unknown)
		{
			ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
			switch (lastJob)
			{
			case EBatchState.Unknown:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case EBatchState.AtMarket:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case EBatchState.WaitingToBegin:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case EBatchState.Cleaning:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case EBatchState.MashingBoiling:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case EBatchState.Fermenting:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case EBatchState.Packaging:
				ProtoWriter.WriteInt32(6, writer);
				break;
			case EBatchState.PromptForAction:
				ProtoWriter.WriteInt32(7, writer);
				break;
			case EBatchState.InStorage:
				ProtoWriter.WriteInt32(8, writer);
				break;
			case EBatchState.SoldOut:
				ProtoWriter.WriteInt32(9, writer);
				break;
			case EBatchState.Expired:
				ProtoWriter.WriteInt32(10, writer);
				break;
			case EBatchState.RemovedByUser:
				ProtoWriter.WriteInt32(11, writer);
				break;
			case EBatchState.EnteredInEvent:
				ProtoWriter.WriteInt32(12, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, lastJob);
				break;
			}
		}
		EWorkStation station = obj.station;
		// station uses the same 0–6 mapping as the equipment type field and is the last field
		// written for an employee.
		if (station != EWorkStation.Idle)
		{
			ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
			switch (station)
			{
			case EWorkStation.Idle:
				ProtoWriter.WriteInt32(0, writer);
				break;
			case EWorkStation.Cleaning:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case EWorkStation.Mashing:
				ProtoWriter.WriteInt32(2, writer);
				break;
			case EWorkStation.Boiling:
				ProtoWriter.WriteInt32(3, writer);
				break;
			case EWorkStation.Fermenting:
				ProtoWriter.WriteInt32(4, writer);
				break;
			case EWorkStation.Packaging:
				ProtoWriter.WriteInt32(5, writer);
				break;
			case EWorkStation.Tv:
				ProtoWriter.WriteInt32(6, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, station);
				break;
			}
		}
	}
}
