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
    public unsafe struct av { }
    public unsafe struct bidirectional_iterator_tag { }
    public unsafe struct br { }
    public unsafe struct ce
    {
        public unsafe struct sentry { }
    }
    public unsafe struct ko
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct kp { }
    public unsafe struct kr { }
    public unsafe struct ku { }
    public unsafe struct kw { }
    public unsafe struct lb { }
    public unsafe struct lc { }
    public unsafe struct le
    {
        public unsafe struct _Node { }
    }
    public unsafe struct lf { }
    public unsafe struct lm { }
    public unsafe struct ln { }
    public unsafe struct lo { }
    public unsafe struct logic_error { }
    public unsafe struct lq { }
    public unsafe struct lr { }
    public unsafe struct ls { }
    public unsafe struct lt { }
    public unsafe struct lu { }
    public unsafe struct lv { }
    public unsafe struct mc
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct md
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct me
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct mf
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct mg { }
    public unsafe struct mh { }
    public unsafe struct mi { }
    public unsafe struct mj
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct mm { }
    public unsafe struct mn { }
    public unsafe struct mv { }
    public unsafe struct mw { }
    public unsafe struct mz { }
    public unsafe struct na { }
    public unsafe struct nd { }
    public unsafe struct nh { }
    public unsafe struct nl { }
    public unsafe struct np { }
    public unsafe struct nq { }
    public unsafe struct nv { }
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
    public unsafe struct rg { }
    public unsafe struct rt
    {
        public unsafe struct const_iterator { }
        public unsafe struct iterator { }
    }
    public unsafe struct runtime_error { }
    public unsafe struct rv { }
    public unsafe struct rw { }
    public unsafe struct rx { }
    public unsafe struct rz { }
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
