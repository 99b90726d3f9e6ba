using System.Runtime.CompilerServices;

// The test project reaches the backup engine (DatabaseBackupPerformer) and the schema scripts directly.
[assembly: InternalsVisibleTo("Tests")]
