// Stands in for the C++/CLI module start-up support types (namespaces b and c) of the resource manager module.
namespace b
{
    public unsafe struct Progress
    {
        public enum State { }
    }
    public unsafe struct ExitCallbackList { }
}

namespace c
{
    public unsafe struct LoadingHelper { }
}
