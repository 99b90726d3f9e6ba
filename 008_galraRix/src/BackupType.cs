/*
 * Defines backup kinds with fixed numeric codes: Full is 1 and Differential is 5, so casts to and
 * from int keep exactly these values.
 */
using Microsoft.SqlServer.Management.Smo;
using JalraNia.FunctionalSubsystems.DatabaseBackup;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Interfaces;
using JalraNia.TaskScheduler;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using galraRix.Utils;

namespace galraRix
{
    enum BackupType
    {
        Full = 1,
        Differential = 5,
    }
}
