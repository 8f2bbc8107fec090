// Stand-in for the host's SDK assembly torneTec.InterfaceDefinitions.PlatformManagement: only what the feature providers and the sample host call.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public interface IFeatureProvider
    {
        bool Create(object featureManager, object configuration);
        object Feature { get; }
        long VerifyConfiguration();
    }

    public interface IFeatureManager
    {
        object GetFeature(string featureName);
        string SelectedPlatform { get; }
        object GetPlatformObjectAccess();
    }

    public class ComponentStateEventArgs : EventArgs
    {
    }

    public interface IComponentStateEvents
    {
        event EventHandler<ComponentStateEventArgs> OnConnectToOtherComponents;
        event EventHandler<ComponentStateEventArgs> OnStartupCompleted;
        event EventHandler<ComponentStateEventArgs> OnStartShutDown;
        event EventHandler<ComponentStateEventArgs> OnRemoveComponentConnections;
    }

    public enum ComponentFailures
    {
        FailNo = 0,
        CreateFailed = 1
    }

    public static class PlatformManagementConstants
    {
        public const int s_PlatformManagement = 7;
        public const string s_FeatureProviderNavigator = "Navigator";
        public const string s_FeatureProviderContextmenuProvider = "ContextmenuProvider";
        public const string s_FeatureProviderPlatformDialogs = "PlatformDialogs";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetComponentName()
        {
            return Assembly.GetCallingAssembly().GetName().Name;
        }
    }

    public interface IContextMenuProvider
    {
        object InsertMenuEntriesFromStream(object nodesStream, object menuStream);
        int InsertMenuEntry(object menuEntry);
        void RegisterForMenuEntry(int menuID, object cmdHandler);
        void RemoveMenuEntry(string nodeName, int parentMenuEntry, int menuEntry);
        void UnregisterFromMenuEntry(int menuID);
        string GetSelectedPlatformNode();
    }

    public interface IMenuEntryCallback
    {
        void HandleMenuEntry(object nodes, string nodeType, int menuItemId, int menuCommand,
            ref object vaParam1, ref object vaParam2, ref object vaParam3, ref object pvaParam4);
        void GetMenuEntryState(object nodes, string nodeType, ref int menuItemId);
    }

    public interface IPlatformObject
    {
        string PoDisplayName { get; }
    }

    public interface IPlatformObjectAccess
    {
        IPlatformObject GetPlatformObject(string name);
    }

    public interface IPlatformDialogs
    {
        void HandleDeviceContextMenuEntry(IPlatformObject platformObject, string nodeType, int menuItemId);
    }
}

namespace torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces
{
    public interface IPlatformNode
    {
        object Source { get; }
    }

    public interface IHardwareTree
    {
        IPlatformObject OwnerPlatform { get; }
    }

    public interface IHardwareNode
    {
        string HardwareType { get; }
        IHardwareTree HardwareTree { get; }
    }
}
