using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.Common.PropertyConfiguration;

namespace torneTec.PlatformManagement.FeatureProvider
{
    /// <summary>
    /// Navigator nodes and their menu entries, added to the navigator by the ContextmenuProvider.
    /// </summary>
    public class NavigatorNodes
    {
        /// <summary>
        /// FeatureManager object
        /// </summary>
        private IFeatureManager m_FeatureManager;

        /// <summary>
        /// Handler of the menu entries of the nodes
        /// </summary>
        private IPNPropertyPages m_PropertyPages;

        /// <summary>
        /// Menu entries per node name
        /// </summary>
        private Dictionary<string, List<ContextMenuEntry>> m_MenuEntries;

        /// <summary>
        /// Command id of the next menu entry without one
        /// </summary>
        private int m_NextCmdId;

        private string m_SelectedNode;

        /// <summary>
        /// Constructor
        /// </summary>
        public NavigatorNodes(IFeatureManager featureManager, IPNPropertyPages propertyPages)
        {
            m_FeatureManager = featureManager;
            m_PropertyPages = propertyPages;
            m_MenuEntries = new Dictionary<string, List<ContextMenuEntry>>();
            m_NextCmdId = 1000;
            m_SelectedNode = "";
        }

        /// <summary>
        /// Handler of the menu entries of the nodes
        /// </summary>
        public IPNPropertyPages PropertyPages
        {
            get { return m_PropertyPages; }
        }

        /// <summary>
        /// Adds the menu entries of a .menu file on the nodes of a .nodes file
        /// </summary>
        /// <param name="nodesStream">Stream object of the .nodes file</param>
        /// <param name="menuStream">Stream object of the .menu file</param>
        /// <returns>Command ids of the menu entries in document order</returns>
        public List<int> CreateNodesFromResource(object nodesStream, object menuStream)
        {
            XmlDocument nodes = new XmlDocument();
            nodes.Load((Stream)nodesStream);
            List<string> nodeNames = new List<string>();
            foreach (XmlElement node in nodes.SelectNodes("//Node"))
            {
                nodeNames.Add(node.GetAttribute("Name"));
            }

            XmlDocument menu = new XmlDocument();
            menu.Load((Stream)menuStream);
            List<int> ret = new List<int>();
            AddMenuEntries(menu.DocumentElement, -1, nodeNames, ret);
            return ret;
        }

        /// <summary>
        /// Adds the menu entries below an element of a .menu file, with their hierarchical children
        /// </summary>
        private void AddMenuEntries(XmlElement parent, int parentMenuEntryId, List<string> nodeNames, List<int> cmdIds)
        {
            foreach (XmlElement element in parent.SelectNodes("MenuEntry"))
            {
                if (nodeNames.Contains(element.GetAttribute("Node")))
                {
                    ContextMenuEntry entry = new ContextMenuEntry();
                    entry.NodeName = element.GetAttribute("Node");
                    entry.ParentMenuEntryId = parentMenuEntryId;
                    entry.MenuEntryText = element.GetAttribute("Text");
                    entry.MenuEntryGUID = element.GetAttribute("GUID");
                    entry.MenuEntryStringID = element.GetAttribute("StringID");
                    if (element.HasAttribute("State"))
                    {
                        entry.MenuEntryState = int.Parse(element.GetAttribute("State"));
                    }
                    if (element.HasAttribute("Type"))
                    {
                        entry.MenuEntryType = int.Parse(element.GetAttribute("Type"));
                    }

                    int cmdId = AddMenuItem(entry);
                    cmdIds.Add(cmdId);
                    AddMenuEntries(element, cmdId, nodeNames, cmdIds);
                }
            }
        }

        /// <summary>
        /// Adds a menu entry to its node; an entry without command id gets the next free one
        /// </summary>
        /// <returns>Command id of the menu entry</returns>
        public int AddMenuItem(ContextMenuEntry menuEntry)
        {
            if (-1 == menuEntry.MenuEntryCmdId)
            {
                menuEntry.MenuEntryCmdId = m_NextCmdId;
            }
            m_NextCmdId = Math.Max(m_NextCmdId, menuEntry.MenuEntryCmdId + 1);
            GetMenuEntries(menuEntry.NodeName).Add(menuEntry);
            return menuEntry.MenuEntryCmdId;
        }

        /// <summary>
        /// Removes a menu entry from its node
        /// </summary>
        public void RemoveMenuItem(string nodeName, int parentMenuEntry, int menuEntry)
        {
            GetMenuEntries(nodeName).RemoveAll(e => e.ParentMenuEntryId == parentMenuEntry && e.MenuEntryCmdId == menuEntry);
        }

        /// <summary>
        /// Returns the menu entries of a node
        /// </summary>
        public List<ContextMenuEntry> GetMenuEntries(string nodeName)
        {
            if (!m_MenuEntries.ContainsKey(nodeName))
            {
                m_MenuEntries.Add(nodeName, new List<ContextMenuEntry>());
            }
            return m_MenuEntries[nodeName];
        }

        public string GetSelectedNode()
        {
            return m_SelectedNode;
        }

        public void SetSelectedNode(string nodeName)
        {
            m_SelectedNode = nodeName;
        }
    }
}
