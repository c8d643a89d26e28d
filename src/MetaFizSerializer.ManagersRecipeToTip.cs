/*
 * Reads and writes six manager types in protobuf wire format, using protobuf-net's ProtoWriter and
 * ProtoReader, as one Write and one Read overload per element type. Each manager has two integers
 * and a list. Write emits the integers as varint fields 1 and 2 when they are nonzero, then one
 * length-delimited field 3 per list element, and the MetaFiz.Meta Write overload writes each
 * element body. Read loops over field headers, creates the manager lazily, registers it with the
 * reader, and fills the list through the Meta Read overload. The six pairs differ only in element
 * type, so any change to the field layout must be made in both Write and Read.
 */
using System;
using ProtoBuf.Meta;
public sealed partial class MetaFizSerializer : TypeModel 
{
	private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaRecipe> obj, ProtoBuf.ProtoWriter dest) 
	{
		// Only the exact manager type passes. A derived instance goes to ThrowUnexpectedSubtype,
		// because this layout has no fields for members a subtype adds.
		Type type = typeof(MetaFiz.DOMetaManager<MetaFiz.MetaRecipe>);
		if (!ReferenceEquals(obj.GetType(), type))
		{
		ThrowUnexpectedSubtype(type, obj.GetType());
		}
		int num;
		num = obj.nextUniqueId;
		// Zero is omitted, as protobuf treats it as the default. On read an absent field is left
		// untouched, so reading into a pre-filled instance keeps its old value wherever the writer
		// had 0.
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			// Negative values take ten varint bytes, since protobuf's int32 encoding sign-extends
			// them to 64 bits.
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		num = obj.versionNumber;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		System.Collections.Generic.List<MetaFiz.MetaRecipe> arr;
		arr = obj.array;
		// A null list and an empty list both produce no field 3. The reader cannot tell them
		// apart, and either one leaves array as the target instance already had it.
		if(arr != null)
		{
			System.Collections.Generic.List<MetaFiz.MetaRecipe> list = arr;
			using (System.Collections.Generic.List<MetaFiz.MetaRecipe>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MetaFiz.MetaRecipe elem = enumerator.Current;
					// Field 3 is repeated once per element, not packed. WireType.String marks each
					// element as length-delimited, so the reader knows where it ends.
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
					// StartSubItem and EndSubItem bracket the nested body so its length prefix can
					// be completed. The element write must stay between them.
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
					// The upcast selects the Write overload for MetaFiz.Meta, which serializes the
					// element body.
					Write((MetaFiz.Meta)elem, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Fills obj from the current message, or builds a new manager when obj is null, and returns
	/// the result.
	/// </summary>
	private static MetaFiz.DOMetaManager<MetaFiz.MetaRecipe> Read(MetaFiz.DOMetaManager<MetaFiz.MetaRecipe> obj, ProtoBuf.ProtoReader source) 
	{
		int num;
		// ReadFieldHeader yields 0 at the end of the message or of the enclosing sub-item, which
		// ends the loop. Fields may arrive in any order.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				// The instance is created on the first field of any number. NoteObject registers
				// it with the reader's object tracking before any nested element is read.
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaRecipe>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// A repeated field 1 overwrites the earlier one. Headers 1=5 and then 1=7 leave
				// nextUniqueId at 7.
				int val = source.ReadInt32();
				obj.nextUniqueId = val;
			} break;
			case 2:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaRecipe>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.versionNumber = val;
			} break;
			case 3:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaRecipe>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				System.Collections.Generic.List<MetaFiz.MetaRecipe> oldArray = obj.array;
				// newArray keeps the original reference, so the code can tell afterwards whether a
				// fresh list was made.
				System.Collections.Generic.List<MetaFiz.MetaRecipe> newArray = oldArray;
				if(oldArray == null)
				{
					oldArray = new System.Collections.Generic.List<MetaFiz.MetaRecipe>();
				}
				// FieldNumber is the number just read (3). TryReadFieldHeader consumes the next
				// header only when it matches, so one pass reads a whole run of consecutive
				// field-3 entries.
				num = source.FieldNumber;
				do
				{
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					// Each element is decoded with no existing instance and then cast. If the Meta
					// Read overload returns a different Meta type, the cast throws
					// InvalidCastException.
					MetaFiz.MetaRecipe val = (MetaFiz.MetaRecipe)Read((MetaFiz.Meta)null, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					oldArray.Add(val);
				}
				while (source.TryReadFieldHeader(num));
				// Two cases. If array was null, oldArray is the new list and differs from newArray
				// (null), so the new list is stored. If array already held 2 items, the new items
				// were appended in place, the references match, and no assignment happens.
				newArray = ReferenceEquals(newArray, oldArray) ? null : oldArray;
				if(newArray != null) 
				{
					obj.array = newArray;
				}
			} break;
			default:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaRecipe>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Unknown field numbers are skipped rather than rejected, so data carrying extra
				// fields still reads.
				source.SkipField();
			} break;
			}
		}
		// An empty message never enters the loop. This branch still returns a registered, non-null
		// manager.
		if(obj == null)
		{
			obj = new MetaFiz.DOMetaManager<MetaFiz.MetaRecipe>();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Same layout as the other overloads in this class, with MetaReward elements in field 3.
	/// </summary>
	private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaReward> obj, ProtoBuf.ProtoWriter dest) 
	{
		Type type = typeof(MetaFiz.DOMetaManager<MetaFiz.MetaReward>);
		if (!ReferenceEquals(obj.GetType(), type))
		{
		ThrowUnexpectedSubtype(type, obj.GetType());
		}
		int num;
		num = obj.nextUniqueId;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		num = obj.versionNumber;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		System.Collections.Generic.List<MetaFiz.MetaReward> arr;
		arr = obj.array;
		if(arr != null)
		{
			System.Collections.Generic.List<MetaFiz.MetaReward> list = arr;
			using (System.Collections.Generic.List<MetaFiz.MetaReward>.Enumerator enumerator = list.GetEnumerator())
			{
				// Elements go out in list order, and Read appends them with Add in stream order,
				// so order survives a round trip.
				while (enumerator.MoveNext())
				{
					MetaFiz.MetaReward elem = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
					Write((MetaFiz.Meta)elem, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	private static MetaFiz.DOMetaManager<MetaFiz.MetaReward> Read(MetaFiz.DOMetaManager<MetaFiz.MetaReward> obj, ProtoBuf.ProtoReader source) 
	{
		int num;
		// The cases are independent. Each one creates the instance if needed, so whichever field
		// comes first creates it.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaReward>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.nextUniqueId = val;
			} break;
			case 2:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaReward>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.versionNumber = val;
			} break;
			case 3:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaReward>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				System.Collections.Generic.List<MetaFiz.MetaReward> oldArray = obj.array;
				System.Collections.Generic.List<MetaFiz.MetaReward> newArray = oldArray;
				if(oldArray == null)
				{
					oldArray = new System.Collections.Generic.List<MetaFiz.MetaReward>();
				}
				// If field-3 runs are separated by other fields, each run re-enters this case. It
				// then appends to the list stored by the previous run, and all elements end up in
				// one list in stream order.
				num = source.FieldNumber;
				do
				{
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					MetaFiz.MetaReward val = (MetaFiz.MetaReward)Read((MetaFiz.Meta)null, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					oldArray.Add(val);
				}
				while (source.TryReadFieldHeader(num));
				// After the first run stores its list, later runs find the same reference here and
				// skip the assignment.
				newArray = ReferenceEquals(newArray, oldArray) ? null : oldArray;
				if(newArray != null) 
				{
					obj.array = newArray;
				}
			} break;
			default:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaReward>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// SkipField consumes the payload of any wire type, so the next header read starts
				// at the right place.
				source.SkipField();
			} break;
			}
		}
		if(obj == null)
		{
			obj = new MetaFiz.DOMetaManager<MetaFiz.MetaReward>();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes the MetaScrapSet manager with the same three-field layout.
	/// </summary>
	private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet> obj, ProtoBuf.ProtoWriter dest) 
	{
		Type type = typeof(MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet>);
		// GetType is compared by reference, and Type objects are unique per type, so this is an
		// exact-type test.
		if (!ReferenceEquals(obj.GetType(), type))
		{
		ThrowUnexpectedSubtype(type, obj.GetType());
		}
		int num;
		num = obj.nextUniqueId;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		num = obj.versionNumber;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		System.Collections.Generic.List<MetaFiz.MetaScrapSet> arr;
		arr = obj.array;
		// Only a non-null list is enumerated. Null leaves field 3 absent rather than failing.
		if(arr != null)
		{
			System.Collections.Generic.List<MetaFiz.MetaScrapSet> list = arr;
			using (System.Collections.Generic.List<MetaFiz.MetaScrapSet>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MetaFiz.MetaScrapSet elem = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
					Write((MetaFiz.Meta)elem, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Reads a MetaScrapSet manager. A passed-in obj is updated in place rather than replaced.
	/// </summary>
	private static MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet> Read(MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet> obj, ProtoBuf.ProtoReader source) 
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.nextUniqueId = val;
			} break;
			case 2:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.versionNumber = val;
			} break;
			case 3:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// When obj came in with a list, decoded elements are added after its existing
				// items rather than replacing them.
				System.Collections.Generic.List<MetaFiz.MetaScrapSet> oldArray = obj.array;
				System.Collections.Generic.List<MetaFiz.MetaScrapSet> newArray = oldArray;
				if(oldArray == null)
				{
					oldArray = new System.Collections.Generic.List<MetaFiz.MetaScrapSet>();
				}
				num = source.FieldNumber;
				do
				{
					// StartSubItem limits the reader to this element's length, so the nested Read
					// stops at the element boundary.
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					MetaFiz.MetaScrapSet val = (MetaFiz.MetaScrapSet)Read((MetaFiz.Meta)null, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					oldArray.Add(val);
				}
				while (source.TryReadFieldHeader(num));
				newArray = ReferenceEquals(newArray, oldArray) ? null : oldArray;
				if(newArray != null) 
				{
					obj.array = newArray;
				}
			} break;
			// The default branch also creates the instance, so a message of unknown fields still
			// yields a manager.
			default:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			} break;
			}
		}
		if(obj == null)
		{
			obj = new MetaFiz.DOMetaManager<MetaFiz.MetaScrapSet>();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes the MetaStyle manager. Fields 1 and 2 come before field 3 in the output, but Read
	/// does not depend on that order.
	/// </summary>
	private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaStyle> obj, ProtoBuf.ProtoWriter dest) 
	{
		Type type = typeof(MetaFiz.DOMetaManager<MetaFiz.MetaStyle>);
		if (!ReferenceEquals(obj.GetType(), type))
		{
		ThrowUnexpectedSubtype(type, obj.GetType());
		}
		int num;
		num = obj.nextUniqueId;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		// versionNumber follows the same zero-omission rule. A version of 0 leaves no trace in the
		// output.
		num = obj.versionNumber;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		System.Collections.Generic.List<MetaFiz.MetaStyle> arr;
		arr = obj.array;
		if(arr != null)
		{
			System.Collections.Generic.List<MetaFiz.MetaStyle> list = arr;
			using (System.Collections.Generic.List<MetaFiz.MetaStyle>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MetaFiz.MetaStyle elem = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
					Write((MetaFiz.Meta)elem, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Reads a MetaStyle manager and returns either the caller's instance or a newly registered
	/// one.
	/// </summary>
	private static MetaFiz.DOMetaManager<MetaFiz.MetaStyle> Read(MetaFiz.DOMetaManager<MetaFiz.MetaStyle> obj, ProtoBuf.ProtoReader source) 
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaStyle>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.nextUniqueId = val;
			} break;
			case 2:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaStyle>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.versionNumber = val;
			} break;
			case 3:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaStyle>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				// Reading an existing list is done before the element loop, so the ReferenceEquals
				// check compares against the list held on entry.
				System.Collections.Generic.List<MetaFiz.MetaStyle> oldArray = obj.array;
				System.Collections.Generic.List<MetaFiz.MetaStyle> newArray = oldArray;
				if(oldArray == null)
				{
					oldArray = new System.Collections.Generic.List<MetaFiz.MetaStyle>();
				}
				num = source.FieldNumber;
				do
				{
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					MetaFiz.MetaStyle val = (MetaFiz.MetaStyle)Read((MetaFiz.Meta)null, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					oldArray.Add(val);
				}
				while (source.TryReadFieldHeader(num));
				newArray = ReferenceEquals(newArray, oldArray) ? null : oldArray;
				if(newArray != null) 
				{
					obj.array = newArray;
				}
			} break;
			default:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaStyle>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			} break;
			}
		}
		// The same fallback as the other overloads guarantees a non-null return.
		if(obj == null)
		{
			obj = new MetaFiz.DOMetaManager<MetaFiz.MetaStyle>();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes the MetaTasteProfile manager with fields 1, 2 and 3 as elsewhere in this class.
	/// </summary>
	private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile> obj, ProtoBuf.ProtoWriter dest) 
	{
		Type type = typeof(MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile>);
		if (!ReferenceEquals(obj.GetType(), type))
		{
		ThrowUnexpectedSubtype(type, obj.GetType());
		}
		int num;
		num = obj.nextUniqueId;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		num = obj.versionNumber;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		System.Collections.Generic.List<MetaFiz.MetaTasteProfile> arr;
		arr = obj.array;
		// A list of three profiles produces three separate field-3 entries, each with its own
		// header and length prefix.
		if(arr != null)
		{
			System.Collections.Generic.List<MetaFiz.MetaTasteProfile> list = arr;
			using (System.Collections.Generic.List<MetaFiz.MetaTasteProfile>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MetaFiz.MetaTasteProfile elem = enumerator.Current;
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
					Write((MetaFiz.Meta)elem, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Reads a MetaTasteProfile manager. Missing fields keep whatever value the instance already
	/// holds.
	/// </summary>
	private static MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile> Read(MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile> obj, ProtoBuf.ProtoReader source) 
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.nextUniqueId = val;
			} break;
			case 2:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.versionNumber = val;
			} break;
			case 3:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				System.Collections.Generic.List<MetaFiz.MetaTasteProfile> oldArray = obj.array;
				System.Collections.Generic.List<MetaFiz.MetaTasteProfile> newArray = oldArray;
				if(oldArray == null)
				{
					oldArray = new System.Collections.Generic.List<MetaFiz.MetaTasteProfile>();
				}
				num = source.FieldNumber;
				// A do-while is used because the header for the first element was already consumed
				// by ReadFieldHeader in the outer loop.
				do
				{
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					MetaFiz.MetaTasteProfile val = (MetaFiz.MetaTasteProfile)Read((MetaFiz.Meta)null, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					oldArray.Add(val);
				}
				while (source.TryReadFieldHeader(num));
				newArray = ReferenceEquals(newArray, oldArray) ? null : oldArray;
				if(newArray != null) 
				{
					obj.array = newArray;
				}
			} break;
			default:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			} break;
			}
		}
		// Reached when the message had no fields at all.
		if(obj == null)
		{
			obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTasteProfile>();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
	/// <summary>
	/// Writes the MetaTip manager with the same three-field layout.
	/// </summary>
	private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaTip> obj, ProtoBuf.ProtoWriter dest) 
	{
		Type type = typeof(MetaFiz.DOMetaManager<MetaFiz.MetaTip>);
		if (!ReferenceEquals(obj.GetType(), type))
		{
		ThrowUnexpectedSubtype(type, obj.GetType());
		}
		int num;
		num = obj.nextUniqueId;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		num = obj.versionNumber;
		if(num != 0)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
			ProtoBuf.ProtoWriter.WriteInt32(num, dest);
		}
		System.Collections.Generic.List<MetaFiz.MetaTip> arr;
		arr = obj.array;
		if(arr != null)
		{
			System.Collections.Generic.List<MetaFiz.MetaTip> list = arr;
			using (System.Collections.Generic.List<MetaFiz.MetaTip>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MetaFiz.MetaTip elem = enumerator.Current;
					// The header goes out before StartSubItem, because the length prefix must
					// follow the field header on the wire.
					ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(elem, dest);
					Write((MetaFiz.Meta)elem, dest);
					ProtoBuf.ProtoWriter.EndSubItem(token, dest);
				}
			}
		}
	}
	/// <summary>
	/// Reads a MetaTip manager. Field numbers and wire types must match the Write overload above.
	/// </summary>
	private static MetaFiz.DOMetaManager<MetaFiz.MetaTip> Read(MetaFiz.DOMetaManager<MetaFiz.MetaTip> obj, ProtoBuf.ProtoReader source) 
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTip>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.nextUniqueId = val;
			} break;
			case 2:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTip>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				int val = source.ReadInt32();
				obj.versionNumber = val;
			} break;
			case 3:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTip>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				System.Collections.Generic.List<MetaFiz.MetaTip> oldArray = obj.array;
				System.Collections.Generic.List<MetaFiz.MetaTip> newArray = oldArray;
				if(oldArray == null)
				{
					oldArray = new System.Collections.Generic.List<MetaFiz.MetaTip>();
				}
				// Saving the field number lets the inner loop stop at the first header that is not
				// 3. That header is left for the outer loop to handle.
				num = source.FieldNumber;
				do
				{
					ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
					MetaFiz.MetaTip val = (MetaFiz.MetaTip)Read((MetaFiz.Meta)null, source);
					ProtoBuf.ProtoReader.EndSubItem(token, source);
					oldArray.Add(val);
				}
				while (source.TryReadFieldHeader(num));
				// A new list is assigned only when one had to be created. An existing list was
				// already filled in place.
				newArray = ReferenceEquals(newArray, oldArray) ? null : oldArray;
				if(newArray != null) 
				{
					obj.array = newArray;
				}
			} break;
			default:
			{
				if(obj == null)
				{
					obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTip>();
					ProtoBuf.ProtoReader.NoteObject(obj, source);
				}
				source.SkipField();
			} break;
			}
		}
		// The result is never null, so callers need no separate null check.
		if(obj == null)
		{
			obj = new MetaFiz.DOMetaManager<MetaFiz.MetaTip>();
			ProtoBuf.ProtoReader.NoteObject(obj, source);
		}
		return obj;
	}
}
