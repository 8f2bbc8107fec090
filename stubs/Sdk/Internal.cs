// Stand-in for the host's SDK assembly torneTec.InterfaceDefinitions.PlatformManagement.Internal: only what the feature providers and the sample host call.
using System;
using System.Collections.Generic;
using System.Xml;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;

namespace torneTec.InterfaceDefinitions.PlatformManagement.Internal
{
    public interface IContextMenuCallback
    {
        bool GetMenuItemEnabled(object source, int commandId);
        bool GetMenuItemVisible(object source, int commandId);
        int GetMenuItemImage(object source, int commandId);
        string GetMenuItemText(object source, int commandId);
        object InvokeMenuCommand(object source, int commandId);
    }

    public class MenuRequiredEventArgs : EventArgs
    {
        public MenuRequiredEventArgs(IHardwareNode hardwareNode)
        {
            HardwareNode = hardwareNode;
            MenuItems = new Dictionary<IContextMenuCallback, XmlDocument>();
        }

        public IHardwareNode HardwareNode { get; private set; }
        public Dictionary<IContextMenuCallback, XmlDocument> MenuItems { get; private set; }
    }

    public interface IProvideMenu
    {
        event EventHandler<MenuRequiredEventArgs> MenuItemsRequired;
    }

    public class PlatformNodeSelectedEventArgs : EventArgs
    {
        public PlatformNodeSelectedEventArgs(IPlatformNode node)
        {
            CurrentSelectedPlatformNode = node;
        }

        public IPlatformNode CurrentSelectedPlatformNode { get; private set; }
    }

    public interface ISelectPlatformNode
    {
        event EventHandler<PlatformNodeSelectedEventArgs> PlatformNodeSelected;
        void GetSelectedPlatformNode(out IPlatformObject selectedPlatform, out IPlatformNode clickedNode);
    }
}
