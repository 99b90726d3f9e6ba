using System.Runtime.CompilerServices;

// The restore chain and its view models are internal; the tests run the chain directly.
[assembly: InternalsVisibleTo("Tests")]
