/*
 * Hand-written protobuf-net serialization routines for several game data types, as part of a
 * TypeModel subclass: a reader for MetaBeerBatch, a writer and reader pair for MetaOutfit and
 * MetaTip, and a writer for MetaStyle. Each Read walks the field headers of one message and
 * dispatches on the field number. It creates the target object the first time it needs one and
 * registers it with the reader through NoteObject, and it skips any field number it does not know.
 * Each Write rejects derived types, then emits only fields that are non-null or differ from a
 * chosen default. Nested messages are written and read by passing the same ProtoWriter or
 * ProtoReader to other Write and Read overloads, inside StartSubItem and EndSubItem brackets that
 * frame the nested length-prefixed payload.
 */
using MetaFiz;
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;

public sealed partial class MetaFizSerializer : TypeModel
{
	/// <summary>
	/// Fills an existing MetaBeerBatch or builds a new one from the current message. Fields are
	/// applied in the order they appear on the wire, so a field seen twice overwrites the earlier
	/// value, except the int arrays, which grow, and the gossip dictionary, which gains entries.
	/// The caller gets back the object that was filled, which is a new instance when null was
	/// passed in.
	/// </summary>
	private static MetaBeerBatch Read(MetaBeerBatch value, ProtoReader source)
	{
		// Declared outside the loop and shared by every pass through case 6; it only carries a
		// decoded enum value from the inner switch to the assignment that follows it.
		global::MetaFiz.EBatchState state = default(global::MetaFiz.EBatchState);
		int key;
		// protobuf-net returns 0 from ReadFieldHeader at the end of the current message or
		// sub-item, which ends the loop; any positive value is a field number.
		while ((key = source.ReadFieldHeader()) > 0)
			switch (key)
			{
				// Every case starts with the same lazy creation, so an incoming null is replaced
				// by a new instance as soon as any field arrives. NoteObject records the new
				// instance with the reader before its fields are filled, which lets
				// reference-tracked data elsewhere in the stream point back to it.
				case 1: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// Field 1 is a varint decoded as a 32-bit signed integer.
						int val = source.ReadInt32();
						value.metaRecipeId = val;
					}
					continue;
				case 2: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// Float fields are decoded with ReadSingle; fields 2 through 5 all follow
						// this pattern and differ only in the target member.
						float val = source.ReadSingle();
						value.unitsYield = val;
					}
					continue;
				case 3: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.units = val;
					}
					continue;
				case 4: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.chanceToSpawnMice = val;
					}
					continue;
				case 5: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.unitsRemaining = val;
					}
					continue;
				case 6: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// The wire number is mapped to an EBatchState member by an explicit table
						// rather than a cast, so only 0 through 12 are accepted. For example, 5
						// sets Fermenting and 8 sets InStorage, while 13 or -1 falls to the
						// default branch and ThrowEnumException raises an error before state is
						// assigned.
						int enumValue = source.ReadInt32();
						switch (enumValue)
						{
							default:
								source.ThrowEnumException(typeof(global::MetaFiz.EBatchState), enumValue);
								break;
							case 0:
								state = global::MetaFiz.EBatchState.Unknown;
								break;
							case 1:
								state = global::MetaFiz.EBatchState.AtMarket;
								break;
							case 2:
								state = global::MetaFiz.EBatchState.WaitingToBegin;
								break;
							case 3:
								state = global::MetaFiz.EBatchState.Cleaning;
								break;
							case 4:
								state = global::MetaFiz.EBatchState.MashingBoiling;
								break;
							case 5:
								state = global::MetaFiz.EBatchState.Fermenting;
								break;
							case 6:
								state = global::MetaFiz.EBatchState.Packaging;
								break;
							case 7:
								state = global::MetaFiz.EBatchState.PromptForAction;
								break;
							case 8:
								state = global::MetaFiz.EBatchState.InStorage;
								break;
							case 9:
								state = global::MetaFiz.EBatchState.SoldOut;
								break;
							case 10:
								state = global::MetaFiz.EBatchState.Expired;
								break;
							case 11:
								state = global::MetaFiz.EBatchState.RemovedByUser;
								break;
							case 12:
								state = global::MetaFiz.EBatchState.EnteredInEvent;
								break;
						}
						;
						// The member is set only after the table lookup succeeds, so an unknown
						// enum value leaves value.state unchanged.
						value.state = state;
					}
					continue;
				case 7: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// Fields 7 and 8 are separate marketplace ids read as independent varints;
						// neither is derived from the other here.
						int val = source.ReadInt32();
						value.originalMetaMarketplaceId = val;
					}
					continue;
				case 8: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.metaMarketplaceId = val;
					}
					continue;
				case 9: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.salePrice = val;
					}
					continue;
				case 10: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// A varint bool; protobuf-net treats any non-zero value as true.
						bool val = source.ReadBoolean();
						value.isMarkedStatic = val;
					}
					continue;
				case 11: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.eventRevenue = val;
					}
					continue;
				case 12: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.salesRevenue = val;
					}
					continue;
				case 13: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.recyclingRevenue = val;
					}
					continue;
				case 14: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.comissionCost = val;
					}
					continue;
				case 15: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.laborCost = val;
					}
					continue;
				case 16: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// supplyCost and stockFeeCost are read as Int32 varints, unlike the float
						// cost fields 11 through 15 around them.
						int val = source.ReadInt32();
						value.supplyCost = val;
					}
					continue;
				case 17: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.stockFeeCost = val;
					}
					continue;
				case 18: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// Fields 18 through 26 are all plain floats, each stored directly with no
						// range check.
						float val = source.ReadSingle();
						value.workedTime = val;
					}
					continue;
				case 19: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.qualityTimeAccumulation = val;
					}
					continue;
				case 20: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.totalMonths = val;
					}
					continue;
				case 21: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.monthsAtBrewStart = val;
					}
					continue;
				case 22: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.monthsAtBrewEnd = val;
					}
					continue;
				case 23: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.monthsAtSaleStart = val;
					}
					continue;
				case 24: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.monthsAtSaleEnd = val;
					}
					continue;
				case 25: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.shelfLifeMonths = val;
					}
					continue;
				case 26: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						float val = source.ReadSingle();
						value.xp = val;
					}
					continue;
				case 27: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.quality = val;
					}
					continue;
				case 28: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// The current array is kept so that newly read numbers are appended after
						// it instead of replacing it.
						var __value = value.equipmentUsed;
						var __tmp = new List<int>();
						// A String wire type means the packed form: one length-prefixed block
						// holding many varints. Any other wire type means one value per field
						// header, and TryReadFieldHeader keeps consuming the following headers
						// while they repeat the same field number.
						if (source.WireType == WireType.String)
						{
							// packed repeated fields
							SubItemToken __packedToken = ProtoReader.StartSubItem(source);
							while (ProtoReader.HasSubValue(WireType.Variant, source)) __tmp.Add(source.ReadInt32());
							ProtoReader.EndSubItem(__packedToken, source);
						}
						else
						{
							// The field number is captured before the loop because
							// TryReadFieldHeader needs it to recognise the next adjacent entry of
							// the same field.
							int __fieldNumber = source.FieldNumber;
							do
							{
								__tmp.Add(source.ReadInt32());
							} while (source.TryReadFieldHeader(__fieldNumber));
						}
						// The new array holds the old items followed by the new ones. For example,
						// with 2 existing ids and 3 read now, the result has length 5, the old
						// values at indexes 0–1 and the new ones at 2–4. When the member was null,
						// the length is just the count read.
						var __result = new int[(__value?.Length ?? 0) + __tmp.Count];
						if ((__value?.Length ?? 0) != 0) __value.CopyTo(__result, 0);
						__tmp.CopyTo(__result, __value?.Length ?? 0);
						if (__result != null) value.equipmentUsed = __result;
					}
					continue;
				case 29: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// Same append logic as equipmentUsed: an existing flavors array is
						// extended, not replaced, and both packed and unpacked encodings are
						// accepted.
						var __value = value.flavors;
						var __tmp = new List<int>();
						if (source.WireType == WireType.String)
						{
							// packed repeated fields
							SubItemToken __packedToken = ProtoReader.StartSubItem(source);
							while (ProtoReader.HasSubValue(WireType.Variant, source)) __tmp.Add(source.ReadInt32());
							ProtoReader.EndSubItem(__packedToken, source);
						}
						else
						{
							int __fieldNumber = source.FieldNumber;
							do
							{
								__tmp.Add(source.ReadInt32());
							} while (source.TryReadFieldHeader(__fieldNumber));
						}
						var __result = new int[(__value?.Length ?? 0) + __tmp.Count];
						if ((__value?.Length ?? 0) != 0) __value.CopyTo(__result, 0);
						__tmp.CopyTo(__result, __value?.Length ?? 0);
						if (__result != null) value.flavors = __result;
					}
					continue;
				case 30: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// Same append logic again for triggeredEffectIds; a second, non-adjacent
						// occurrence of field 30 further extends the array built by the first.
						var __value = value.triggeredEffectIds;
						var __tmp = new List<int>();
						if (source.WireType == WireType.String)
						{
							// packed repeated fields
							SubItemToken __packedToken = ProtoReader.StartSubItem(source);
							while (ProtoReader.HasSubValue(WireType.Variant, source)) __tmp.Add(source.ReadInt32());
							ProtoReader.EndSubItem(__packedToken, source);
						}
						else
						{
							int __fieldNumber = source.FieldNumber;
							do
							{
								__tmp.Add(source.ReadInt32());
							} while (source.TryReadFieldHeader(__fieldNumber));
						}
						var __result = new int[(__value?.Length ?? 0) + __tmp.Count];
						if ((__value?.Length ?? 0) != 0) __value.CopyTo(__result, 0);
						__tmp.CopyTo(__result, __value?.Length ?? 0);
						if (__result != null) value.triggeredEffectIds = __result;
					}
					continue;
				case 31: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						// Fields 31 through 39 are plain Int32 counters and settings read as
						// varints.
						value.numTimesRolledForQuality = val;
					}
					continue;
				case 32: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.craftSpeed = val;
					}
					continue;
				case 33: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.craftYield = val;
					}
					continue;
				case 34: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.craftQuality = val;
					}
					continue;
				case 35: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.numTimesLostToCompetitor = val;
					}
					continue;
				case 36: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.numTimesChosenByCustomer = val;
					}
					continue;
				case 37: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.numTimesCouldNotBeAffordedByCustomer = val;
					}
					continue;
				case 38: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.numTimesCustomerBoughtNothing = val;
					}
					continue;
				case 39: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.storageSlot = val;
					}
					continue;
				case 40: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// Unlike the int arrays, the workers list starts empty and the existing
						// array is not consulted. A later, non-adjacent group of field 40
						// therefore replaces the workers read earlier instead of adding to them.
						List<BatchWorker> __list = new List<BatchWorker>();
						int __fieldNumber = source.FieldNumber;
						do
						{
							// Each worker is its own length-prefixed sub-message; the BatchWorker
							// Read overload is passed null, so it yields a fresh object for every
							// element.
							SubItemToken __token = ProtoReader.StartSubItem(source);
							__list.Add(Read((BatchWorker)null, source));
							ProtoReader.EndSubItem(__token, source);
						} while (source.TryReadFieldHeader(__fieldNumber));
						var __result = new BatchWorker[__list.Count];
						__list.CopyTo(__result, 0);
						if (__result != null) value.workers = __result;
					}
					continue;
				case 41: {
						if (value == null)
						{
							var __newValue = new MetaBeerBatch();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// The existing dictionary is reused when present, so entries from the
						// stream are added to it in place. A new one is created only when the
						// member is null.
						var __key = value.gossipCountsByGossipId;
						// Keeps the original reference so that, after the loop, the code can tell
						// whether a new dictionary was created and needs to be stored.
						var __value2 = __key;
						if (__key == null) __key = new System.Collections.Generic.Dictionary<int, int>();
						do
						{
							SubItemToken __token = ProtoReader.StartSubItem(source);
							// Each map entry is a sub-message decoded into a KeyValuePair<int,int>
							// by another Read overload. Adding it through ICollection on a
							// Dictionary raises an error if the key is already present.
							System.Collections.Generic.KeyValuePair<int, int> __pair = Read(new System.Collections.Generic.KeyValuePair<int, int>(), source);
							ProtoReader.EndSubItem(__token, source);
							((ICollection<System.Collections.Generic.KeyValuePair<int, int>>)__key).Add(__pair);
						} while (source.TryReadFieldHeader(41));
						// If the dictionary already existed, it was filled in place and __value2
						// becomes null, so no assignment is made. If it was created here, __value2
						// holds it and it is stored on the batch.
						__value2 = ReferenceEquals(__value2, __key) ? null : __key;
						if (__value2 != null) value.gossipCountsByGossipId = __value2;
					}
					continue;
				default:
					// Unknown field numbers still force creation of the object, then SkipField
					// discards their payload, so their data is not kept on the batch.
					if (value == null)
					{
						var __newValue = new MetaBeerBatch();
						global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
						value = __newValue;
					}

					source.SkipField();
					continue;
			}

		// Reached when the message had no fields at all; a null input then still produces a new,
		// registered instance, so the caller does not receive null.
		if (value == null)
		{
			var __newValue = new MetaBeerBatch();
			global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
			value = __newValue;
		}

		return value;
	}
	/// <summary>
	/// Writes a MetaOutfit. The exact-type check makes a subclass instance an error instead of
	/// silently losing its extra members. Fields equal to their chosen defaults are left out, and
	/// on reading they keep whatever value the object already had.
	/// </summary>
	private static void Write(MetaOutfit obj, ProtoWriter dest)
	{
		if (obj.GetType() != typeof(global::MetaFiz.MetaOutfit))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaOutfit), obj.GetType());
		// -1 is the omitted value: an outfit with exclusiveToEmployeeId of -1 writes no field 1,
		// and Read then leaves that member unchanged.
		int val = obj.exclusiveToEmployeeId;
		if (val != -1)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(val, dest);
		}

		// isDefault is written only when it is false, so a true value produces no field 2 and
		// reading depends on the object's initial value. inUse below follows the same rule with
		// field 3.
		bool isDefault = obj.isDefault;
		if (!isDefault)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(isDefault, dest);
		}

		bool inUse = obj.inUse;
		if (!inUse)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteBoolean(inUse, dest);
		}

		// A null description writes nothing; an empty string is still written as field 4.
		string description = obj.description;
		if (description != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(description, dest);
		}

		// Each animation is written as a nested message. StartSubItem reserves the length prefix,
		// the CharacterAnimation Write overload fills the body, and EndSubItem completes the
		// length. Null animations are skipped, and fields 5 through 8 use the same steps.
		CharacterAnimation idle = obj.idle;
		if (idle != null)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(idle, dest);
			Write(idle, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		CharacterAnimation walking = obj.walking;
		if (walking != null)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(walking, dest);
			Write(walking, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		CharacterAnimation working = obj.working;
		if (working != null)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(working, dest);
			Write(working, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
		CharacterAnimation celebrate = obj.celebrate;
		if (celebrate != null)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
			SubItemToken token = ProtoWriter.StartSubItem(celebrate, dest);
			Write(celebrate, dest);
			ProtoWriter.EndSubItem(token, dest);
		}
	}
	/// <summary>
	/// Reads a MetaOutfit. It mirrors Write: field numbers 1 through 8 map to the same members, and
	/// absent fields keep the value already on the object.
	/// </summary>
	private static MetaOutfit Read(MetaOutfit value, ProtoReader source)
	{
		int key;
		while ((key = source.ReadFieldHeader()) > 0)
			switch (key)
			{
				case 1: {
						if (value == null)
						{
							var __newValue = new MetaOutfit();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						int val = source.ReadInt32();
						value.exclusiveToEmployeeId = val;
					}
					continue;
				case 2: {
						if (value == null)
						{
							var __newValue = new MetaOutfit();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// Fields 2 and 3 are read directly; since Write omits them when true,
						// their presence on the wire means false in output from Write.
						bool val = source.ReadBoolean();
						value.isDefault = val;
					}
					continue;
				case 3: {
						if (value == null)
						{
							var __newValue = new MetaOutfit();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						bool val = source.ReadBoolean();
						value.inUse = val;
					}
					continue;
				case 4: {
						if (value == null)
						{
							var __newValue = new MetaOutfit();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						string val = source.ReadString();
						// The null guard means an existing description is kept if ReadString
						// yields null.
						if (val != null) value.description = val;
					}
					continue;
				case 5: {
						if (value == null)
						{
							var __newValue = new MetaOutfit();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						// The current animation is passed into the nested Read so it can be filled
						// in place. The member is reassigned only when that call returns a
						// non-null object, and fields 6 through 8 repeat the same steps.
						global::MetaFiz.CharacterAnimation __value = value.idle;
						SubItemToken token = ProtoReader.StartSubItem(source);
						global::MetaFiz.CharacterAnimation __readValue = Read(__value, source);
						ProtoReader.EndSubItem(token, source);
						if (__readValue != null) value.idle = __readValue;
					}
					continue;
				case 6: {
						if (value == null)
						{
							var __newValue = new MetaOutfit();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						global::MetaFiz.CharacterAnimation __value = value.walking;
						SubItemToken token = ProtoReader.StartSubItem(source);
						global::MetaFiz.CharacterAnimation __readValue = Read(__value, source);
						ProtoReader.EndSubItem(token, source);
						if (__readValue != null) value.walking = __readValue;
					}
					continue;
				case 7: {
						if (value == null)
						{
							var __newValue = new MetaOutfit();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						global::MetaFiz.CharacterAnimation __value = value.working;
						SubItemToken token = ProtoReader.StartSubItem(source);
						global::MetaFiz.CharacterAnimation __readValue = Read(__value, source);
						ProtoReader.EndSubItem(token, source);
						if (__readValue != null) value.working = __readValue;
					}
					continue;
				case 8: {
						if (value == null)
						{
							var __newValue = new MetaOutfit();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						global::MetaFiz.CharacterAnimation __value = value.celebrate;
						SubItemToken token = ProtoReader.StartSubItem(source);
						global::MetaFiz.CharacterAnimation __readValue = Read(__value, source);
						ProtoReader.EndSubItem(token, source);
						if (__readValue != null) value.celebrate = __readValue;
					}
					continue;
				default:
					if (value == null)
					{
						var __newValue = new MetaOutfit();
						global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
						value = __newValue;
					}

					// Unknown fields are skipped after ensuring an instance exists, matching the
					// batch reader.
					source.SkipField();
					continue;
			}

		// An empty message still yields a new registered MetaOutfit when the caller passed null.
		if (value == null)
		{
			var __newValue = new MetaOutfit();
			global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
			value = __newValue;
		}

		return value;
	}
	/// <summary>
	/// Writes a MetaTip as two optional strings, key as field 1 and description as field 2, after
	/// the same exact-type check; null strings are omitted.
	/// </summary>
	private static void Write(MetaTip obj, ProtoWriter dest)
	{
		if (obj.GetType() != typeof(global::MetaFiz.MetaTip))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaTip), obj.GetType());
		string key = obj.key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(key, dest);
		}
		string description = obj.description;
		if (description != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(description, dest);
		}
	}
	/// <summary>
	/// Reads a MetaTip with the same field numbers as Write. Null strings from the reader do not
	/// overwrite existing values, and unknown fields are skipped.
	/// </summary>
	private static MetaTip Read(MetaTip value, ProtoReader source)
	{
		int key;
		while ((key = source.ReadFieldHeader()) > 0)
			switch (key)
			{
				case 1: {
						if (value == null)
						{
							var __newValue = new MetaTip();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						string val = source.ReadString();
						if (val != null) value.key = val;
					}
					continue;
				case 2: {
						if (value == null)
						{
							var __newValue = new MetaTip();
							global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
							value = __newValue;
						}
						string val = source.ReadString();
						if (val != null) value.description = val;
					}
					continue;
				default:
					if (value == null)
					{
						var __newValue = new MetaTip();
						global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
						value = __newValue;
					}

					source.SkipField();
					continue;
			}

		if (value == null)
		{
			var __newValue = new MetaTip();
			global::ProtoBuf.ProtoReader.NoteObject(__newValue, source);
			value = __newValue;
		}

		return value;
	}
	/// <summary>
	/// Writes a MetaStyle, whose only serialized member here is description as field 1, omitted
	/// when null.
	/// </summary>
	private static void Write(MetaStyle obj, ProtoWriter dest)
	{
		if (obj.GetType() != typeof(global::MetaFiz.MetaStyle))
			global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MetaFiz.MetaStyle), obj.GetType());
		string description = obj.description;
		if (description != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
			ProtoWriter.WriteString(description, dest);
		}
	}
}
