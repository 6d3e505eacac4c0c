// Stands in for the C++ standard library types (std) that the parts use only through pointers.
namespace std
{
    public unsafe struct _Container_base { }
    public unsafe struct _Different_checked_iterator_base_type_tag { }
    public unsafe struct _Iterator_base { }
    public unsafe struct _Range_checked_iterator_tag { }
    public unsafe struct _Scalar_ptr_iterator_tag { }
    public unsafe struct _Unchanged_checked_iterator_base_type_tag { }
    public unsafe struct _Undefined_move_tag { }
    public unsafe struct CharString { }
    public unsafe struct bidirectional_iterator_tag { }
    public unsafe struct WString { }
    public unsafe struct OutputStream
    {
        public unsafe struct sentry { }
    }
    public unsafe struct ko
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct ResourceVectorIterator { }
    public unsafe struct ResourceVectorConstIterator { }
    public unsafe struct WStringLess { }
    public unsafe struct kw { }
    public unsafe struct ResourceVector { }
    public unsafe struct ResourcePointerAllocator { }
    public unsafe struct le
    {
        public unsafe struct _Node { }
    }
    public unsafe struct lf { }
    public unsafe struct lm { }
    public unsafe struct ResourceVectorVal { }
    public unsafe struct lo { }
    /// <summary>
    /// The real std::logic_error derives from std::exception and keeps a message that what()
    /// returns. This empty struct has no base, message or members, so code can only use pointers to
    /// it.
    /// </summary>
    public unsafe struct logic_error { }
    public unsafe struct lq { }
    public unsafe struct lr { }
    public unsafe struct ls { }
    public unsafe struct lt { }
    public unsafe struct lu { }
    public unsafe struct FactoryPair { }
    public unsafe struct mc
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct ResourceTypeMap
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct me
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct ListenerSet
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct mg { }
    public unsafe struct mh { }
    public unsafe struct MetaDataVectorIterator { }
    public unsafe struct WStringSet
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct ResourceTypeLess { }
    public unsafe struct ListenerLess { }
    public unsafe struct mv { }
    public unsafe struct mw { }
    public unsafe struct mz { }
    public unsafe struct na { }
    public unsafe struct nd { }
    public unsafe struct ResourceResolverPtr { }
    public unsafe struct nl { }
    public unsafe struct MetaDataVector { }
    public unsafe struct nq { }
    public unsafe struct MetaDataPointerAllocator { }
    public unsafe struct nx { }
    public unsafe struct oc
    {
        public unsafe struct _Node { }
    }
    public unsafe struct od { }
    public unsafe struct om
    {
        public unsafe struct _Node { }
    }
    public unsafe struct oo { }
    public unsafe struct ox
    {
        public unsafe struct _Node { }
    }
    public unsafe struct oy { }
    public unsafe struct pg
    {
        public unsafe struct _Node { }
    }
    public unsafe struct pi { }
    public unsafe struct po
    {
        public unsafe struct _Node { }
    }
    public unsafe struct pp { }
    public unsafe struct pw { }
    public unsafe struct px { }
    public unsafe struct py { }
    public unsafe struct pz { }
    public unsafe struct qa { }
    public unsafe struct qc { }
    public unsafe struct qd { }
    public unsafe struct qf { }
    public unsafe struct qg { }
    public unsafe struct qi { }
    public unsafe struct qj { }
    public unsafe struct ql { }
    public unsafe struct qm { }
    public unsafe struct qn
    {
        public unsafe struct _Node { }
    }
    public unsafe struct qp { }
    public unsafe struct qq { }
    public unsafe struct qs { }
    public unsafe struct qt { }
    public unsafe struct random_access_iterator_tag { }
    public unsafe struct ResourceServicePair { }
    public unsafe struct rt
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    /// <summary>
    /// In the library, std::runtime_error carries a message and an exception base, as logic_error
    /// does. This stub holds neither.
    /// </summary>
    public unsafe struct runtime_error { }
    public unsafe struct rv { }
    public unsafe struct rw { }
    public unsafe struct rx { }
    public unsafe struct FileSchemeHandlerPtr { }
    public unsafe struct sa
    {
        public unsafe struct _Node { }
    }
    public unsafe struct sb { }
    public unsafe struct si { }
    public unsafe struct sj { }
    public unsafe struct sk { }
    public unsafe struct sl { }
    public unsafe struct sm { }
}
