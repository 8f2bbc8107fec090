// Stand-in for the torneTec platform management host program: loads both feature providers and plays the navigator, one command a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.PlatformManagement.FeatureProvider;

namespace SampleHost
{
    public class Host
    {
        public FeatureManager FeatureManager = new FeatureManager();
        public Navigator Navigator = new Navigator();
        public Client Client = new Client();
        public ContextmenuProvider Provider = new ContextmenuProvider();
        public NodeContextMenuProviderPrototype Prototype = new NodeContextMenuProviderPrototype();
        public Dictionary<string, HardwareNode> Nodes = new Dictionary<string, HardwareNode>();

        public Host()
        {
            PlatformGroup platform = new PlatformGroup("MultiProcessor");
            platform.Children.Add(new Device("Board1"));
            platform.Children.Add(new Device("Board2"));
            FeatureManager.Platforms.Add(platform);
            FeatureManager.SelectedPlatform = platform.PoDisplayName;
            FeatureManager.Features[PlatformManagementConstants.s_FeatureProviderNavigator] = Navigator;
            FeatureManager.Features[PlatformManagementConstants.s_FeatureProviderContextmenuProvider] = Navigator;
            FeatureManager.Features[PlatformManagementConstants.s_FeatureProviderPlatformDialogs] = new PlatformDialogs();
            foreach (string[] node in new[] { new[] { "Platform", "Platform" }, new[] { "Device", "Device" },
                new[] { "Board1", "ProcessorBoard" }, new[] { "Board2", "ProcessorBoard" } })
            {
                Nodes.Add(node[0], new HardwareNode(node[0], node[1], platform));
            }
            foreach (IFeatureProvider provider in new IFeatureProvider[] { Provider, Prototype })
            {
                bool created = provider.Create(FeatureManager, new XmlDocument().CreateElement("Configuration"));
                Console.WriteLine("{0}: Create {1}, VerifyConfiguration {2}", provider.GetType().Name, created,
                    provider.VerifyConfiguration());
            }
        }

        public void Execute(string line)
        {
            string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            IContextMenuProvider menus = (IContextMenuProvider)Provider.Feature;
            try
            {
                switch (a[0])
                {
                    case "insert":
                        using (Stream nodes = File.OpenRead(a[1]), menu = File.OpenRead(a[2]))
                        {
                            Console.WriteLine("ids: {0}", string.Join(" ", (List<int>)menus.InsertMenuEntriesFromStream(nodes, menu)));
                        }
                        break;
                    case "add":
                        ContextMenuEntry entry = new ContextMenuEntry();
                        entry.NodeName = a[1];
                        entry.ParentMenuEntryId = int.Parse(a[2]);
                        entry.MenuEntryText = string.Join(" ", a.Skip(3));
                        Console.WriteLine("id: {0}", menus.InsertMenuEntry(entry));
                        break;
                    case "register":
                        menus.RegisterForMenuEntry(int.Parse(a[1]), Client);
                        break;
                    case "unregister":
                        menus.UnregisterFromMenuEntry(int.Parse(a[1]));
                        break;
                    case "remove":
                        menus.RemoveMenuEntry(a[1], int.Parse(a[2]), int.Parse(a[3]));
                        break;
                    case "select":
                        Navigator.Select(Nodes[a[1]]);
                        IPlatformObject platform = Prototype.GetSelectedPlatform();
                        Console.WriteLine("selected node: {0}, platform: {1}", menus.GetSelectedPlatformNode(),
                            null == platform ? "none" : platform.PoDisplayName);
                        break;
                    case "menu":
                        ShowMenu(Nodes[a[1]]);
                        break;
                    case "click":
                        Click(Nodes[a[1]], int.Parse(a[2]), a.Length > 3 ? a[3] : null);
                        break;
                    default:
                        throw new FormatException();
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException ||
                e is KeyNotFoundException || e is IOException || e is XmlException)
            {
                Console.WriteLine("usage: insert <nodes file> <menu file> | add <node> <parent id> <text> | register <id> | " +
                    "unregister <id> | remove <node> <parent id> <id> | select <node> | menu <node> | click <node> <id> [<device>] | quit");
            }
        }

        private void ShowMenu(HardwareNode node)
        {
            foreach (ContextMenuEntry entry in Navigator.Parent.GetMenuEntries(node.Name))
            {
                int state = entry.MenuEntryCmdId;
                Navigator.Parent.PropertyPages.GetMenuEntryState(node.Name, ref state);
                Console.WriteLine("entry {0} \"{1}\" parent {2} type {3} state {4}", entry.MenuEntryCmdId, entry.MenuEntryText,
                    entry.ParentMenuEntryId, entry.MenuEntryType, state == entry.MenuEntryCmdId ? entry.MenuEntryState : state);
            }
            foreach (KeyValuePair<int, IContextMenuCallback> item in Navigator.CollectMenuItems(node))
            {
                Console.WriteLine("item {0} \"{1}\" enabled {2} visible {3} image {4}", item.Key,
                    item.Value.GetMenuItemText(node, item.Key), item.Value.GetMenuItemEnabled(node, item.Key),
                    item.Value.GetMenuItemVisible(node, item.Key), item.Value.GetMenuItemImage(node, item.Key));
            }
        }

        private void Click(HardwareNode node, int id, string device)
        {
            Dictionary<int, IContextMenuCallback> items = Navigator.CollectMenuItems(node);
            if (items.ContainsKey(id))
            {
                Console.WriteLine("item {0}: {1}", id, items[id].InvokeMenuCommand(node, id) ?? "null");
                return;
            }
            object param1 = device, param2 = null != device, param3 = null, param4 = null;
            Navigator.Parent.PropertyPages.ExecuteMenuCommand(node.Name, 0, id, ref param1, ref param2, ref param3, ref param4);
        }

        public void Stop()
        {
            FeatureManager.Stop();
            Prototype.Dispose();
            Console.WriteLine("stopped");
        }

        public static void Main()
        {
            Host host = new Host();
            host.FeatureManager.Start();
            string line;
            while (null != (line = Console.ReadLine()) && "quit" != line.Trim())
            {
                host.Execute(line);
            }
            host.Stop();
        }
    }
}
