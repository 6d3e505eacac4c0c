internal partial class Module1 {
    /// <summary>
    /// Builds a checked iterator over the pointer vector. The owner slot is zeroed first, then _Ptr
    /// is validated against the container before the owner and position are stored. The owner goes
    /// in the first 32 bits and the element pointer at byte offset 4, which is the layout
    /// CheckedBase and IteratorPointer read back.
    /// </summary>
    internal static unsafe std.ResourceVectorConstIterator* InitCheckedIterator(std.ResourceVectorConstIterator* iterator, ResourceManagement.IMapResource** _Ptr, std._Container_base* _Pvector) {
        *(int*)iterator = 0;

        // The container's begin is read at byte offset 4 and its end at offset 8, and _Ptr must
        // lie in begin..end inclusive. With begin 0x1000 and end 0x100C, a _Ptr of 0x100C passes
        // as an end iterator, while 0x0FFC or 0x1010 reports an invalid parameter, as does a null
        // container.
        if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 4)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 8)))) {
            _invalid_parameter_noinfo();
        }

        *(std._Container_base**)iterator = _Pvector;
        *(ResourceManagement.IMapResource***)((nint)iterator + 4) = _Ptr;
        return iterator;
    }

    /// <summary>
    /// Zeroes both the owner and the position, so the iterator belongs to no container;
    /// IteratorNotEqual rejects such an iterator until it is attached.
    /// </summary>
    internal static unsafe std.ResourceVectorIterator* InitIterator(std.ResourceVectorIterator* iterator) {
        *(int*)iterator = 0;
        *(int*)((nint)iterator + 4) = 0;
        return iterator;
    }

    /// <summary>
    /// Both iterators must name the same non-null container in their first 32 bits, otherwise an
    /// invalid parameter is reported. Only then are the positions at offset 4 compared, so two
    /// iterators at the same element of one vector compare equal.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.ResourceVectorIterator* iterator, std.ResourceVectorIterator* _Right) {
        uint container = (uint)(*(int*)iterator);
        if (container == 0u || (int)container != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Returns the list untouched; neither argument is read and no field is written here.
    /// </summary>
    internal static unsafe std.le* ConstructList(std.le* list, std.WStringLess* _Parg, std.lf* _Al) {
        return list;
    }

    /// <summary>
    /// Copies the 32-bit node pointer from _Val into _Ptr; a null destination makes it a no-op, and
    /// the allocator argument is not read.
    /// </summary>
    internal static unsafe void ConstructNodePointer(std.lr* allocator, std.le._Node** _Ptr, std.le._Node** _Val) {
        if (_Ptr != null) {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// All of the setup is handed to ConstIteratorDec; the same pointer is returned so the call can
    /// be chained.
    /// </summary>
    internal static unsafe std.ko.const_iterator* InitIterator(std.ko.const_iterator* iterator) {
        ConstIteratorDec(iterator);
        return iterator;
    }

    /// <summary>
    /// Returns the value untouched; the comparer argument is not stored.
    /// </summary>
    internal static unsafe std.lm* ConstructListValue(std.lm* value, std.WStringLess _Parg) {
        return value;
    }

    /// <summary>
    /// Stores the character pointer at offset 0 and the factory pointer at offset 4. Only the
    /// pointer is kept, not a copy of the text, so the caller's string must outlive the pair.
    /// </summary>
    internal static unsafe std.FactoryPair* ConstructFactoryPair(std.FactoryPair* pair, char* _Val1, ResourceManagement.IRMFactory* _Val2) {
        *(char**)pair = _Val1;
        *(ResourceManagement.IRMFactory**)((nint)pair + 4) = _Val2;
        return pair;
    }

    /// <summary>
    /// Forwards to BidirectionalDistance with a bidirectional tag, which selects the step-by-step
    /// overload; the result comes back through _Off.
    /// </summary>
    internal static unsafe void Distance(std.ko.iterator _First, std.ko.iterator _Last, uint* _Off) {
        BidirectionalDistance(_First, _Last, _Off, default(std.bidirectional_iterator_tag));
    }

    /// <summary>
    /// Elements are 4-byte pointers, so the count is the byte gap shifted right by 2. For _First
    /// 0x2000 and _Last 0x200C that is 3 elements and 12 bytes, and the result is _Dest + 12.
    /// memmove_s tolerates overlapping ranges, and an empty range copies nothing and returns _Dest.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** CopyRange(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest) {
        int count = (int)((nint)_Last - (nint)_First >> 2);
        int bytes = count * 4;
        if (count > 0) {
            memmove_s((void*)_Dest, (uint)bytes, (void*)_First, (uint)bytes);
        }

        return (ResourceManagement.IMapResource**)((nint)_Dest + bytes);
    }

    /// <summary>
    /// Same byte copy as CopyRange, written at _Ptr. The vector argument is never read, so no size
    /// or capacity field is changed here.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** MoveIntoVector(std.ResourceVector* vector, ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Ptr) {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        int bytes = (int)count * 4;
        if (count > 0u) {
            memmove_s((void*)_Ptr, (uint)bytes, (void*)_First, (uint)bytes);
        }

        return (ResourceManagement.IMapResource**)((nint)_Ptr + bytes);
    }

    /// <summary>
    /// The elements are raw pointers, so there is nothing to destroy: the body is empty, and the
    /// pointed-to objects are neither released nor freed.
    /// </summary>
    internal static unsafe void DestroyRange(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, std.ResourcePointerAllocator* _Al) {
    }

    /// <summary>
    /// Swaps the two bytes through a temporary.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right) {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Node pointers have no destructor, so this is empty.
    /// </summary>
    internal static unsafe void DestroyNodePointer(std.le._Node** _Ptr) {
    }

    internal static unsafe std.lr* ConstructNodeAllocator(std.lr* allocator, std.lf* other) {
        return allocator;
    }

    /// <summary>
    /// A node's string value sits at byte offset 12. Only that string is destroyed; the node's own
    /// memory stays allocated.
    /// </summary>
    internal static unsafe void DestroyNodeValue(std.le._Node* _Ptr) {
        std.kw* value = (std.kw*)((nint)_Ptr + 12);
        WStringDestruct((std.WString*)value);
    }

    internal static unsafe std.lq* ConstructValueAllocator(std.lq* allocator, std.lf* other) {
        return allocator;
    }

    /// <summary>
    /// Same copy as the allocator overload above, without the unused allocator argument.
    /// </summary>
    internal static unsafe void ConstructNodePointer(std.le._Node** _Ptr, std.le._Node** _Val) {
        if (_Ptr != null) {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// Always destroys the string at offset 12. Bit 0 of flags decides whether the node memory is
    /// freed as well: flags 1 frees it, and flags 0 only destructs it. The node address is returned
    /// in both cases, but after a free it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeleteNode(std.le._Node* node, uint flags) {
        std.kw* value = (std.kw*)((nint)node + 12);
        WStringDestruct((std.WString*)value);
        if ((flags & 1u) != 0u) {
            delete((void*)node);
        }

        return (void*)node;
    }

    /// <summary>
    /// Destroys the string part of a node without freeing the node.
    /// </summary>
    internal static unsafe void DestructNode(std.le._Node* node) {
        std.kw* value = (std.kw*)((nint)node + 12);
        WStringDestruct((std.WString*)value);
    }

    /// <summary>
    /// Unlike the other overload, this one copies the two pointer values out of the locations _Val1
    /// and _Val2 refer to.
    /// </summary>
    internal static unsafe std.FactoryPair* ConstructFactoryPair(std.FactoryPair* pair, char** _Val1, ResourceManagement.IRMFactory** _Val2) {
        *(int*)pair = *(int*)_Val1;
        *(int*)((nint)pair + 4) = *(int*)_Val2;
        return pair;
    }

    /// <summary>
    /// Tag helpers such as this one carry no data. They only return their input or a default value,
    /// so that overloads can be chosen by parameter type.
    /// </summary>
    internal static unsafe std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* category, std.ko.iterator* iterator) {
        return category;
    }

    /// <summary>
    /// Unwraps a plain pointer iterator to the pointer it holds.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** CheckedBase(ResourceManagement.IMapResource*** _It) {
        return *_It;
    }

    internal static unsafe std.random_access_iterator_tag* GetIteratorCategory(std.random_access_iterator_tag* category, ResourceManagement.IMapResource*** first, ResourceManagement.IMapResource*** second) {
        return category;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetPointerCategory(ResourceManagement.IMapResource*** first, ResourceManagement.IMapResource*** second) {
        return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// The tag arguments only select this overload. The copy itself matches the untagged CopyRange
    /// byte for byte.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** CopyRange(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.random_access_iterator_tag category, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag) {
        int count = (int)((nint)_Last - (nint)_First >> 2);
        int bytes = count * 4;
        if (count > 0) {
            memmove_s((void*)_Dest, (uint)bytes, (void*)_First, (uint)bytes);
        }

        return (ResourceManagement.IMapResource**)((nint)_Dest + bytes);
    }

    /// <summary>
    /// Copying into uninitialized storage needs no per-element construction for pointers, so this
    /// is the same byte copy. The allocator is not used.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** UninitializedCopy(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.ResourcePointerAllocator* _Al) {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        int bytes = (int)count * 4;
        if (count > 0u) {
            memmove_s((void*)_Dest, (uint)bytes, (void*)_First, (uint)bytes);
        }

        return (ResourceManagement.IMapResource**)((nint)_Dest + bytes);
    }

    internal static unsafe void DestroyRange(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, std.ResourcePointerAllocator* _Al, std._Scalar_ptr_iterator_tag pointerTag) {
    }

    /// <summary>
    /// Reads the position at offset 4 and ignores the owner in the first 32 bits, so no range check
    /// happens here.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** CheckedBase(std.ResourceVectorIterator* _It) {
        return *(ResourceManagement.IMapResource***)((nint)_It + 4);
    }

    internal static unsafe std._Scalar_ptr_iterator_tag GetPointerCategory(std.ResourceVectorIterator* first, ResourceManagement.IMapResource*** second) {
        return default(std._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Tagged twin of UninitializedCopy, with the same byte copy and return value.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** UninitializedCopy(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.ResourcePointerAllocator* allocator, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag) {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        int bytes = (int)count * 4;
        if (count > 0u) {
            memmove_s((void*)_Dest, (uint)bytes, (void*)_First, (uint)bytes);
        }

        return (ResourceManagement.IMapResource**)((nint)_Dest + bytes);
    }

    internal static unsafe ResourceManagement.IMapResource** CheckedBase(ResourceManagement.IMapResource*** _It, std._Unchanged_checked_iterator_base_type_tag baseTag) {
        return *_It;
    }

    /// <summary>
    /// A move of raw pointers is just a copy: the source range is left as it was.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** UninitializedMove(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.ResourcePointerAllocator* allocator, std._Scalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag) {
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        int bytes = (int)count * 4;
        if (count > 0u) {
            memmove_s((void*)_Dest, (uint)bytes, (void*)_First, (uint)bytes);
        }

        return (ResourceManagement.IMapResource**)((nint)_Dest + bytes);
    }

    /// <summary>
    /// Same read of offset 4 as the other vector-iterator CheckedBase.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource** CheckedBase(std.ResourceVectorIterator* _It, std._Different_checked_iterator_base_type_tag baseTag) {
        return *(ResourceManagement.IMapResource***)((nint)_It + 4);
    }

    internal static unsafe ResourceManagement.IMapResource** IteratorPointer(std.ResourceVectorIterator* iterator) {
        return *(ResourceManagement.IMapResource***)((nint)iterator + 4);
    }

    /// <summary>
    /// Clears the owner field; there is no position field to reset here.
    /// </summary>
    internal static unsafe std._Iterator_base* InitIteratorBase(std._Iterator_base* iterator) {
        *(int*)iterator = 0;
        return iterator;
    }

    /// <summary>
    /// Placement delete does nothing, because placement new allocated nothing.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place) {
    }

    /// <summary>
    /// Placement new ignores size and returns _Where unchanged, so construction happens in storage
    /// the caller already owns.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where) {
        return _Where;
    }

    /// <summary>
    /// Converts the thread's last Win32 error into an HRESULT and throws it through ThrowHResult.
    /// </summary>
    internal static void ThrowLastWin32Error() {
        uint error = GetLastError();
        uint hresult;
        // Codes whose signed value is zero or negative pass through unchanged, since those are
        // already in HRESULT form. A positive code keeps its low 16 bits and gets the failure bit
        // and Win32 facility (0x80070000) added, so error 5 becomes 0x80070005.
        if ((int)error <= 0) {
            hresult = error;
        } else {
            hresult = error & 65535u | 2147942400u;
        }

        ThrowHResult((int)hresult);
    }

    /// <summary>
    /// Hands the address of bab to _atexit_m, which runs it at exit.
    /// </summary>
    internal static unsafe void RegisterExitHandler() {
        _atexit_m((delegate*<void>)(&bab));
    }

    /// <summary>
    /// The pointer slot is zeroed first, so a null string leaves a null pointer. Otherwise
    /// StringToHGlobalUni allocates a zero-terminated UTF-16 copy, which DestroyStringToCIF must
    /// later free with FreeHGlobal.
    /// </summary>
    internal static unsafe StringToCIF* ConstructStringToCIF(StringToCIF* self, string str) {
        *(int*)self = 0;
        if (str != null) {
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(str);
            *(char**)self = (char*)buffer.ToPointer();
        }

        return self;
    }

    /// <summary>
    /// Reads the stored pointer back as a 32-bit value and frees it with FreeHGlobal, matching the
    /// allocation in ConstructStringToCIF.
    /// </summary>
    internal static unsafe void DestroyStringToCIF(StringToCIF* self) {
        nint buffer = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
    }

    internal static unsafe char* GetChars(StringToCIF* self) {
        return *(char**)self;
    }

    /// <summary>
    /// Keeps the address of the caller's flag and sets the flag to true right away. Any later
    /// change to it must go through that stored address.
    /// </summary>
    internal static unsafe c.LoadingHelper* ConstructLoadingHelper(c.LoadingHelper* helper, bool* bLoading) {
        *(bool**)helper = bLoading;
        *bLoading = true;
        return helper;
    }

    /// <summary>
    /// Copies nothing and returns target as it was.
    /// </summary>
    internal static unsafe ResourceManagement.mt* Assign(ResourceManagement.mt* target, ResourceManagement.mt* source) {
        return target;
    }

    /// <summary>
    /// Only the vector member at offset 4 is copied, through VectorAssign. The first 4 bytes of
    /// target are left as they are.
    /// </summary>
    internal static unsafe ResourceManagement.mu* Assign(ResourceManagement.mu* target, ResourceManagement.mu* source) {
        VectorAssign((std.nl*)((nint)target + 4), (std.nl*)((nint)source + 4));
        return target;
    }

    /// <summary>
    /// Each DestroyString overload treats its value as a WString and destroys it in place.
    /// </summary>
    internal static unsafe void DestroyString(std.mv* value) {
        WStringDestruct((std.WString*)value);
    }

    internal static unsafe void DestroyString(std.mw* value) {
        WStringDestruct((std.WString*)value);
    }

    /// <summary>
    /// Only the 32-bit field at offset 4 is copied; the first 4 bytes of target stay as they were.
    /// </summary>
    internal static unsafe ResourceManagement.IResourceEnumerator* Assign(ResourceManagement.IResourceEnumerator* target, ResourceManagement.IResourceEnumerator* source) {
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        return target;
    }

    /// <summary>
    /// Returns whether the byte at offset 92 is set. EnumerateAll and EnumerateDirect test the same
    /// byte to choose the model handle at offset 96 instead of the one at offset 8.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool UsesSecondaryModel(ResourceManagement.ResourceManagerImp* manager) {
        return *(byte*)((nint)manager + 92) != 0;
    }

    /// <summary>
    /// Rewrites every statement whose subject is strOldUri so that its subject is strNewUri.
    /// Matches are first copied into new statements, then all old-subject statements are removed,
    /// and then the copies are added. The model is therefore not changed while its stream is being
    /// read. The result is the status of the removal.
    /// </summary>
    internal static unsafe ResourceManagement.RMStatus ReplaceSubjectUri(ResourceManagement.ResourceManagerImp* manager, Redland.Model pModel, std.WString* strOldUri, std.WString* strNewUri) {
        string oldUri = new string(WStringCStr(strOldUri));
        System.Collections.IEnumerator statements = null;
        ResourceManagement.RMStatus status = FindStatements(ref statements, pModel, oldUri, null, null);
        // If the search fails, the model is left untouched and the search status is returned. A
        // successful search with no enumerator returns Success without changes.
        if (ResourceManagement.RMStatus.Success != status || statements == null) {
            return status;
        }

        System.Collections.Generic.List<Redland.Statement> replacements = new System.Collections.Generic.List<Redland.Statement>();
        while (statements.MoveNext()) {
            Redland.Statement statement = (Redland.Statement)statements.Current;
            if (statement == null) {
                continue;
            }

            string newUri = new string(WStringCStr(strNewUri));
            string predicateUri = statement.Predicate.Uri.ToString();
            Redland.Node currentObject = statement.Object;
            bool isLiteral = Redland.NodeType.Literal == currentObject.Type;
            // The object is kept as its string form. Literals are later rebuilt with language "en"
            // and a true flag, and URI objects from their URI text.
            string objectValue = isLiteral ? currentObject.Literal.ToString() : currentObject.Uri.ToString();

            Redland.Node subject = new Redland.Node(new Redland.Uri(newUri));
            Redland.Node predicate = new Redland.Node(new Redland.Uri(predicateUri));
            Redland.Node newObject;
            if (isLiteral) {
                newObject = new Redland.Node(objectValue, "en", true);
            } else {
                newObject = new Redland.Node(new Redland.Uri(objectValue));
            }

            replacements.Add(new Redland.Statement(subject, predicate, newObject));
        }

        // Removal uses a new search on the old subject, so it runs even when the loop found no
        // statements to copy.
        status = RemoveStatements(pModel, new string(WStringCStr(strOldUri)), null, null);
        foreach (Redland.Statement replacement in replacements) {
            pModel.AddStatement(replacement);
        }

        return status;
    }

    /// <summary>
    /// Serializes the model as RDF/XML to a fresh temporary file, using that file's path as the
    /// base URI, and then puts the file at rstrUrl.
    /// </summary>
    internal static unsafe ResourceManagement.RMStatus SaveModel(ResourceManagement.ResourceManagerImp* manager, std.WString* rstrUrl, Redland.Model pModel) {
        Redland.Serializer serializer = new Redland.Serializer("rdfxml", "application/rdf+xml", (Redland.Uri)null);
        string tempFile = System.IO.Path.GetTempFileName();
        serializer.SerializeModel(tempFile, new Redland.Uri(tempFile), pModel);

        string targetFile = new string(WStringCStr(rstrUrl));
        // File.Move throws when the destination exists, so any old file is deleted first. Errors
        // from the file operations surface as exceptions, not as a failure status.
        if (System.IO.File.Exists(targetFile)) {
            System.IO.File.Delete(targetFile);
        }

        System.IO.File.Move(tempFile, targetFile);
        return ResourceManagement.RMStatus.Success;
    }

    /// <summary>
    /// Returns the 32-bit field at offset 24 of the manager.
    /// </summary>
    internal static unsafe uint GetStoredValue(ResourceManagement.ResourceManagerImp* manager) {
        return (uint)(*(int*)((nint)manager + 24));
    }

    /// <summary>
    /// Copies nothing and returns target as it was.
    /// </summary>
    internal static unsafe ResourceManagement.my* Assign(ResourceManagement.my* target, ResourceManagement.my* source) {
        return target;
    }

    /// <summary>
    /// As with the other vector-holding Assign, only the member at offset 4 is copied.
    /// </summary>
    internal static unsafe ResourceManagement.MetaDataCollection* Assign(ResourceManagement.MetaDataCollection* target, ResourceManagement.MetaDataCollection* source) {
        VectorAssign((std.MetaDataVector*)((nint)target + 4), (std.MetaDataVector*)((nint)source + 4));
        return target;
    }

    /// <summary>
    /// Chooses the handle at offset 96 when the byte at offset 92 is set, and the one at offset 8
    /// otherwise. It resolves that handle's GCHandle to the Redland model and calls bcz with true.
    /// EnumerateDirect below is identical except that it passes false.
    /// </summary>
    internal static unsafe ResourceManagement.RMStatus EnumerateAll(ResourceManagement.ResourceManagerImp* manager, ResourceManagement.IResourceEnumerator** ppEnum, std.WString* strUri) {
        ModelHandle* modelHandle;
        if (*(byte*)((nint)manager + 92) != 0) {
            modelHandle = (ModelHandle*)((nint)manager + 96);
        } else {
            modelHandle = (ModelHandle*)((nint)manager + 8);
        }

        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)modelHandle);
        Redland.Model model = (Redland.Model)handle.Target;
        return bcz(manager, ppEnum, strUri, model, true);
    }

    internal static unsafe ResourceManagement.RMStatus EnumerateDirect(ResourceManagement.ResourceManagerImp* manager, ResourceManagement.IResourceEnumerator** ppEnum, std.WString* strUri) {
        ModelHandle* modelHandle;
        if (*(byte*)((nint)manager + 92) != 0) {
            modelHandle = (ModelHandle*)((nint)manager + 96);
        } else {
            modelHandle = (ModelHandle*)((nint)manager + 8);
        }

        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)modelHandle);
        Redland.Model model = (Redland.Model)handle.Target;
        return bcz(manager, ppEnum, strUri, model, false);
    }

    /// <summary>
    /// A null handler gives Failure. When the resolver field at offset 4 is zero, nothing is
    /// registered but Success is still returned.
    /// </summary>
    internal static unsafe ResourceManagement.RMStatus RegisterSchemeHandler(ResourceManagement.ResourceManagerImp* manager, ResourceManagement.IUriSchemeHandler* pHandler) {
        if (pHandler == null) {
            return ResourceManagement.RMStatus.Failure;
        }

        int resolver = *(int*)((nint)manager + 4);
        if (0 != resolver) {
            ResourceResolverRegisterSchemeHandler(resolver, pHandler);
        }

        return ResourceManagement.RMStatus.Success;
    }

    /// <summary>
    /// Mirror of RegisterSchemeHandler, with the same null check, the same resolver test and the
    /// same Success when no resolver is set.
    /// </summary>
    internal static unsafe ResourceManagement.RMStatus UnregisterSchemeHandler(ResourceManagement.ResourceManagerImp* manager, ResourceManagement.IUriSchemeHandler* pHandler) {
        if (pHandler == null) {
            return ResourceManagement.RMStatus.Failure;
        }

        int resolver = *(int*)((nint)manager + 4);
        if (0 != resolver) {
            ResourceResolverUnregisterSchemeHandler(resolver, pHandler);
        }

        return ResourceManagement.RMStatus.Success;
    }

    internal static unsafe void DestroyString(std.mz* value) {
        WStringDestruct((std.WString*)value);
    }

    internal static unsafe void DestroyString(std.na* value) {
        WStringDestruct((std.WString*)value);
    }

    /// <summary>
    /// Builds a search pattern from the three strings; a null string leaves that part null, which
    /// Redland treats as match-anything. The object is always built as a URI node, never as a
    /// literal. pEnum is cleared first, so it stays null when Redland returns no stream and the
    /// result is Failure.
    /// </summary>
    internal static ResourceManagement.RMStatus FindStatements(ref System.Collections.IEnumerator pEnum, Redland.Model model, string pmstrSubject, string pmstrPredicate, string pmstrObject) {
        pEnum = null;
        Redland.Node subject = null;
        Redland.Node predicate = null;
        Redland.Node obj = null;
        if (pmstrSubject != null) {
            subject = new Redland.Node(new Redland.Uri(pmstrSubject));
        }

        if (pmstrPredicate != null) {
            predicate = new Redland.Node(new Redland.Uri(pmstrPredicate));
        }

        if (pmstrObject != null) {
            obj = new Redland.Node(new Redland.Uri(pmstrObject));
        }

        Redland.Statement pattern = new Redland.Statement(subject, predicate, obj);
        Redland.Stream stream = model.FindStatements(pattern);
        if (stream == null) {
            return ResourceManagement.RMStatus.Failure;
        }

        pEnum = stream.GetEnumerator();
        return ResourceManagement.RMStatus.Success;
    }

    /// <summary>
    /// All matches are drained into a list before any removal, so the stream is never read while
    /// the model changes. The result is Success even when nothing matched; a failed search returns
    /// its own status.
    /// </summary>
    internal static ResourceManagement.RMStatus RemoveStatements(Redland.Model model, string pmstrSubject, string pmstrPredicate, string pmstrObject) {
        System.Collections.IEnumerator statements = null;
        ResourceManagement.RMStatus status = FindStatements(ref statements, model, pmstrSubject, pmstrPredicate, pmstrObject);
        if (ResourceManagement.RMStatus.Success == status && statements != null) {
            System.Collections.Generic.List<Redland.Statement> matches = new System.Collections.Generic.List<Redland.Statement>();
            while (statements.MoveNext()) {
                matches.Add((Redland.Statement)statements.Current);
            }

            foreach (Redland.Statement match in matches) {
                model.Remove(match);
            }

            return ResourceManagement.RMStatus.Success;
        }

        return status;
    }

    /// <summary>
    /// True only when the search succeeds and yields at least one statement with strUri as its
    /// subject. Predicate and object are not looked at.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ResourceExists(ResourceManagement.ResourceManagerImp* manager, Redland.Model pModel, std.WString* strUri) {
        string uri = new string(WStringCStr(strUri));
        System.Collections.IEnumerator statements = null;
        return ResourceManagement.RMStatus.Success == FindStatements(ref statements, pModel, uri, null, null) && statements != null && statements.MoveNext();
    }

    /// <summary>
    /// The buffer pointer sits at offset 0. It is freed only when it does not point at the
    /// converter's own storage at offset 4, so inline storage is never passed to free.
    /// </summary>
    internal static unsafe void FreeBuffer(ATL.WideToMultiByteConverter* converter) {
        sbyte* buffer = *(sbyte**)converter;
        if ((nint)buffer != (nint)converter + 4) {
            free((void*)buffer);
        }
    }

    internal static unsafe sbyte* GetBuffer(ATL.WideToMultiByteConverter* converter) {
        return *(sbyte**)converter;
    }

    /// <summary>
    /// Each End overload stores the container in the first field and the node pointer found at the
    /// container's offset 4 as the position. For that reason only End iterators from the same
    /// container pass the IteratorNotEqual check.
    /// </summary>
    internal static unsafe std.mc.iterator* End(std.mc* list, std.mc.iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)list + 4);
        *(std.mc**)iterator = list;
        return iterator;
    }

    internal static unsafe std.mc.const_iterator* End(std.mc* list, std.mc.const_iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)list + 4);
        *(std.mc**)iterator = list;
        return iterator;
    }

    /// <summary>
    /// Returns the 32-bit element count stored at offset 8 of the container.
    /// </summary>
    internal static unsafe uint Size(std.mc* list) {
        return (uint)(*(int*)((nint)list + 8));
    }

    internal static unsafe std.ResourceTypeMap.iterator* End(std.ResourceTypeMap* list, std.ResourceTypeMap.iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)list + 4);
        *(std.ResourceTypeMap**)iterator = list;
        return iterator;
    }

    internal static unsafe std.ResourceTypeMap.const_iterator* End(std.ResourceTypeMap* list, std.ResourceTypeMap.const_iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)list + 4);
        *(std.ResourceTypeMap**)iterator = list;
        return iterator;
    }

    internal static unsafe std.me.iterator* End(std.me* list, std.me.iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)list + 4);
        *(std.me**)iterator = list;
        return iterator;
    }

    internal static unsafe std.WStringSet.iterator* End(std.WStringSet* list, std.WStringSet.iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)list + 4);
        *(std.WStringSet**)iterator = list;
        return iterator;
    }

    internal static unsafe std.ListenerSet.iterator* End(std.ListenerSet* list, std.ListenerSet.iterator* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)list + 4);
        *(std.ListenerSet**)iterator = list;
        return iterator;
    }

    /// <summary>
    /// Takes ownership of _Ptr. DestroyPtr and ResetPtr later destruct and delete it, so the same
    /// resolver must not be owned twice.
    /// </summary>
    internal static unsafe std.ResourceResolverPtr* ConstructPtr(std.ResourceResolverPtr* pointer, ResourceManagement.ResourceResolver* _Ptr) {
        *(ResourceManagement.ResourceResolver**)pointer = _Ptr;
        return pointer;
    }

    /// <summary>
    /// A null pointer is skipped; otherwise the resolver is destructed and then deleted. The stored
    /// pointer itself is not cleared.
    /// </summary>
    internal static unsafe void DestroyPtr(std.ResourceResolverPtr* pointer) {
        ResourceManagement.ResourceResolver* resolver = *(ResourceManagement.ResourceResolver**)pointer;
        if (resolver != null) {
            ResourceResolverDestruct(resolver);
            delete((void*)resolver);
        }
    }

    internal static unsafe ResourceManagement.ResourceResolver* GetPtr(std.ResourceResolverPtr* pointer) {
        return *(ResourceManagement.ResourceResolver**)pointer;
    }

    internal static unsafe ResourceManagement.ResourceResolver* DereferencePtr(std.ResourceResolverPtr* pointer) {
        return *(ResourceManagement.ResourceResolver**)pointer;
    }

    /// <summary>
    /// The old resolver is destroyed only when it differs from the new one. Holding p and resetting
    /// to p keeps p; resetting to q destroys p and holds q; resetting to null destroys p and holds
    /// null.
    /// </summary>
    internal static unsafe void ResetPtr(std.ResourceResolverPtr* pointer, ResourceManagement.ResourceResolver* _Ptr) {
        ResourceManagement.ResourceResolver* current = *(ResourceManagement.ResourceResolver**)pointer;
        if (_Ptr != current) {
            if (current != null) {
                ResourceResolverDestruct(current);
                delete((void*)current);
            }
        }

        *(ResourceManagement.ResourceResolver**)pointer = _Ptr;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores it in the handle's first field, so
    /// native memory can keep a managed model alive. SetModel fills in the target, GetModel and
    /// ToModel read it, and FreeModelHandle must release it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ModelHandle* AllocModelHandle(ModelHandle* root) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(void**)root = handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the field, after which the model is no longer kept alive by
    /// this handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeModelHandle(ModelHandle* root) {
        nint pointer = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Replaces the handle's target; the handle must already have been allocated by
    /// AllocModelHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ModelHandle* SetModel(ModelHandle* root, Redland.Model model) {
        nint pointer = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = model;
        return root;
    }

    internal static unsafe Redland.Model GetModel(ModelHandle* root) {
        nint pointer = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Redland.Model)handle.Target;
    }

    /// <summary>
    /// Reads the target exactly as GetModel does.
    /// </summary>
    internal static unsafe Redland.Model ToModel(ModelHandle* root) {
        nint pointer = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Redland.Model)handle.Target;
    }

    /// <summary>
    /// Same pattern as AllocModelHandle, but the handle is meant to hold the metadata handler
    /// dictionary.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe HandlerMapHandle* AllocHandlerMapHandle(HandlerMapHandle* root) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(void**)root = handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Frees the handler map handle and zeroes its field.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandlerMapHandle(HandlerMapHandle* root) {
        nint pointer = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Points the allocated handle at the given dictionary; the dictionary object itself is stored,
    /// not a copy.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe HandlerMapHandle* SetHandlerMap(HandlerMapHandle* root, System.Collections.Generic.Dictionary<ResourceManagement.MetaDataType, ResourceManagement.IMetaDataHandler> handlers) {
        nint pointer = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = handlers;
        return root;
    }

    internal static unsafe System.Collections.Generic.Dictionary<ResourceManagement.MetaDataType, ResourceManagement.IMetaDataHandler> GetHandlerMap(HandlerMapHandle* root) {
        nint pointer = new System.IntPtr(*(int*)root);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (System.Collections.Generic.Dictionary<ResourceManagement.MetaDataType, ResourceManagement.IMetaDataHandler>)handle.Target;
    }

    /// <summary>
    /// The vector member starts at offset 4, with its begin pointer at list + 8 and its end pointer
    /// at list + 12. A null begin means 0; otherwise the count is the byte gap shifted right by 2,
    /// so begin 0x3000 and end 0x3010 give 4.
    /// </summary>
    internal static unsafe uint Count(ResourceManagement.mu* list) {
        uint first = (uint)(*(int*)((nint)list + 4 + 4));
        int count;
        if (first == 0u) {
            count = 0;
        } else {
            count = *(int*)((nint)list + 4 + 8) - (int)first >> 2;
        }

        return (uint)count;
    }

    /// <summary>
    /// Clears the vector member at offset 4 through VectorClear.
    /// </summary>
    internal static unsafe void Clear(ResourceManagement.mu* list) {
        VectorClear((std.nl*)((nint)list + 4));
    }

    /// <summary>
    /// Deletes the buffer whose pointer sits at offset 4, then zeroes the three pointer fields at
    /// offsets 4, 8 and 12. Count then sees a null begin and reports 0.
    /// </summary>
    internal static unsafe void Tidy(std.nl* vector) {
        void* buffer = *(void**)((nint)vector + 4);
        if (buffer != null) {
            delete(buffer);
        }

        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }

    /// <summary>
    /// Non-const and const iterators share one layout, so the cast lets the same blf setup serve
    /// both.
    /// </summary>
    internal static unsafe std.mc.iterator* InitIterator(std.mc.iterator* iterator) {
        blf((std.mc.const_iterator*)iterator);
        return iterator;
    }

    internal static unsafe std.mc.const_iterator* InitIterator(std.mc.const_iterator* iterator) {
        blf(iterator);
        return iterator;
    }

    /// <summary>
    /// Same owner check as the vector IteratorNotEqual: the owners must match and be non-null
    /// before the positions at offset 4 are compared.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.mc.const_iterator* iterator, std.mc.const_iterator* _Right) {
        uint container = (uint)(*(int*)iterator);
        if (container == 0u || (int)container != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Sets the byte at offset 20 of the enumerator to 1.
    /// </summary>
    internal static unsafe void SetEnumeratorFlag(ResourceManagement.mu.ResourceEnumerator* enumerator) {
        *(sbyte*)((nint)enumerator + 20) = 1;
    }

    /// <summary>
    /// Zeroes owner and position, leaving an unattached iterator.
    /// </summary>
    internal static unsafe std.WStringSet.iterator* InitIterator(std.WStringSet.iterator* iterator) {
        *(int*)iterator = 0;
        *(int*)((nint)iterator + 4) = 0;
        return iterator;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.WStringSet.const_iterator* iterator, std.WStringSet.const_iterator* _Right) {
        uint container = (uint)(*(int*)iterator);
        if (container == 0u || (int)container != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Starts the smart pointer as null.
    /// </summary>
    internal static unsafe ResourceManagement.ResourceEnumeratorPtr* ConstructPtr(ResourceManagement.ResourceEnumeratorPtr* pointer) {
        *(int*)pointer = 0;
        return pointer;
    }

    /// <summary>
    /// Stores pT exactly as given; no call is made on the interface here.
    /// </summary>
    internal static unsafe ResourceManagement.ResourceEnumeratorPtr* ConstructPtr(ResourceManagement.ResourceEnumeratorPtr* pointer, ResourceManagement.IResourceEnumerator* pT) {
        *(ResourceManagement.IResourceEnumerator**)pointer = pT;
        return pointer;
    }

    internal static unsafe ResourceManagement.IResourceEnumerator* GetPtr(ResourceManagement.ResourceEnumeratorPtr* pointer) {
        return *(ResourceManagement.IResourceEnumerator**)pointer;
    }

    /// <summary>
    /// Returns the address of the slot so a callee can write a new interface pointer into it.
    /// Whatever the slot held before is not released here.
    /// </summary>
    internal static unsafe ResourceManagement.IResourceEnumerator** AddressOfPtr(ResourceManagement.ResourceEnumeratorPtr* pointer) {
        return (ResourceManagement.IResourceEnumerator**)pointer;
    }

    /// <summary>
    /// As with the std.mc iterator, the setup is delegated through a const_iterator cast, here to
    /// bqv.
    /// </summary>
    internal static unsafe std.ListenerSet.iterator* InitIterator(std.ListenerSet.iterator* iterator) {
        bqv((std.ListenerSet.const_iterator*)iterator);
        return iterator;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.ListenerSet.const_iterator* iterator, std.ListenerSet.const_iterator* _Right) {
        uint container = (uint)(*(int*)iterator);
        if (container == 0u || (int)container != *(int*)_Right) {
            _invalid_parameter_noinfo();
        }

        return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
    }

    /// <summary>
    /// Stores pT as given, with no call on the object.
    /// </summary>
    internal static unsafe ResourceManagement.CountedObjectPtr* ConstructPtr(ResourceManagement.CountedObjectPtr* pointer, ResourceManagement.CountedObject* pT) {
        *(ResourceManagement.CountedObject**)pointer = pT;
        return pointer;
    }

    internal static unsafe ResourceManagement.CountedObject* GetPtr(ResourceManagement.CountedObjectPtr* pointer) {
        return *(ResourceManagement.CountedObject**)pointer;
    }

    /// <summary>
    /// Same formula as Count for the other collection: the vector sits at offset 4, and the count
    /// is (end - begin) &gt;&gt; 2, or 0 when begin is null.
    /// </summary>
    internal static unsafe uint Count(ResourceManagement.MetaDataCollection* list) {
        uint first = (uint)(*(int*)((nint)list + 4 + 4));
        int count;
        if (first == 0u) {
            count = 0;
        } else {
            count = *(int*)((nint)list + 4 + 8) - (int)first >> 2;
        }

        return (uint)count;
    }
}
