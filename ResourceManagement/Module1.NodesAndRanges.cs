/*
 * Low-level helpers for arrays of IMapResource and MetaData pointers, for list and tree nodes, and
 * for an owning handler pointer, all working on raw memory at fixed byte offsets. The range
 * helpers copy, move, fill and search pointer arrays, and their bulk copies go through memmove_s,
 * so source and destination may overlap. The node helpers destroy the WString stored at offset 12
 * of a node and, when asked, free the node itself. The tree helpers read child and parent links at
 * offsets 0, 4 and 8 and per-node flags at 44 and 45, and reach the tree's head node through the
 * pointer at offset 4 of the tree. Iterators hold their owning tree at offset 0 and the current
 * node at offset 4, and the equality checks first require both sides to share one owner.
 * AllocateConversionBuffer switches a caller's buffer between a fixed array and a heap block sized
 * to the request.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Points *ppBuff at a buffer of at least nLength bytes. It reuses the caller's fixed buffer
	/// when nLength fits in it, and uses heap memory otherwise. On return *ppBuff is never null:
	/// allocation failure goes through ThrowHResult. A heap block is never left alive when switching back to
	/// the fixed buffer.
	/// </summary>
	internal static unsafe void AllocateConversionBuffer(sbyte** ppBuff, int nLength, sbyte* pszFixedBuffer, int nFixedBufferLength)
	{
		// The three argument checks run before anything is read or freed, so a rejected call
		// leaves *ppBuff and any heap block as they were.
		if (ppBuff == null)
		{
			ThrowHResult(-2147024809);
		}
		if (nLength < 0)
		{
			ThrowHResult(-2147024809);
		}
		if (pszFixedBuffer == null)
		{
			ThrowHResult(-2147024809);
		}
		// The current value of *ppBuff decides which path runs: a heap block exists only when
		// *ppBuff differs from the fixed buffer. On a first call the caller must therefore already
		// have *ppBuff pointing at pszFixedBuffer, or at a block this method allocated.
		sbyte* currentBuffer = *ppBuff;
		if (currentBuffer != pszFixedBuffer)
		{
			if (nLength > nFixedBufferLength)
			{
				// _recalloc resizes the existing heap block, which may also shrink it, and
				// zero-fills any newly added bytes. For example, growing a 300-byte block to 500
				// bytes leaves the first 300 bytes in place.
				sbyte* grownBuffer = (sbyte*)_recalloc((void*)currentBuffer, (uint)nLength, 1u);
				if (grownBuffer == null)
				{
					// *ppBuff is assigned only after this check, so on failure it still points at
					// the old, still-valid heap block.
					ThrowHResult(-2147024882);
				}
				*ppBuff = grownBuffer;
			}
			else
			{
				// The request now fits in the fixed buffer, so the heap block is released and the
				// fixed buffer is used again. Its contents are not copied back.
				free((void*)currentBuffer);
				*ppBuff = pszFixedBuffer;
			}
		}
		else if (nLength > nFixedBufferLength)
		{
			*ppBuff = (sbyte*)calloc((uint)nLength, 1u);
		}
		else
		{
			*ppBuff = pszFixedBuffer;
		}
		// The calloc path reaches this check without its own null test. Example: with a 256-byte
		// fixed buffer and nLength 300, the new block comes from calloc and a null result is
		// caught here. The contents of the fixed buffer are not carried over.
		if (*ppBuff == null)
		{
			ThrowHResult(-2147024882);
		}
	}

	/// <summary>
	/// Has no body: the elements are raw pointers, so the objects they point to are not released
	/// here.
	/// </summary>
	internal static unsafe void DestroyRange(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, std.nq* _Al)
	{
	}

	internal static unsafe void DestroyRange(ResourceManagement.MetaData** _First, ResourceManagement.MetaData** _Last, std.MetaDataPointerAllocator* _Al)
	{
	}

	/// <summary>
	/// The node's value begins at offset 12 and starts with a WString, so destroying that string
	/// destroys the value. The node's own memory is not freed.
	/// </summary>
	internal static unsafe void DestroyNodeValue(std.oc._Node* _Ptr)
	{
		std.mw* value = (std.mw*)((byte*)_Ptr + 12);
		WStringDestruct((std.WString*)value);
	}

	internal static unsafe void DestroyNodePointer(std.oc._Node** _Ptr)
	{
	}

	internal static unsafe void DestroyNodeValue(std.om._Node* _Ptr)
	{
	}

	internal static unsafe void DestroyNodePointer(std.om._Node** _Ptr)
	{
	}

	internal static unsafe void DestroyNodeValue(std.ox._Node* _Ptr)
	{
		std.na* value = (std.na*)((byte*)_Ptr + 12);
		WStringDestruct((std.WString*)value);
	}

	internal static unsafe void DestroyNodePointer(std.ox._Node** _Ptr)
	{
	}

	internal static unsafe void DestroyNodePointer(std.pg._Node** _Ptr)
	{
	}

	internal static unsafe void DestroyNodePointer(std.qn._Node** _Ptr)
	{
	}

	internal static unsafe void DestroyNodePointer(std.po._Node** _Ptr)
	{
	}

	/// <summary>
	/// Writes _Count copies of *_Val starting at _First, and a count of zero writes nothing. The
	/// allocator is not used, because plain pointer slots need no construction.
	/// </summary>
	internal static unsafe void UninitializedFillN(ResourceManagement.IMapResource** _First, uint _Count, ResourceManagement.IMapResource** _Val, std.nq* _Al)
	{
		ResourceManagement.IMapResource** target = _First;
		uint remaining = _Count;
		if (0u < _Count)
		{
			do
			{
				*target = *_Val;
				remaining--;
				target++;
			}
			while (remaining > 0u);
		}
	}

	/// <summary>
	/// Returns self unchanged; other is never read.
	/// </summary>
	internal static unsafe std.qd* bwv(std.qd* self, std.od* other)
	{
		return self;
	}

	internal static unsafe std.qg* bwx(std.qg* self, std.oo* other)
	{
		return self;
	}

	internal static unsafe std.qj* bwz(std.qj* self, std.oy* other)
	{
		return self;
	}

	internal static unsafe std.qm* bxb(std.qm* self, std.nx* other)
	{
		return self;
	}

	internal static unsafe std.qq* bxd(std.qq* self, std.pi* other)
	{
		return self;
	}

	internal static unsafe std.qt* bxe(std.qt* self, std.pp* other)
	{
		return self;
	}

	internal static unsafe void DestroyNodeValue(std.po._Node* _Ptr)
	{
	}

	/// <summary>
	/// Copies the pointers in [_First, _Last) to _Ptr and returns one past the last slot written.
	/// With 4-byte pointers, three elements give byteCount 12 and a result of _Ptr + 3. An empty
	/// range returns _Ptr without touching memory.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** bxh(std.nl* self, ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Ptr)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.IMapResource*);
		if (count > 0u)
		{
			// The destination size passed to memmove_s equals the byte count, so no extra capacity
			// at _Ptr is checked. The caller must provide room for count elements.
			memmove_s((void*)_Ptr, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Ptr + count;
	}

	/// <summary>
	/// Assigns *_Val to every slot from _First up to, but not including, _Last. Equal bounds leave
	/// memory untouched.
	/// </summary>
	internal static unsafe void Fill(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Val)
	{
		ResourceManagement.IMapResource** target = _First;
		if (_First != _Last)
		{
			do
			{
				*target = *_Val;
				target++;
			}
			while (target != _Last);
		}
	}

	/// <summary>
	/// Places the range so that it ends at _Dest, and returns where it now starts. Example: two
	/// elements with _Dest at p + 5 land in p + 3 and p + 4, and the result is p + 3. Because
	/// memmove_s tolerates overlap, this can shift elements toward higher addresses within one
	/// array.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** CopyBackward(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest)
	{
		int count = (int)(_Last - _First);
		int byteCount = count * sizeof(ResourceManagement.IMapResource*);
		ResourceManagement.IMapResource** start = _Dest - count;
		if (count > 0)
		{
			memmove_s((void*)start, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return start;
	}

	internal static unsafe std.qc* bxk(std.qc* self, std.od* other)
	{
		return self;
	}

	/// <summary>
	/// A null target slot is skipped silently, and only the node pointer value is stored.
	/// </summary>
	internal static unsafe void ConstructNodePointer(std.oc._Node** _Ptr, std.oc._Node** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	internal static unsafe std.qf* bxm(std.qf* self, std.oo* other)
	{
		return self;
	}

	internal static unsafe void ConstructNodePointer(std.om._Node** _Ptr, std.om._Node** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	internal static unsafe std.qi* bxo(std.qi* self, std.oy* other)
	{
		return self;
	}

	internal static unsafe void ConstructNodePointer(std.ox._Node** _Ptr, std.ox._Node** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	internal static unsafe std.ql* bxq(std.ql* self, std.nx* other)
	{
		return self;
	}

	internal static unsafe void DestroyNodeValue(std.pg._Node* _Ptr)
	{
		WStringDestruct((std.WString*)((byte*)_Ptr + 12));
	}

	internal static unsafe void ConstructNodePointer(std.pg._Node** _Ptr, std.pg._Node** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	internal static unsafe std.qp* bxt(std.qp* self, std.pi* other)
	{
		return self;
	}

	internal static unsafe void ConstructNodePointer(std.qn._Node** _Ptr, std.qn._Node** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	internal static unsafe std.qs* bxx(std.qs* self, std.pp* other)
	{
		return self;
	}

	internal static unsafe void ConstructNodePointer(std.po._Node** _Ptr, std.po._Node** _Val)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Val;
		}
	}

	/// <summary>
	/// Destroys the string value at offset 12 and frees the node only when bit 0 of flags is set.
	/// The returned address is the same either way, so after a freeing call it must not be
	/// dereferenced.
	/// </summary>
	internal static unsafe void* DeleteNode(std.oc._Node* self, uint flags)
	{
		std.mw* value = (std.mw*)((byte*)self + 12);
		WStringDestruct((std.WString*)value);
		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteNode(std.ox._Node* self, uint flags)
	{
		std.na* value = (std.na*)((byte*)self + 12);
		WStringDestruct((std.WString*)value);
		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteNode(std.pg._Node* self, uint flags)
	{
		WStringDestruct((std.WString*)((byte*)self + 12));
		if ((flags & 1u) != 0u)
		{
			delete((void*)self);
		}
		return (void*)self;
	}

	/// <summary>
	/// Same destruction as DeleteNode with flags 0: the value is destroyed and the node memory is
	/// kept.
	/// </summary>
	internal static unsafe void DestructNode(std.oc._Node* self)
	{
		std.mw* value = (std.mw*)((byte*)self + 12);
		WStringDestruct((std.WString*)value);
	}

	internal static unsafe void DestructNode(std.ox._Node* self)
	{
		std.na* value = (std.na*)((byte*)self + 12);
		WStringDestruct((std.WString*)value);
	}

	internal static unsafe void DestructNode(std.pg._Node* self)
	{
		WStringDestruct((std.WString*)((byte*)self + 12));
	}

	/// <summary>
	/// The pair is laid out as a 4-byte ResourceType at offset 0 and the service pointer at offset
	/// 4. Only the pointer value is copied into the pair.
	/// </summary>
	internal static unsafe std.ResourceServicePair* ConstructResourceServicePair(std.ResourceServicePair* self, ResourceManagement.ResourceType* _Val1, ResourceManagement.IMapResourceService** _Val2)
	{
		*(int*)self = *(int*)_Val1;
		*(ResourceManagement.IMapResourceService**)((byte*)self + 4) = *_Val2;
		return self;
	}

	/// <summary>
	/// A pure tag overload: it returns self and reads nothing from the iterator.
	/// </summary>
	internal static unsafe std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* self, std.mc.iterator* other)
	{
		return self;
	}

	internal static unsafe std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* self, std.ResourceTypeMap.iterator* other)
	{
		return self;
	}

	internal static unsafe std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* self, std.me.iterator* other)
	{
		return self;
	}

	internal static unsafe std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* self, std.ListenerSet.iterator* other)
	{
		return self;
	}

	/// <summary>
	/// Returns the raw element pointer held at offset 4 of the iterator. Offset 0 is not consulted.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** CheckedBase(std.mg* _It)
	{
		return *(ResourceManagement.IMapResource***)((byte*)_It + 4);
	}

	/// <summary>
	/// A linear search comparing pointer values, not the objects they point to. It returns the
	/// first slot equal to *_Val, or _Last when there is no match. An empty range returns _First,
	/// which equals _Last.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** Find(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Val)
	{
		if (_First != _Last)
		{
			// *_Val is read once before the loop, so later writes through _Val do not change what
			// is searched for.
			ResourceManagement.IMapResource* wanted = *_Val;
			while (*_First != wanted)
			{
				_First++;
				if (_First == _Last)
				{
					break;
				}
			}
		}
		return _First;
	}

	/// <summary>
	/// Stores the source pointer into the element slot at offset 4 of the iterator, the same slot
	/// CheckedBase and IteratorPointer read.
	/// </summary>
	internal static unsafe void byv(std.mg* _Dest, ResourceManagement.IMapResource*** _Src)
	{
		*(ResourceManagement.IMapResource***)((byte*)_Dest + 4) = *_Src;
	}

	internal static unsafe ResourceManagement.IMapResource** byx(ResourceManagement.IMapResource*** _It)
	{
		return *_It;
	}

	internal static unsafe std.random_access_iterator_tag* byy(std.random_access_iterator_tag* self, ResourceManagement.IMapResource*** first, ResourceManagement.IMapResource*** second)
	{
		return self;
	}

	/// <summary>
	/// Returns a default tag value; neither argument is read.
	/// </summary>
	internal static unsafe std._Scalar_ptr_iterator_tag byz(ResourceManagement.IMapResource*** first, ResourceManagement.IMapResource*** second)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Forward copy with the same rules as bxh: memmove_s for the bytes, with the returned pointer
	/// at _Dest + count.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** bza(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		int count = (int)(_Last - _First);
		int byteCount = count * sizeof(ResourceManagement.IMapResource*);
		if (count > 0)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	/// <summary>
	/// Same forward copy; the allocator argument is ignored.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** bzb(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.nq* _Al)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.IMapResource*);
		if (count > 0u)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	internal static unsafe ResourceManagement.MetaData** CheckedBase(ResourceManagement.MetaData*** _It)
	{
		return *_It;
	}

	internal static unsafe std.random_access_iterator_tag* GetIteratorCategory(std.random_access_iterator_tag* self, ResourceManagement.MetaData*** first, ResourceManagement.MetaData*** second)
	{
		return self;
	}

	internal static unsafe std._Scalar_ptr_iterator_tag GetPointerCategory(ResourceManagement.MetaData*** first, ResourceManagement.MetaData*** second)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe ResourceManagement.MetaData** CopyRange(ResourceManagement.MetaData** _First, ResourceManagement.MetaData** _Last, ResourceManagement.MetaData** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		// Identical to the IMapResource copy but for MetaData pointers, returning _Dest + count.
		int count = (int)(_Last - _First);
		int byteCount = count * sizeof(ResourceManagement.MetaData*);
		if (count > 0)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	/// <summary>
	/// Copying uninitialized storage is a plain byte copy here, because pointer slots need no
	/// constructor call.
	/// </summary>
	internal static unsafe ResourceManagement.MetaData** UninitializedCopy(ResourceManagement.MetaData** _First, ResourceManagement.MetaData** _Last, ResourceManagement.MetaData** _Dest, std.MetaDataPointerAllocator* _Al)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.MetaData*);
		if (count > 0u)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	/// <summary>
	/// Has no body, like the shorter DestroyRange overloads.
	/// </summary>
	internal static unsafe void DestroyRange(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, std.nq* _Al, std._Scalar_ptr_iterator_tag pointerCategory)
	{
	}

	internal static unsafe void DestroyRange(ResourceManagement.MetaData** _First, ResourceManagement.MetaData** _Last, std.MetaDataPointerAllocator* _Al, std._Scalar_ptr_iterator_tag pointerCategory)
	{
	}

	/// <summary>
	/// Behaves exactly like the four-argument UninitializedFillN; the extra tag arguments are not
	/// read.
	/// </summary>
	internal static unsafe void UninitializedFillN(ResourceManagement.IMapResource** _First, uint _Count, ResourceManagement.IMapResource** _Val, std.nq* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		ResourceManagement.IMapResource** target = _First;
		uint remaining = _Count;
		if (0u < _Count)
		{
			do
			{
				*target = *_Val;
				remaining--;
				target++;
			}
			while (remaining > 0u);
		}
	}

	internal static unsafe ResourceManagement.IMapResource** bzj(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.nq* _Al)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.IMapResource*);
		if (count > 0u)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	/// <summary>
	/// Fill loop that advances _First itself instead of a copy of it; the caller's pointer is
	/// unaffected, since it is passed by value.
	/// </summary>
	internal static unsafe void bzk(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Val)
	{
		if (_First != _Last)
		{
			do
			{
				*_First = *_Val;
				_First++;
			}
			while (_First != _Last);
		}
	}

	/// <summary>
	/// Returns a default tag; the iterator argument is not read.
	/// </summary>
	internal static unsafe std._Undefined_move_tag GetMoveCategory(ResourceManagement.IMapResource*** iterator)
	{
		return default(std._Undefined_move_tag);
	}

	/// <summary>
	/// Same backward placement as CopyBackward. The returned pointer is the new start, not the end.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** MoveBackward(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.random_access_iterator_tag _First_dest_cat, std._Undefined_move_tag moveCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		int count = (int)(_Last - _First);
		int byteCount = count * sizeof(ResourceManagement.IMapResource*);
		// start is computed before the count check, so an empty range returns _Dest unchanged.
		ResourceManagement.IMapResource** start = _Dest - count;
		if (count > 0)
		{
			memmove_s((void*)start, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return start;
	}

	/// <summary>
	/// Overwrites the element pointer at offset 4 and leaves the owner field at offset 0 as it is.
	/// </summary>
	internal static unsafe void bzn(std.mg* self, ResourceManagement.IMapResource** _Base)
	{
		*(ResourceManagement.IMapResource***)((byte*)self + 4) = _Base;
	}

	internal static unsafe ResourceManagement.IMapResource** CheckedBase(std.mg* _It, std._Different_checked_iterator_base_type_tag baseCategory)
	{
		return *(ResourceManagement.IMapResource***)((byte*)_It + 4);
	}

	internal static unsafe ResourceManagement.IMapResource** CheckedBase(std.mh* _It)
	{
		return *(ResourceManagement.IMapResource***)((byte*)_It + 4);
	}

	internal static unsafe std._Scalar_ptr_iterator_tag GetPointerCategory(std.mh* first, ResourceManagement.IMapResource*** second)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe ResourceManagement.IMapResource** UninitializedCopy(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.nq* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.IMapResource*);
		if (count > 0u)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	internal static unsafe ResourceManagement.IMapResource** byx(ResourceManagement.IMapResource*** _It, std._Unchanged_checked_iterator_base_type_tag baseCategory)
	{
		return *_It;
	}

	/// <summary>
	/// A move of raw pointers is the same byte copy as a copy, and the source slots keep their
	/// values.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** UninitializedMove(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.nq* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.IMapResource*);
		if (count > 0u)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	internal static unsafe ResourceManagement.MetaData** CheckedBase(std.MetaDataVectorIterator* _It)
	{
		return *(ResourceManagement.MetaData***)((byte*)_It + 4);
	}

	internal static unsafe std._Scalar_ptr_iterator_tag GetPointerCategory(std.MetaDataVectorIterator* first, ResourceManagement.MetaData*** second)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe ResourceManagement.MetaData** UninitializedCopy(ResourceManagement.MetaData** _First, ResourceManagement.MetaData** _Last, ResourceManagement.MetaData** _Dest, std.MetaDataPointerAllocator* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.MetaData*);
		if (count > 0u)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	internal static unsafe ResourceManagement.MetaData** CheckedBase(ResourceManagement.MetaData*** _It, std._Unchanged_checked_iterator_base_type_tag baseCategory)
	{
		return *_It;
	}

	internal static unsafe ResourceManagement.MetaData** UninitializedMove(ResourceManagement.MetaData** _First, ResourceManagement.MetaData** _Last, ResourceManagement.MetaData** _Dest, std.MetaDataPointerAllocator* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.MetaData*);
		if (count > 0u)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	/// <summary>
	/// Writes _Count copies of *_Val, the same loop as UninitializedFillN without an allocator.
	/// </summary>
	internal static unsafe void FillN(ResourceManagement.IMapResource** _First, uint _Count, ResourceManagement.IMapResource** _Val)
	{
		ResourceManagement.IMapResource** target = _First;
		uint remaining = _Count;
		if (0u < _Count)
		{
			do
			{
				*target = *_Val;
				remaining--;
				target++;
			}
			while (remaining > 0u);
		}
	}

	/// <summary>
	/// Same byte copy as the other UninitializedMove overloads, returning _Dest + count.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** UninitializedMove(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.nq* _Al, std._Undefined_move_tag moveCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		uint count = (uint)(_Last - _First);
		int byteCount = (int)count * sizeof(ResourceManagement.IMapResource*);
		if (count > 0u)
		{
			memmove_s((void*)_Dest, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return _Dest + count;
	}

	/// <summary>
	/// Same backward placement as the three-argument CopyBackward, returning the new start.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** CopyBackward(ResourceManagement.IMapResource** _First, ResourceManagement.IMapResource** _Last, ResourceManagement.IMapResource** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		int count = (int)(_Last - _First);
		int byteCount = count * sizeof(ResourceManagement.IMapResource*);
		ResourceManagement.IMapResource** start = _Dest - count;
		if (count > 0)
		{
			memmove_s((void*)start, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return start;
	}

	/// <summary>
	/// Same offset-4 read as CheckedBase on the same iterator type.
	/// </summary>
	internal static unsafe ResourceManagement.IMapResource** IteratorPointer(std.mg* self)
	{
		return *(ResourceManagement.IMapResource***)((byte*)self + 4);
	}

	internal static unsafe ResourceManagement.IMapResource** CheckedBase(std.mh* _It, std._Different_checked_iterator_base_type_tag baseCategory)
	{
		return *(ResourceManagement.IMapResource***)((byte*)_It + 4);
	}

	internal static unsafe ResourceManagement.MetaData** CheckedBase(std.MetaDataVectorIterator* _It, std._Different_checked_iterator_base_type_tag baseCategory)
	{
		return *(ResourceManagement.MetaData***)((byte*)_It + 4);
	}

	internal static unsafe std.random_access_iterator_tag* GetIteratorCategory(std.random_access_iterator_tag* self, ResourceManagement.IMapResource*** iterator)
	{
		return self;
	}

	internal static unsafe void FillN(ResourceManagement.IMapResource** _First, uint _Count, ResourceManagement.IMapResource** _Val, std.random_access_iterator_tag iteratorCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		ResourceManagement.IMapResource** target = _First;
		uint remaining = _Count;
		if (0u < _Count)
		{
			do
			{
				*target = *_Val;
				remaining--;
				target++;
			}
			while (remaining > 0u);
		}
	}

	internal static unsafe ResourceManagement.IMapResource** IteratorPointer(std.mh* self)
	{
		return *(ResourceManagement.IMapResource***)((byte*)self + 4);
	}

	internal static unsafe ResourceManagement.MetaData** IteratorPointer(std.MetaDataVectorIterator* self)
	{
		return *(ResourceManagement.MetaData***)((byte*)self + 4);
	}

	/// <summary>
	/// Decrements _Count and advances _First in place; both are by-value parameters, so the caller
	/// sees no change.
	/// </summary>
	internal static unsafe void FillN(ResourceManagement.IMapResource** _First, uint _Count, ResourceManagement.IMapResource** _Val, std._Range_checked_iterator_tag rangeChecked)
	{
		if (0u < _Count)
		{
			do
			{
				*_First = *_Val;
				_Count--;
				_First++;
			}
			while (_Count > 0u);
		}
	}

	/// <summary>
	/// Registers cbo through _atexit_m to run at exit. Each call adds one more registration.
	/// </summary>
	internal static unsafe void cbn()
	{
		_atexit_m((delegate*<void>)(&cbo));
	}

	/// <summary>
	/// Fills strLocalFile from strURL through WStringCopy and reports success unconditionally. No error
	/// from the copy is turned into a status here.
	/// </summary>
	internal static unsafe ResourceManagement.RMStatus cbq(ResourceManagement.FileSchemeHandler* self, std.WString* strLocalFile, std.WString* strURL)
	{
		// strURL is copied whole, with no part of it removed or changed.
		WStringCopy(strLocalFile, strURL);
		return ResourceManagement.RMStatus.Success;
	}

	/// <summary>
	/// The value is itself a WString, so destroying it as one releases everything it holds.
	/// </summary>
	internal static unsafe void DestroyString(std.rv* self)
	{
		WStringDestruct((std.WString*)self);
	}

	internal static unsafe void DestroyString(std.rw* self)
	{
		WStringDestruct((std.WString*)self);
	}

	internal static unsafe void DestroyString(std.rx* self)
	{
		WStringDestruct((std.WString*)self);
	}

	/// <summary>
	/// The end iterator pairs self with the node pointer stored at offset 4 of the tree, the same
	/// head node the slot accessors below dereference.
	/// </summary>
	internal static unsafe std.rt.iterator* End(std.rt* self, std.rt.iterator* result)
	{
		*(std.sa._Node**)((byte*)result + 4) = *(std.sa._Node**)((byte*)self + 4);
		*(std.rt**)result = self;
		return result;
	}

	/// <summary>
	/// The element count lives at offset 8 of the tree object.
	/// </summary>
	internal static unsafe uint Size(std.rt* self)
	{
		return *(uint*)((byte*)self + 8);
	}

	/// <summary>
	/// Stores the handler pointer. This holder now owns it and deletes it through DestroyPtr or ResetPtr.
	/// </summary>
	internal static unsafe std.FileSchemeHandlerPtr* ConstructPtr(std.FileSchemeHandlerPtr* self, ResourceManagement.FileSchemeHandler* _Ptr)
	{
		*(ResourceManagement.FileSchemeHandler**)self = _Ptr;
		return self;
	}

	/// <summary>
	/// Deletes the held handler but leaves the stored pointer in place, so the holder must not be
	/// used afterwards.
	/// </summary>
	internal static unsafe void DestroyPtr(std.FileSchemeHandlerPtr* self)
	{
		delete((void*)*(ResourceManagement.FileSchemeHandler**)self);
	}

	internal static unsafe ResourceManagement.FileSchemeHandler* GetPtr(std.FileSchemeHandlerPtr* self)
	{
		return *(ResourceManagement.FileSchemeHandler**)self;
	}

	internal static unsafe ResourceManagement.FileSchemeHandler* DereferencePtr(std.FileSchemeHandlerPtr* self)
	{
		return *(ResourceManagement.FileSchemeHandler**)self;
	}

	/// <summary>
	/// Deletes the current handler only when it differs from _Ptr, so resetting to the same pointer
	/// keeps it alive. The new pointer is stored in either case.
	/// </summary>
	internal static unsafe void ResetPtr(std.FileSchemeHandlerPtr* self, ResourceManagement.FileSchemeHandler* _Ptr)
	{
		ResourceManagement.FileSchemeHandler* current = *(ResourceManagement.FileSchemeHandler**)self;
		if (_Ptr != current)
		{
			delete((void*)current);
		}
		*(ResourceManagement.FileSchemeHandler**)self = _Ptr;
	}

	/// <summary>
	/// Both iterators must share one non-null owning tree; otherwise _invalid_parameter_noinfo is
	/// invoked before the node pointers at offset 4 are compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIteratorNotEqual(std.rt.const_iterator* self, std.rt.const_iterator* _Right)
	{
		std.rt* container = *(std.rt**)self;
		if (container == null || container != *(std.rt**)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(std.sa._Node**)((byte*)self + 4) != *(std.sa._Node**)((byte*)_Right + 4);
	}

	/// <summary>
	/// Tree node layout as read by these accessors: left at 0, parent at 4, right at 8, value at
	/// 12, and single bytes at 44 and 45.
	/// </summary>
	internal static unsafe sbyte* NodeColor(std.sa._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 44);
	}

	internal static unsafe sbyte* NodeIsNil(std.sa._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 45);
	}

	/// <summary>
	/// Returns the same address as NodeValue, because the key is the first member of the value, as
	/// KeyOf also relies on.
	/// </summary>
	internal static unsafe std.WString* NodeKey(std.sa._Node* _Pnode)
	{
		return (std.WString*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.sa._Node** NodeLeft(std.sa._Node* _Pnode)
	{
		return (std.sa._Node**)_Pnode;
	}

	internal static unsafe std.sa._Node** NodeParent(std.sa._Node* _Pnode)
	{
		return (std.sa._Node**)((byte*)_Pnode + 4);
	}

	internal static unsafe std.sa._Node** NodeRight(std.sa._Node* _Pnode)
	{
		return (std.sa._Node**)((byte*)_Pnode + 8);
	}

	internal static unsafe std.rw* NodeValue(std.sa._Node* _Pnode)
	{
		return (std.rw*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// Wraps the node that cdw returns for _Keyval in an iterator. The owner is cleared first and
	/// set to self only after the null check, matching IteratorConstruct.
	/// </summary>
	internal static unsafe std.rt.iterator* ccz(std.rt* self, std.rt.iterator* result, std.WString* _Keyval)
	{
		std.sa._Node* node = cdw(self, _Keyval);
		*(std.rt**)result = null;
		*(std.sa._Node**)((byte*)result + 4) = node;
		if (self == null)
		{
			_invalid_parameter_noinfo();
		}
		*(std.rt**)result = self;
		return result;
	}

	/// <summary>
	/// The tree's head node is reached through offset 4; its left slot at offset 0 is returned
	/// here.
	/// </summary>
	internal static unsafe std.sa._Node** TreeLeftmostSlot(std.rt* self)
	{
		return (std.sa._Node**)*(byte**)((byte*)self + 4);
	}

	/// <summary>
	/// The right slot, at offset 8 of the same head node.
	/// </summary>
	internal static unsafe std.sa._Node** TreeRightmostSlot(std.rt* self)
	{
		return (std.sa._Node**)(*(byte**)((byte*)self + 4) + 8);
	}

	/// <summary>
	/// The parent slot, at offset 4 of the same head node.
	/// </summary>
	internal static unsafe std.sa._Node** TreeRootSlot(std.rt* self)
	{
		return (std.sa._Node**)(*(byte**)((byte*)self + 4) + 4);
	}

	internal static unsafe std.WString* KeyOf(std.rw* _Val)
	{
		return (std.WString*)_Val;
	}

	internal static unsafe std.sb* cdk(std.sb* self)
	{
		return self;
	}

	/// <summary>
	/// Frees only the node memory; count is ignored. Call NodeAllocatorDestroy first so the value
	/// at offset 12 is destroyed before the memory goes.
	/// </summary>
	internal static unsafe void NodeAllocatorDeallocate(std.si* self, std.sa._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void NodeAllocatorDestroy(std.si* self, std.sa._Node* _Ptr)
	{
		std.rw* value = (std.rw*)((byte*)_Ptr + 12);
		WStringDestruct((std.WString*)value);
	}

	internal static unsafe ResourceManagement.FileSchemeHandler* cdn(std.FileSchemeHandlerPtr* self)
	{
		return *(ResourceManagement.FileSchemeHandler**)self;
	}

	/// <summary>
	/// Stores the node before validating _Plist, so even on a null owner the node field is set. The
	/// owner at offset 0 is written last.
	/// </summary>
	internal static unsafe std.rt.iterator* IteratorConstruct(std.rt.iterator* self, std.sa._Node* _Pnode, std.rt* _Plist)
	{
		*(std.rt**)self = null;
		*(std.sa._Node**)((byte*)self + 4) = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(std.rt**)self = _Plist;
		return self;
	}

	/// <summary>
	/// Treats the iterator as a const_iterator, which shares its layout, and lets cej act on it.
	/// </summary>
	internal static unsafe std.rt.iterator* cdq(std.rt.iterator* self)
	{
		cej((std.rt.const_iterator*)self);
		return self;
	}

	/// <summary>
	/// Same shared-layout cast as cdq, delegating to cei.
	/// </summary>
	internal static unsafe std.rt.iterator* cdr(std.rt.iterator* self)
	{
		cei((std.rt.const_iterator*)self);
		return self;
	}

	/// <summary>
	/// Same owner check as ConstIteratorNotEqual, returning true when both refer to the same node.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ConstIteratorEqual(std.rt.const_iterator* self, std.rt.const_iterator* _Right)
	{
		std.rt* container = *(std.rt**)self;
		if (container == null || container != *(std.rt**)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(std.sa._Node**)((byte*)self + 4) == *(std.sa._Node**)((byte*)_Right + 4);
	}

	internal static unsafe std.sa._Node* ConstIteratorNode(std.rt.const_iterator* self)
	{
		return *(std.sa._Node**)((byte*)self + 4);
	}

	/// <summary>
	/// Returns a fixed constant that does not depend on the tree's contents; NodeAllocatorMaxSize
	/// returns the same value.
	/// </summary>
	internal static unsafe uint TreeMaxSize(std.rt* self)
	{
		return 134217727u;
	}

	internal static unsafe std.sj* cdy(std.sj* self, std.WStringLess* _Parg, std.sb* _Al)
	{
		return self;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.sb* cdk(std.sb* self, std.sb* other)
	{
		return self;
	}

	internal static unsafe void NodePointerAllocatorDestroy(std.sk* self, std.sa._Node** _Ptr)
	{
	}

	/// <summary>
	/// Const counterpart of IteratorConstruct. It has the same layout, owner at offset 0 and node at offset 4.
	/// </summary>
	internal static unsafe std.rt.const_iterator* ConstIteratorConstruct(std.rt.const_iterator* self, std.sa._Node* _Pnode, std.rt* _Plist)
	{
		*(std.rt**)self = null;
		*(std.sa._Node**)((byte*)self + 4) = _Pnode;
		if (_Plist == null)
		{
			_invalid_parameter_noinfo();
		}
		*(std.rt**)self = _Plist;
		return self;
	}

	internal static unsafe std.rt.const_iterator* ceb(std.rt.const_iterator* self)
	{
		cej(self);
		return self;
	}

	internal static unsafe std.rt.const_iterator* cec(std.rt.const_iterator* self)
	{
		cei(self);
		return self;
	}

	/// <summary>
	/// Zeroes the first 4 bytes of the object and returns it.
	/// </summary>
	internal static unsafe std.sl* ced(std.sl* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe std.sm* cef(std.sm* self, std.WStringLess* _Parg, std.sb* _Al)
	{
		return self;
	}

	internal static unsafe uint NodeAllocatorMaxSize(std.sb* self)
	{
		return 134217727u;
	}

	/// <summary>
	/// Frees a subtree without growing the stack for left links: it recurses into each node's right
	/// child, then moves to the left child in the loop. Each visited node has its value destroyed
	/// and its memory deleted. It stops at a node whose byte at offset 45 is nonzero, the flag
	/// NodeIsNil exposes, so such nodes are never freed.
	/// </summary>
	internal static unsafe void TreeErase(std.rt* self, std.sa._Node* _Rootnode)
	{
		std.sa._Node* node = _Rootnode;
		if (*((sbyte*)_Rootnode + 45) == 0)
		{
			std.si* allocator = (std.si*)((byte*)self + 1);
			do
			{
				// The right subtree is erased before the left link is read, so the current node is
				// still intact while its children are visited.
				TreeErase(self, *(std.sa._Node**)((byte*)node + 8));
				node = *(std.sa._Node**)node;
				// The left child was saved into node before this point, since the current node is
				// deleted next and its links can no longer be read.
				NodeAllocatorDestroy(allocator, _Rootnode);
				delete((void*)_Rootnode);
				_Rootnode = node;
			}
			while (*((sbyte*)node + 45) == 0);
		}
	}

	/// <summary>
	/// Returns self unchanged; the comparator and allocator arguments are not read.
	/// </summary>
	internal static unsafe std.sa* cen(std.sa* self, std.WStringLess* _Parg, std.sb* _Al)
	{
		return self;
	}
}
