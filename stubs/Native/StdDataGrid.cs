// Stands in for the C++ standard library iterator and container types the data grid module names.
namespace std
{
    public unsafe struct ConstVbIterator { }
    public unsafe struct ConstVectorIterator { }
    public unsafe struct ContainerBase { }
    public unsafe struct ContainerBaseAux { }
    public unsafe struct HashIterator { }
    public unsafe struct IteratorBase { }
    public unsafe struct ListConstIterator { }
    public unsafe struct ListIterator { }
    public unsafe struct MapIterator { }
    public unsafe struct StringConstIterator { }
    public unsafe struct StringIterator { }
}
