// Stand-in for the torneTec platform management host: its feature manager, navigator, platform dialogs and one platform.
using System;
using System.Collections.Generic;
using System.Xml;
using DEVICELib;
using torneTec.Common.PlatformNavigator;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.FeatureProvider;

namespace SampleHost
{
    public class Device : IPlatformObject
    {
        public Device(string name)
        {
            PoDisplayName = name;
        }

        public string PoDisplayName { get; private set; }
    }

    public class PlatformGroup : Device, IPlatformGroup
    {
        public List<IPlatformObject> Children = new List<IPlatformObject>();

        public PlatformGroup(string name) : base(name)
        {
        }

        public IEnumerable<IPlatformObject> GetChildren()
        {
            return Children;
        }
    }

    public class HardwareNode : IPlatformNode, IHardwareNode, IHardwareTree
    {
        public HardwareNode(string name, string hardwareType, IPlatformObject ownerPlatform)
        {
            Name = name;
            HardwareType = hardwareType;
            OwnerPlatform = ownerPlatform;
        }

        public string Name { get; private set; }
        public string HardwareType { get; private set; }
        public IPlatformObject OwnerPlatform { get; private set; }
        public object Source { get { return this; } }
        public IHardwareTree HardwareTree { get { return this; } }
    }

    public class FeatureManager : IFeatureManager, IComponentStateEvents, IPlatformObjectAccess
    {
        public Dictionary<string, object> Features = new Dictionary<string, object>();
        public List<IPlatformObject> Platforms = new List<IPlatformObject>();

        public event EventHandler<ComponentStateEventArgs> OnConnectToOtherComponents;
        public event EventHandler<ComponentStateEventArgs> OnStartupCompleted;
        public event EventHandler<ComponentStateEventArgs> OnStartShutDown;
        public event EventHandler<ComponentStateEventArgs> OnRemoveComponentConnections;

        public string SelectedPlatform { get; set; }

        public object GetFeature(string featureName)
        {
            return Features.ContainsKey(featureName) ? Features[featureName] : null;
        }

        public object GetPlatformObjectAccess()
        {
            return this;
        }

        public IPlatformObject GetPlatformObject(string name)
        {
            return Platforms.Find(p => p.PoDisplayName == name);
        }

        public void Start()
        {
            Raise(OnConnectToOtherComponents);
            Raise(OnStartupCompleted);
        }

        public void Stop()
        {
            Raise(OnStartShutDown);
            Raise(OnRemoveComponentConnections);
        }

        private void Raise(EventHandler<ComponentStateEventArgs> handler)
        {
            if (null != handler)
            {
                handler(this, new ComponentStateEventArgs());
            }
        }
    }

    public class Navigator : IPlatformNavigatorProvider, IPlatformNavigator2, ISelectPlatformNode, IProvideMenu
    {
        private Dictionary<int, IPNCallBack> m_Listeners = new Dictionary<int, IPNCallBack>();
        private int m_NextCookie = 1;
        private HardwareNode m_Selected;

        public NavigatorNodes Parent { get; private set; }

        public event EventHandler<PlatformNodeSelectedEventArgs> PlatformNodeSelected;
        public event EventHandler<MenuRequiredEventArgs> MenuItemsRequired;

        public object GetNavigatorController()
        {
            return this;
        }

        public void AddParent(object parent)
        {
            Parent = (NavigatorNodes)parent;
            Console.WriteLine("navigator: nodes added");
        }

        public int AddEventListener(object listener)
        {
            m_Listeners.Add(m_NextCookie, (IPNCallBack)listener);
            Console.WriteLine("navigator: listener {0} added", m_NextCookie);
            return m_NextCookie++;
        }

        public void RemoveEventListener(int cookie)
        {
            Console.WriteLine("navigator: listener {0} removed: {1}", cookie, m_Listeners.Remove(cookie));
        }

        public void Select(HardwareNode node)
        {
            m_Selected = node;
            foreach (IPNCallBack listener in m_Listeners.Values)
            {
                listener.OnEvent((long)ContextMenuNodeEvents.NodeSelect, node.Name, null, null);
            }
            if (null != PlatformNodeSelected)
            {
                PlatformNodeSelected(this, new PlatformNodeSelectedEventArgs(node));
            }
        }

        public void GetSelectedPlatformNode(out IPlatformObject selectedPlatform, out IPlatformNode clickedNode)
        {
            clickedNode = m_Selected;
            selectedPlatform = null == m_Selected ? null : m_Selected.OwnerPlatform;
        }

        public Dictionary<int, IContextMenuCallback> CollectMenuItems(HardwareNode node)
        {
            MenuRequiredEventArgs e = new MenuRequiredEventArgs(node);
            if (null != MenuItemsRequired)
            {
                MenuItemsRequired(this, e);
            }
            Dictionary<int, IContextMenuCallback> items = new Dictionary<int, IContextMenuCallback>();
            foreach (KeyValuePair<IContextMenuCallback, XmlDocument> menu in e.MenuItems)
            {
                foreach (XmlElement item in menu.Value.SelectNodes("//MenuItem"))
                {
                    items[int.Parse(item.GetAttribute("CommandId"))] = menu.Key;
                }
            }
            return items;
        }
    }

    public class PlatformDialogs : IPlatformDialogs
    {
        public void HandleDeviceContextMenuEntry(IPlatformObject platformObject, string nodeType, int menuItemId)
        {
            Console.WriteLine("platform dialogs: menu entry {0} on {1} for {2}", menuItemId, nodeType,
                null == platformObject ? "none" : platformObject.PoDisplayName);
        }
    }

    public class Client : IMenuEntryCallback
    {
        private HashSet<int> m_Checked = new HashSet<int>();

        public void HandleMenuEntry(object nodes, string nodeType, int menuItemId, int menuCommand,
            ref object vaParam1, ref object vaParam2, ref object vaParam3, ref object pvaParam4)
        {
            if (!m_Checked.Remove(menuItemId))
            {
                m_Checked.Add(menuItemId);
            }
            Console.WriteLine("client: menu entry {0} on {1}, selected node {2}", menuItemId, nodeType,
                ((NavigatorNodes)nodes).GetSelectedNode());
        }

        public void GetMenuEntryState(object nodes, string nodeType, ref int menuItemId)
        {
            menuItemId = m_Checked.Contains(menuItemId) ? 3 : 1;
        }
    }
}
