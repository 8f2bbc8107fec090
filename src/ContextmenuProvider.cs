using System;
using System.Collections.Generic;
using System.Windows.Forms;



using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.Common.MessageHandler;
using torneTec.Common.PlatformNavigator;
using torneTec.Common.PropertyConfiguration;

using DEVICELib;
using System.Xml;
using torneTec.PlatformManagement.FeatureProvider.Messages;

//////////////////////////////////////////////////////////////////////////
// Platform Management Sample Host
// ContextmenuProvider.cs : Implementation of ContextmenuProvider
//////////////////////////////////////////////////////////////////////////

namespace torneTec.PlatformManagement.FeatureProvider
{
    /// <summary>
    /// ContextmenuProvider implements the platform management feature ContextMenus.

    /// </summary>
    public class ContextmenuProvider : IFeatureProvider, IContextMenuProvider,
        IPNCallBack,  IPNPropertyPages
    {
        /// <summary>
        /// Parsed once per type from a resource string. A non-numeric value makes int.Parse throw,
        /// which surfaces as a TypeInitializationException on first use of the class.
        /// </summary>
        private static int s_subModuleID = int.Parse(torneTec.PlatformManagement.FeatureProvider.Properties.Resources.IDS_SUBMODULENUMBER);

        /// <summary>
        /// FeatureManager object
        /// </summary>
        private IFeatureManager m_FeatureManager;

        /// <summary>
        /// Configuration section of the platform XML configuration file
        /// </summary>
        private XmlElement m_Configuration;

        /// <summary>
        /// Navigator node object
        /// </summary>
        private NavigatorNodes m_Nodes;

        /// <summary>
        /// MessageHandler object
        /// </summary>
        private IMessageHandler m_MsgHandler;

        /// <summary>
        /// Maps menu command ids to handler objects. ExecuteMenuCommand and GetMenuEntryState use
        /// an entry only if it implements IMenuEntryCallback.
        /// </summary>
        private Dictionary<int, object> m_MenuEntryHandler;

        /// <summary>
        /// Cookie of the navigator event listener registration
        /// </summary>
        private int m_NavigatorCookie;

        /// <summary>
        /// Constructor
        /// </summary>
        public ContextmenuProvider()
        {
            // -1 marks that no navigator event listener has been registered yet.
            m_NavigatorCookie = -1;
            m_Configuration = null;
            m_FeatureManager = null;
            m_Nodes = null;
            m_MenuEntryHandler = new Dictionary<int, object>();

            //Create a MessageHanlder object for the ContextmenuProvider component
            m_MsgHandler = MessageHandlerFactory.CreateMessageHandler(PlatformManagementConstants.s_PlatformManagement,
                s_subModuleID, PlatformManagementConstants.GetComponentName());
        }

        #region IFeatureProvider implementation

        /// <summary>
        /// Initializes the FeatureProvider with framework instance and
        /// configuration section of the XML configuration file.
        /// </summary>
        /// <param name="featureManager">FeatureManager instance</param>
        /// <param name="configuration">XML configuration element</param>
        /// <returns>true=success, false=failed</returns>
        public bool Create(object featureManager,
            object configuration)
        {
            m_Configuration = (XmlElement)configuration;
            m_FeatureManager = (IFeatureManager)featureManager;
            m_Nodes = new NavigatorNodes(m_FeatureManager, this);

            //connect to the events
            IComponentStateEvents poStates = (IComponentStateEvents)m_FeatureManager;
            if (null != poStates)
            {
                // Attaching to the navigator is deferred to the startup-completed handler rather
                // than done here.
                poStates.OnStartupCompleted += poStates_OnStartupCompleted;
                poStates.OnStartShutDown += poStates_OnStartShutDown;
            }
            else
            {
                if (null != m_MsgHandler)
                {
                    IDS_CONNECT_FAILED cf = new IDS_CONNECT_FAILED();
                    m_MsgHandler.SubmitChildMessage(cf.MessageCode, cf.Severity,
                        cf.DialogFormat, cf.Parameters);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the feature which was created by Create()
        /// </summary>
        public object Feature
        {
            get
            {
                // The provider itself is the feature, so callers cast this object to
                // IContextMenuProvider.
                return this;
            }
        }

        /// <summary>
        /// This function verifies the FeatureProvider configuration
        /// section before Create() is called
        /// </summary>
        public Int64 VerifyConfiguration()
        {
            // Reports CreateFailed unless Create has run and shutdown has not yet cleared these
            // fields.
            if (null == m_FeatureManager ||
              null == m_Nodes)
            {
                return (Int64)ComponentFailures.CreateFailed;
            }

            return (Int64)ComponentFailures.FailNo;
        }
        #endregion

        /// <summary>
        /// Handler for the OnStartupCompleted event
        /// </summary>
        /// <param name="sender">As given from the event</param>
        /// <param name="e">As given from the event</param>
        private void poStates_OnStartupCompleted(object sender, ComponentStateEventArgs e)
        {
            //add node to navigator
            if (null != m_FeatureManager)
            {
                IPlatformNavigatorProvider poNavigator = m_FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderNavigator) as IPlatformNavigatorProvider;
                if (null != poNavigator)
                {
                    object po = poNavigator.GetNavigatorController();
                    if (null != po)
                    {
                        IPlatformNavigator2 naviController = po as IPlatformNavigator2;

                        if (null != naviController)
                        {
                            // The node tree is added before the listener is registered. The
                            // returned cookie is kept so shutdown can unregister the listener.
                            naviController.AddParent(m_Nodes);
                            m_NavigatorCookie = naviController.AddEventListener(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the OnStartShutDown event
        /// </summary>
        /// <param name="sender">As given from the event</param>
        /// <param name="e">As given from the event</param>
        internal void poStates_OnStartShutDown(object sender, ComponentStateEventArgs e)
        {
            //remove node from navigator
            if (null != m_FeatureManager)
            {
                object poNavigator = m_FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderNavigator);

                if (null != poNavigator)
                {
                    IPlatformNavigator2 naviController = poNavigator as IPlatformNavigator2;
                    if (null != naviController)
                    {
                        naviController.RemoveEventListener(m_NavigatorCookie);
                    }
                }
            }
            // After this, InsertMenuEntry returns -1, InsertMenuEntriesFromStream returns null,
            // RemoveMenuEntry does nothing, and VerifyConfiguration reports CreateFailed.
            m_FeatureManager = null;
            m_Nodes = null;
        }

        #region IContextMenuProvider implementation

        /// <summary>
        /// Inserts menu entries of .nodes and .menu files from stream
        /// This Function will be called by the navigator
        /// </summary>
        /// <param name="nodesStream">Stream object of the .nodes file</param>
        /// <param name="menuStream">Stream object of the .menu file</param>
        /// <returns>Command ids of the menu entries in format List<int></returns>
        public object InsertMenuEntriesFromStream(object nodesStream, object menuStream)
        {
            // Stays null when Create has not run or shutdown has cleared the nodes.
            List<int> ret = null;
            if (null != m_Nodes)
            {
                ret = m_Nodes.CreateNodesFromResource(nodesStream, menuStream);
            }
            return ret;
        }

        /// <summary>
        /// Adds a menu entry consisting of .nodes and .menu file
        /// </summary>
        /// <param name="menuEntry">Instance of class ContextMenuEntry</param>
        /// <returns>Command id of the added menu entry</returns>
        public int InsertMenuEntry(object menuEntry)
        {
            if (null != m_Nodes)
            {
                ContextMenuEntry mne = menuEntry as ContextMenuEntry;
                if (null != mne)
                {
                    return m_Nodes.AddMenuItem(mne);
                }
            }
            // -1 means nothing was added, either because the provider is not created or because
            // menuEntry is not a ContextMenuEntry.
            return -1;
        }

        /// <summary>
        /// Registers a class instance as handler for a menu entry
        /// </summary>
        /// <param name="menuID">Menu command id</param>
        /// <param name="cmdHandler">Handler object for the menu entry</param>
        public void RegisterForMenuEntry(int menuID, object cmdHandler)
        {
            // Duplicate ids are ignored, so the first handler stays. To replace a handler,
            // unregister the id first.
            if (!m_MenuEntryHandler.ContainsKey(menuID))
            {
                m_MenuEntryHandler.Add(menuID, cmdHandler);
            }
        }

        /// <summary>
        /// Removes a menu entry command
        /// </summary>
        /// <param name="nodeName">Menu tree sub node name</param>
        /// <param name="parentMenuEntry">Parent command id</param>
        /// <param name="menuEntry">Command id</param>
        public void RemoveMenuEntry(string nodeName, int parentMenuEntry, int menuEntry)
        {
            if (null != m_Nodes)
            {
                m_Nodes.RemoveMenuItem(nodeName, parentMenuEntry, menuEntry);
                // The handler is dropped together with the entry, so the id no longer dispatches
                // to the old handler.
                if (m_MenuEntryHandler.ContainsKey(menuEntry))
                {
                    m_MenuEntryHandler.Remove(menuEntry);
                }
            }
        }

        /// <summary>
        /// Unregisters a menu entry command
        /// </summary>
        /// <param name="menuID">Command id</param>
        public void UnregisterFromMenuEntry(int menuID)
        {
            if (m_MenuEntryHandler.ContainsKey(menuID))
            {
                m_MenuEntryHandler.Remove(menuID);
            }
        }

        /// <summary>
        /// returns the currently selected platform as string
        /// </summary>
        public string GetSelectedPlatformNode()
        {
            return m_Nodes.GetSelectedNode();
        }

        #endregion

        #region IPNCallback implementation

        /// <summary>
        /// Handles the platform navigator events.
        /// </summary>
        /// <param name="eventType">Type of the event</param>
        /// <param name="eventArgs1">Optional parameter1 of the event</param>
        /// <param name="eventArgs2">Optional parameter2 of the event</param>
        /// <param name="eventArgs3">Optional parameter3 of the event</param>
        public void OnEvent(Int64 eventType, object eventArgs1, object eventArgs2, object eventArgs3)
        {
            // Only NodeSelect is handled and all other event types are ignored. A non-string
            // eventArgs1 is passed on as null.
            if ((Int64)ContextMenuNodeEvents.NodeSelect == eventType)
            {
                m_Nodes.SetSelectedNode(eventArgs1 as string);
            }
        }
        #endregion

        /// <summary>
        /// Refresh the property sheet of a node. This provider does nothing here.
        /// </summary>
        /// <param name="deviceNode">Device tree node (instance of Device)</param>
        /// <param name="nodeType">As string, e.g. Platform</param>
        public void RefreshProperties(object deviceNode, string nodeType)
        {
        }

        /// <summary>
        /// Handler for menu entry events
        /// </summary>
        public void ExecuteMenuCommand(string nodeType, Int64 lMenuCommand, Int64 lMenuItemId,
            ref object vaParam1, ref object vaParam2, ref object vaParam3,
            ref object pvaParam4)
        {
            // Registered handlers take precedence: the system handler runs only when no handler is
            // registered for the id and vaParam2 is a boxed true. A registered object that is not
            // an IMenuEntryCallback makes the command do nothing, with no fallback. The Int64 ids
            // are cast to int, which in an unchecked context keeps the low 32 bits, so 0x100000005
            // becomes 5.
            if (m_MenuEntryHandler.ContainsKey((int)lMenuItemId))
            {
                IMenuEntryCallback menuCommandhandler = m_MenuEntryHandler[(int)lMenuItemId] as IMenuEntryCallback;
                if (null != menuCommandhandler)
                {
                    menuCommandhandler.HandleMenuEntry(m_Nodes, nodeType, (int)lMenuItemId,
                      (int)lMenuCommand, ref vaParam1, ref vaParam2,
                      ref vaParam3, ref pvaParam4);
                }
            }
            else if ((null != vaParam2) && (vaParam2.GetType() == typeof(bool)) && ((bool)vaParam2))
            {
                //use system menu handler
                string node = m_FeatureManager.SelectedPlatform;
                IPlatformObjectAccess opa = m_FeatureManager.GetPlatformObjectAccess() as IPlatformObjectAccess;
                IPlatformObject po = opa.GetPlatformObject(node);

                if (null != po)
                {
                    // For a group node, unless the node type is "Device", the child whose display
                    // name equals vaParam1 is used. If no child matches, po becomes null and that
                    // null is passed on to the dialogs feature.
                    if ((po is IPlatformGroup) && (!nodeType.Equals("Device")))
                    {
                        po = GetChild((string)vaParam1, (IPlatformGroup)po);
                    }

                    IPlatformDialogs pf = m_FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderPlatformDialogs) as IPlatformDialogs;
                    if (null != pf)
                    {
                        pf.HandleDeviceContextMenuEntry(po, nodeType, (int)lMenuItemId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the child device instance with the display name <displayName>
        /// </summary>
        /// <param name="displayName">Display name</param>
        /// <param name="parent">Parent instance</param>
        /// <returns>Child instance or null</returns>
        IPlatformObject GetChild(string displayName, IPlatformGroup parent)
        {
            IPlatformObject ret = null;
            foreach (IPlatformObject po in parent.GetChildren())
            {
                // Equals is an ordinal, case-sensitive comparison, and the first match wins when
                // display names repeat.
                if (po.PoDisplayName.Equals(displayName))
                {
                    ret = po;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the state of a menu entry
        /// </summary>
        /// <param name="nodeType">Device node type</param>
        /// <param name="menuItemId">Command id of the menu entry</param>
        public void GetMenuEntryState(string nodeType, ref int menuItemId)
        {
            // menuItemId is passed by ref, so the handler may change it. It stays unchanged when
            // no handler is registered.
            if (m_MenuEntryHandler.ContainsKey(menuItemId))
            {
                IMenuEntryCallback menuCommandhandler = m_MenuEntryHandler[menuItemId] as IMenuEntryCallback;
                if (null != menuCommandhandler)
                {
                    menuCommandhandler.GetMenuEntryState(m_Nodes, nodeType, ref menuItemId);
                }

            }

        }

    }
}
