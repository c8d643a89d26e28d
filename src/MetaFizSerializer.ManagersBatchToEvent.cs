public sealed partial class MetaFizSerializer : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Static and readonly, so one dictionary from Type to int is shared by every use of this
    /// serializer, and it can only be assigned in a field initializer or the static constructor.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Type, int> knownTypes;
    /// <summary>
    /// Writes a DOMetaManager&lt;MetaBeerBatch&gt; as protobuf fields 1, 2 and 3, in that order,
    /// into whatever message or sub-item the caller has already opened on dest. obj must not be
    /// null, because GetType is called on it before anything else.
    /// </summary>
    private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch> obj, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = obj.GetType();
        // Only the exact closed generic type passes. An instance of any class derived from it
        // reaches ThrowUnexpectedSubtype, and none of its fields are written.
        if (type != typeof(MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch>), obj.GetType());
        }
        // Zero is treated as the default and left out of the output. For example, nextUniqueId = 5
        // emits header byte 0x08 (field 1 shifted left by 3, wire type 0) followed by 0x05. A
        // value of 0 emits nothing, so a reader keeps whatever value its instance already holds
        // for that member.
        int num = obj.nextUniqueId;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            // WriteInt32 on a Variant field sign-extends, so a negative value such as -1 costs ten
            // bytes, while 1 to 127 cost one byte.
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        num = obj.versionNumber;
        if (num != 0)
        {
            // Field 2 has header byte 0x10 (2 shifted left by 3, wire type 0). The same zero rule
            // applies as for field 1.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // A null list and an empty list both produce no field-3 bytes, so after a round trip a
        // reader cannot tell them apart. In both cases Read leaves the target's array untouched.
        System.Collections.Generic.List<MetaFiz.MetaBeerBatch> list2 = obj.array;
        if (list2 != null)
        {
            System.Collections.Generic.List<MetaFiz.MetaBeerBatch> list = list2;
            // The List enumerator is a struct, and it is disposed in the finally block even if
            // writing an element throws. Changing the list while it is being written makes
            // MoveNext throw InvalidOperationException.
            System.Collections.Generic.List<MetaFiz.MetaBeerBatch>.Enumerator enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    MetaFiz.MetaBeerBatch current = enumerator.Current;
                    // Each element carries its own header with field 3 and wire type String (byte
                    // 0x1A), so the list is written as a repeated, unpacked field. Three items
                    // produce three separate 0x1A-prefixed records.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    // StartSubItem opens a length-prefixed region and returns a token that
                    // EndSubItem uses to close it. Every start must be matched by exactly one end,
                    // or the lengths of the enclosing messages come out wrong.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    // Upcasting to Meta makes the call bind to the Meta overload of Write, not to
                    // any overload typed for the element class. The element's bytes are therefore
                    // produced by the same routine that handles Meta values elsewhere.
                    MetaFiz.Meta obj2 = current;
                    Write(obj2, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
                // Leaving from inside the try still runs the finally block, so the enumerator is
                // disposed before control returns.
                return;
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }
    /// <summary>
    /// Reads fields until the end of the current message. If obj is null, a new instance is
    /// created; otherwise the fields are merged into obj. Every path ends with obj assigned, so the
    /// result is never null.
    /// </summary>
    private static MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch> Read(MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch> obj, ProtoBuf.ProtoReader source)
    {
        int num;
        // ReadFieldHeader returns 0 at the end of the enclosing sub-item or the stream, which ends
        // the loop. Fields may arrive in any order, and a scalar seen twice keeps the last value:
        // field 1 carrying 3 and then 7 leaves nextUniqueId at 7.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            int field;
            switch (num)
            {
                case 1:
                    // The instance is created on the first field that needs it. NoteObject
                    // registers it with the reader, which protobuf-net uses for reference
                    // tracking, before any of its content is assigned.
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch> instance = new MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch>();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                        obj = instance;
                    }
                    // The varint is assigned directly, with no range check. A zero read here
                    // overwrites a nonzero value that obj already held.
                    obj.nextUniqueId = source.ReadInt32();
                    break;
                case 2:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch> instance2 = new MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch>();
                        ProtoBuf.ProtoReader.NoteObject(instance2, source);
                        obj = instance2;
                    }
                    // This mirrors field 1. versionNumber is overwritten by each occurrence of
                    // field 2.
                    obj.versionNumber = source.ReadInt32();
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch> instance3 = new MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch>();
                            ProtoBuf.ProtoReader.NoteObject(instance3, source);
                            obj = instance3;
                        }
                        // An existing list is reused and appended to, so merging into an instance
                        // that holds 2 batches, from a stream carrying 3, leaves 5, with the older
                        // ones first.
                        System.Collections.Generic.List<MetaFiz.MetaBeerBatch> original = obj.array;
                        System.Collections.Generic.List<MetaFiz.MetaBeerBatch> list = original;
                        if (list == null)
                        {
                            list = new System.Collections.Generic.List<MetaFiz.MetaBeerBatch>();
                        }
                        // The current field number is remembered so that TryReadFieldHeader
                        // consumes the next header only if it is also field 3. Any other header
                        // stays unread for the outer loop to handle.
                        field = source.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing a null Meta makes the Meta overload of Read build a fresh
                            // object for each element. The explicit cast throws
                            // InvalidCastException if the decoded object is not a MetaBeerBatch,
                            // and a null result passes through and is added to the list.
                            MetaFiz.MetaBeerBatch value = (MetaFiz.MetaBeerBatch)MetaFizSerializer.Read(default(MetaFiz.Meta), source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(value);
                        }
                        while (source.TryReadFieldHeader(field));
                        // This is a reference comparison. The field is assigned only when a new
                        // list was created above, because appends to the existing list are already
                        // visible through obj.array.
                        if (original != list)
                        {
                            obj.array = list;
                        }
                        break;
                    }
                default:
                    // An unknown field number still creates the target, then SkipField discards
                    // its payload. Decoding continues, but that data is not kept and will not
                    // appear when the object is written again.
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch> instance5 = new MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch>();
                        ProtoBuf.ProtoReader.NoteObject(instance5, source);
                        obj = instance5;
                    }
                    source.SkipField();
                    break;
            }
        }
        // A zero-length message never enters the switch, so this branch makes sure callers still
        // receive a registered, empty instance instead of null.
        if (obj == null)
        {
            MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch> instance6 = new MetaFiz.DOMetaManager<MetaFiz.MetaBeerBatch>();
            ProtoBuf.ProtoReader.NoteObject(instance6, source);
            obj = instance6;
        }
        return obj;
    }
    /// <summary>
    /// This has the same wire layout as the MetaBeerBatch overload, with MetaChallenge elements in
    /// field 3. The overload is chosen by the static type of obj at the call site.
    /// </summary>
    private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaChallenge> obj, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = obj.GetType();
        // typeof on the closed generic compares against DOMetaManager<MetaChallenge> exactly. A
        // DOMetaManager of some other element type could not reach this overload without a compile
        // error, so only derived classes can trigger the throw.
        if (type != typeof(MetaFiz.DOMetaManager<MetaFiz.MetaChallenge>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.DOMetaManager<MetaFiz.MetaChallenge>), obj.GetType());
        }
        // For example, nextUniqueId = 300 is written as header 0x08 followed by the two varint
        // bytes 0xAC 0x02.
        int num = obj.nextUniqueId;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        num = obj.versionNumber;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // The list is read once into a local, so the loop enumerates that particular list object
        // even if obj.array is reassigned while it runs.
        System.Collections.Generic.List<MetaFiz.MetaChallenge> list2 = obj.array;
        if (list2 != null)
        {
            System.Collections.Generic.List<MetaFiz.MetaChallenge> list = list2;
            System.Collections.Generic.List<MetaFiz.MetaChallenge>.Enumerator enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    MetaFiz.MetaChallenge current = enumerator.Current;
                    // Each element's record is the header, then a varint byte length, then the
                    // element's own fields, so a reader can skip an element as a whole.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    MetaFiz.Meta obj2 = current;
                    // The MetaChallenge is written through the Meta overload, which receives it as
                    // a Meta reference.
                    Write(obj2, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
                return;
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }
    /// <summary>
    /// This decodes a DOMetaManager&lt;MetaChallenge&gt; with the same merge rules as the
    /// MetaBeerBatch reader: scalars are overwritten, the list is appended to, and unknown fields
    /// are skipped.
    /// </summary>
    private static MetaFiz.DOMetaManager<MetaFiz.MetaChallenge> Read(MetaFiz.DOMetaManager<MetaFiz.MetaChallenge> obj, ProtoBuf.ProtoReader source)
    {
        int num;
        // The loop runs once for each header read outside the field-3 inner loop. For example, the
        // header sequence 1, 3, 3, 2 gives three iterations, because the second field-3 header is
        // taken by TryReadFieldHeader.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            int field;
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaChallenge> instance = new MetaFiz.DOMetaManager<MetaFiz.MetaChallenge>();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                        obj = instance;
                    }
                    obj.nextUniqueId = source.ReadInt32();
                    break;
                case 2:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaChallenge> instance2 = new MetaFiz.DOMetaManager<MetaFiz.MetaChallenge>();
                        ProtoBuf.ProtoReader.NoteObject(instance2, source);
                        obj = instance2;
                    }
                    obj.versionNumber = source.ReadInt32();
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            MetaFiz.DOMetaManager<MetaFiz.MetaChallenge> instance3 = new MetaFiz.DOMetaManager<MetaFiz.MetaChallenge>();
                            ProtoBuf.ProtoReader.NoteObject(instance3, source);
                            obj = instance3;
                        }
                        // If two field-3 runs are separated by another field (say 3, 2, 3), the
                        // first run stores a new list in obj.array and the second run finds it
                        // here, so all elements end up in one list in stream order.
                        System.Collections.Generic.List<MetaFiz.MetaChallenge> original = obj.array;
                        System.Collections.Generic.List<MetaFiz.MetaChallenge> list = original;
                        if (list == null)
                        {
                            list = new System.Collections.Generic.List<MetaFiz.MetaChallenge>();
                        }
                        // The field number was just read by ReadFieldHeader, so it is 3 at this
                        // point. It is stored because the inner loop compares against it after
                        // each element.
                        field = source.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // The element is decoded between StartSubItem and EndSubItem, so the
                            // Meta reader stops at that element's length boundary, and EndSubItem
                            // checks that the boundary was reached.
                            MetaFiz.MetaChallenge value = (MetaFiz.MetaChallenge)MetaFizSerializer.Read(default(MetaFiz.Meta), source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(value);
                        }
                        while (source.TryReadFieldHeader(field));
                        // If obj.array already held a list, list is the same reference and nothing
                        // is assigned.
                        if (original != list)
                        {
                            obj.array = list;
                        }
                        break;
                    }
                default:
                    // This branch also runs for known field numbers with a wrong wire type. Those
                    // are skipped here, not decoded, since the switch looks only at the field
                    // number.
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaChallenge> instance5 = new MetaFiz.DOMetaManager<MetaFiz.MetaChallenge>();
                        ProtoBuf.ProtoReader.NoteObject(instance5, source);
                        obj = instance5;
                    }
                    source.SkipField();
                    break;
            }
        }
        // This is reached only when the message had no fields and the caller passed null.
        if (obj == null)
        {
            MetaFiz.DOMetaManager<MetaFiz.MetaChallenge> instance6 = new MetaFiz.DOMetaManager<MetaFiz.MetaChallenge>();
            ProtoBuf.ProtoReader.NoteObject(instance6, source);
            obj = instance6;
        }
        return obj;
    }
    /// <summary>
    /// Writes a DOMetaManager&lt;MetaEffect&gt;: nextUniqueId as field 1, versionNumber as field 2,
    /// and each MetaEffect as a length-delimited field 3, all on the writer dest that the caller
    /// already holds.
    /// </summary>
    private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaEffect> obj, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = obj.GetType();
        // This check comes before any bytes are written, so a rejected instance leaves nothing
        // partial in dest from this method.
        if (type != typeof(MetaFiz.DOMetaManager<MetaFiz.MetaEffect>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.DOMetaManager<MetaFiz.MetaEffect>), obj.GetType());
        }
        // The local num is reused for both integer fields. Each one is tested against zero
        // separately, so a manager with nextUniqueId = 0 and versionNumber = 4 writes only 0x10
        // 0x04.
        int num = obj.nextUniqueId;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        num = obj.versionNumber;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // Elements are written in list order, and Read appends them in the order read, so a round
        // trip into a fresh instance keeps their order.
        System.Collections.Generic.List<MetaFiz.MetaEffect> list2 = obj.array;
        if (list2 != null)
        {
            System.Collections.Generic.List<MetaFiz.MetaEffect> list = list2;
            System.Collections.Generic.List<MetaFiz.MetaEffect>.Enumerator enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    MetaFiz.MetaEffect current = enumerator.Current;
                    // There is one header per element, so an empty list writes zero headers and a
                    // list of n items writes n headers.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    // Assigning to a Meta local is what makes overload resolution choose
                    // Write(Meta, ProtoWriter) for this element.
                    MetaFiz.Meta obj2 = current;
                    Write(obj2, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
                return;
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }
    /// <summary>
    /// This decodes a DOMetaManager&lt;MetaEffect&gt;. If obj is supplied, it is filled in place
    /// and returned; if it is null, the first field read decides when the new instance is created
    /// and noted.
    /// </summary>
    private static MetaFiz.DOMetaManager<MetaFiz.MetaEffect> Read(MetaFiz.DOMetaManager<MetaFiz.MetaEffect> obj, ProtoBuf.ProtoReader source)
    {
        int num;
        // A field number of 0 ends the loop, since valid protobuf field numbers start at 1.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            int field;
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEffect> instance = new MetaFiz.DOMetaManager<MetaFiz.MetaEffect>();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                        obj = instance;
                    }
                    // If the stream carries field 1 but not field 2, only nextUniqueId changes and
                    // versionNumber keeps its prior value.
                    obj.nextUniqueId = source.ReadInt32();
                    break;
                case 2:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEffect> instance2 = new MetaFiz.DOMetaManager<MetaFiz.MetaEffect>();
                        ProtoBuf.ProtoReader.NoteObject(instance2, source);
                        obj = instance2;
                    }
                    obj.versionNumber = source.ReadInt32();
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            MetaFiz.DOMetaManager<MetaFiz.MetaEffect> instance3 = new MetaFiz.DOMetaManager<MetaFiz.MetaEffect>();
                            ProtoBuf.ProtoReader.NoteObject(instance3, source);
                            obj = instance3;
                        }
                        // Reading into a manager whose array is null makes a new list. One whose
                        // array is non-null gets the decoded MetaEffect items added after its
                        // current ones.
                        System.Collections.Generic.List<MetaFiz.MetaEffect> original = obj.array;
                        System.Collections.Generic.List<MetaFiz.MetaEffect> list = original;
                        if (list == null)
                        {
                            list = new System.Collections.Generic.List<MetaFiz.MetaEffect>();
                        }
                        // Using the remembered number means a following field-1 or field-2 header
                        // ends this run and is handled by the outer switch on its next pass.
                        field = source.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each call starts from a null Meta, so no element is merged into an
                            // existing one, even when the list already holds items.
                            MetaFiz.MetaEffect value = (MetaFiz.MetaEffect)MetaFizSerializer.Read(default(MetaFiz.Meta), source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(value);
                        }
                        while (source.TryReadFieldHeader(field));
                        // If the list was newly created, it is attached to obj only after all
                        // consecutive elements are added.
                        if (original != list)
                        {
                            obj.array = list;
                        }
                        break;
                    }
                default:
                    // Skipped fields still create the target, so a message made only of unknown
                    // fields yields an empty registered manager.
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEffect> instance5 = new MetaFiz.DOMetaManager<MetaFiz.MetaEffect>();
                        ProtoBuf.ProtoReader.NoteObject(instance5, source);
                        obj = instance5;
                    }
                    source.SkipField();
                    break;
            }
        }
        // Null is possible here only if the caller passed null and the message was empty.
        if (obj == null)
        {
            MetaFiz.DOMetaManager<MetaFiz.MetaEffect> instance6 = new MetaFiz.DOMetaManager<MetaFiz.MetaEffect>();
            ProtoBuf.ProtoReader.NoteObject(instance6, source);
            obj = instance6;
        }
        return obj;
    }
    /// <summary>
    /// Writes a DOMetaManager&lt;MetaEmployee&gt; with the field-1, field-2 and field-3 layout
    /// shared by the other manager overloads in this class.
    /// </summary>
    private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaEmployee> obj, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = obj.GetType();
        // Comparing with != on Type values checks for the exact runtime type, so is-a
        // relationships are not accepted.
        if (type != typeof(MetaFiz.DOMetaManager<MetaFiz.MetaEmployee>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.DOMetaManager<MetaFiz.MetaEmployee>), obj.GetType());
        }
        // A manager with both counters 0 and a null array writes no bytes at all, and the
        // enclosing sub-item gets length 0.
        int num = obj.nextUniqueId;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        num = obj.versionNumber;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // The local alias list2, and then list, refers to the same object as obj.array. No copy of
        // the items is made before writing.
        System.Collections.Generic.List<MetaFiz.MetaEmployee> list2 = obj.array;
        if (list2 != null)
        {
            System.Collections.Generic.List<MetaFiz.MetaEmployee> list = list2;
            System.Collections.Generic.List<MetaFiz.MetaEmployee>.Enumerator enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    MetaFiz.MetaEmployee current = enumerator.Current;
                    // Header 0x1A for field 3 with wire type 2. It repeats for every MetaEmployee.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    MetaFiz.Meta obj2 = current;
                    Write(obj2, dest);
                    // EndSubItem must receive the token from the matching StartSubItem call for
                    // the same element.
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
                return;
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }
    /// <summary>
    /// This decodes a DOMetaManager&lt;MetaEmployee&gt; by the same rules as the other manager
    /// readers in this class. Every branch that touches obj first makes sure it exists.
    /// </summary>
    private static MetaFiz.DOMetaManager<MetaFiz.MetaEmployee> Read(MetaFiz.DOMetaManager<MetaFiz.MetaEmployee> obj, ProtoBuf.ProtoReader source)
    {
        int num;
        // A truncated stream is detected by the reader calls inside the loop, not by this loop
        // condition.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            int field;
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEmployee> instance = new MetaFiz.DOMetaManager<MetaFiz.MetaEmployee>();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                        obj = instance;
                    }
                    // This is an int32 varint. A value such as 0xFFFFFFFF written by another
                    // writer ends up as -1.
                    obj.nextUniqueId = source.ReadInt32();
                    break;
                case 2:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEmployee> instance2 = new MetaFiz.DOMetaManager<MetaFiz.MetaEmployee>();
                        ProtoBuf.ProtoReader.NoteObject(instance2, source);
                        obj = instance2;
                    }
                    obj.versionNumber = source.ReadInt32();
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            MetaFiz.DOMetaManager<MetaFiz.MetaEmployee> instance3 = new MetaFiz.DOMetaManager<MetaFiz.MetaEmployee>();
                            ProtoBuf.ProtoReader.NoteObject(instance3, source);
                            obj = instance3;
                        }
                        // Starting from a null array on a fresh instance, two consecutive
                        // MetaEmployee records give a new two-item list, which is then stored in
                        // obj.array.
                        System.Collections.Generic.List<MetaFiz.MetaEmployee> original = obj.array;
                        System.Collections.Generic.List<MetaFiz.MetaEmployee> list = original;
                        if (list == null)
                        {
                            list = new System.Collections.Generic.List<MetaFiz.MetaEmployee>();
                        }
                        field = source.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // The decoded object is cast to MetaEmployee and added. A null result
                            // is added as a null entry.
                            MetaFiz.MetaEmployee value = (MetaFiz.MetaEmployee)MetaFizSerializer.Read(default(MetaFiz.Meta), source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(value);
                        }
                        while (source.TryReadFieldHeader(field));
                        if (original != list)
                        {
                            obj.array = list;
                        }
                        break;
                    }
                default:
                    // The instance is created before SkipField so that the reader has registered
                    // it even when every field is unknown.
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEmployee> instance5 = new MetaFiz.DOMetaManager<MetaFiz.MetaEmployee>();
                        ProtoBuf.ProtoReader.NoteObject(instance5, source);
                        obj = instance5;
                    }
                    source.SkipField();
                    break;
            }
        }
        // This makes sure the method returns a usable instance even for an empty message.
        if (obj == null)
        {
            MetaFiz.DOMetaManager<MetaFiz.MetaEmployee> instance6 = new MetaFiz.DOMetaManager<MetaFiz.MetaEmployee>();
            ProtoBuf.ProtoReader.NoteObject(instance6, source);
            obj = instance6;
        }
        return obj;
    }
    /// <summary>
    /// Writes a DOMetaManager&lt;MetaEquipment&gt;. The byte output depends only on nextUniqueId,
    /// versionNumber and the contents of array.
    /// </summary>
    private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaEquipment> obj, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = obj.GetType();
        if (type != typeof(MetaFiz.DOMetaManager<MetaFiz.MetaEquipment>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.DOMetaManager<MetaFiz.MetaEquipment>), obj.GetType());
        }
        // With nextUniqueId = 1 and versionNumber = 2, the first four bytes are 0x08 0x01 0x10
        // 0x02.
        int num = obj.nextUniqueId;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        num = obj.versionNumber;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // If the array is null, the method ends after field 2 without entering the try block.
        System.Collections.Generic.List<MetaFiz.MetaEquipment> list2 = obj.array;
        if (list2 != null)
        {
            System.Collections.Generic.List<MetaFiz.MetaEquipment> list = list2;
            System.Collections.Generic.List<MetaFiz.MetaEquipment>.Enumerator enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    MetaFiz.MetaEquipment current = enumerator.Current;
                    // Items are framed separately, so the element writer for one MetaEquipment
                    // cannot run past its own length prefix.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    MetaFiz.Meta obj2 = current;
                    Write(obj2, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
                return;
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }
    /// <summary>
    /// This decodes a DOMetaManager&lt;MetaEquipment&gt;, creating the target lazily and merging
    /// into it as the field headers arrive.
    /// </summary>
    private static MetaFiz.DOMetaManager<MetaFiz.MetaEquipment> Read(MetaFiz.DOMetaManager<MetaFiz.MetaEquipment> obj, ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            int field;
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEquipment> instance = new MetaFiz.DOMetaManager<MetaFiz.MetaEquipment>();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                        obj = instance;
                    }
                    // A later field-1 record in the same message replaces this value.
                    obj.nextUniqueId = source.ReadInt32();
                    break;
                case 2:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEquipment> instance2 = new MetaFiz.DOMetaManager<MetaFiz.MetaEquipment>();
                        ProtoBuf.ProtoReader.NoteObject(instance2, source);
                        obj = instance2;
                    }
                    obj.versionNumber = source.ReadInt32();
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            MetaFiz.DOMetaManager<MetaFiz.MetaEquipment> instance3 = new MetaFiz.DOMetaManager<MetaFiz.MetaEquipment>();
                            ProtoBuf.ProtoReader.NoteObject(instance3, source);
                            obj = instance3;
                        }
                        // The reader does not clear the existing items, so repeated merges into
                        // the same manager accumulate MetaEquipment entries.
                        System.Collections.Generic.List<MetaFiz.MetaEquipment> original = obj.array;
                        System.Collections.Generic.List<MetaFiz.MetaEquipment> list = original;
                        if (list == null)
                        {
                            list = new System.Collections.Generic.List<MetaFiz.MetaEquipment>();
                        }
                        // TryReadFieldHeader consumes a following header only if it matches this
                        // field number, so field-3 runs are read as one batch.
                        field = source.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // If the element's bytes describe a Meta that is not a MetaEquipment,
                            // this cast throws and decoding stops partway through.
                            MetaFiz.MetaEquipment value = (MetaFiz.MetaEquipment)MetaFizSerializer.Read(default(MetaFiz.Meta), source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(value);
                        }
                        while (source.TryReadFieldHeader(field));
                        if (original != list)
                        {
                            obj.array = list;
                        }
                        break;
                    }
                default:
                    // Wire types that SkipField cannot handle raise an error from the reader, not
                    // here.
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEquipment> instance5 = new MetaFiz.DOMetaManager<MetaFiz.MetaEquipment>();
                        ProtoBuf.ProtoReader.NoteObject(instance5, source);
                        obj = instance5;
                    }
                    source.SkipField();
                    break;
            }
        }
        // This handles the empty-message case, so the caller always gets a noted instance back.
        if (obj == null)
        {
            MetaFiz.DOMetaManager<MetaFiz.MetaEquipment> instance6 = new MetaFiz.DOMetaManager<MetaFiz.MetaEquipment>();
            ProtoBuf.ProtoReader.NoteObject(instance6, source);
            obj = instance6;
        }
        return obj;
    }
    /// <summary>
    /// Writes a DOMetaManager&lt;MetaEvent&gt; with fields 1 and 2 as varints and field 3 repeated
    /// once per MetaEvent.
    /// </summary>
    private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaEvent> obj, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = obj.GetType();
        if (type != typeof(MetaFiz.DOMetaManager<MetaFiz.MetaEvent>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.DOMetaManager<MetaFiz.MetaEvent>), obj.GetType());
        }
        // Zero values are omitted, so the reader's existing value survives for any counter that is
        // 0 at write time.
        int num = obj.nextUniqueId;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        num = obj.versionNumber;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // Writing does not change the list. It is only enumerated.
        System.Collections.Generic.List<MetaFiz.MetaEvent> list2 = obj.array;
        if (list2 != null)
        {
            System.Collections.Generic.List<MetaFiz.MetaEvent> list = list2;
            System.Collections.Generic.List<MetaFiz.MetaEvent>.Enumerator enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    MetaFiz.MetaEvent current = enumerator.Current;
                    // For two events, the output has two 0x1A records, each followed by that
                    // event's length and bytes.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    MetaFiz.Meta obj2 = current;
                    Write(obj2, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
                return;
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }
    /// <summary>
    /// This decodes a DOMetaManager&lt;MetaEvent&gt;. If obj is null, the result is a new instance;
    /// otherwise obj itself is returned after merging.
    /// </summary>
    private static MetaFiz.DOMetaManager<MetaFiz.MetaEvent> Read(MetaFiz.DOMetaManager<MetaFiz.MetaEvent> obj, ProtoBuf.ProtoReader source)
    {
        int num;
        // Each iteration handles one field or one consecutive run of field 3.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            int field;
            switch (num)
            {
                case 1:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEvent> instance = new MetaFiz.DOMetaManager<MetaFiz.MetaEvent>();
                        ProtoBuf.ProtoReader.NoteObject(instance, source);
                        obj = instance;
                    }
                    obj.nextUniqueId = source.ReadInt32();
                    break;
                case 2:
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEvent> instance2 = new MetaFiz.DOMetaManager<MetaFiz.MetaEvent>();
                        ProtoBuf.ProtoReader.NoteObject(instance2, source);
                        obj = instance2;
                    }
                    obj.versionNumber = source.ReadInt32();
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            MetaFiz.DOMetaManager<MetaFiz.MetaEvent> instance3 = new MetaFiz.DOMetaManager<MetaFiz.MetaEvent>();
                            ProtoBuf.ProtoReader.NoteObject(instance3, source);
                            obj = instance3;
                        }
                        // MetaEvent items read here go after any already in obj.array.
                        System.Collections.Generic.List<MetaFiz.MetaEvent> original = obj.array;
                        System.Collections.Generic.List<MetaFiz.MetaEvent> list = original;
                        if (list == null)
                        {
                            list = new System.Collections.Generic.List<MetaFiz.MetaEvent>();
                        }
                        field = source.FieldNumber;
                        do
                        {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // The element is read through the Meta overload and then narrowed to
                            // MetaEvent.
                            MetaFiz.MetaEvent value = (MetaFiz.MetaEvent)MetaFizSerializer.Read(default(MetaFiz.Meta), source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            list.Add(value);
                        }
                        while (source.TryReadFieldHeader(field));
                        // A new list is attached only once, after its first run of elements.
                        if (original != list)
                        {
                            obj.array = list;
                        }
                        break;
                    }
                default:
                    // Unknown fields are consumed, not rejected.
                    if (obj == null)
                    {
                        MetaFiz.DOMetaManager<MetaFiz.MetaEvent> instance5 = new MetaFiz.DOMetaManager<MetaFiz.MetaEvent>();
                        ProtoBuf.ProtoReader.NoteObject(instance5, source);
                        obj = instance5;
                    }
                    source.SkipField();
                    break;
            }
        }
        // An empty MetaEvent manager message produces a fresh instance here.
        if (obj == null)
        {
            MetaFiz.DOMetaManager<MetaFiz.MetaEvent> instance6 = new MetaFiz.DOMetaManager<MetaFiz.MetaEvent>();
            ProtoBuf.ProtoReader.NoteObject(instance6, source);
            obj = instance6;
        }
        return obj;
    }
    /// <summary>
    /// Writes a DOMetaManager&lt;MetaFlavor&gt; with the same field 1, 2 and 3 layout as the other
    /// manager writers. Here the method ends by falling out of the try and finally, not through an
    /// explicit return.
    /// </summary>
    private static void Write(MetaFiz.DOMetaManager<MetaFiz.MetaFlavor> obj, ProtoBuf.ProtoWriter dest)
    {
        System.Type type = obj.GetType();
        if (type != typeof(MetaFiz.DOMetaManager<MetaFiz.MetaFlavor>))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(MetaFiz.DOMetaManager<MetaFiz.MetaFlavor>), obj.GetType());
        }
        // For example, nextUniqueId = 0 and versionNumber = 9 emit only 0x10 0x09.
        int num = obj.nextUniqueId;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        num = obj.versionNumber;
        if (num != 0)
        {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(num, dest);
        }
        // A null array ends the method after the integer fields.
        System.Collections.Generic.List<MetaFiz.MetaFlavor> list2 = obj.array;
        if (list2 != null)
        {
            System.Collections.Generic.List<MetaFiz.MetaFlavor> list = list2;
            System.Collections.Generic.List<MetaFiz.MetaFlavor>.Enumerator enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    MetaFiz.MetaFlavor current = enumerator.Current;
                    // Each MetaFlavor is written as its own length-delimited field-3 record.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, dest);
                    MetaFiz.Meta obj2 = current;
                    Write(obj2, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                // This disposes the struct enumerator whether the loop completes or an element
                // write throws.
                enumerator.Dispose();
            }
        }
    }
}
