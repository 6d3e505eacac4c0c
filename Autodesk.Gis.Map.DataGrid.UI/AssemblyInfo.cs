using System.Runtime.CompilerServices;

// The tests drive the internal grid and joins classes as the host joins them.
[assembly: InternalsVisibleTo("Tests")]
