using System.Runtime.CompilerServices;

// The tests drive the internal sessions, queues and tasks of the transfer engine.
[assembly: InternalsVisibleTo("Tests")]
