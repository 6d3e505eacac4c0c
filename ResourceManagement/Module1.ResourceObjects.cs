internal partial class Module1 {
    /// <summary>
    /// Both exception readers take the message holder at byte offset 12 of the exception object and
    /// hand it to CharStringCStr, so the layout of logic_error and runtime_error must keep that field there.
    /// </summary>
    internal static unsafe sbyte* LogicErrorWhat(std.logic_error* h) {
        // Casting to a byte pointer before adding makes 12 a count of bytes rather than of whole
        // exception objects, so the CharString is found at that exact offset. CharStringCStr then
        // receives that field itself, not a copy of it.
        return CharStringCStr((std.CharString*)((byte*)h + 12));
    }

    /// <summary>
    /// This reads the same field in the same way as LogicErrorWhat, so a change to the offset in
    /// one reader has to be made in the other as well.
    /// </summary>
    internal static unsafe sbyte* RuntimeErrorWhat(std.runtime_error* h) {
        return CharStringCStr((std.CharString*)((byte*)h + 12));
    }

    /// <summary>
    /// Only the first four bytes are written, with the HRESULT. Nothing else in the object is set,
    /// and the same pointer comes back so the call can be used in an expression.
    /// </summary>
    internal static unsafe ATL.CAtlException* CAtlExceptionConstruct(ATL.CAtlException* h, int hr) {
        *(int*)h = hr;
        return h;
    }

    /// <summary>
    /// The result is 0 on every call, so a caller cannot see a failure from here. Under the Win32
    /// rules for DeleteCriticalSection, the section must have been initialized before this call and
    /// must not be entered after it.
    /// </summary>
    internal static unsafe int CComCriticalSectionTerm(ATL.CComCriticalSection* h) {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return 0;
    }

    /// <summary>
    /// A null source yields a null copy without raising an error. A non-null source whose
    /// allocation fails raises E_OUTOFMEMORY (-2147024882, 0x8007000E) through ThrowHResult, after the null
    /// has already been stored in the target.
    /// </summary>
    internal static unsafe ATL.CComBSTR* CComBSTRCopyConstruct(ATL.CComBSTR* h, ATL.CComBSTR* src) {
        // The BSTR pointer sits in the first field of CComBSTR, and the source object is only
        // read, never changed.
        char* source = *(char**)src;
        // The byte-length pair copies exactly as many bytes as the source holds, including any
        // embedded null characters. For example, a 5-character BSTR has a byte length of 10, so
        // those 10 bytes are duplicated into a new string.
        char* copy = source == null ? null : SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
        *(char**)h = copy;
        // Testing the source as well as the copy separates the two ways copy can be null. A null
        // source is a legal empty copy, while a non-null source with a null copy means the
        // allocation failed.
        if (source != null && copy == null) {
            ThrowHResult(-2147024882);
        }
        return h;
    }

    /// <summary>
    /// The new BSTR belongs to the caller, who must free it, and the string held in h is left as it
    /// was. A null BSTR gives back null, not an empty string.
    /// </summary>
    internal static unsafe char* CComBSTRCopy(ATL.CComBSTR* h) {
        char* source = *(char**)h;
        if (source == null) {
            return null;
        }
        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }

    /// <summary>
    /// Only the pointer is compared. An allocated BSTR of length zero therefore counts as not null.
    /// </summary>
    internal static unsafe bool CComBSTRIsNull(ATL.CComBSTR* h) {
        return *(char**)h == null;
    }

    /// <summary>
    /// The first statement zeroes the two-byte vt field, which marks the target as VT_EMPTY.
    /// VariantCopy clears its destination before copying, so this stops it from treating leftover
    /// bytes in fresh memory as a variant that needs freeing.
    /// </summary>
    internal static unsafe ATL.CComVariant* CComVariantCopyConstruct(ATL.CComVariant* h, ATL.CComVariant* varSrc) {
        *(short*)h = 0;
        int hr = VariantCopy((tagVARIANT*)h, (tagVARIANT*)varSrc);
        // On failure the target becomes VT_ERROR (10) carrying the failing HRESULT at offset 8,
        // and ThrowHResult then raises it. A caller that catches the error still holds a well-formed
        // variant.
        if (hr < 0) {
            *(short*)h = 10;
            *(int*)((byte*)h + 8) = hr;
            ThrowHResult(hr);
        }
        return h;
    }

    /// <summary>
    /// A failing HRESULT is handed back to the caller here. The target is not turned into VT_ERROR
    /// and nothing is thrown. VariantCopy clears h first, so h must already hold a valid variant.
    /// </summary>
    internal static unsafe int CComVariantCopy(ATL.CComVariant* h, tagVARIANT* pSrc) {
        return VariantCopy((tagVARIANT*)h, pSrc);
    }

    /// <summary>
    /// The failure handling matches CComVariantCopyConstruct: the target becomes VT_ERROR with the
    /// HRESULT at offset 8, and then the error is raised. Unlike the constructor, this does not
    /// zero vt first, so h must already hold a valid variant that VariantCopy can clear.
    /// </summary>
    internal static unsafe void CComVariantInternalCopy(ATL.CComVariant* h, tagVARIANT* pSrc) {
        int hr = VariantCopy((tagVARIANT*)h, pSrc);
        if (hr < 0) {
            *(short*)h = 10;
            *(int*)((byte*)h + 8) = hr;
            ThrowHResult(hr);
        }
    }

    /// <summary>
    /// The handle moves from h to s. The source slot is nulled before the target is set, so
    /// afterwards only s holds the handle and nothing is closed.
    /// </summary>
    internal static unsafe ATL.CHandle* CHandleMoveConstruct(ATL.CHandle* s, ATL.CHandle* h) {
        void* handle = *(void**)h;
        *(void**)h = null;
        *(void**)s = handle;
        return s;
    }

    /// <summary>
    /// Any handle already in s is overwritten without being closed. If the caller does not detach
    /// or close it first, that handle is lost.
    /// </summary>
    internal static unsafe void CHandleAttach(ATL.CHandle* s, void* h) {
        *(void**)s = h;
    }

    /// <summary>
    /// The caller now owns the returned handle, and the object is left holding null, so it will not
    /// refer to that handle again.
    /// </summary>
    internal static unsafe void* CHandleDetach(ATL.CHandle* h) {
        void* handle = *(void**)h;
        *(void**)h = null;
        return handle;
    }

    /// <summary>
    /// Construction does nothing: no field is set and the same pointer is returned.
    /// </summary>
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* CAtlReleaseManagedClassFactoriesConstruct(ATL.CAtlReleaseManagedClassFactories* h) {
        return h;
    }

    /// <summary>
    /// The cleanup routine ReleaseManagedClassFactoriesCleanup runs at process exit through the managed atexit list, after managed
    /// code shuts down.
    /// </summary>
    internal static unsafe void RegisterReleaseManagedClassFactoriesAtExit() {
        // A static method's address is passed as an unmanaged function pointer. Each call adds one
        // more entry to the exit list, so calling this twice would run the cleanup twice.
        _atexit_m((delegate*<void>)(&ReleaseManagedClassFactoriesCleanup));
    }

    /// <summary>
    /// This follows the same move pattern as CHandleMoveConstruct, here for a registry key. The
    /// source key is set to null, so only h still refers to the HKEY afterwards.
    /// </summary>
    internal static unsafe ATL.CRegKey* CRegKeyMoveConstruct(ATL.CRegKey* h, ATL.CRegKey* key) {
        HKEY__* hKey = *(HKEY__**)key;
        *(HKEY__**)key = null;
        *(HKEY__**)h = hKey;
        return h;
    }

    /// <summary>
    /// The key is not closed. The caller takes over the HKEY, and h reads as empty from then on.
    /// </summary>
    internal static unsafe HKEY__* CRegKeyDetach(ATL.CRegKey* h) {
        HKEY__* hKey = *(HKEY__**)h;
        *(HKEY__**)h = null;
        return hKey;
    }

    /// <summary>
    /// As with CHandleAttach, any key already held in h is replaced without being closed.
    /// </summary>
    internal static unsafe void CRegKeyAttach(ATL.CRegKey* h, HKEY__* hKey) {
        *(HKEY__**)h = hKey;
    }

    /// <summary>
    /// The count is an int at byte offset 4, and the value returned is the count after the
    /// increment. For example, a stored 1 becomes 2, and 2 is returned.
    /// </summary>
    internal static unsafe int RMObjectAddRef(ResourceManagement.RMObject* h) {
        *(int*)((byte*)h + 4) += 1;
        return *(int*)((byte*)h + 4);
    }

    /// <summary>
    /// Only the int at offset 4 is copied. The first four bytes of h are left as they were.
    /// </summary>
    internal static unsafe ResourceManagement.RMObject* RMObjectCopyConstruct(ResourceManagement.RMObject* h, ResourceManagement.RMObject* s) {
        *(int*)((byte*)h + 4) = *(int*)((byte*)s + 4);
        return h;
    }

    /// <summary>
    /// The layout is a WString at offset 0, another at offset 28, and an int at offset 56, so each
    /// WString takes 28 bytes here. Both strings are copied through WStringCopy, not by a raw byte
    /// copy.
    /// </summary>
    internal static unsafe ResourceManagement.MetaData* MetaDataCopyConstruct(ResourceManagement.MetaData* h, ResourceManagement.MetaData* s) {
        WStringCopy((std.WString*)h, (std.WString*)s);
        WStringCopy((std.WString*)((byte*)h + 28), (std.WString*)((byte*)s + 28));
        *(int*)((byte*)h + 56) = *(int*)((byte*)s + 56);
        return h;
    }

    /// <summary>
    /// Interface copy constructors like this one have no data to copy, so each simply returns the
    /// target unchanged.
    /// </summary>
    internal static unsafe ResourceManagement.IMapResource* IMapResourceCopyConstruct(ResourceManagement.IMapResource* h, ResourceManagement.IMapResource* s) {
        return h;
    }

    internal static unsafe ResourceManagement.IResourceManagerEventListener* IResourceManagerEventListenerCopyConstruct(ResourceManagement.IResourceManagerEventListener* h, ResourceManagement.IResourceManagerEventListener* s) {
        return h;
    }

    internal static unsafe ResourceManagement.IMapResourceService* IMapResourceServiceCopyConstruct(ResourceManagement.IMapResourceService* h, ResourceManagement.IMapResourceService* s) {
        return h;
    }

    internal static unsafe ResourceManagement.IUriSchemeHandler* IUriSchemeHandlerCopyConstruct(ResourceManagement.IUriSchemeHandler* h, ResourceManagement.IUriSchemeHandler* s) {
        return h;
    }

    internal static unsafe ResourceManagement.IRMFactory* IRMFactoryCopyConstruct(ResourceManagement.IRMFactory* h, ResourceManagement.IRMFactory* s) {
        return h;
    }

    /// <summary>
    /// Three fields are copied: the resource type at offset 4 (read by
    /// GenericResourceServiceGetResourceType), an int at offset 8, and the flag byte at offset 12
    /// (read by GenericResourceServiceGetFlag). Offset 0 is not copied.
    /// </summary>
    internal static unsafe ResourceManagement.GenericResourceService* GenericResourceServiceCopyConstruct(ResourceManagement.GenericResourceService* h, ResourceManagement.GenericResourceService* s) {
        *(int*)((byte*)h + 4) = *(int*)((byte*)s + 4);
        *(int*)((byte*)h + 8) = *(int*)((byte*)s + 8);
        *((byte*)h + 12) = *((byte*)s + 12);
        return h;
    }

    /// <summary>
    /// The accessors below share this layout: an int at 4, the type at 8, the URI at 12, the name
    /// at 40, the description at 68, the IsUrl byte at 96 and the clonable byte at 97. Each WString
    /// lies 28 bytes after the one before it.
    /// </summary>
    internal static unsafe ResourceManagement.MapResource* MapResourceCopyConstruct(ResourceManagement.MapResource* h, ResourceManagement.MapResource* s) {
        *(int*)((byte*)h + 4) = *(int*)((byte*)s + 4);
        *(int*)((byte*)h + 8) = *(int*)((byte*)s + 8);
        WStringCopy((std.WString*)((byte*)h + 12), (std.WString*)((byte*)s + 12));
        WStringCopy((std.WString*)((byte*)h + 40), (std.WString*)((byte*)s + 40));
        WStringCopy((std.WString*)((byte*)h + 68), (std.WString*)((byte*)s + 68));
        *((byte*)h + 96) = *((byte*)s + 96);
        *((byte*)h + 97) = *((byte*)s + 97);
        return h;
    }

    /// <summary>
    /// The value is read straight from offset 4, the same field GenericResourceServiceCopyConstruct
    /// copies.
    /// </summary>
    internal static unsafe ResourceManagement.ResourceType GenericResourceServiceGetResourceType(ResourceManagement.GenericResourceService* h) {
        return *(ResourceManagement.ResourceType*)((byte*)h + 4);
    }

    internal static unsafe bool GenericResourceServiceGetFlag(ResourceManagement.GenericResourceService* h) {
        return *((byte*)h + 12) != 0;
    }

    /// <summary>
    /// A null resource is allowed, and Success comes back on both paths, so a caller cannot tell
    /// whether anything was freed. After a non-null call, pResource must not be used again.
    /// </summary>
    internal static unsafe ResourceManagement.RMStatus GenericResourceServiceDestroyResource(ResourceManagement.GenericResourceService* h, ResourceManagement.IMapResource* pResource) {
        if (pResource != null) {
            delete((void*)pResource);
        }
        return ResourceManagement.RMStatus.Success;
    }

    /// <summary>
    /// A MapResource keeps its type at offset 8, not at offset 4 as GenericResourceService does.
    /// </summary>
    internal static unsafe ResourceManagement.ResourceType MapResourceGetType(ResourceManagement.MapResource* h) {
        return *(ResourceManagement.ResourceType*)((byte*)h + 8);
    }

    /// <summary>
    /// The result points into h itself, not to a copy. It stays tied to h's lifetime and shows any
    /// later MapResourceSetUri.
    /// </summary>
    internal static unsafe std.WString* MapResourceGetUri(ResourceManagement.MapResource* h) {
        return (std.WString*)((byte*)h + 12);
    }

    /// <summary>
    /// The text of strUri is copied into the field through WStringCopy, and the caller keeps its
    /// own string.
    /// </summary>
    internal static unsafe void MapResourceSetUri(ResourceManagement.MapResource* h, std.WString* strUri) {
        WStringCopy((std.WString*)((byte*)h + 12), strUri);
    }

    /// <summary>
    /// Like the URI getter, this returns a pointer into the object at offset 40, so the pointed-to
    /// text changes if MapResourceSetName is called later.
    /// </summary>
    internal static unsafe std.WString* MapResourceGetName(ResourceManagement.MapResource* h) {
        return (std.WString*)((byte*)h + 40);
    }

    internal static unsafe void MapResourceSetName(ResourceManagement.MapResource* h, std.WString* name) {
        WStringCopy((std.WString*)((byte*)h + 40), name);
    }

    /// <summary>
    /// This aliases the description field at offset 68 in the same way.
    /// </summary>
    internal static unsafe std.WString* MapResourceGetDescription(ResourceManagement.MapResource* h) {
        return (std.WString*)((byte*)h + 68);
    }

    internal static unsafe void MapResourceSetDescription(ResourceManagement.MapResource* h, std.WString* strDesc) {
        WStringCopy((std.WString*)((byte*)h + 68), strDesc);
    }

    /// <summary>
    /// Any nonzero byte counts as true, not only 1.
    /// </summary>
    internal static unsafe bool MapResourceIsUrl(ResourceManagement.MapResource* h) {
        return *((byte*)h + 96) != 0;
    }

    internal static unsafe bool MapResourceIsClonable(ResourceManagement.MapResource* h) {
        return *((byte*)h + 97) != 0;
    }

    /// <summary>
    /// The C# bool is written into the byte at offset 97. MapResourceIsClonable and
    /// MapResourceClone both read that byte back as nonzero or zero.
    /// </summary>
    internal static unsafe void MapResourceSetClonable(ResourceManagement.MapResource* h, bool bIsClonable) {
        *(bool*)((byte*)h + 97) = bIsClonable;
    }

    /// <summary>
    /// The out-pointer is set to null before the flag is tested, so it is null on both paths.
    /// Success only reports that the clonable flag is set; no clone object is created here.
    /// </summary>
    internal static unsafe ResourceManagement.RMStatus MapResourceClone(ResourceManagement.MapResource* h, ResourceManagement.IMapResource** rpClonedResource) {
        *rpClonedResource = null;
        if (*((byte*)h + 97) != 0) {
            return ResourceManagement.RMStatus.Success;
        }
        return ResourceManagement.RMStatus.NotSupported;
    }

    /// <summary>
    /// The flag is stored at offset 96, the byte MapResourceIsUrl reads.
    /// </summary>
    internal static unsafe void MapResourceSetIsUrl(ResourceManagement.MapResource* h, bool isURL) {
        *(bool*)((byte*)h + 96) = isURL;
    }

    /// <summary>
    /// Unknown comes back for every input, including null or h itself, and neither resource is
    /// read.
    /// </summary>
    internal static unsafe ResourceManagement.CompareResult MapResourceCompare(ResourceManagement.MapResource* h, ResourceManagement.IMapResource* pOtherResource) {
        return ResourceManagement.CompareResult.Unknown;
    }

    /// <summary>
    /// Both arguments are ignored and Success is returned. The stored URI at offset 12 is not
    /// changed.
    /// </summary>
    internal static unsafe ResourceManagement.RMStatus MapResourceApplyRelation(ResourceManagement.MapResource* h, ResourceManagement.ResourceType relationType, std.WString* strNewUri) {
        return ResourceManagement.RMStatus.Success;
    }

    internal static unsafe void RegisterExitCleanup() {
        // The static method ary goes on the same managed exit list as the class-factory cleanup.
        _atexit_m((delegate*<void>)(&ary));
    }

    internal static unsafe ResourceManagement.ResourceManager* ResourceManagerConstruct(ResourceManagement.ResourceManager* h) {
        // A raw block of 112 bytes is allocated, and the implementation object is then built
        // inside it.
        ResourceManagement.ResourceManagerImp* memory = (ResourceManagement.ResourceManagerImp*)@new(112u);
        // The flag and the finally block work together: the raw memory is freed only if the
        // constructor throws. On success the flag is true and the block is kept, because h now
        // owns it.
        bool constructed = false;
        ResourceManagement.ResourceManagerImp* implementation;
        try {
            // If the allocation returns null, the constructor is skipped and null is stored in h.
            // Every ResourceManager forwarder below would then pass that null on to the
            // implementation.
            implementation = memory != null ? ResourceManagerImpConstruct(memory, h) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory);
            }
        }
        *(ResourceManagement.ResourceManagerImp**)h = implementation;
        return h;
    }

    internal static unsafe void KeyDestruct(std.kw* h) {
        // The key's first field is a WString, and destroying it in place is all the key needs.
        WStringDestruct((std.WString*)h);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerGetEnumerator(ResourceManagement.ResourceManager* h, ResourceManagement.IResourceEnumerator** ppEnumerator, std.WString* rstrUri) {
        // Every ResourceManager method from here on reads the implementation pointer from h's
        // first field, which ResourceManagerConstruct set, and forwards its arguments unchanged.
        // For this reason h must be constructed before any of them is called.
        return ResourceManagerImpGetEnumerator(*(ResourceManagement.ResourceManagerImp**)h, ppEnumerator, rstrUri);
    }

    internal static unsafe bool ResourceManagerIsReady(ResourceManagement.ResourceManager* h) {
        return ResourceManagerImpIsReady(*(ResourceManagement.ResourceManagerImp**)h);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerGetResources(ResourceManagement.ResourceManager* h, ResourceManagement.IResourceEnumerator** ppEnum) {
        return ResourceManagerImpGetResources(*(ResourceManagement.ResourceManagerImp**)h, ppEnum);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerSave(ResourceManagement.ResourceManager* h, ResourceManagement.IMapResource* pResource, std.WString* rstrUrl) {
        return ResourceManagerImpSave(*(ResourceManagement.ResourceManagerImp**)h, pResource, rstrUrl);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerSave(ResourceManagement.ResourceManager* h, ResourceManagement.ResourceCollection* colResources, std.WString* strUrl) {
        // This overload saves a whole collection where the one above saves a single resource; both
        // reach ResourceManagerImpSave with the URL passed through.
        return ResourceManagerImpSave(*(ResourceManagement.ResourceManagerImp**)h, colResources, strUrl);
    }

    internal static unsafe ResourceManagement.IResourceCollection* ResourceCollectionInterfaceCopyConstruct(ResourceManagement.IResourceCollection* h, ResourceManagement.IResourceCollection* s) {
        return h;
    }

    internal static unsafe ResourceManagement.ResourceCollection* ResourceCollectionCopyConstruct(ResourceManagement.ResourceCollection* h, ResourceManagement.ResourceCollection* s) {
        // The collection's vector sits at offset 4. VectorBuy with a capacity of 0 sets its three
        // pointers to null and allocates nothing, which gives VectorAssign a valid empty target to
        // fill.
        VectorBuy((std.ResourceVector*)((byte*)h + 4), 0u);
        VectorAssign((std.ResourceVector*)((byte*)h + 4), (std.ResourceVector*)((byte*)s + 4));
        return h;
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerSave(ResourceManagement.ResourceManager* h, std.WString* rstrUrl) {
        // This overload forwards only the URL, with no resource or collection.
        return ResourceManagerImpSave(*(ResourceManagement.ResourceManagerImp**)h, rstrUrl);
    }

    internal static unsafe bool ResourceManagerContains(ResourceManagement.ResourceManager* h, std.WString* rstrUriRef) {
        return ResourceManagerImpContains(*(ResourceManagement.ResourceManagerImp**)h, rstrUriRef);
    }

    internal static unsafe uint ResourceManagerGetCount(ResourceManagement.ResourceManager* h) {
        return ResourceManagerImpGetCount(*(ResourceManagement.ResourceManagerImp**)h);
    }

    internal static unsafe bool ResourceManagerCanHandleUri(ResourceManagement.ResourceManager* h, std.WString* strUri) {
        return ResourceManagerImpCanHandleUri(*(ResourceManagement.ResourceManagerImp**)h, strUri);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerAddResource(ResourceManagement.ResourceManager* h, ResourceManagement.IMapResource* pResource, ResourceManagement.MetaDataCollection* colMetaData) {
        return ResourceManagerImpAddResource(*(ResourceManagement.ResourceManagerImp**)h, pResource, colMetaData);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerRemoveResource(ResourceManagement.ResourceManager* h, std.WString* strUri, bool bForceRemoval) {
        return ResourceManagerImpRemoveResource(*(ResourceManagement.ResourceManagerImp**)h, strUri, bForceRemoval);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerUpdateResource(ResourceManagement.ResourceManager* h, ResourceManagement.IMapResource* pResource, ResourceManagement.MetaDataCollection* colMetaData) {
        return ResourceManagerImpUpdateResource(*(ResourceManagement.ResourceManagerImp**)h, pResource, colMetaData);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerGetMetaData(ResourceManagement.ResourceManager* h, std.WString* rstrUriRef, ResourceManagement.MetaDataCollection* colMetaData) {
        return ResourceManagerImpGetMetaData(*(ResourceManagement.ResourceManagerImp**)h, rstrUriRef, colMetaData);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerGetResource(ResourceManagement.ResourceManager* h, ResourceManagement.IMapResource** rpResource, std.WString* rstrUriRef) {
        return ResourceManagerImpGetResource(*(ResourceManagement.ResourceManagerImp**)h, rpResource, rstrUriRef);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerGetChildren(ResourceManagement.ResourceManager* h, ResourceManagement.IResourceEnumerator** ppEnum, std.WString* rstrUriRef) {
        return ResourceManagerImpGetChildren(*(ResourceManagement.ResourceManagerImp**)h, ppEnum, rstrUriRef);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerGetParents(ResourceManagement.ResourceManager* h, ResourceManagement.IResourceEnumerator** ppEnum, std.WString* rstrUriRef) {
        return ResourceManagerImpGetParents(*(ResourceManagement.ResourceManagerImp**)h, ppEnum, rstrUriRef);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerRegisterSchemeHandler(ResourceManagement.ResourceManager* h, ResourceManagement.IUriSchemeHandler* pHandler) {
        return ResourceManagerImpRegisterSchemeHandler(*(ResourceManagement.ResourceManagerImp**)h, pHandler);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerUnregisterSchemeHandler(ResourceManagement.ResourceManager* h, ResourceManagement.IUriSchemeHandler* pHandler) {
        return ResourceManagerImpUnregisterSchemeHandler(*(ResourceManagement.ResourceManagerImp**)h, pHandler);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerRegisterService(ResourceManagement.ResourceManager* h, ResourceManagement.IMapResourceService* pService) {
        return ResourceManagerImpRegisterService(*(ResourceManagement.ResourceManagerImp**)h, pService);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerUnregisterService(ResourceManagement.ResourceManager* h, ResourceManagement.IMapResourceService* pService) {
        return ResourceManagerImpUnregisterService(*(ResourceManagement.ResourceManagerImp**)h, pService);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerGetService(ResourceManagement.ResourceManager* h, ResourceManagement.IMapResourceService** rpService, ResourceManagement.ResourceType resType) {
        return ResourceManagerImpGetService(*(ResourceManagement.ResourceManagerImp**)h, rpService, resType);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerAddListener(ResourceManagement.ResourceManager* h, ResourceManagement.IResourceManagerEventListener* pListener) {
        return ResourceManagerImpAddListener(*(ResourceManagement.ResourceManagerImp**)h, pListener);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerRemoveListener(ResourceManagement.ResourceManager* h, ResourceManagement.IResourceManagerEventListener* pListener) {
        return ResourceManagerImpRemoveListener(*(ResourceManagement.ResourceManagerImp**)h, pListener);
    }

    internal static unsafe ResourceManagement.RMStatus ResourceManagerRegisterClone(ResourceManagement.ResourceManager* h, ResourceManagement.IMapResource* pClonedResource) {
        return ResourceManagerImpRegisterClone(*(ResourceManagement.ResourceManagerImp**)h, pClonedResource);
    }

    internal static unsafe void ResourceManagerDump(ResourceManagement.ResourceManager* h, std.OutputStream* stream) {
        ResourceManagerImpDump(*(ResourceManagement.ResourceManagerImp**)h, stream);
    }

    /// <summary>
    /// An iterator stores its owning tree at offset 0 and its node at offset 4. The end iterator
    /// points at the header node, whose pointer is kept at offset 4 of the tree.
    /// </summary>
    internal static unsafe std.ko.iterator* TreeEnd(std.ko* h, std.ko.iterator* s) {
        *(std.le._Node**)((byte*)s + 4) = *(std.le._Node**)((byte*)h + 4);
        *(std.ko**)s = h;
        return s;
    }

    /// <summary>
    /// If the first iterator has no owner, or the two have different owners,
    /// _invalid_parameter_noinfo is called before the node pointers at offset 4 are compared.
    /// </summary>
    internal static unsafe bool ConstIteratorNotEqual(std.ko.const_iterator* h, std.ko.const_iterator* _Right) {
        void* owner = *(void**)h;
        if (owner == null || owner != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(std.le._Node**)((byte*)h + 4) != *(std.le._Node**)((byte*)_Right + 4);
    }

    /// <summary>
    /// The vector keeps its first pointer at 4, its last at 8 and its end of storage at 12. Only
    /// the pointer array is freed, not the resources it points to. All three pointers are nulled,
    /// so a second call finds null and frees nothing.
    /// </summary>
    internal static unsafe void VectorDestruct(std.ResourceVector* h) {
        void* first = *(void**)((byte*)h + 4);
        if (first != null) {
            delete(first);
        }
        *(void**)((byte*)h + 4) = null;
        *(void**)((byte*)h + 8) = null;
        *(void**)((byte*)h + 12) = null;
    }

    /// <summary>
    /// Self-assignment is skipped entirely, so h is never cleared while it is also being read from.
    /// </summary>
    internal static unsafe std.ResourceVector* VectorAssign(std.ResourceVector* h, std.ResourceVector* _Right) {
        if (h != _Right) {
            uint rightSize = VectorSize(_Right);
            // An empty right-hand side goes through VectorClear instead of copying.
            if (rightSize == 0u) {
                VectorClear(h);
            } else {
                ResourceManagement.IMapResource** rightFirst = *(ResourceManagement.IMapResource***)((byte*)_Right + 4);
                ResourceManagement.IMapResource** rightLast = *(ResourceManagement.IMapResource***)((byte*)_Right + 8);
                ResourceManagement.IMapResource** first = *(ResourceManagement.IMapResource***)((byte*)h + 4);
                // There are three cases. Take h with size 2 and capacity 4. If the right side has
                // size 1, one slot is overwritten and last becomes first+1. With size 3, two slots
                // are overwritten and one is appended into spare capacity. With size 5, the
                // storage is replaced by a new block of 5.
                if (rightSize <= VectorSize(h)) {
                    CopyPointerRange(rightFirst, rightLast, first);
                    *(ResourceManagement.IMapResource***)((byte*)h + 8) = first + VectorSize(_Right);
                } else if (rightSize <= VectorCapacity(h)) {
                    // middle divides the source into the part that overwrites h's existing
                    // elements and the remainder, which is appended past h's current last.
                    ResourceManagement.IMapResource** middle = rightFirst + VectorSize(h);
                    CopyPointerRange(rightFirst, middle, first);
                    *(ResourceManagement.IMapResource***)((byte*)h + 8) = VectorUninitializedCopy(h, middle, rightLast, *(ResourceManagement.IMapResource***)((byte*)h + 8));
                } else {
                    // The old block is freed before the new one is bought. VectorBuy nulls the
                    // three pointers before it can throw, so h never keeps a pointer to the freed
                    // block.
                    if (first != null) {
                        delete((void*)first);
                    }
                    // VectorBuy returns false only for a capacity of 0, and rightSize is nonzero
                    // in this branch, so the copy always runs unless VectorBuy throws.
                    if (VectorBuy(h, VectorSize(_Right))) {
                        *(ResourceManagement.IMapResource***)((byte*)h + 8) = VectorUninitializedCopy(h, rightFirst, rightLast, *(ResourceManagement.IMapResource***)((byte*)h + 4));
                    }
                }
            }
        }
        return h;
    }

    internal static unsafe ResourceManagement.CountedObject* CountedObjectCopyConstruct(ResourceManagement.CountedObject* h, ResourceManagement.CountedObject* s) {
        *(int*)((byte*)h + 4) = *(int*)((byte*)s + 4);
        return h;
    }

    internal static unsafe bool KeyLess(std.WStringLess* h, std.WString* _Left, std.WString* _Right) {
        // The functor object h is not used; the ordering comes entirely from WStringLessThan.
        return WStringLessThan(_Left, _Right);
    }

    internal static unsafe sbyte* NodeIsNil(std.le._Node* _Pnode) {
        // A tree node keeps its left child at 0, its parent at 4, its right child at 8, its key at
        // 12, a color byte at 44 and an is-nil byte at 45. This returns the address of the is-nil
        // byte, not its value.
        return (sbyte*)((byte*)_Pnode + 45);
    }

    internal static unsafe std.WString* NodeKey(std.le._Node* _Pnode) {
        return (std.WString*)((byte*)_Pnode + 12);
    }

    internal static unsafe std.le._Node** NodeLeft(std.le._Node* _Pnode) {
        return (std.le._Node**)_Pnode;
    }

    internal static unsafe std.le._Node** NodeRight(std.le._Node* _Pnode) {
        return (std.le._Node**)((byte*)_Pnode + 8);
    }

    internal static unsafe std.ko.iterator* TreeLowerBound(std.ko* h, std.ko.iterator* s, std.WString* _Keyval) {
        // The node is looked up before the null check on h, and the owner is stored only after
        // that check, so the iterator holds null as its owner until then.
        std.le._Node* node = TreeLowerBoundNode(h, _Keyval);
        *(std.ko**)s = null;
        *(std.le._Node**)((byte*)s + 4) = node;
        if (h == null) {
            _invalid_parameter_noinfo();
        }
        *(std.ko**)s = h;
        return s;
    }

    internal static unsafe std.le._Node** TreeRootSlot(std.ko* h) {
        // The tree's header node pointer is at offset 4, and the root is kept in the header's
        // parent slot at offset 4, the same slot NodeParent returns.
        return (std.le._Node**)(*(byte**)((byte*)h + 4) + 4);
    }

    internal static unsafe std.WString* KeyOf(std.kw* _Val) {
        // A key is the value's first field, so the value pointer itself serves as the key pointer.
        return (std.WString*)_Val;
    }

    internal static unsafe std.lf* NodeAllocatorIdentity(std.lf* h) {
        return h;
    }

    /// <summary>
    /// The owner is left null until _Plist passes the null check. The node is stored as given,
    /// without checking that it belongs to _Plist.
    /// </summary>
    internal static unsafe std.ko.iterator* IteratorConstruct(std.ko.iterator* h, std.le._Node* _Pnode, std.ko* _Plist) {
        *(std.ko**)h = null;
        *(std.le._Node**)((byte*)h + 4) = _Pnode;
        if (_Plist == null) {
            _invalid_parameter_noinfo();
        }
        *(std.ko**)h = _Plist;
        return h;
    }

    internal static unsafe std.ko.iterator* IteratorIncrement(std.ko.iterator* h) {
        // The cast is sound because iterator and const_iterator share the same layout: owner at 0,
        // node at 4.
        ConstIteratorInc((std.ko.const_iterator*)h);
        return h;
    }

    internal static unsafe bool ConstIteratorEqual(std.ko.const_iterator* h, std.ko.const_iterator* _Right) {
        // This applies the same owner check as ConstIteratorNotEqual, so comparing iterators from
        // two different trees calls _invalid_parameter_noinfo.
        void* owner = *(void**)h;
        if (owner == null || owner != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(std.le._Node**)((byte*)h + 4) == *(std.le._Node**)((byte*)_Right + 4);
    }

    internal static unsafe std.le._Node* ConstIteratorNode(std.ko.const_iterator* h) {
        return *(std.le._Node**)((byte*)h + 4);
    }

    internal static unsafe uint VectorCapacity(std.ResourceVector* h) {
        // The capacity is counted in elements, because subtracting pointers divides by the pointer
        // size. For example, 12 bytes from first to end of storage gives 3.
        ResourceManagement.IMapResource** first = *(ResourceManagement.IMapResource***)((byte*)h + 4);
        if (first == null) {
            return 0u;
        }
        return (uint)(*(ResourceManagement.IMapResource***)((byte*)h + 12) - first);
    }

    internal static unsafe std.ResourceVectorIterator* VectorBegin(std.ResourceVector* h, std.ResourceVectorIterator* s) {
        // The owner is written only after first <= last has been checked, so a vector with
        // inverted pointers triggers _invalid_parameter_noinfo before the iterator is set.
        ResourceManagement.IMapResource** first = *(ResourceManagement.IMapResource***)((byte*)h + 4);
        *(std.ResourceVector**)s = null;
        if (first > *(ResourceManagement.IMapResource***)((byte*)h + 8)) {
            _invalid_parameter_noinfo();
        }
        *(std.ResourceVector**)s = h;
        *(ResourceManagement.IMapResource***)((byte*)s + 4) = first;
        return s;
    }

    internal static unsafe std.ResourceVectorIterator* VectorEnd(std.ResourceVector* h, std.ResourceVectorIterator* s) {
        // The end iterator holds last, one past the final element, after the same ordering check
        // as VectorBegin.
        ResourceManagement.IMapResource** last = *(ResourceManagement.IMapResource***)((byte*)h + 8);
        *(std.ResourceVector**)s = null;
        if (*(ResourceManagement.IMapResource***)((byte*)h + 4) > last) {
            _invalid_parameter_noinfo();
        }
        *(std.ResourceVector**)s = h;
        *(ResourceManagement.IMapResource***)((byte*)s + 4) = last;
        return s;
    }

    internal static unsafe uint VectorSize(std.ResourceVector* h) {
        // A null first pointer means the vector is empty, whatever the other two fields hold.
        ResourceManagement.IMapResource** first = *(ResourceManagement.IMapResource***)((byte*)h + 4);
        if (first == null) {
            return 0u;
        }
        return (uint)(*(ResourceManagement.IMapResource***)((byte*)h + 8) - first);
    }

    internal static unsafe bool VectorBuy(std.ResourceVector* h, uint _Capacity) {
        *(void**)((byte*)h + 4) = null;
        *(void**)((byte*)h + 8) = null;
        *(void**)((byte*)h + 12) = null;
        if (_Capacity == 0u) {
            return false;
        }
        // 1073741823 is the 32-bit address range divided by the 4-byte pointer size. Larger
        // requests go to ThrowVectorLengthError before any allocation.
        if (_Capacity > 1073741823u) {
            ThrowVectorLengthError();
        }
        // The allocator is taken from h's own address. A new vector starts empty, with last at
        // first and end of storage at first plus _Capacity.
        ResourceManagement.IMapResource** storage = PointerAllocatorAllocate((std.ResourcePointerAllocator*)h, _Capacity);
        *(ResourceManagement.IMapResource***)((byte*)h + 4) = storage;
        *(ResourceManagement.IMapResource***)((byte*)h + 8) = storage;
        *(ResourceManagement.IMapResource***)((byte*)h + 12) = storage + _Capacity;
        return true;
    }

    /// <summary>
    /// The body is empty because the elements are raw pointers with nothing to destroy.
    /// </summary>
    internal static unsafe void VectorDestroyRange(std.ResourceVector* h, ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last) {
    }

    internal static unsafe void VectorTidy(std.ResourceVector* h) {
        // This does the same teardown as VectorDestruct: it frees the array and nulls all three
        // pointers.
        void* first = *(void**)((byte*)h + 4);
        if (first != null) {
            delete(first);
        }
        *(void**)((byte*)h + 4) = null;
        *(void**)((byte*)h + 8) = null;
        *(void**)((byte*)h + 12) = null;
    }

    internal static unsafe std.ResourceVectorVal* VectorValConstruct(std.ResourceVectorVal* h, std.ResourcePointerAllocator* _Al) {
        return h;
    }

    internal static unsafe std.ResourcePointerAllocator* PointerAllocatorCopyConstruct(std.ResourcePointerAllocator* h, std.ResourcePointerAllocator* s) {
        return h;
    }

    internal static unsafe void PointerAllocatorDeallocate(std.ResourcePointerAllocator* h, ResourceManagement.IMapResource** _Ptr, uint __unnamed001) {
        // The element count passed in is ignored; only the pointer is freed.
        delete((void*)_Ptr);
    }

    internal static unsafe void ResourceEnumeratorMarkDone(ResourceManagement.ResourceCollection.ResourceEnumerator* h) {
        *(sbyte*)((byte*)h + 20) = 1;
    }

    internal static unsafe sbyte* NodeColor(std.le._Node* _Pnode) {
        // The color is read as a byte at offset 44, next to the is-nil byte at 45.
        return (sbyte*)((byte*)_Pnode + 44);
    }

    internal static unsafe std.le._Node** NodeParent(std.le._Node* _Pnode) {
        return (std.le._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.kw* NodeValue(std.le._Node* _Pnode) {
        return (std.kw*)((byte*)_Pnode + 12);
    }

    internal static unsafe uint TreeMaxSize(std.ko* h) {
        // The same constant is returned for every tree, matching NodeAllocatorMaxSize.
        return 134217727u;
    }

    internal static unsafe std.ko.iterator* TreeUpperBound(std.ko* h, std.ko.iterator* s, std.WString* _Keyval) {
        // This follows the same order as TreeLowerBound: the node is found first, and the owner is
        // set only after h passes the null check.
        std.le._Node* node = TreeUpperBoundNode(h, _Keyval);
        *(std.ko**)s = null;
        *(std.le._Node**)((byte*)s + 4) = node;
        if (h == null) {
            _invalid_parameter_noinfo();
        }
        *(std.ko**)s = h;
        return s;
    }

    internal static unsafe std.le._Node** TreeLeftmostSlot(std.ko* h) {
        // The leftmost node is kept in the header's left slot at offset 0 and the rightmost in its
        // right slot at offset 8. The header is reached through the pointer at offset 4 of the
        // tree.
        return *(std.le._Node***)((byte*)h + 4);
    }

    internal static unsafe std.le._Node** TreeRightmostSlot(std.ko* h) {
        return (std.le._Node**)(*(byte**)((byte*)h + 4) + 8);
    }

    internal static unsafe std.lo* TreeNodConstruct(std.lo* h, std.WStringLess* _Parg, std.lf* _Al) {
        return h;
    }

    internal static unsafe std.lf* NodeAllocatorCopyConstruct(std.lf* h, std.lf* s) {
        return h;
    }

    internal static unsafe void NodeAllocatorDeallocate(std.lq* h, std.le._Node* _Ptr, uint __unnamed001) {
        // As with PointerAllocatorDeallocate, the count is ignored and only the node is freed.
        delete((void*)_Ptr);
    }

    /// <summary>
    /// The body is empty because a node pointer needs no destruction.
    /// </summary>
    internal static unsafe void NodePointerAllocatorDestroy(std.lr* h, std.le._Node** _Ptr) {
    }

    internal static unsafe std.ko.const_iterator* ConstIteratorConstruct(std.ko.const_iterator* h, std.le._Node* _Pnode, std.ko* _Plist) {
        *(std.ko**)h = null;
        *(std.le._Node**)((byte*)h + 4) = _Pnode;
        if (_Plist == null) {
            _invalid_parameter_noinfo();
        }
        *(std.ko**)h = _Plist;
        return h;
    }

    internal static unsafe std.ko.const_iterator* ConstIteratorIncrement(std.ko.const_iterator* h) {
        ConstIteratorInc(h);
        return h;
    }

    internal static unsafe std.ResourceVectorConstIterator* VectorBegin(std.ResourceVector* h, std.ResourceVectorConstIterator* s) {
        // This const overload does exactly what the plain VectorBegin does, with the same ordering
        // check.
        ResourceManagement.IMapResource** first = *(ResourceManagement.IMapResource***)((byte*)h + 4);
        *(std.ResourceVector**)s = null;
        if (first > *(ResourceManagement.IMapResource***)((byte*)h + 8)) {
            _invalid_parameter_noinfo();
        }
        *(std.ResourceVector**)s = h;
        *(ResourceManagement.IMapResource***)((byte*)s + 4) = first;
        return s;
    }

    internal static unsafe std.ResourceVectorConstIterator* VectorEnd(std.ResourceVector* h, std.ResourceVectorConstIterator* s) {
        ResourceManagement.IMapResource** last = *(ResourceManagement.IMapResource***)((byte*)h + 8);
        *(std.ResourceVector**)s = null;
        if (*(ResourceManagement.IMapResource***)((byte*)h + 4) > last) {
            _invalid_parameter_noinfo();
        }
        *(std.ResourceVector**)s = h;
        *(ResourceManagement.IMapResource***)((byte*)s + 4) = last;
        return s;
    }

    internal static unsafe uint VectorMaxSize(std.ResourceVector* h) {
        // The limit is the same as the one VectorBuy enforces and the value
        // PointerAllocatorMaxSize reports.
        return 1073741823u;
    }

    internal static unsafe std.ResourceVectorConstIterator* VectorConstIteratorConstruct(std.ResourceVectorConstIterator* h) {
        *(void**)h = null;
        *(void**)((byte*)h + 4) = null;
        return h;
    }

    internal static unsafe std.ResourceVectorIterator* VectorIteratorConstruct(std.ResourceVectorIterator* h, ResourceManagement.IMapResource** _Ptr, std._Container_base* _Pvector) {
        *(void**)h = null;
        // A position may lie anywhere from first to last inclusive, so the end position is
        // accepted. A null vector or a pointer outside that range calls _invalid_parameter_noinfo.
        if (_Pvector == null
            || *(ResourceManagement.IMapResource***)((byte*)_Pvector + 4) > _Ptr
            || _Ptr > *(ResourceManagement.IMapResource***)((byte*)_Pvector + 8)) {
            _invalid_parameter_noinfo();
        }
        *(std._Container_base**)h = _Pvector;
        *(ResourceManagement.IMapResource***)((byte*)h + 4) = _Ptr;
        return h;
    }

    internal static unsafe bool VectorIteratorEqual(std.ResourceVectorIterator* h, std.ResourceVectorIterator* _Right) {
        // The owner check matches the tree iterators. Positions are then compared by the element
        // pointer at offset 4.
        void* owner = *(void**)h;
        if (owner == null || owner != *(void**)_Right) {
            _invalid_parameter_noinfo();
        }
        return *(ResourceManagement.IMapResource***)((byte*)h + 4) == *(ResourceManagement.IMapResource***)((byte*)_Right + 4);
    }

    internal static unsafe std.ls* ZeroInitialize(std.ls* h) {
        *(void**)h = null;
        return h;
    }

    internal static unsafe std.lt* ZeroInitialize(std.lt* h) {
        *(void**)h = null;
        return h;
    }

    internal static unsafe void TreeErase(std.ko* h, std.le._Node* _Rootnode) {
        // The node allocator is taken from byte offset 1 of the tree, not from offset 0.
        std.lq* allocator = (std.lq*)((byte*)h + 1);
        // This frees a whole subtree. The right subtree is freed recursively, while the loop walks
        // down the left spine: each pass steps node to its left child, frees the old node, and
        // then the update makes that child the next node to free. The loop stops at the nil
        // sentinel, which is never freed.
        for (std.le._Node* node = _Rootnode; *NodeIsNil(node) == 0; _Rootnode = node) {
            TreeErase(h, *NodeRight(node));
            node = *NodeLeft(node);
            // The key is destroyed before the node's memory is freed, because NodeAllocatorDestroy
            // still reads it at offset 12.
            NodeAllocatorDestroy(allocator, _Rootnode);
            delete((void*)_Rootnode);
        }
    }

    internal static unsafe std.lu* TreeValConstruct(std.lu* h, std.WStringLess* _Parg, std.lf* _Al) {
        return h;
    }

    internal static unsafe uint NodeAllocatorMaxSize(std.lf* h) {
        // This is the same constant TreeMaxSize returns.
        return 134217727u;
    }

    internal static unsafe void NodeAllocatorDestroy(std.lq* h, std.le._Node* _Ptr) {
        // Only the WString key at offset 12 is destroyed. Freeing the node's memory is a separate
        // step.
        WStringDestruct((std.WString*)((byte*)_Ptr + 12));
    }

    internal static unsafe std.ko.iterator* IteratorDecrement(std.ko.iterator* h) {
        // Like IteratorIncrement, this depends on iterator and const_iterator sharing one layout.
        ConstIteratorDec((std.ko.const_iterator*)h);
        return h;
    }

    internal static unsafe uint PointerAllocatorMaxSize(std.ResourcePointerAllocator* h) {
        // This is the same limit VectorMaxSize reports and VectorBuy enforces.
        return 1073741823u;
    }
}
