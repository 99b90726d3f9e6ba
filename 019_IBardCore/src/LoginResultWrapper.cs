/*
 * Exposes a single-sign-on login result through the FileItemBase accessors. Each override returns
 * one LoginResult field under a different name: for example, GetSizeInBytes returns UserId,
 * GetName returns uhash and IsFolder returns compressav. Both SSO response kinds convert
 * implicitly and store the same kind of loginResult. Only GetComputers and GetRemotePath reshape
 * the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalvoRix.Paths;
using IBardCore.OnlineBackup;

internal sealed class LoginResultWrapper : FileItemBase
{
    private readonly LoginResult loginResult;

    /// <summary>
    /// LoginSSOResponse supplies its error as Error and ForceLoginSSOResponse as err, and both feed
    /// the same base.
    /// </summary>
    private LoginResultWrapper(LoginSSOResponse response) : base(response.Error)
    {
        loginResult = response.loginResult;
    }

    private LoginResultWrapper(ForceLoginSSOResponse response) : base(response.err)
    {
        loginResult = response.loginResult;
    }

    public static implicit operator LoginResultWrapper(LoginSSOResponse response)
    {
        return new LoginResultWrapper(response);
    }

    public static implicit operator LoginResultWrapper(ForceLoginSSOResponse response)
    {
        return new LoginResultWrapper(response);
    }

    public override long GetSizeInBytes()
    {
        return loginResult.UserId;
    }

    public override string GetName()
    {
        return loginResult.uhash;
    }

    public override DateTime GetExpiryDate()
    {
        return loginResult.ExpiryDate;
    }

    public override string GetFullPath()
    {
        return loginResult.info;
    }

    public override string GetDisplayName()
    {
        return loginResult.Version;
    }

    public override bool IsReadOnly()
    {
        return loginResult.verav;
    }

    public override bool IsHidden()
    {
        return loginResult.sqlav;
    }

    public override bool IsFolder()
    {
        return loginResult.compressav;
    }

    public override string GetParentPath()
    {
        return loginResult.login;
    }

    public override string GetExtension()
    {
        return loginResult.Email;
    }

    public override bool CanRead()
    {
        return loginResult.IsAdmin;
    }

    public override bool CanWrite()
    {
        return loginResult.CanAccess;
    }

    public override bool IsPartner()
    {
        return loginResult.PasswordAuth;
    }

    public override bool IsShared()
    {
        return loginResult.Encryption;
    }

    public override bool IsSynchronized()
    {
        return loginResult.TwoWayStorage;
    }

    public override bool IsLocked()
    {
        return loginResult.FacebookEnabled;
    }

    public override bool IsOnline()
    {
        return loginResult.NotifyChanges;
    }

    public override bool IsApiEnabled()
    {
        return loginResult.ApiEnabled;
    }

    public override long GetRevision()
    {
        return loginResult.MaxFileSize;
    }

    public override int GetPriority()
    {
        return loginResult.MaxSessionAttempts;
    }

    public override short GetFlags()
    {
        return loginResult.ValidityLevel;
    }

    public override string[] GetTags()
    {
        return loginResult.rs;
    }

    public override string[] GetAliases()
    {
        return loginResult.ws;
    }

    public override string[] GetChildNames()
    {
        return loginResult.es;
    }

    public override string[] GetPathSegments()
    {
        return loginResult.sa;
    }

    public override IDictionary<string, string> GetComputers()
    {
        // Maps each computer's Serial to its Name, storing a null Name as an empty string; a null
        // ses gives an empty dictionary.
        IDictionary<string, string> computers = new Dictionary<string, string>();
        if (loginResult.ses != null)
        {
            foreach (Computer computer in loginResult.ses)
            {
                // Dictionary.Add throws ArgumentException on a repeated Serial and
                // ArgumentNullException on a null one.
                computers.Add(computer.Serial, computer.Name == null ? string.Empty : computer.Name);
            }
        }

        return computers;
    }

    public override IBardVisualRemotePath GetRemotePath()
    {
        // With no home segments the result is null rather than an empty path.
        if (loginResult.home == null)
        {
            return null;
        }

        // Starts from an empty path and keeps each value Combine returns, so every step builds on
        // the previous one.
        IBardVisualRemotePath path = new IBardVisualRemotePath();
        // Segments are combined last to first: home {a, b, c} is combined as c, then b, then a.
        foreach (string segment in loginResult.home.Reverse())
        {
            path = path.Combine(segment);
        }

        return path;
    }
}
