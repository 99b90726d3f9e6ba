/*
 * Builds both SSO login requests from one set of values. The same context, version and language go
 * into LoginSSO and ForceLoginSSO, and only the forced request gets loSid.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;

internal sealed class SsoLoginHolder
{
    private readonly LoginSSO login;
    private readonly ForceLoginSSO forceLogin;

    public SsoLoginHolder(ContextSSO context, string version, string language, string loSid)
    {
        login = new LoginSSO();
        login.Context = context;
        login.Version = version;
        login.Language = language;
        forceLogin = new ForceLoginSSO();
        forceLogin.ctx = context;
        forceLogin.ver = version;
        forceLogin.lang = language;
        forceLogin.loSid = loSid;
    }

    /// <summary>
    /// Which request a holder yields depends on the target type of the conversion; each conversion
    /// returns an object built once in the constructor.
    /// </summary>
    public static implicit operator LoginSSO(SsoLoginHolder holder)
    {
        return holder.login;
    }

    public static implicit operator ForceLoginSSO(SsoLoginHolder holder)
    {
        return holder.forceLogin;
    }
}
