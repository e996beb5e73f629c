// Stand-in for the Windows Firewall type library (NetFwTypeLib, the COM interop of FirewallAPI.dll),
// which no package registry serves and which does not exist under Mono. It declares only the
// members that main_parent.toolStripButtonClick_Check reads. Nothing implements them: the program
// asks COM for "HNetCfg.FwPolicy2", which throws under Mono, and its catch shows that message.
using System.Collections;

namespace NetFwTypeLib
{
    public interface INetFwPolicy2
    {
        int CurrentProfileTypes { get; }
        INetFwRules Rules { get; }
    }

    public interface INetFwRules : IEnumerable
    {
    }

    public interface INetFwRule
    {
        string ApplicationName { get; }
        int Profiles { get; }
        NET_FW_ACTION_ Action { get; }
        bool Enabled { get; }
    }

    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK = 0,
        NET_FW_ACTION_ALLOW = 1,
        NET_FW_ACTION_MAX = 2
    }
}
