using System.Runtime.CompilerServices;

// The tests call the dialog's internal logic directly.
[assembly: InternalsVisibleTo("Tests")]
