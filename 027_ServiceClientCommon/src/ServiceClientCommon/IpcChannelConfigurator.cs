using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.AccessControl;
using System.Security.Principal;
using IBardCore;
using Utils.Helpers;

namespace ServiceClientCommon
{
    class IpcChannelConfigurator : IBardChannelConfigurator
    {
        public override string GetChannelUri(int port)
        {
            // The port name the server channel takes (HostPort), so both ends name the same pipe.
            return "ipc://" + PortFormatter.FormatHostPort(port);
        }

        public IpcChannelConfigurator(int port) : base(port) { }

        public override IChannel ConfigureClientChannel()
        {
            IDictionary props = new Hashtable();
            // The GUID suffix keeps channel names distinct, because Remoting refuses to register a
            // second channel under a name already in use, so two clients in one process would
            // otherwise clash.
            props["name"] = Language.Resource.AppName + "_" + Guid.NewGuid();
            props["priority"] = "1";
            props["portName"] = HostPort;
            props["exclusiveAddressUse"] = "false";
            // The value is in milliseconds, so a connection attempt gives up after 20 seconds.
            props["connectiontimeout"] = "20000";

            var c = new IpcClientChannel(props, ClientChannelSinkProvider);
            return c;
        }

        public override IChannel ConfigureServerChannel()
        {
            return this.ConfigureServerChannel(string.Empty);
        }

        public override IChannel ConfigureServerChannel(string customChannelName)
        {
            IDictionary props = new Hashtable();
            // With no name key, the channel keeps its built-in default name, so null and empty
            // both fall back to it.
            if (!string.IsNullOrEmpty(customChannelName))
            {
                props["name"] = customChannelName;
            }

            props["priority"] = "1";
            props["portName"] = HostPort;
            props["exclusiveAddressUse"] = "false";

            // Mono lacks the constructor with a security descriptor (and Windows SIDs): there the
            // pipe gets no descriptor. Kept in its own method so Mono never compiles that call.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return new IpcServerChannel(props, ServerChannelSinkProvider);
            }
            return CreateSecuredServerChannel(props);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IChannel CreateSecuredServerChannel(IDictionary props)
        {
            CommonSecurityDescriptor cds = GetCDS();

            var c = new IpcServerChannel(props, ServerChannelSinkProvider, cds);
            return c;
        }

        private static CommonSecurityDescriptor GetCDS()
        {
            SecurityIdentifier owner = WindowsPrincipalHelper.SecurityIdentifier;
            SecurityIdentifier authenticatedUsersSid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
            SecurityIdentifier networkUserSid = new SecurityIdentifier(WellKnownSidType.NetworkSid, null);

            // The deny entry for the network SID wins over the allow for authenticated users, so a
            // network logon, which carries both SIDs, is still refused.
            DiscretionaryAcl dacl = new DiscretionaryAcl(false, false, 1);
            // deny pipe access for network users
            dacl.AddAccess(AccessControlType.Deny, networkUserSid, 2032031, InheritanceFlags.None, PropagationFlags.None);
            dacl.AddAccess(AccessControlType.Allow, authenticatedUsersSid, 2032031, InheritanceFlags.None, PropagationFlags.None);

            // Authenticated users is passed as owner only to build the descriptor, and the next
            // line replaces it with the SID from WindowsPrincipalHelper; no group or system ACL is
            // set.
            var cds = new CommonSecurityDescriptor(false, false, ControlFlags.DiscretionaryAclPresent, authenticatedUsersSid, null, null, dacl);
            cds.Owner = owner;
            return cds;
        }
    }
}
