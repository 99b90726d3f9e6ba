using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.AccessControl;
using System.Security.Principal;
using ServiceClientCommon;
using Utils.Helpers;

internal sealed class IpcChannelConfigurator : IBardChannelConfigurator
{
    public override string GetChannelUri(int channelID) => 
        (ResourceStrings.GetString(1375644331) + channelID);

    public override IChannel ConfigureClientChannel()
    {
        Dictionary<string, object> properties = new Dictionary<string, object> {
            { 
                ResourceStrings.GetString(1375642946), ResourceStrings.GetString(1375642953) + Guid.NewGuid() },
            { 
                ResourceStrings.GetString(1375643000), ResourceStrings.GetString(1375642987) },
            { 
                ResourceStrings.GetString(1375642899), HostPort },
            { 
                ResourceStrings.GetString(1375642882), ResourceStrings.GetString(1375642936) },
            { 
                ResourceStrings.GetString(1375642924), ResourceStrings.GetString(1375643076) }
        };
        return new IpcClientChannel(properties, ClientChannelSinkProvider);
    }

    public override IChannel ConfigureServerChannel() => 
        this.ConfigureServerChannel(string.Empty);

    public override IChannel ConfigureServerChannel(string portName)
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        if (!string.IsNullOrEmpty(portName))
        {
            properties[ResourceStrings.GetString(1375642946)] = portName;
        }
        properties[ResourceStrings.GetString(1375643000)] = ResourceStrings.GetString(1375642987);
        properties[ResourceStrings.GetString(1375642899)] = HostPort;
        properties[ResourceStrings.GetString(1375642882)] = ResourceStrings.GetString(1375642936);
        CommonSecurityDescriptor securityDescriptor = CreateSecurityDescriptor();
        return new IpcServerChannel(properties, ServerChannelSinkProvider, securityDescriptor);
    }

    private static CommonSecurityDescriptor CreateSecurityDescriptor()
    {
        SecurityIdentifier window = WindowsPrincipalHelper.SecurityIdentifier;
        SecurityIdentifier identifier2 = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
        SecurityIdentifier identifier3 = new SecurityIdentifier(WellKnownSidType.NetworkSid, null);
        DiscretionaryAcl discretionaryAcl = new DiscretionaryAcl(false, false, 1);
        discretionaryAcl.AddAccess(AccessControlType.Deny, identifier3, 0x1f01ff, InheritanceFlags.None, PropagationFlags.None);
        discretionaryAcl.AddAccess(AccessControlType.Allow, identifier2, 0x1f01ff, InheritanceFlags.None, PropagationFlags.None);
        return new CommonSecurityDescriptor(false, false, ControlFlags.DiscretionaryAclPresent, identifier2, null, null, discretionaryAcl) { 
            Owner = window
        };
    }
}
