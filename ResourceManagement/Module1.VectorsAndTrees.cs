/*
 * Provides raw-memory helpers for two kinds of container: growable arrays of 4-byte pointers, and
 * binary-tree containers whose nodes carry a color byte and a sentinel flag. A vector keeps three
 * words, at offsets 4, 8 and 12: the first element, one past the last element, and the end of
 * storage. Counts are byte distances shifted right by 2. Each tree keeps a head node pointer at
 * offset 4, and node fields are found at fixed offsets that differ per node type. Iterators are
 * two words: the owning container in word 0 and the node or element pointer in word 4. Every
 * equality test first checks that both iterators share a nonzero container, and a failure is
 * reported through _invalid_parameter_noinfo.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;

internal partial class Module1
{
    /// <summary>
    /// Frees the element buffer held at offset 4, then zeroes the first, last and end-of-storage
    /// words. The stored pointers are not followed, so the MetaData objects they point to are not
    /// released here. A vector whose buffer is already null only has its three words rezeroed.
    /// </summary>
    internal unsafe static void VectorDestruct(MetaDataVector* h)
    {
        uint ptr = (uint)(*(int*)((byte*)h + 4));
        if (ptr != 0U)
        {
            delete((void*)ptr);
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
    }

    /// <summary>
    /// Copies the element pointers of _Right into h and returns h; self-assignment returns at once.
    /// Which path runs depends on the source count compared with the size and capacity of h:
    /// overwrite in place, overwrite then append inside the existing buffer, or free and
    /// reallocate.
    /// </summary>
    internal unsafe static MetaDataVector* VectorAssign(MetaDataVector* h, MetaDataVector* _Right)
    {
        if (h != _Right)
        {
            uint rightFirst = (uint)(*(int*)((byte*)_Right + 4));
            int rightLast = 0;
            int rightCount = 0;
            if (rightFirst != 0U)
            {
                rightLast = *(int*)((byte*)_Right + 8);
                // Subtraction binds before the shift, so the count is the byte distance divided by
                // 4. For example, first 0x1000 and last 0x1010 give 16 bytes and 4 elements.
                rightCount = rightLast - (int)rightFirst >> 2;
            }
            // An empty source only empties h through VectorClear; the buffer of h is not freed here.
            if (rightCount == 0)
            {
                VectorClear(h);
                return h;
            }
            uint first = (uint)(*(int*)((byte*)h + 4));
            int size = first == 0U ? 0 : *(int*)((byte*)h + 8) - (int)first >> 2;
            // With 2 source elements and 5 in h, both source pointers are copied over the first
            // slots. The last pointer of h then moves back to first plus 8 bytes, dropping the
            // other 3 slots without touching them.
            if ((uint)rightCount <= (uint)size)
            {
                CopyPointerRange((ResourceManagement.MetaData**)rightFirst, (ResourceManagement.MetaData**)rightLast, (ResourceManagement.MetaData**)first);
                // The new last pointer of h is its first pointer plus the source count in bytes,
                // and that count is read again from _Right here.
                uint copiedFirst = (uint)(*(int*)((byte*)_Right + 4));
                int copiedCount = copiedFirst == 0U ? 0 : *(int*)((byte*)_Right + 8) - (int)copiedFirst >> 2;
                *(int*)((byte*)h + 8) = copiedCount * 4 + *(int*)((byte*)h + 4);
            }
            else
            {
                int capacity = first == 0U ? 0 : *(int*)((byte*)h + 12) - (int)first >> 2;
                // Reached when the source is longer than h. With size 2, capacity 5 and 4 source
                // elements this branch runs; 6 source elements would exceed the capacity and take
                // the reallocation path instead.
                if ((uint)rightCount <= (uint)capacity)
                {
                    // mid is the source element that lines up with the current end of h: the first
                    // size elements overwrite existing slots, and the rest are appended after them
                    // through VectorUninitializedCopy.
                    ResourceManagement.MetaData** mid = (ResourceManagement.MetaData**)(VectorSize(h) * 4U + rightFirst);
                    CopyPointerRange((ResourceManagement.MetaData**)rightFirst, mid, (ResourceManagement.MetaData**)first);
                    *(int*)((byte*)h + 8) = (int)VectorUninitializedCopy(h, mid, (ResourceManagement.MetaData**)(*(int*)((byte*)_Right + 8)), (ResourceManagement.MetaData**)(*(int*)((byte*)h + 8)));
                }
                else
                {
                    // The old buffer must be released before VectorBuy, because VectorBuy zeroes all three
                    // pointers and would otherwise lose it.
                    if (first != 0U)
                    {
                        delete((void*)first);
                    }
                    // VectorBuy returns false for a zero request, so the copy runs only when storage was
                    // obtained; otherwise h stays empty.
                    if (VectorBuy(h, VectorSize(_Right)))
                    {
                        *(int*)((byte*)h + 8) = (int)VectorUninitializedCopy(h, (ResourceManagement.MetaData**)(*(int*)((byte*)_Right + 4)), (ResourceManagement.MetaData**)(*(int*)((byte*)_Right + 8)), (ResourceManagement.MetaData**)(*(int*)((byte*)h + 4)));
                    }
                }
            }
        }
        // Every path returns h, so an assignment can be chained or used as an expression.
        return h;
    }

    /// <summary>
    /// Runs bmj on the iterator in place and returns the same pointer.
    /// </summary>
    internal unsafe static ResourceTypeMap.const_iterator* bgz(ResourceTypeMap.const_iterator* h)
    {
        bmj(h);
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConstIteratorNotEqual(ResourceTypeMap.const_iterator* h, ResourceTypeMap.const_iterator* _Right)
    {
        // A zero container word, or iterators from two different containers, is reported through
        // _invalid_parameter_noinfo before the node words are compared.
        uint ptr = *(uint*)h;
        bool flag;
        if (ptr == 0U || ptr != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // The result depends only on the node words; the container words play no part beyond the
        // check above.
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return !flag;
    }

    /// <summary>
    /// Runs bms on the iterator in place and returns the same pointer.
    /// </summary>
    internal unsafe static me.const_iterator* bhc(me.const_iterator* h)
    {
        bms(h);
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConstIteratorNotEqual(me.const_iterator* h, me.const_iterator* _Right)
    {
        // Same container check and node comparison as the ResourceTypeMap overload, applied to me
        // iterators.
        uint num = *(uint*)h;
        bool flag;
        if (num == 0U || num != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return !flag;
    }

    /// <summary>
    /// Runs the resolver's teardown through ResourceResolverDestruct, then frees its memory only when bit 0 of s is set;
    /// the pointer is returned either way.
    /// </summary>
    internal unsafe static void* ResourceResolverDeletingDestruct(ResourceManagement.ResourceResolver* h, uint s)
    {
        // Teardown has to come before delete, because the object's memory cannot be read once it
        // is freed.
        ResourceResolverDestruct(h);
        if ((s & 0x1U) != 0U)
        {
            delete((void*)h);
        }
        // When bit 0 was set, the returned address already points at freed memory and must not be
        // dereferenced.
        return (void*)h;
    }

    /// <summary>
    /// Copies only the 32-bit word at offset 4 from s into h; every other byte of h keeps its
    /// previous value.
    /// </summary>
    internal unsafe static ResourceManagement.no* bhi(ResourceManagement.no* h, ResourceManagement.no* s)
    {
        *(int*)((byte*)h + 4) = *(int*)((byte*)s + 4);
        return h;
    }

    /// <summary>
    /// Converts a null-terminated UTF-16 string to a multi-byte string in code page
    /// nConvertCodePage. The result is written through the buffer pointer held in word 0 of h.
    /// </summary>
    internal unsafe static void ConvertWideToMultiByte(ATL.WideToMultiByteConverter* h, char* psz, uint nConvertCodePage)
    {
        // A null input gives a null buffer pointer, and no conversion runs.
        if (psz == null)
        {
            *(int*)h = 0;
        }
        else
        {
            // The length counts the terminator, so the output is terminated too. The first buffer
            // guess allows 4 bytes per wide character: "abc" gives 4 characters and a 16-byte
            // buffer.
            int num3 = lstrlenW(psz) + 1;
            int num2 = num3 << 2;
            // AllocateConversionBuffer receives the address of the buffer pointer, the wanted byte
            // size, and the storage that starts at offset 4 of h, with 128 as its last argument.
            AllocateConversionBuffer((sbyte**)h, num2, (sbyte*)((byte*)h + 4), 128);
            if (WideCharToMultiByte(nConvertCodePage, 0U, psz, num3, (sbyte*)(*(int*)h), num2, null, null) == 0)
            {
                // Only a failure with last error 122 gets a retry; any other failure goes straight
                // to ayt.
                if (GetLastError() == 122U)
                {
                    // Called with a null buffer and a zero size, WideCharToMultiByte returns the
                    // number of bytes the conversion needs. That count becomes the new buffer size
                    // before the second attempt.
                    num2 = WideCharToMultiByte(nConvertCodePage, 0U, psz, num3, null, 0, null, null);
                    AllocateConversionBuffer((sbyte**)h, num2, (sbyte*)((byte*)h + 4), 128);
                    if (WideCharToMultiByte(nConvertCodePage, 0U, psz, num3, (sbyte*)(*(int*)h), num2, null, null) != 0)
                    {
                        return;
                    }
                }
                // Reached after a first failure with another error code, or when the resized retry
                // also failed.
                ayt();
            }
        }
    }

    /// <summary>
    /// Returns h without touching any field.
    /// </summary>
    internal unsafe static nx* bhm(nx* h)
    {
        return h;
    }

    /// <summary>
    /// oc nodes keep the left child at offset 0, the right child at 8, key and value both at 12, a
    /// color byte at 44 and the nil flag at 45. These accessors return field addresses, so callers
    /// can read or write through them.
    /// </summary>
    internal unsafe static sbyte* NodeIsNil(oc._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 45);
    }

    internal unsafe static WString* NodeKey(oc._Node* _Pnode)
    {
        // Key and value share offset 12 because the key is the first member of the stored value;
        // KeyOf(mw*) returns the value pointer itself for the same reason.
        return (WString*)((byte*)_Pnode + 12);
    }

    internal unsafe static oc._Node** NodeLeft(oc._Node* _Pnode)
    {
        return (oc._Node**)_Pnode;
    }

    internal unsafe static oc._Node** NodeRight(oc._Node* _Pnode)
    {
        return (oc._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static mw* NodeValue(oc._Node* _Pnode)
    {
        return (mw*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Builds an iterator in s over the node that bnm returns for _Keyval. The container word is
    /// zeroed first and only set to h after the null check on h.
    /// </summary>
    internal unsafe static mc.iterator* bht(mc* h, mc.iterator* s, WString* _Keyval)
    {
        oc._Node* ptr = bnm(h, _Keyval);
        *(int*)s = 0;
        *(int*)((byte*)s + 4) = (int)ptr;
        if (h == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        return s;
    }

    /// <summary>
    /// Same construction as the mutable overload, producing a const_iterator.
    /// </summary>
    internal unsafe static mc.const_iterator* bht(mc* h, mc.const_iterator* s, WString* _Keyval)
    {
        oc._Node* ptr = bnm(h, _Keyval);
        *(int*)s = 0;
        *(int*)((byte*)s + 4) = (int)ptr;
        if (h == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        return s;
    }

    /// <summary>
    /// Frees every non-sentinel node in the subtree rooted at _Rootnode. Each pass recurses into
    /// the right child at offset 8, then moves on to the left child at offset 0. Right links are
    /// followed by recursion and left links by the loop.
    /// </summary>
    internal unsafe static void TreeErase(mc* h, oc._Node* _Rootnode)
    {
        oc._Node* ptr = _Rootnode;
        // A starting node with its flag byte at offset 45 set marks an empty subtree, so nothing
        // is freed.
        if (*(sbyte*)((byte*)_Rootnode + 45) == 0)
        {
            mc* ptr2 = (mc*)((byte*)h + 1);
            do
            {
                TreeErase(h, (oc._Node*)(*(int*)((byte*)ptr + 8)));
                // The left child is saved before the node is destroyed and deleted, since the
                // node's fields cannot be read afterwards.
                ptr = (oc._Node*)(*(int*)ptr);
                // NodeAllocatorDestroy is given h + 1 and the node and runs before the delete, while the node's
                // storage is still valid.
                NodeAllocatorDestroy((qc*)ptr2, _Rootnode);
                delete((void*)_Rootnode);
                // The loop stops once the saved left child is a sentinel.
                _Rootnode = ptr;
            } while (*(sbyte*)((byte*)ptr + 45) == 0);
        }
    }

    /// <summary>
    /// The head (sentinel) node is stored at offset 4 of the container. Its first word is returned
    /// here; offset 4 is used by TreeRootSlot and offset 8 by TreeRightmostSlot.
    /// </summary>
    internal unsafe static oc._Node** TreeLeftmostSlot(mc* h)
    {
        return (oc._Node**)(*(int*)((byte*)h + 4));
    }

    internal unsafe static oc._Node** TreeRightmostSlot(mc* h)
    {
        return (oc._Node**)(*(int*)((byte*)h + 4) + 8);
    }

    internal unsafe static oc._Node** TreeRootSlot(mc* h)
    {
        return (oc._Node**)(*(int*)((byte*)h + 4) + 4);
    }

    /// <summary>
    /// The key is the first member of mw, so the value address is also the key address, with no
    /// offset added.
    /// </summary>
    internal unsafe static WString* KeyOf(mw* _Val)
    {
        return (WString*)_Val;
    }

    /// <summary>
    /// Returns h without touching any field.
    /// </summary>
    internal unsafe static od* bic(od* h)
    {
        return h;
    }

    /// <summary>
    /// om nodes use the same child offsets as oc nodes. They hold a ResourceType key and an nd
    /// value at offset 12, with the nil flag at offset 21.
    /// </summary>
    internal unsafe static sbyte* NodeIsNil(om._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }

    internal unsafe static ResourceManagement.ResourceType* NodeKey(om._Node* _Pnode)
    {
        return (ResourceManagement.ResourceType*)((byte*)_Pnode + 12);
    }

    internal unsafe static om._Node** NodeLeft(om._Node* _Pnode)
    {
        return (om._Node**)_Pnode;
    }

    internal unsafe static om._Node** NodeRight(om._Node* _Pnode)
    {
        return (om._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static nd* NodeValue(om._Node* _Pnode)
    {
        return (nd*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Same construction as bht, with boa doing the lookup in a ResourceTypeMap.
    /// </summary>
    internal unsafe static ResourceTypeMap.iterator* bij(ResourceTypeMap* h, ResourceTypeMap.iterator* s, ResourceManagement.ResourceType* _Keyval)
    {
        om._Node* ptr = boa(h, _Keyval);
        *(int*)s = 0;
        *(int*)((byte*)s + 4) = (int)ptr;
        if (h == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        return s;
    }

    /// <summary>
    /// Const version of the lookup above; only the iterator type differs.
    /// </summary>
    internal unsafe static ResourceTypeMap.const_iterator* bij(ResourceTypeMap* h, ResourceTypeMap.const_iterator* s, ResourceManagement.ResourceType* _Keyval)
    {
        om._Node* ptr = boa(h, _Keyval);
        *(int*)s = 0;
        *(int*)((byte*)s + 4) = (int)ptr;
        if (h == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        return s;
    }

    /// <summary>
    /// Same subtree teardown as TreeErase for the ResourceType-keyed tree. Here the sentinel flag sits at
    /// offset 21 and no per-node step runs before the delete.
    /// </summary>
    internal unsafe static void TreeErase(ResourceTypeMap* h, om._Node* _Rootnode)
    {
        om._Node* ptr = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 21) == 0)
        {
            do
            {
                TreeErase(h, (om._Node*)(*(int*)((byte*)ptr + 8)));
                // The left child is saved before delete, as in the oc tree teardown.
                ptr = (om._Node*)(*(int*)ptr);
                delete((void*)_Rootnode);
                _Rootnode = ptr;
            } while (*(sbyte*)((byte*)ptr + 21) == 0);
        }
    }

    /// <summary>
    /// The head node comes from offset 4 of the map. Its word 0 is the leftmost slot, word 4 the
    /// root slot and word 8 the rightmost slot, matching the mc accessors.
    /// </summary>
    internal unsafe static om._Node** TreeLeftmostSlot(ResourceTypeMap* h)
    {
        return (om._Node**)(*(int*)((byte*)h + 4));
    }

    internal unsafe static om._Node** TreeRightmostSlot(ResourceTypeMap* h)
    {
        return (om._Node**)(*(int*)((byte*)h + 4) + 8);
    }

    internal unsafe static om._Node** TreeRootSlot(ResourceTypeMap* h)
    {
        return (om._Node**)(*(int*)((byte*)h + 4) + 4);
    }

    /// <summary>
    /// The ResourceType key is the first member of nd, so the same address is returned.
    /// </summary>
    internal unsafe static ResourceManagement.ResourceType* KeyOf(nd* _Val)
    {
        return (ResourceManagement.ResourceType*)_Val;
    }

    /// <summary>
    /// Returns h without touching any field.
    /// </summary>
    internal unsafe static oo* bis(oo* h)
    {
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool KeyLess(ResourceTypeLess* h, ResourceManagement.ResourceType* _Left, ResourceManagement.ResourceType* _Right)
    {
        // Orders ResourceType keys by the signed 32-bit value in their first word, so -1 sorts
        // before 0. Two keys with equal first words are each not less than the other.
        return *(int*)_Left < *(int*)_Right;
    }

    /// <summary>
    /// ox nodes share the oc layout: children at 0 and 8, key and value at 12, nil flag at 45.
    /// </summary>
    internal unsafe static sbyte* NodeIsNil(ox._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 45);
    }

    internal unsafe static WString* NodeKey(ox._Node* _Pnode)
    {
        return (WString*)((byte*)_Pnode + 12);
    }

    internal unsafe static ox._Node** NodeLeft(ox._Node* _Pnode)
    {
        return (ox._Node**)_Pnode;
    }

    internal unsafe static ox._Node** NodeRight(ox._Node* _Pnode)
    {
        return (ox._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static na* NodeValue(ox._Node* _Pnode)
    {
        return (na*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Same subtree teardown for the tree whose sentinel flag is at offset 45. NodeAllocatorDestroy runs on each
    /// node before it is freed.
    /// </summary>
    internal unsafe static void TreeErase(me* h, ox._Node* _Rootnode)
    {
        ox._Node* ptr = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 45) == 0)
        {
            me* ptr2 = (me*)((byte*)h + 1);
            do
            {
                TreeErase(h, (ox._Node*)(*(int*)((byte*)ptr + 8)));
                // The left child is saved before NodeAllocatorDestroy and delete run on the
                // current node.
                ptr = (ox._Node*)(*(int*)ptr);
                NodeAllocatorDestroy((qi*)ptr2, _Rootnode);
                delete((void*)_Rootnode);
                _Rootnode = ptr;
            } while (*(sbyte*)((byte*)ptr + 45) == 0);
        }
    }

    /// <summary>
    /// Head-node slot accessors for me, using the same offsets as the other trees.
    /// </summary>
    internal unsafe static ox._Node** TreeLeftmostSlot(me* h)
    {
        return (ox._Node**)(*(int*)((byte*)h + 4));
    }

    internal unsafe static ox._Node** TreeRightmostSlot(me* h)
    {
        return (ox._Node**)(*(int*)((byte*)h + 4) + 8);
    }

    internal unsafe static ox._Node** TreeRootSlot(me* h)
    {
        return (ox._Node**)(*(int*)((byte*)h + 4) + 4);
    }

    /// <summary>
    /// The WString key is the first member of na, so the value address is returned unchanged.
    /// </summary>
    internal unsafe static WString* KeyOf(na* _Val)
    {
        return (WString*)_Val;
    }

    /// <summary>
    /// Returns h without touching any field.
    /// </summary>
    internal unsafe static oy* bji(oy* h)
    {
        return h;
    }

    /// <summary>
    /// pg nodes put the nil flag at offset 41. The WString at offset 12 is the whole stored
    /// element, which is why KeyOf(WString*) returns its argument.
    /// </summary>
    internal unsafe static sbyte* NodeIsNil(pg._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 41);
    }

    internal unsafe static WString* NodeKey(pg._Node* _Pnode)
    {
        return (WString*)((byte*)_Pnode + 12);
    }

    internal unsafe static pg._Node** NodeLeft(pg._Node* _Pnode)
    {
        return (pg._Node**)_Pnode;
    }

    internal unsafe static pg._Node** NodeRight(pg._Node* _Pnode)
    {
        return (pg._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Same iterator construction, with bpd doing the lookup in a WStringSet; the container word is
    /// set only after the null check.
    /// </summary>
    internal unsafe static WStringSet.iterator* bjp(WStringSet* h, WStringSet.iterator* s, WString* _Keyval)
    {
        pg._Node* ptr = bpd(h, _Keyval);
        *(int*)s = 0;
        *(int*)((byte*)s + 4) = (int)ptr;
        if (h == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        return s;
    }

    /// <summary>
    /// The root slot is word 4 of the head node found at offset 4 of the set.
    /// </summary>
    internal unsafe static pg._Node** TreeRootSlot(WStringSet* h)
    {
        return (pg._Node**)(*(int*)((byte*)h + 4) + 4);
    }

    internal unsafe static WString* KeyOf(WString* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns h without touching any field.
    /// </summary>
    internal unsafe static pi* bjw(pi* h)
    {
        return h;
    }

    /// <summary>
    /// po nodes hold a listener interface pointer at offset 12 as both key and element, with the
    /// nil flag at offset 17.
    /// </summary>
    internal unsafe static sbyte* NodeIsNil(po._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 17);
    }

    internal unsafe static ResourceManagement.IResourceManagerEventListener** NodeKey(po._Node* _Pnode)
    {
        return (ResourceManagement.IResourceManagerEventListener**)((byte*)_Pnode + 12);
    }

    internal unsafe static po._Node** NodeLeft(po._Node* _Pnode)
    {
        return (po._Node**)_Pnode;
    }

    internal unsafe static po._Node** NodeRight(po._Node* _Pnode)
    {
        return (po._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// The leftmost slot is word 0 of the ListenerSet head node.
    /// </summary>
    internal unsafe static po._Node** TreeLeftmostSlot(ListenerSet* h)
    {
        return (po._Node**)(*(int*)((byte*)h + 4));
    }

    internal unsafe static po._Node** TreeRootSlot(ListenerSet* h)
    {
        return (po._Node**)(*(int*)((byte*)h + 4) + 4);
    }

    internal unsafe static ResourceManagement.IResourceManagerEventListener** KeyOf(ResourceManagement.IResourceManagerEventListener** _Val)
    {
        return _Val;
    }

    internal unsafe static pp* bki(pp* h)
    {
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool KeyLess(ListenerLess* h, ResourceManagement.IResourceManagerEventListener** _Left, ResourceManagement.IResourceManagerEventListener** _Right)
    {
        // Listeners are ordered by pointer address compared as unsigned. Neither is less than the
        // other only when both hold the same interface pointer.
        return (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
    }

    /// <summary>
    /// Copies nothing and returns h; s is not read.
    /// </summary>
    [SpecialName]
    internal unsafe static nq* PointerAllocatorCopyConstruct(nq* h, nq* s)
    {
        return h;
    }

    /// <summary>
    /// Frees the buffer with delete; the count argument is ignored.
    /// </summary>
    internal unsafe static void PointerAllocatorDeallocate(nq* h, ResourceManagement.IMapResource** _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns the pointer stored in the first word of the holder.
    /// </summary>
    internal unsafe static ResourceManagement.ResourceResolver* bkm(ResourceResolverPtr* h)
    {
        return (ResourceManagement.ResourceResolver*)(*(int*)h);
    }

    /// <summary>
    /// Zeroes first, last and end of storage, giving an empty vector with no buffer; the word at
    /// offset 0 is left as it was.
    /// </summary>
    internal unsafe static nl* VectorConstruct(nl* h)
    {
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
        return h;
    }

    /// <summary>
    /// Capacity is (end of storage − first) &gt;&gt; 2, or 0 when there is no buffer.
    /// </summary>
    internal unsafe static uint VectorCapacity(nl* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        int result;
        if (num == 0U)
        {
            result = 0;
        }
        else
        {
            result = *(int*)((byte*)h + 12) - (int)num >> 2;
        }
        return (uint)result;
    }

    /// <summary>
    /// Word 0 of the iterator gets the vector and word 4 the first element. A first pointer above
    /// last is reported through _invalid_parameter_noinfo.
    /// </summary>
    internal unsafe static mg* VectorBegin(nl* h, mg* s)
    {
        ResourceManagement.IMapResource** ptr = (ResourceManagement.IMapResource**)(*(int*)((byte*)h + 4));
        *(int*)s = 0;
        if (!((uint)ptr <= (uint)(*(int*)((byte*)h + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        *(int*)((byte*)s + 4) = (int)ptr;
        return s;
    }

    /// <summary>
    /// Same begin construction for the mh iterator type.
    /// </summary>
    internal unsafe static mh* VectorBegin(nl* h, mh* s)
    {
        ResourceManagement.IMapResource** ptr = (ResourceManagement.IMapResource**)(*(int*)((byte*)h + 4));
        *(int*)s = 0;
        if (!((uint)ptr <= (uint)(*(int*)((byte*)h + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        *(int*)((byte*)s + 4) = (int)ptr;
        return s;
    }

    /// <summary>
    /// The end iterator points one past the last element and is checked against first the same way.
    /// </summary>
    internal unsafe static mg* VectorEnd(nl* h, mg* s)
    {
        ResourceManagement.IMapResource** ptr = (ResourceManagement.IMapResource**)(*(int*)((byte*)h + 8));
        *(int*)s = 0;
        if (!((uint)(*(int*)((byte*)h + 4)) <= (uint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        *(int*)((byte*)s + 4) = (int)ptr;
        return s;
    }

    /// <summary>
    /// Same end construction for the mh iterator type.
    /// </summary>
    internal unsafe static mh* VectorEnd(nl* h, mh* s)
    {
        ResourceManagement.IMapResource** ptr = (ResourceManagement.IMapResource**)(*(int*)((byte*)h + 8));
        *(int*)s = 0;
        if (!((uint)(*(int*)((byte*)h + 4)) <= (uint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        *(int*)((byte*)s + 4) = (int)ptr;
        return s;
    }

    /// <summary>
    /// Size uses last rather than end of storage: 3 pointers stored in a 5-slot buffer give size 3
    /// and capacity 5.
    /// </summary>
    internal unsafe static uint VectorSize(nl* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        int result;
        if (num == 0U)
        {
            result = 0;
        }
        else
        {
            result = *(int*)((byte*)h + 8) - (int)num >> 2;
        }
        return (uint)result;
    }

    /// <summary>
    /// Position is compared unsigned against size, so with size 3 only 0 to 2 pass. A null buffer
    /// is always reported.
    /// </summary>
    internal unsafe static ResourceManagement.IMapResource** VectorSubscript(nl* h, uint _Pos)
    {
        uint ptr = (uint)(*(int*)((byte*)h + 4));
        if (ptr == 0U || _Pos >= (uint)(*(int*)((byte*)h + 8) - (int)ptr >> 2))
        {
            _invalid_parameter_noinfo();
        }
        return (ResourceManagement.IMapResource**)((int)(_Pos * 4U) + *(int*)((byte*)h + 4));
    }

    /// <summary>
    /// Zeroes the three words, then returns false for a zero request and leaves the vector empty.
    /// Counts above 1073741823 go to bqp, because 1073741824 × 4 is 2^32 and would not fit in 32
    /// bits. Otherwise first and last both start at the new buffer and end of storage is buffer
    /// plus capacity × 4; capacity 3 at 0x2000 gives end 0x200C.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool VectorBuy(nl* h, uint _Capacity)
    {
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
        if (_Capacity == 0U)
        {
            return false;
        }
        if (1073741823u < _Capacity)
        {
            bqp();
        }
        // h itself is passed to PointerAllocatorAllocate as the allocator object.
        ResourceManagement.IMapResource** ptr = PointerAllocatorAllocate((nq*)h, _Capacity);
        *(int*)((byte*)h + 4) = (int)ptr;
        *(int*)((byte*)h + 8) = (int)ptr;
        *(int*)((byte*)h + 12) = (int)_Capacity * 4 + (int)ptr;
        return true;
    }

    /// <summary>
    /// The body is empty, so a destroyed range releases neither the slots nor the objects they
    /// point to.
    /// </summary>
    internal unsafe static void VectorDestroyRange(nl* h, ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last)
    {
    }

    /// <summary>
    /// Frees the buffer and zeroes first, last and end of storage, the same steps as
    /// VectorDestruct.
    /// </summary>
    internal unsafe static void VectorTidy(nl* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        if (num != 0U)
        {
            delete((void*)num);
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
    }

    /// <summary>
    /// Returns h without reading _Al.
    /// </summary>
    internal unsafe static pw* VectorValConstruct(pw* h, nq* _Al)
    {
        return h;
    }

    /// <summary>
    /// The node is stored first. The container word stays zero until _Plist passes the null check.
    /// </summary>
    internal unsafe static mc.iterator* IteratorConstruct(mc.iterator* h, oc._Node* _Pnode, mc* _Plist)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)h = (int)_Plist;
        return h;
    }

    /// <summary>
    /// Runs bte on h viewed as a const_iterator, which shares the two-word layout, and returns h.
    /// </summary>
    internal unsafe static mc.iterator* blc(mc.iterator* h)
    {
        bte((mc.const_iterator*)h);
        return h;
    }

    internal unsafe static mc.const_iterator* ConstIteratorConstruct(mc.const_iterator* h, oc._Node* _Pnode, mc* _Plist)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)h = (int)_Plist;
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConstIteratorEqual(mc.const_iterator* h, mc.const_iterator* _Right)
    {
        uint ptr = *(uint*)h;
        bool flag;
        if (ptr == 0U || ptr != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return flag;
    }

    /// <summary>
    /// Returns the node word as is, with no container check.
    /// </summary>
    internal unsafe static oc._Node* ConstIteratorNode(mc.const_iterator* h)
    {
        return (oc._Node*)(*(int*)((byte*)h + 4));
    }

    /// <summary>
    /// Both words are zeroed. An iterator left like this fails the container check in the equality
    /// routines.
    /// </summary>
    internal unsafe static mg* InitIterator(mg* h)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = 0;
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool VectorIteratorEqual(mh* h, mh* _Right)
    {
        // Vector iterators compare their element pointers in word 4 after the same container
        // check.
        uint ptr = *(uint*)h;
        bool flag;
        if (ptr == 0U || ptr != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return flag;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorNotEqual(mh* h, mh* _Right)
    {
        // Negation of the same container check and element-pointer comparison.
        uint num = *(uint*)h;
        bool flag;
        if (num == 0U || num != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return !flag;
    }

    /// <summary>
    /// Same construction for WStringSet iterators.
    /// </summary>
    internal unsafe static WStringSet.iterator* IteratorConstruct(WStringSet.iterator* h, pg._Node* _Pnode, WStringSet* _Plist)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)h = (int)_Plist;
        return h;
    }

    /// <summary>
    /// Runs bti on h viewed as a const_iterator and returns h.
    /// </summary>
    internal unsafe static WStringSet.iterator* blk(WStringSet.iterator* h)
    {
        bti((WStringSet.const_iterator*)h);
        return h;
    }

    /// <summary>
    /// Zeroes the container and node words of a WStringSet const_iterator.
    /// </summary>
    internal unsafe static WStringSet.const_iterator* InitIterator(WStringSet.const_iterator* h)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = 0;
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConstIteratorEqual(WStringSet.const_iterator* h, WStringSet.const_iterator* _Right)
    {
        // Same container check and node comparison, for WStringSet iterators.
        uint num = *(uint*)h;
        bool flag;
        if (num == 0U || num != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return flag;
    }

    internal unsafe static pg._Node* ConstIteratorNode(WStringSet.const_iterator* h)
    {
        return (pg._Node*)(*(int*)((byte*)h + 4));
    }

    /// <summary>
    /// Same construction for ListenerSet iterators.
    /// </summary>
    internal unsafe static ListenerSet.iterator* IteratorConstruct(ListenerSet.iterator* h, po._Node* _Pnode, ListenerSet* _Plist)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)h = (int)_Plist;
        return h;
    }

    /// <summary>
    /// Runs btj on h viewed as a const_iterator and returns h.
    /// </summary>
    internal unsafe static ListenerSet.iterator* blq(ListenerSet.iterator* h)
    {
        btj((ListenerSet.const_iterator*)h);
        return h;
    }

    /// <summary>
    /// Runs bqv on the const_iterator itself, with no cast, and returns it.
    /// </summary>
    internal unsafe static ListenerSet.const_iterator* bls(ListenerSet.const_iterator* h)
    {
        bqv(h);
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConstIteratorEqual(ListenerSet.const_iterator* h, ListenerSet.const_iterator* _Right)
    {
        // Same container check and node comparison, for ListenerSet iterators.
        uint num = *(uint*)h;
        bool flag;
        if (num == 0U || num != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return flag;
    }

    internal unsafe static po._Node* ConstIteratorNode(ListenerSet.const_iterator* h)
    {
        return (po._Node*)(*(int*)((byte*)h + 4));
    }

    /// <summary>
    /// Same capacity rule as the nl overload, applied to MetaDataVector.
    /// </summary>
    internal unsafe static uint VectorCapacity(MetaDataVector* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        int result;
        if (num == 0U)
        {
            result = 0;
        }
        else
        {
            result = *(int*)((byte*)h + 12) - (int)num >> 2;
        }
        return (uint)result;
    }

    /// <summary>
    /// Same begin construction and first &lt;= last check, for MetaDataVector.
    /// </summary>
    internal unsafe static MetaDataVectorIterator* VectorBegin(MetaDataVector* h, MetaDataVectorIterator* s)
    {
        ResourceManagement.MetaData** ptr = (ResourceManagement.MetaData**)(*(int*)((byte*)h + 4));
        *(int*)s = 0;
        if (!((uint)ptr <= (uint)(*(int*)((byte*)h + 8))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        *(int*)((byte*)s + 4) = (int)ptr;
        return s;
    }

    /// <summary>
    /// Same end construction, for MetaDataVector.
    /// </summary>
    internal unsafe static MetaDataVectorIterator* VectorEnd(MetaDataVector* h, MetaDataVectorIterator* s)
    {
        ResourceManagement.MetaData** ptr = (ResourceManagement.MetaData**)(*(int*)((byte*)h + 8));
        *(int*)s = 0;
        if (!((uint)(*(int*)((byte*)h + 4)) <= (uint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)s = (int)h;
        *(int*)((byte*)s + 4) = (int)ptr;
        return s;
    }

    /// <summary>
    /// Same size rule: (last − first) &gt;&gt; 2, or 0 without a buffer.
    /// </summary>
    internal unsafe static uint VectorSize(MetaDataVector* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        int result;
        if (num == 0U)
        {
            result = 0;
        }
        else
        {
            result = *(int*)((byte*)h + 8) - (int)num >> 2;
        }
        return (uint)result;
    }

    /// <summary>
    /// Bounds-checked access, same rule as VectorSubscript: _Pos must be below the size.
    /// </summary>
    internal unsafe static ResourceManagement.MetaData** VectorSubscript(MetaDataVector* h, uint _Pos)
    {
        uint ptr = (uint)(*(int*)((byte*)h + 4));
        if (ptr == 0U || _Pos >= (uint)(*(int*)((byte*)h + 8) - (int)ptr >> 2))
        {
            _invalid_parameter_noinfo();
        }
        return (ResourceManagement.MetaData**)((int)(_Pos * 4U) + *(int*)((byte*)h + 4));
    }

    /// <summary>
    /// Same allocation rule as VectorBuy: zero gives false and an empty vector, and more than 1073741823
    /// elements goes to ThrowMetaDataVectorLengthError.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool VectorBuy(MetaDataVector* h, uint _Capacity)
    {
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
        if (_Capacity == 0U)
        {
            return false;
        }
        if (1073741823u < _Capacity)
        {
            ThrowMetaDataVectorLengthError();
        }
        // h is passed as the MetaDataPointerAllocator for this allocation.
        ResourceManagement.MetaData** ptr = PointerAllocatorAllocate((MetaDataPointerAllocator*)h, _Capacity);
        *(int*)((byte*)h + 4) = (int)ptr;
        *(int*)((byte*)h + 8) = (int)ptr;
        *(int*)((byte*)h + 12) = (int)_Capacity * 4 + (int)ptr;
        return true;
    }

    /// <summary>
    /// The body is empty, as in the nl overload; the MetaData objects are not released.
    /// </summary>
    internal unsafe static void VectorDestroyRange(MetaDataVector* h, ResourceManagement.MetaData** _First, ResourceManagement.MetaData** _Last)
    {
    }

    /// <summary>
    /// Frees the buffer and zeroes the three words, as VectorDestruct does.
    /// </summary>
    internal unsafe static void VectorTidy(MetaDataVector* h)
    {
        uint num = (uint)(*(int*)((byte*)h + 4));
        if (num != 0U)
        {
            delete((void*)num);
        }
        *(int*)((byte*)h + 4) = 0;
        *(int*)((byte*)h + 8) = 0;
        *(int*)((byte*)h + 12) = 0;
    }

    /// <summary>
    /// Returns h without reading _Al.
    /// </summary>
    internal unsafe static px* VectorValConstruct(px* h, MetaDataPointerAllocator* _Al)
    {
        return h;
    }

    /// <summary>
    /// Copies nothing and returns h.
    /// </summary>
    [SpecialName]
    internal unsafe static MetaDataPointerAllocator* PointerAllocatorCopyConstruct(MetaDataPointerAllocator* h, MetaDataPointerAllocator* s)
    {
        return h;
    }

    /// <summary>
    /// Frees the buffer with delete and ignores the count argument.
    /// </summary>
    internal unsafe static void PointerAllocatorDeallocate(MetaDataPointerAllocator* h, ResourceManagement.MetaData** _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Same construction for ResourceTypeMap const iterators: node first, then the container after
    /// the null check.
    /// </summary>
    internal unsafe static ResourceTypeMap.const_iterator* ConstIteratorConstruct(ResourceTypeMap.const_iterator* h, om._Node* _Pnode, ResourceTypeMap* _Plist)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)h = (int)_Plist;
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConstIteratorEqual(ResourceTypeMap.const_iterator* h, ResourceTypeMap.const_iterator* _Right)
    {
        // Same container check and node comparison, for ResourceTypeMap iterators.
        uint ptr = *(uint*)h;
        bool flag;
        if (ptr == 0U || ptr != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return flag;
    }

    internal unsafe static om._Node* ConstIteratorNode(ResourceTypeMap.const_iterator* h)
    {
        return (om._Node*)(*(int*)((byte*)h + 4));
    }

    /// <summary>
    /// Same construction for mutable ResourceTypeMap iterators.
    /// </summary>
    internal unsafe static ResourceTypeMap.iterator* IteratorConstruct(ResourceTypeMap.iterator* h, om._Node* _Pnode, ResourceTypeMap* _Plist)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)h = (int)_Plist;
        return h;
    }

    /// <summary>
    /// Runs btl on h viewed as a const_iterator and returns h.
    /// </summary>
    internal unsafe static ResourceTypeMap.iterator* bmm(ResourceTypeMap.iterator* h)
    {
        btl((ResourceTypeMap.const_iterator*)h);
        return h;
    }

    /// <summary>
    /// Same construction for me iterators.
    /// </summary>
    internal unsafe static me.iterator* IteratorConstruct(me.iterator* h, ox._Node* _Pnode, me* _Plist)
    {
        *(int*)h = 0;
        *(int*)((byte*)h + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)h = (int)_Plist;
        return h;
    }

    /// <summary>
    /// Runs btm on h viewed as a const_iterator and returns h.
    /// </summary>
    internal unsafe static me.iterator* bmq(me.iterator* h)
    {
        btm((me.const_iterator*)h);
        return h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ConstIteratorEqual(me.const_iterator* h, me.const_iterator* _Right)
    {
        // Same container check and node comparison, for me iterators.
        uint ptr = *(uint*)h;
        bool flag;
        if (ptr == 0U || ptr != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        flag = *(int*)((byte*)h + 4) == *(int*)((byte*)_Right + 4);
        return flag;
    }

    internal unsafe static ox._Node* ConstIteratorNode(me.const_iterator* h)
    {
        return (ox._Node*)(*(int*)((byte*)h + 4));
    }

    /// <summary>
    /// True when the byte at offset 4 of the sentry is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SentryIsOk(OutputStream.sentry* h)
    {
        return *((byte*)h + 4) != 0;
    }

    /// <summary>
    /// Sets the byte at offset 20 to 1.
    /// </summary>
    internal unsafe static void ResourceEnumeratorMarkDone(ResourceManagement.MetaDataCollection.ResourceEnumerator* h)
    {
        *(sbyte*)((byte*)h + 20) = 1;
    }

    /// <summary>
    /// Clears only the first 32-bit word of h.
    /// </summary>
    internal unsafe static py* ZeroInitialize(py* h)
    {
        *(int*)h = 0;
        return h;
    }

    internal unsafe static pz* ZeroInitialize(pz* h)
    {
        *(int*)h = 0;
        return h;
    }

    internal unsafe static qa* ZeroInitialize(qa* h)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Returns h; s is not read.
    /// </summary>
    [SpecialName]
    internal unsafe static nx* bhm(nx* h, nx* s)
    {
        return h;
    }

    /// <summary>
    /// Returns the byte at offset 44, directly before the nil flag at offset 45 of oc nodes.
    /// </summary>
    internal unsafe static sbyte* NodeColor(oc._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 44);
    }
}
