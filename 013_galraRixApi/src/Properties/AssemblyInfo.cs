using System.Runtime.CompilerServices;

// The wrappers are internal; the tests reach them directly.
[assembly: InternalsVisibleTo("Tests")]
