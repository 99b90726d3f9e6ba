using System.Runtime.CompilerServices;

// The tests drive the internal shell-pipe reader, handlers and receive buffer, and the error-code mapping.
[assembly: InternalsVisibleTo("Tests")]
