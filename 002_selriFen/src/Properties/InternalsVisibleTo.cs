// The tabs' view models (TasksVM, SecurityVM, ...) are internal; the tests drive them.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
