using System.Runtime.CompilerServices;

// The tests drive the program's internal classes (HostProcess, the administrator, the API).
[assembly: InternalsVisibleTo("Tests")]
