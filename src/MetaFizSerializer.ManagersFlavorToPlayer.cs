/*
 * Converts DOMetaManager containers for several Meta element types to and from the protobuf wire
 * format, using protobuf-net's ProtoReader and ProtoWriter. Each container has three fields: field
 * 1 is nextUniqueId and field 2 is versionNumber, both varint Int32s. Field 3 holds one
 * length-delimited sub-message per element of array. Writers emit the fields in the order 1, 2, 3
 * and leave out zero integers and a null list. Readers accept the fields in any order, skip
 * unknown ones and create the container when the first field arrives. Element bodies go to the
 * Read and Write overloads that take a Meta.
 */
using ProtoBuf;
using ProtoBuf.Meta;

using MetaFiz;
	public sealed partial class MetaFizSerializer : TypeModel
	{
		/// <summary>
		/// Fills obj, or a new container when obj is null, from fields up to the end of the current
		/// message. ReadFieldHeader returns 0 at that end, which stops the loop. The result is
		/// never null, because the tail creates a container if no field did.
		/// </summary>
		private static DOMetaManager<MetaFlavor> Read(DOMetaManager<MetaFlavor> obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					// The container is built on the first field, not up front. NoteObject
					// registers it with the reader right after construction, so later references
					// met during the same read can resolve to this instance.
					if (obj == null)
					{
						DOMetaManager<MetaFlavor> dOMetaManager = new DOMetaManager<MetaFlavor>();
						ProtoReader.NoteObject(dOMetaManager, source);
						obj = dOMetaManager;
					}
					// A field missing from the stream leaves nextUniqueId untouched, so a
					// caller-supplied obj keeps its old number rather than being reset to 0.
					int num2 = source.ReadInt32();
					obj.nextUniqueId = num2;
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						DOMetaManager<MetaFlavor> dOMetaManager2 = new DOMetaManager<MetaFlavor>();
						ProtoReader.NoteObject(dOMetaManager2, source);
						obj = dOMetaManager2;
					}
					int num3 = source.ReadInt32();
					obj.versionNumber = num3;
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						DOMetaManager<MetaFlavor> dOMetaManager3 = new DOMetaManager<MetaFlavor>();
						ProtoReader.NoteObject(dOMetaManager3, source);
						obj = dOMetaManager3;
					}
					// list2 keeps the original reference so the code can later tell whether a new
					// list had to be created. Elements are appended to an existing list rather
					// than replacing it.
					System.Collections.Generic.List<MetaFlavor> list = obj.array;
					System.Collections.Generic.List<MetaFlavor> list2 = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<MetaFlavor>();
					}
					// Keeping the field number lets the do-while take a run of back-to-back
					// field-3 records in one pass. TryReadFieldHeader advances only when the next
					// header has that same number. A different field returns control to the outer
					// switch, and a later field 3 enters this case again and keeps appending.
					int fieldNumber = source.FieldNumber;
					do
					{
						System.Collections.Generic.List<MetaFlavor> list3 = list;
						// StartSubItem reads the length prefix and limits the reader to that
						// element's bytes. EndSubItem must follow the element read to restore the
						// outer limit, so the two calls stay paired around Read.
						SubItemToken token = ProtoReader.StartSubItem(source);
						// The double cast throws InvalidCastException if the Meta reader returns
						// an object that is not a MetaFlavor.
						MetaFlavor item = (MetaFlavor)(object)Read((Meta)null, source);
						ProtoReader.EndSubItem(token, source);
						list3.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// Example: obj.array already holds 2 items and the stream brings 3 more. Then
					// list2 == list, so list2 becomes null, nothing is assigned, and the existing
					// list now holds 5. If obj.array was null, the new list differs from list2 and
					// is stored.
					list2 = ((list2 == list) ? null : list);
					if (list2 != null)
					{
						obj.array = list2;
					}
					break;
				}
				// Unknown field numbers, for example 4, are skipped whole, so a stream with extra
				// fields still reads. The container is still created here so the result stays
				// non-null.
				default:
				{
					if (obj == null)
					{
						DOMetaManager<MetaFlavor> dOMetaManager4 = new DOMetaManager<MetaFlavor>();
						ProtoReader.NoteObject(dOMetaManager4, source);
						obj = dOMetaManager4;
					}
					source.SkipField();
					break;
				}
				}
			}
			// A message with no fields at all still yields a new, registered container instead of
			// null.
			if (obj == null)
			{
				DOMetaManager<MetaFlavor> dOMetaManager5 = new DOMetaManager<MetaFlavor>();
				ProtoReader.NoteObject(dOMetaManager5, source);
				return dOMetaManager5;
			}
			return obj;
		}

		/// <summary>
		/// Writes a container's fields in the order 1, 2, 3. Zero values are left out, so a reader
		/// gets 0 for them only if its target already held 0.
		/// </summary>
		private static void Write(DOMetaManager<MetaGossip> obj, ProtoWriter dest)
		{
			// Only the exact type is accepted; an instance of a derived class goes to
			// ThrowUnexpectedSubtype instead of being written. A null obj fails here with
			// NullReferenceException from GetType.
			if (((object)obj).GetType() != typeof(DOMetaManager<MetaGossip>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(DOMetaManager<MetaGossip>), ((object)obj).GetType());
			}
			int nextUniqueId = obj.nextUniqueId;
			// Example: nextUniqueId 5 produces tag byte 0x08 (field 1 shifted left 3, wire type 0)
			// followed by varint 0x05. A negative value takes ten bytes as a varint, and 0 writes
			// nothing.
			if (nextUniqueId != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(nextUniqueId, dest);
			}
			int versionNumber = obj.versionNumber;
			if (versionNumber != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(versionNumber, dest);
			}
			System.Collections.Generic.List<MetaGossip> array = obj.array;
			// A null list ends the method after the scalar fields. An empty list writes nothing
			// either, so the reader never enters its field-3 case and the target's array stays as
			// it was.
			if (array == null)
			{
				return;
			}
			System.Collections.Generic.List<MetaGossip> list = array;
			foreach (MetaGossip item in list)
			{
				// Each element gets its own field-3 header with wire type String, meaning
				// length-delimited, giving tag byte 0x1A (3 << 3 | 2). EndSubItem completes the
				// length prefix once the element body is known.
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(item, dest);
				// The cast to Meta selects the Write overload for the base type, so each element
				// is written with that overload's field layout.
				Write((Meta)item, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}

		/// <summary>
		/// Mirrors the MetaGossip writer but accepts fields 1, 2 and 3 in any order and any number
		/// of times. For a repeated scalar the last value wins, while every field-3 run appends.
		/// </summary>
		private static DOMetaManager<MetaGossip> Read(DOMetaManager<MetaGossip> obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					if (obj == null)
					{
						DOMetaManager<MetaGossip> dOMetaManager = new DOMetaManager<MetaGossip>();
						ProtoReader.NoteObject(dOMetaManager, source);
						obj = dOMetaManager;
					}
					int num2 = source.ReadInt32();
					obj.nextUniqueId = num2;
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						DOMetaManager<MetaGossip> dOMetaManager2 = new DOMetaManager<MetaGossip>();
						ProtoReader.NoteObject(dOMetaManager2, source);
						obj = dOMetaManager2;
					}
					int num3 = source.ReadInt32();
					obj.versionNumber = num3;
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						DOMetaManager<MetaGossip> dOMetaManager3 = new DOMetaManager<MetaGossip>();
						ProtoReader.NoteObject(dOMetaManager3, source);
						obj = dOMetaManager3;
					}
					System.Collections.Generic.List<MetaGossip> list = obj.array;
					System.Collections.Generic.List<MetaGossip> list2 = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<MetaGossip>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						System.Collections.Generic.List<MetaGossip> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(source);
						// Elements land in the list in the order they appear in the stream, which
						// matches the writer's list order.
						MetaGossip item = (MetaGossip)(object)Read((Meta)null, source);
						ProtoReader.EndSubItem(token, source);
						list3.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list2 = ((list2 == list) ? null : list);
					if (list2 != null)
					{
						obj.array = list2;
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						DOMetaManager<MetaGossip> dOMetaManager4 = new DOMetaManager<MetaGossip>();
						ProtoReader.NoteObject(dOMetaManager4, source);
						obj = dOMetaManager4;
					}
					source.SkipField();
					break;
				}
				}
			}
			// Reached when the stream held no fields for this container.
			if (obj == null)
			{
				DOMetaManager<MetaGossip> dOMetaManager5 = new DOMetaManager<MetaGossip>();
				ProtoReader.NoteObject(dOMetaManager5, source);
				return dOMetaManager5;
			}
			return obj;
		}

		/// <summary>
		/// Same layout as the other container writers, with MetaItem elements written through the
		/// Meta overload.
		/// </summary>
		private static void Write(DOMetaManager<MetaItem> obj, ProtoWriter dest)
		{
			if (((object)obj).GetType() != typeof(DOMetaManager<MetaItem>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(DOMetaManager<MetaItem>), ((object)obj).GetType());
			}
			int nextUniqueId = obj.nextUniqueId;
			if (nextUniqueId != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(nextUniqueId, dest);
			}
			int versionNumber = obj.versionNumber;
			if (versionNumber != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(versionNumber, dest);
			}
			System.Collections.Generic.List<MetaItem> array = obj.array;
			if (array == null)
			{
				return;
			}
			System.Collections.Generic.List<MetaItem> list = array;
			// Elements are written in list order, and the reader keeps that order by appending.
			foreach (MetaItem item in list)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(item, dest);
				Write((Meta)item, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}

		/// <summary>
		/// obj may be an existing instance to merge into: its scalars change only for fields
		/// present, and its list is extended rather than replaced.
		/// </summary>
		private static DOMetaManager<MetaItem> Read(DOMetaManager<MetaItem> obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					if (obj == null)
					{
						DOMetaManager<MetaItem> dOMetaManager = new DOMetaManager<MetaItem>();
						ProtoReader.NoteObject(dOMetaManager, source);
						obj = dOMetaManager;
					}
					int num2 = source.ReadInt32();
					obj.nextUniqueId = num2;
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						DOMetaManager<MetaItem> dOMetaManager2 = new DOMetaManager<MetaItem>();
						ProtoReader.NoteObject(dOMetaManager2, source);
						obj = dOMetaManager2;
					}
					int num3 = source.ReadInt32();
					obj.versionNumber = num3;
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						DOMetaManager<MetaItem> dOMetaManager3 = new DOMetaManager<MetaItem>();
						ProtoReader.NoteObject(dOMetaManager3, source);
						obj = dOMetaManager3;
					}
					System.Collections.Generic.List<MetaItem> list = obj.array;
					System.Collections.Generic.List<MetaItem> list2 = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<MetaItem>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						System.Collections.Generic.List<MetaItem> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(source);
						MetaItem item = (MetaItem)(object)Read((Meta)null, source);
						ProtoReader.EndSubItem(token, source);
						list3.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// The list is stored only when this call created it. Storing the same
					// reference again would change nothing.
					list2 = ((list2 == list) ? null : list);
					if (list2 != null)
					{
						obj.array = list2;
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						DOMetaManager<MetaItem> dOMetaManager4 = new DOMetaManager<MetaItem>();
						ProtoReader.NoteObject(dOMetaManager4, source);
						obj = dOMetaManager4;
					}
					source.SkipField();
					break;
				}
				}
			}
			if (obj == null)
			{
				DOMetaManager<MetaItem> dOMetaManager5 = new DOMetaManager<MetaItem>();
				ProtoReader.NoteObject(dOMetaManager5, source);
				return dOMetaManager5;
			}
			return obj;
		}

		/// <summary>
		/// Writes a MetaItemShopSet container; the field numbers must match those of the reader
		/// that follows.
		/// </summary>
		private static void Write(DOMetaManager<MetaItemShopSet> obj, ProtoWriter dest)
		{
			if (((object)obj).GetType() != typeof(DOMetaManager<MetaItemShopSet>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(DOMetaManager<MetaItemShopSet>), ((object)obj).GetType());
			}
			// A value of 0 is never written, so the reader's field-1 case does not run and the
			// target's value stays as it was.
			int nextUniqueId = obj.nextUniqueId;
			if (nextUniqueId != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(nextUniqueId, dest);
			}
			int versionNumber = obj.versionNumber;
			if (versionNumber != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(versionNumber, dest);
			}
			System.Collections.Generic.List<MetaItemShopSet> array = obj.array;
			if (array == null)
			{
				return;
			}
			System.Collections.Generic.List<MetaItemShopSet> list = array;
			foreach (MetaItemShopSet item in list)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(item, dest);
				Write((Meta)item, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}

		/// <summary>
		/// Decodes the fields written by the writer above into obj or a new container and returns
		/// it.
		/// </summary>
		private static DOMetaManager<MetaItemShopSet> Read(DOMetaManager<MetaItemShopSet> obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					if (obj == null)
					{
						DOMetaManager<MetaItemShopSet> dOMetaManager = new DOMetaManager<MetaItemShopSet>();
						ProtoReader.NoteObject(dOMetaManager, source);
						obj = dOMetaManager;
					}
					int num2 = source.ReadInt32();
					obj.nextUniqueId = num2;
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						DOMetaManager<MetaItemShopSet> dOMetaManager2 = new DOMetaManager<MetaItemShopSet>();
						ProtoReader.NoteObject(dOMetaManager2, source);
						obj = dOMetaManager2;
					}
					int num3 = source.ReadInt32();
					obj.versionNumber = num3;
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						DOMetaManager<MetaItemShopSet> dOMetaManager3 = new DOMetaManager<MetaItemShopSet>();
						ProtoReader.NoteObject(dOMetaManager3, source);
						obj = dOMetaManager3;
					}
					System.Collections.Generic.List<MetaItemShopSet> list = obj.array;
					System.Collections.Generic.List<MetaItemShopSet> list2 = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<MetaItemShopSet>();
					}
					// Three elements arrive as three separate field-3 records, each with its own
					// tag and length, not as one packed block.
					int fieldNumber = source.FieldNumber;
					do
					{
						System.Collections.Generic.List<MetaItemShopSet> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(source);
						MetaItemShopSet item = (MetaItemShopSet)(object)Read((Meta)null, source);
						ProtoReader.EndSubItem(token, source);
						list3.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list2 = ((list2 == list) ? null : list);
					if (list2 != null)
					{
						obj.array = list2;
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						DOMetaManager<MetaItemShopSet> dOMetaManager4 = new DOMetaManager<MetaItemShopSet>();
						ProtoReader.NoteObject(dOMetaManager4, source);
						obj = dOMetaManager4;
					}
					// SkipField consumes the value according to its wire type, so the next header
					// lines up.
					source.SkipField();
					break;
				}
				}
			}
			if (obj == null)
			{
				DOMetaManager<MetaItemShopSet> dOMetaManager5 = new DOMetaManager<MetaItemShopSet>();
				ProtoReader.NoteObject(dOMetaManager5, source);
				return dOMetaManager5;
			}
			return obj;
		}

		/// <summary>
		/// Writes a MetaMarketplace container with the shared three-field layout.
		/// </summary>
		private static void Write(DOMetaManager<MetaMarketplace> obj, ProtoWriter dest)
		{
			// Exact-type check: a class deriving from DOMetaManager<MetaMarketplace> fails here
			// even though the parameter type accepts it.
			if (((object)obj).GetType() != typeof(DOMetaManager<MetaMarketplace>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(DOMetaManager<MetaMarketplace>), ((object)obj).GetType());
			}
			int nextUniqueId = obj.nextUniqueId;
			if (nextUniqueId != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(nextUniqueId, dest);
			}
			int versionNumber = obj.versionNumber;
			if (versionNumber != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(versionNumber, dest);
			}
			System.Collections.Generic.List<MetaMarketplace> array = obj.array;
			if (array == null)
			{
				return;
			}
			System.Collections.Generic.List<MetaMarketplace> list = array;
			foreach (MetaMarketplace item in list)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(item, dest);
				Write((Meta)item, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}

		/// <summary>
		/// Reads the MetaMarketplace container. Passing an existing instance merges into it, and
		/// passing null creates one.
		/// </summary>
		private static DOMetaManager<MetaMarketplace> Read(DOMetaManager<MetaMarketplace> obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					if (obj == null)
					{
						DOMetaManager<MetaMarketplace> dOMetaManager = new DOMetaManager<MetaMarketplace>();
						ProtoReader.NoteObject(dOMetaManager, source);
						obj = dOMetaManager;
					}
					int num2 = source.ReadInt32();
					obj.nextUniqueId = num2;
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						DOMetaManager<MetaMarketplace> dOMetaManager2 = new DOMetaManager<MetaMarketplace>();
						ProtoReader.NoteObject(dOMetaManager2, source);
						obj = dOMetaManager2;
					}
					int num3 = source.ReadInt32();
					obj.versionNumber = num3;
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						DOMetaManager<MetaMarketplace> dOMetaManager3 = new DOMetaManager<MetaMarketplace>();
						ProtoReader.NoteObject(dOMetaManager3, source);
						obj = dOMetaManager3;
					}
					System.Collections.Generic.List<MetaMarketplace> list = obj.array;
					System.Collections.Generic.List<MetaMarketplace> list2 = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<MetaMarketplace>();
					}
					// FieldNumber still holds 3 here, set by the ReadFieldHeader call in the outer
					// loop.
					int fieldNumber = source.FieldNumber;
					do
					{
						System.Collections.Generic.List<MetaMarketplace> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(source);
						MetaMarketplace item = (MetaMarketplace)(object)Read((Meta)null, source);
						ProtoReader.EndSubItem(token, source);
						list3.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					// When the container already owned a list, the elements are already in it, so
					// no assignment is needed.
					list2 = ((list2 == list) ? null : list);
					if (list2 != null)
					{
						obj.array = list2;
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						DOMetaManager<MetaMarketplace> dOMetaManager4 = new DOMetaManager<MetaMarketplace>();
						ProtoReader.NoteObject(dOMetaManager4, source);
						obj = dOMetaManager4;
					}
					source.SkipField();
					break;
				}
				}
			}
			if (obj == null)
			{
				DOMetaManager<MetaMarketplace> dOMetaManager5 = new DOMetaManager<MetaMarketplace>();
				ProtoReader.NoteObject(dOMetaManager5, source);
				return dOMetaManager5;
			}
			return obj;
		}

		/// <summary>
		/// For a container whose two integers are 0 and whose list is null this emits no bytes,
		/// giving an empty sub-message.
		/// </summary>
		private static void Write(DOMetaManager<MetaOutfit> obj, ProtoWriter dest)
		{
			if (((object)obj).GetType() != typeof(DOMetaManager<MetaOutfit>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(DOMetaManager<MetaOutfit>), ((object)obj).GetType());
			}
			int nextUniqueId = obj.nextUniqueId;
			if (nextUniqueId != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(nextUniqueId, dest);
			}
			int versionNumber = obj.versionNumber;
			if (versionNumber != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(versionNumber, dest);
			}
			System.Collections.Generic.List<MetaOutfit> array = obj.array;
			if (array == null)
			{
				return;
			}
			System.Collections.Generic.List<MetaOutfit> list = array;
			// Each element is wrapped in its own length-delimited record so a reader can bound it
			// without knowing its fields.
			foreach (MetaOutfit item in list)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(item, dest);
				Write((Meta)item, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}

		/// <summary>
		/// Reads until the end of the enclosing message or sub-item. Called with null it returns a
		/// new container, and called with an instance it returns that same instance filled in.
		/// </summary>
		private static DOMetaManager<MetaOutfit> Read(DOMetaManager<MetaOutfit> obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					if (obj == null)
					{
						DOMetaManager<MetaOutfit> dOMetaManager = new DOMetaManager<MetaOutfit>();
						ProtoReader.NoteObject(dOMetaManager, source);
						obj = dOMetaManager;
					}
					int num2 = source.ReadInt32();
					obj.nextUniqueId = num2;
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						DOMetaManager<MetaOutfit> dOMetaManager2 = new DOMetaManager<MetaOutfit>();
						ProtoReader.NoteObject(dOMetaManager2, source);
						obj = dOMetaManager2;
					}
					int num3 = source.ReadInt32();
					obj.versionNumber = num3;
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						DOMetaManager<MetaOutfit> dOMetaManager3 = new DOMetaManager<MetaOutfit>();
						ProtoReader.NoteObject(dOMetaManager3, source);
						obj = dOMetaManager3;
					}
					System.Collections.Generic.List<MetaOutfit> list = obj.array;
					System.Collections.Generic.List<MetaOutfit> list2 = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<MetaOutfit>();
					}
					int fieldNumber = source.FieldNumber;
					do
					{
						System.Collections.Generic.List<MetaOutfit> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(source);
						// The Meta reader decodes the element body inside the bounds set by
						// StartSubItem.
						MetaOutfit item = (MetaOutfit)(object)Read((Meta)null, source);
						ProtoReader.EndSubItem(token, source);
						list3.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list2 = ((list2 == list) ? null : list);
					if (list2 != null)
					{
						obj.array = list2;
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						DOMetaManager<MetaOutfit> dOMetaManager4 = new DOMetaManager<MetaOutfit>();
						ProtoReader.NoteObject(dOMetaManager4, source);
						obj = dOMetaManager4;
					}
					source.SkipField();
					break;
				}
				}
			}
			// With no fields read, the returned container holds whatever its constructor set.
			if (obj == null)
			{
				DOMetaManager<MetaOutfit> dOMetaManager5 = new DOMetaManager<MetaOutfit>();
				ProtoReader.NoteObject(dOMetaManager5, source);
				return dOMetaManager5;
			}
			return obj;
		}

		/// <summary>
		/// Writes a MetaPlayer container in the three-field layout that the reader below decodes.
		/// </summary>
		private static void Write(DOMetaManager<MetaPlayer> obj, ProtoWriter dest)
		{
			if (((object)obj).GetType() != typeof(DOMetaManager<MetaPlayer>))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(DOMetaManager<MetaPlayer>), ((object)obj).GetType());
			}
			int nextUniqueId = obj.nextUniqueId;
			if (nextUniqueId != 0)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
				ProtoWriter.WriteInt32(nextUniqueId, dest);
			}
			int versionNumber = obj.versionNumber;
			if (versionNumber != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
				ProtoWriter.WriteInt32(versionNumber, dest);
			}
			System.Collections.Generic.List<MetaPlayer> array = obj.array;
			if (array == null)
			{
				return;
			}
			System.Collections.Generic.List<MetaPlayer> list = array;
			foreach (MetaPlayer item in list)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				SubItemToken token = ProtoWriter.StartSubItem(item, dest);
				// The element body is written inside the sub-item opened just above, so its byte
				// count becomes the length prefix.
				Write((Meta)item, dest);
				ProtoWriter.EndSubItem(token, dest);
			}
		}

		/// <summary>
		/// Decodes a MetaPlayer container. Scalars missing from the stream keep their current
		/// values, and elements are appended.
		/// </summary>
		private static DOMetaManager<MetaPlayer> Read(DOMetaManager<MetaPlayer> obj, ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				switch (num)
				{
				case 1:
				{
					if (obj == null)
					{
						DOMetaManager<MetaPlayer> dOMetaManager = new DOMetaManager<MetaPlayer>();
						ProtoReader.NoteObject(dOMetaManager, source);
						obj = dOMetaManager;
					}
					int num2 = source.ReadInt32();
					obj.nextUniqueId = num2;
					break;
				}
				case 2:
				{
					if (obj == null)
					{
						DOMetaManager<MetaPlayer> dOMetaManager2 = new DOMetaManager<MetaPlayer>();
						ProtoReader.NoteObject(dOMetaManager2, source);
						obj = dOMetaManager2;
					}
					int num3 = source.ReadInt32();
					obj.versionNumber = num3;
					break;
				}
				case 3:
				{
					if (obj == null)
					{
						DOMetaManager<MetaPlayer> dOMetaManager3 = new DOMetaManager<MetaPlayer>();
						ProtoReader.NoteObject(dOMetaManager3, source);
						obj = dOMetaManager3;
					}
					System.Collections.Generic.List<MetaPlayer> list = obj.array;
					System.Collections.Generic.List<MetaPlayer> list2 = list;
					if (list == null)
					{
						list = new System.Collections.Generic.List<MetaPlayer>();
					}
					// The run of field-3 records ends at the first header with another number or
					// at the end of the message.
					int fieldNumber = source.FieldNumber;
					do
					{
						System.Collections.Generic.List<MetaPlayer> list3 = list;
						SubItemToken token = ProtoReader.StartSubItem(source);
						MetaPlayer item = (MetaPlayer)(object)Read((Meta)null, source);
						ProtoReader.EndSubItem(token, source);
						list3.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
					list2 = ((list2 == list) ? null : list);
					if (list2 != null)
					{
						obj.array = list2;
					}
					break;
				}
				default:
				{
					if (obj == null)
					{
						DOMetaManager<MetaPlayer> dOMetaManager4 = new DOMetaManager<MetaPlayer>();
						ProtoReader.NoteObject(dOMetaManager4, source);
						obj = dOMetaManager4;
					}
					// Unknown fields are dropped, not kept, so writing the object again loses
					// them.
					source.SkipField();
					break;
				}
				}
			}
			// Guarantees a non-null result for an empty message, matching the other readers.
			if (obj == null)
			{
				DOMetaManager<MetaPlayer> dOMetaManager5 = new DOMetaManager<MetaPlayer>();
				ProtoReader.NoteObject(dOMetaManager5, source);
				return dOMetaManager5;
			}
			return obj;
		}
	}
