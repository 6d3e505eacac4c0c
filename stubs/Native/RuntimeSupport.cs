// Stands in for the C++/CLI runtime start-up support types (RuntimeSupport) the data grid module names.
namespace RuntimeSupport
{
    public unsafe struct LanguageSupport { public System.IntPtr m_handle; }
    public unsafe struct Progress
    {
        public enum State { NotStarted = 0, Started = 1, Finished = 2 }
    }
    public unsafe struct ThisModule { }
}
