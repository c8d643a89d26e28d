/*
 * Turns protobuf wire data into employee and item objects, and writes item and marketplace objects
 * back out, as overloads of the one Read and Write name on the serializer model. Each Read pulls
 * field headers in a loop, creates the target lazily, records it with NoteObject, then sets one
 * member per known field number and skips unknown fields. Each Write first rejects subtypes, then
 * emits only members that differ from a per-member default, so absent fields on read leave the
 * object's own initial values untouched. Nested objects go through StartSubItem and EndSubItem
 * around the matching overload, with the token from Start handed back to End.
 */
using System;

public sealed partial class MetaFizSerializer : ProtoBuf.Meta.TypeModel
{
	/// <summary>
	/// Merges fields into the given employee, or into a new one if it is null, and returns that
	/// instance; the result is never null because an empty message still falls through to creation
	/// after the loop.
	/// </summary>
	private static MetaFiz.MetaEmployee Read(MetaFiz.MetaEmployee employee, ProtoBuf.ProtoReader reader)
	{
		// Enum staging values live outside the loop and start at the enum's zero value; they are
		// only replaced by a range-checked number.
		MetaFiz.EBatchState lastJob = default(MetaFiz.EBatchState);
		MetaFiz.EWorkStation station = default(MetaFiz.EWorkStation);
		int field;
		// ReadFieldHeader returns 0 or less once the current message or sub-item is exhausted,
		// which ends the loop; each branch must consume exactly its field's payload before
		// continuing.
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			string text;
			if (field == 1)
			{
				// Every branch repeats this lazy creation so the object exists, and is registered
				// with NoteObject, before any value is stored; NoteObject is what lets the reader
				// resolve references to this instance.
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				text = reader.ReadString();
				// A null string leaves the previous value in place rather than clearing it, so
				// merging into an existing employee keeps its old text.
				if (text != null)
				{
					employee.description = text;
				}
				continue;
			}
			if (field == 2)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				text = reader.ReadString();
				if (text != null)
				{
					employee.nonVisibleDescription = text;
				}
				continue;
			}
			if (field == 3)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				text = reader.ReadString();
				if (text != null)
				{
					employee.pronoun = text;
				}
				continue;
			}
			int number;
			if (field == 4)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				// Plain ints are read as varints and assigned as-is, so a repeated field simply
				// overwrites with the last value seen; no range is checked.
				number = reader.ReadInt32();
				employee.sortOrderZeroIsFirst = number;
				continue;
			}
			if (field == 5)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				employee.level = number;
				continue;
			}
			if (field == 6)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				employee.salaryLevel = number;
				continue;
			}
			if (field == 7)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				employee.monthlySalaryBase = number;
				continue;
			}
			ProtoBuf.SubItemToken token;
			MetaFiz.EmployeeAttributes attributes;
			if (field == 8)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				// The current attributes are passed in so the nested Read merges into them instead
				// of replacing them; a null here makes the nested overload create a fresh object.
				MetaFiz.EmployeeAttributes existing = employee.attributes;
				// StartSubItem scopes the reader to the length-delimited payload, and EndSubItem
				// with the same token moves past it; skipping either leaves the reader mid-message
				// for the outer loop.
				token = ProtoBuf.ProtoReader.StartSubItem(reader);
				MetaFiz.EmployeeAttributes read = MetaFizSerializer.Read(existing, reader);
				ProtoBuf.ProtoReader.EndSubItem(token, reader);
				attributes = read;
				// The assignment is skipped only if the nested Read returns null, so an existing
				// attributes object is never cleared by this field.
				if ((object)attributes != null)
				{
					employee.attributes = attributes;
				}
				continue;
			}
			if (field == 9)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				employee.effectId = number;
				continue;
			}
			float single;
			if (field == 10)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				// Floats come from ReadSingle and are stored without any check, so NaN or infinity
				// pass straight through.
				single = reader.ReadSingle();
				employee.scale = single;
				continue;
			}
			if (field == 11)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				employee.defaultOutfitId = number;
				continue;
			}
			if (field == 12)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				employee.outfitId = number;
				continue;
			}
			bool flag;
			if (field == 13)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				flag = reader.ReadBoolean();
				employee.isQuittingAfterBrew = flag;
				continue;
			}
			if (field == 14)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				flag = reader.ReadBoolean();
				employee.hireable = flag;
				continue;
			}
			if (field == 15)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				flag = reader.ReadBoolean();
				employee.fireable = flag;
				continue;
			}
			if (field == 16)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				single = reader.ReadSingle();
				employee.xp = single;
				continue;
			}
			if (field == 17)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				employee.pointsToSpend = number;
				continue;
			}
			if (field == 18)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				employee.copiedFromId = number;
				continue;
			}
			if (field == 19)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				// Only 0 through 12 are accepted as a batch state; for example 7 becomes that enum
				// member, while 13 or -1 goes to ThrowEnumException instead of being cast.
				if (number >= 0 && number <= 12)
				{
					lastJob = (MetaFiz.EBatchState)number;
				}
				else
				{
					reader.ThrowEnumException(typeof(MetaFiz.EBatchState), number);
				}
				employee.lastJob = lastJob;
				continue;
			}
			if (field == 20)
			{
				if ((object)employee == null)
				{
					MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					employee = created;
				}
				number = reader.ReadInt32();
				// Same guard as field 19 but with a narrower range: only 0 through 6 are accepted
				// for the work station.
				if (number >= 0 && number <= 6)
				{
					station = (MetaFiz.EWorkStation)number;
				}
				else
				{
					reader.ThrowEnumException(typeof(MetaFiz.EWorkStation), number);
				}
				employee.station = station;
				continue;
			}
			// Any other field number still forces the employee to exist, then SkipField discards
			// the payload according to its wire type so newer fields do not break older readers.
			if ((object)employee == null)
			{
				MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
				ProtoBuf.ProtoReader.NoteObject((object)created, reader);
				employee = created;
			}
			reader.SkipField();
		}
		// Reached when the message had no fields at all; the caller still gets a registered,
		// default-constructed employee.
		if ((object)employee == null)
		{
			MetaFiz.MetaEmployee created = new MetaFiz.MetaEmployee();
			ProtoBuf.ProtoReader.NoteObject((object)created, reader);
			employee = created;
		}
		return employee;
	}

	/// <summary>
	/// Writes an item's members in field order 1 to 7, omitting those equal to their default;
	/// readers rely on that omission meaning the default.
	/// </summary>
	private static void Write(MetaFiz.MetaItem item, ProtoBuf.ProtoWriter writer)
	{
		// Only the exact type is written; a derived instance is rejected because this overload
		// would drop the subtype's own members.
		if ((object)((object)item).GetType() != (object)typeof(MetaFiz.MetaItem))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.MetaItem), ((object)item).GetType());
		}
		MetaFiz.EItemType type = item.type;
		// Type 0 is the default and is omitted; other values must lie in 0 to 5, the same range
		// Read accepts, or ThrowEnumException is called instead of writing the number.
		if (type != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			int typeValue = (int)type;
			if (typeValue >= 0 && typeValue <= 5)
			{
				ProtoBuf.ProtoWriter.WriteInt32(typeValue, writer);
			}
			else
			{
				ProtoBuf.ProtoWriter.ThrowEnumException(writer, (object)type);
			}
		}
		string description = item.description;
		if (description != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(description, writer);
		}
		int quantityOwned = item.quantityOwned;
		if (quantityOwned != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(quantityOwned, writer);
		}
		bool canPurchase = item.canPurchasedFromBrewMenu;
		// Unlike the other members this flag is written only when false, so a missing field 4
		// stands for true and a reader gets true only if the item starts out that way.
		if (!canPurchase)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(canPurchase, writer);
		}
		string spriteName = item.spriteName;
		if (spriteName != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(spriteName, writer);
		}
		string overrideIdentifier = item.overrideIdentifier;
		if (overrideIdentifier != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(overrideIdentifier, writer);
		}
		// Effect ids use the unpacked layout: one field-7 header per element, so an array of three
		// ids produces three header and varint pairs, and an empty array writes nothing.
		int[] effectIds = item.effectIds;
		if (effectIds != null)
		{
			foreach (int effectId in effectIds)
			{
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(effectId, writer);
			}
		}
	}

	/// <summary>
	/// Mirror of Write for items: merges fields into the given item, or into a new one, and never
	/// returns null.
	/// </summary>
	private static MetaFiz.MetaItem Read(MetaFiz.MetaItem item, ProtoBuf.ProtoReader reader)
	{
		// Holds the last valid item type; only numbers 0 through 5 are cast into it, matching the
		// writer's range check.
		MetaFiz.EItemType type = default(MetaFiz.EItemType);
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			int number;
			if (field == 1)
			{
				if ((object)item == null)
				{
					MetaFiz.MetaItem created = new MetaFiz.MetaItem();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					item = created;
				}
				number = reader.ReadInt32();
				if (number >= 0 && number <= 5)
				{
					type = (MetaFiz.EItemType)number;
				}
				else
				{
					reader.ThrowEnumException(typeof(MetaFiz.EItemType), number);
				}
				item.type = type;
				continue;
			}
			string text;
			if (field == 2)
			{
				if ((object)item == null)
				{
					MetaFiz.MetaItem created = new MetaFiz.MetaItem();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					item = created;
				}
				// Null strings leave the earlier description untouched, so merging cannot blank an
				// existing value.
				text = reader.ReadString();
				if (text != null)
				{
					item.description = text;
				}
				continue;
			}
			if (field == 3)
			{
				if ((object)item == null)
				{
					MetaFiz.MetaItem created = new MetaFiz.MetaItem();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					item = created;
				}
				number = reader.ReadInt32();
				item.quantityOwned = number;
				continue;
			}
			if (field == 4)
			{
				if ((object)item == null)
				{
					MetaFiz.MetaItem created = new MetaFiz.MetaItem();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					item = created;
				}
				// The flag is stored whatever its value, so an explicit field 4 overrides the
				// object's initial value in both directions.
				bool canPurchase = reader.ReadBoolean();
				item.canPurchasedFromBrewMenu = canPurchase;
				continue;
			}
			if (field == 5)
			{
				if ((object)item == null)
				{
					MetaFiz.MetaItem created = new MetaFiz.MetaItem();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					item = created;
				}
				text = reader.ReadString();
				if (text != null)
				{
					item.spriteName = text;
				}
				continue;
			}
			if (field == 6)
			{
				if ((object)item == null)
				{
					MetaFiz.MetaItem created = new MetaFiz.MetaItem();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					item = created;
				}
				text = reader.ReadString();
				if (text != null)
				{
					item.overrideIdentifier = text;
				}
				continue;
			}
			if (field == 7)
			{
				if ((object)item == null)
				{
					MetaFiz.MetaItem created = new MetaFiz.MetaItem();
					ProtoBuf.ProtoReader.NoteObject((object)created, reader);
					item = created;
				}
				// The existing array is captured before reading so new ids are appended rather
				// than replacing what the item already held.
				int[] existingIds = item.effectIds;
				System.Collections.Generic.List<int> values = new System.Collections.Generic.List<int>();
				// Both encodings of a repeated int are accepted: a varint wire type means unpacked
				// elements, while String means one packed, length-delimited block.
				if (reader.WireType != ProtoBuf.WireType.String)
				{
					// TryReadFieldHeader consumes the next header only if it carries this same
					// field number, so consecutive unpacked entries are gathered in one pass and
					// anything else is left for the outer loop.
					number = reader.FieldNumber;
					do
					{
						values.Add(reader.ReadInt32());
					}
					while (reader.TryReadFieldHeader(number));
				}
				else
				{
					// In the packed form HasSubValue reports whether another varint remains inside
					// the block; EndSubItem then moves the reader past the block's end.
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
					while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, reader))
					{
						values.Add(reader.ReadInt32());
					}
					ProtoBuf.ProtoReader.EndSubItem(token, reader);
				}
				// A null existing array counts as length 0, so the first read of field 7 produces
				// an array holding just the new values.
				int existingLength;
				if (existingIds == null)
				{
					existingLength = 0;
				}
				else
				{
					existingLength = existingIds.Length;
				}
				// The combined array is sized to old plus new; for example existing ids 3 and 5
				// plus a newly read 7 give length 3, filled as 3, 5, 7.
				int[] combined = new int[existingLength + values.Count];
				if (existingLength != 0)
				{
					existingIds.CopyTo((System.Array)combined, 0);
				}
				// New values are placed directly after the old ones, starting at index
				// existingLength, which keeps wire order after the earlier contents.
				values.CopyTo(combined, existingLength);
				if (combined != null)
				{
					item.effectIds = combined;
				}
				continue;
			}
			// Unknown fields still force creation of the item before SkipField discards their
			// payload.
			if ((object)item == null)
			{
				MetaFiz.MetaItem created = new MetaFiz.MetaItem();
				ProtoBuf.ProtoReader.NoteObject((object)created, reader);
				item = created;
			}
			reader.SkipField();
		}
		// An item message with no fields still yields a registered default item.
		if ((object)item == null)
		{
			MetaFiz.MetaItem created = new MetaFiz.MetaItem();
			ProtoBuf.ProtoReader.NoteObject((object)created, reader);
			item = created;
		}
		return item;
	}

	/// <summary>
	/// Writes a marketplace as fields 1 to 37 in order, skipping members equal to their defaults;
	/// several defaults are not zero, so readers must start objects with those same values for
	/// omitted fields to round-trip.
	/// </summary>
	private static void Write(MetaFiz.MetaMarketplace marketplace, ProtoBuf.ProtoWriter writer)
	{
		if ((object)((object)marketplace).GetType() != (object)typeof(MetaFiz.MetaMarketplace))
		{
			ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.MetaMarketplace), ((object)marketplace).GetType());
		}
		int sortOrder = marketplace.sortOrderZeroIsFirst;
		if (sortOrder != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(sortOrder, writer);
		}
		string description = marketplace.description;
		if (description != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(description, writer);
		}
		// The default parent id is -1, so 0 is written here while -1 is omitted.
		int parentMarketplaceId = marketplace.parentMarketplaceId;
		if (parentMarketplaceId != -1)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(parentMarketplaceId, writer);
		}
		// Months are floats compared exactly: an open month of 1 and a close month of 13 are
		// defaults and omitted, while 1.5 or 12 are written as Fixed32.
		float openMonth = marketplace.openMonth;
		if (openMonth != 1f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(openMonth, writer);
		}
		float closeMonth = marketplace.closeMonth;
		if (closeMonth != 13f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(closeMonth, writer);
		}
		// This flag, notifyOnOpen and isOpen are emitted only when true; false is the default they
		// leave out.
		bool isRotating = marketplace.isRotatingMarketplace;
		if (isRotating)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(isRotating, writer);
		}
		int customersPerMonth = marketplace.customersPerMonth;
		if (customersPerMonth != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(customersPerMonth, writer);
		}
		string customersOverride = marketplace.customersPerMonthStringOverride;
		if (customersOverride != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
			ProtoBuf.ProtoWriter.WriteString(customersOverride, writer);
		}
		float accumulatedTime = marketplace.accumulatedTime;
		if (accumulatedTime != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(accumulatedTime, writer);
		}
		int budgetMin = marketplace.customerBudgetMin;
		if (budgetMin != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(budgetMin, writer);
		}
		int budgetMax = marketplace.customerBudgetMax;
		if (budgetMax != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(budgetMax, writer);
		}
		float thirstMin = marketplace.customerThirstMin;
		if (thirstMin != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(thirstMin, writer);
		}
		float thirstMax = marketplace.customerThirstMax;
		if (thirstMax != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(thirstMax, writer);
		}
		// Both price sensitivity bounds default to 1 rather than 0, so a value of 0 is written
		// explicitly.
		float priceSensitivityMin = marketplace.customerPriceSensitivityMin;
		if (priceSensitivityMin != 1f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(priceSensitivityMin, writer);
		}
		float priceSensitivityMax = marketplace.customerPriceSensitivityMax;
		if (priceSensitivityMax != 1f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(priceSensitivityMax, writer);
		}
		int competingBeersMin = marketplace.numCompetingBeersMin;
		if (competingBeersMin != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(competingBeersMin, writer);
		}
		int competingBeersMax = marketplace.numCompetingBeersMax;
		if (competingBeersMax != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(competingBeersMax, writer);
		}
		float scoreMin = marketplace.competitionScoreMin;
		if (scoreMin != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(scoreMin, writer);
		}
		float scoreMax = marketplace.competitionScoreMax;
		if (scoreMax != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(scoreMax, writer);
		}
		float markupMin = marketplace.competitionMarkupMin;
		if (markupMin != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(markupMin, writer);
		}
		float markupMax = marketplace.competitionMarkupMax;
		if (markupMax != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(markupMax, writer);
		}
		// The bonus coefficient override defaults to -1 and is omitted only at exactly -1; any
		// other value, including 0, is written.
		float bonusCoefficient = marketplace.bonusCoefficientOverride;
		if (bonusCoefficient != -1f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(bonusCoefficient, writer);
		}
		float pivotAddition = marketplace.markupBonusPivotAddition;
		if (pivotAddition != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(pivotAddition, writer);
		}
		bool notifyOnOpen = marketplace.notifyOnOpen;
		if (notifyOnOpen)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(notifyOnOpen, writer);
		}
		float restockMonths = marketplace.nextCompetitorRestockMonths;
		if (restockMonths != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(restockMonths, writer);
		}
		MetaFiz.MarketplaceCompetitorBatch[] competitiveBatches = marketplace.competitiveBatches;
		if (competitiveBatches != null)
		{
			// Each non-null batch becomes its own field-26 entry; null elements are dropped, so a
			// read-back array can be shorter than the original, for example two entries from a
			// three-element array holding one null.
			foreach (MetaFiz.MarketplaceCompetitorBatch batch in competitiveBatches)
			{
				if ((object)batch != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.String, writer);
					// StartSubItem reserves the length prefix for the nested message and
					// EndSubItem fills it in once the nested Write is done, so the two calls must
					// pair around exactly one nested write.
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)batch, writer);
					MetaFizSerializer.Write(batch, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		int stockFee = marketplace.stockFee;
		if (stockFee != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(stockFee, writer);
		}
		float commission = marketplace.commission;
		if (commission != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(commission, writer);
		}
		int stockSizeAvailable = marketplace.stockSizeAvailable;
		if (stockSizeAvailable != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(stockSizeAvailable, writer);
		}
		int stockSizeMax = marketplace.stockSizeMax;
		if (stockSizeMax != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(stockSizeMax, writer);
		}
		bool isOpen = marketplace.isOpen;
		if (isOpen)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteBoolean(isOpen, writer);
		}
		MetaFiz.MetaStyleQuantityPair[] competitionBatches = marketplace.weightedPossibleCompetitionBatches;
		if (competitionBatches != null)
		{
			foreach (MetaFiz.MetaStyleQuantityPair stylePair in competitionBatches)
			{
				if ((object)stylePair != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.String, writer);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)stylePair, writer);
					// The cast picks the generic quantity-pair overload of Write, so only the
					// members that overload writes reach the wire for these entries.
					MetaFizSerializer.Write((MetaFiz.MetaQuantityPair<MetaFiz.MetaStyle>)stylePair, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		MetaFiz.MetaTasteProfileQuantityPair[] tasteProfiles = marketplace.weightedCustomerTasteProfiles;
		if (tasteProfiles != null)
		{
			foreach (MetaFiz.MetaTasteProfileQuantityPair profilePair in tasteProfiles)
			{
				if ((object)profilePair != null)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.String, writer);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)profilePair, writer);
					// Same pattern as field 32 but for taste-profile pairs, again skipping null
					// elements and writing each through the generic quantity-pair overload.
					MetaFizSerializer.Write((MetaFiz.MetaQuantityPair<MetaFiz.MetaTasteProfile>)profilePair, writer);
					ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
		}
		MetaFiz.MarketplaceResearchData researchData = marketplace.researchData;
		if ((object)researchData != null)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.String, writer);
			// Research data is a single optional nested message; null omits field 34 entirely.
			ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem((object)researchData, writer);
			MetaFizSerializer.Write(researchData, writer);
			ProtoBuf.ProtoWriter.EndSubItem(token, writer);
		}
		int researchLevel = marketplace.pendingResearchLevel;
		if (researchLevel != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(researchLevel, writer);
		}
		// The remaining pending-research members are written only when non-zero, so a marketplace
		// with no pending research ends after field 34 or earlier.
		float researchCompletionMonths = marketplace.pendingResearchCompletionMonths;
		if (researchCompletionMonths != 0f)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(36, ProtoBuf.WireType.Fixed32, writer);
			ProtoBuf.ProtoWriter.WriteSingle(researchCompletionMonths, writer);
		}
		int researchCustomerNumber = marketplace.pendingResearchCustomerNumber;
		if (researchCustomerNumber != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.Variant, writer);
			ProtoBuf.ProtoWriter.WriteInt32(researchCustomerNumber, writer);
		}
	}
}
