using System.Runtime.CompilerServices;

// The test project reaches the log writer and the chron servants' planning directly.
[assembly: InternalsVisibleTo("Tests")]
