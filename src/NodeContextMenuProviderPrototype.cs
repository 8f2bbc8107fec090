using System;
using System.Xml;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;
using torneTec.InterfaceDefinitions.PlatformManagement.PlatformInterfaces;
using torneTec.PlatformManagement.FeatureProvider.Messages;
using torneTec.PlatformManagement.Foundation;

namespace torneTec.PlatformManagement.FeatureProvider
{
    /// <summary>
    /// Feature provider that adds extra context menu items to processor board nodes in the platform
    /// navigator. It also answers the menu callbacks for those items through IContextMenuCallback.
    /// </summary>
    public class NodeContextMenuProviderPrototype : FeatureProviderBase, IContextMenuCallback
    {
        protected override int SubModuleNumber
        {
            get
            {
                // The resource is parsed on every access. A non-numeric value throws
                // FormatException here rather than at load time.
                return int.Parse(Properties.Resources.IDS_SUBMODULENUMBER);
            }
        }

        public override bool Create(object featureManager, object configuration)
        {
            // Adjust return value of base class
            bool result = base.Create(featureManager, configuration);
            
            // Register for events regarding component state
            if (result)
            {
                // The component state events are needed to hook the navigator and context menu
                // later. Without them, Create reports failure even when the base class succeeded.
                IComponentStateEvents componentStateEvents = FeatureManager as IComponentStateEvents;

                if (componentStateEvents != null)
                {
                    componentStateEvents.OnConnectToOtherComponents += new EventHandler<ComponentStateEventArgs>(poStates_OnConnectToOtherComponents);
                    componentStateEvents.OnRemoveComponentConnections += new EventHandler<ComponentStateEventArgs>(poStates_OnRemoveComponentConnections);
                }
                else
                {
                    // Send error message
                    MessageWrapper.SubmitAndForget(new IDS_CONNECT_FAILED());
                    result = false;
                }
            }

            return result;
        }

        public override long VerifyConfiguration()
        {
            // Base class call with default information structure
            return base.VerifyConfiguration();
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooking runs only on the first Dispose, while base.Dispose is still called every
            // time.
            if (!Disposed)
            {
                IComponentStateEvents componentStateEvents = FeatureManager as IComponentStateEvents;
                if (componentStateEvents != null)
                {
                    // A new delegate for the same instance and method compares equal, so this
                    // removes the handler added in Create.
                    componentStateEvents.OnConnectToOtherComponents -= new EventHandler<ComponentStateEventArgs>(poStates_OnConnectToOtherComponents);
                    componentStateEvents.OnRemoveComponentConnections -= new EventHandler<ComponentStateEventArgs>(poStates_OnRemoveComponentConnections);
                }
            }

            base.Dispose(disposing);
        }

        // Gets triggered after our component is connected to all other components of the application
        // We use this to set up our processing for the navigator
        private void poStates_OnConnectToOtherComponents(object sender, ComponentStateEventArgs e)
        {
            // Connect to context menu related event of the context menu provider
            IProvideMenu objContextMenuProvider = FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderContextmenuProvider) as IProvideMenu;

            if (objContextMenuProvider != null)
            {
                // Each connect notification adds the handler again. A second connect without a
                // removal in between would add the menu items twice per popup.
                objContextMenuProvider.MenuItemsRequired += new EventHandler<MenuRequiredEventArgs>(contextMenuProvider_MenuItemsRequired);
            }

            // Connect to selection related event of the platform node selector
            ISelectPlatformNode objPlatformNodeSelector = FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderNavigator) as ISelectPlatformNode;

            if (objPlatformNodeSelector != null)
            {
                objPlatformNodeSelector.PlatformNodeSelected += new EventHandler<PlatformNodeSelectedEventArgs>(navigatorProvider_PlatformNodeSelected);
            }
        }

        // Gets triggered if our component gets disconnected from all other components
        // We use this to remove our processing part
        private void poStates_OnRemoveComponentConnections(object sender, ComponentStateEventArgs e)
        {
            // Disconnect from context menu related event of the context menu provider
            IProvideMenu objContextMenuProvider = FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderContextmenuProvider) as IProvideMenu;

            if (objContextMenuProvider != null)
            {
                // Removing the handler has no effect if it was never added, so a missing feature
                // or an earlier removal does no harm.
                objContextMenuProvider.MenuItemsRequired -= new EventHandler<MenuRequiredEventArgs>(contextMenuProvider_MenuItemsRequired);
            }

            // Disconnect from selection related event of the platform node selector
            ISelectPlatformNode objPlatformNodeSelector = FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderNavigator) as ISelectPlatformNode;

            if (objPlatformNodeSelector != null)
            {
                objPlatformNodeSelector.PlatformNodeSelected -= new EventHandler<PlatformNodeSelectedEventArgs>(navigatorProvider_PlatformNodeSelected);
            }
        }

        // Example Code: Provides a selected platform (alternative method)
        public IPlatformObject GetSelectedPlatform()
        {
            // Stays null unless a node is selected whose source is a hardware node of exactly type
            // "ProcessorBoard".
            IPlatformObject selectedPlatform = null;

            // Obtain platform node selector
            ISelectPlatformNode objPlatformNodeSelector = FeatureManager.GetFeature(PlatformManagementConstants.s_FeatureProviderNavigator) as ISelectPlatformNode;

            // Get selected platform node
            if (objPlatformNodeSelector != null)
            {
                IPlatformObject selectedPlatformOut;
                IPlatformNode clickedNode;

                objPlatformNodeSelector.GetSelectedPlatformNode(out selectedPlatformOut, out clickedNode);

                // Set platform variable if node is a processor board
                if (clickedNode != null)
                {
                    IHardwareNode objHwNode = clickedNode.Source as IHardwareNode;
                    if (objHwNode != null)
                    {
                        // This is an exact, case-sensitive comparison. It must match the type
                        // string used by the navigator and the menu handler below.
                        if (objHwNode.HardwareType == "ProcessorBoard")
                        {
                            // Obtain platform
                            selectedPlatform = selectedPlatformOut;
                        }
                    }
                }
            }

            return selectedPlatform;
        }

        // This gets called after a platform node was selected in the platform navigator
        private void navigatorProvider_PlatformNodeSelected(object sender, PlatformNodeSelectedEventArgs e)
        {
            IHardwareNode node = e.CurrentSelectedPlatformNode.Source as IHardwareNode;

            if (node != null)
            {
                switch (node.HardwareType)
                {
                    case "ProcessorBoard":

                        // A processor board is selected: Obtain platform
                        GetPlatform(node);

                        break;
                    default:
                        break;
                }
            }
        }

        // This gets called if the platform navigator wants to display a popup menu
        private void contextMenuProvider_MenuItemsRequired(object sender, MenuRequiredEventArgs e)
        {
            // Only processor boards get the extra items; for every other hardware type the menu is
            // left unchanged.
            switch (e.HardwareNode.HardwareType)
            {
                case "ProcessorBoard":

                    // Provide our additional menu items
                    XmlDocument doc = new XmlDocument();
                    // The XML is parsed again for every popup, so each request gets its own
                    // document.
                    doc.LoadXml(Properties.Resources.NodeContextMenuPrototype);
                    // Passing this as the owner routes the enabled, visible, text, image and
                    // invoke queries for these items back to this class.
                    e.MenuItems.Add(this, doc);

                    break;
                default:
                    break;
            }
        }

        public bool GetMenuItemEnabled(object source, int commandId)
        {
            bool result = false;

            // Only the command IDs 998 and 999 from the menu XML are enabled. Any other ID stays
            // disabled.
            switch(commandId)
            {
                case 998:
                    result = true;
                    break;
                case 999:
                    result = true;
                    break;
                default:
                    break;
            }
            return result;
        }

        public bool GetMenuItemVisible(object source, int commandId)
        {
            return true;
        }

        public int GetMenuItemImage(object source, int commandId)
        {
            // The same image value 0 is returned for every command.
            return 0;
        }

        public string GetMenuItemText(object source, int commandId)
        {
            // Unknown command IDs get an empty caption.
            string text = string.Empty;
            switch(commandId)
            {
                case 999:
                    text = "[Command 999]";
                    break;
                case 998:
                    text = "[Command 998]";
                    break;
                default:
                    break;
            }
            return text;
        }

        public object InvokeMenuCommand(object source, int commandId)
        {
            // Obtain platform information
            IHardwareNode node = source as IHardwareNode;

            IPlatformObject platform = GetPlatform(node);
            switch (commandId)
            {
                // Our commands know their numbers from the XML document
                // If you are uncertain about the numbers: Do the tutorial once
                // and query for the numbers in this method

                case 998:

                    break;

                case 999:

                    break;

                default:
                    break;
            }

            return null;
        }


        private IPlatformObject GetPlatform(IHardwareNode node)
        {
            if (node != null)
            {
                return node.HardwareTree.OwnerPlatform;
            }
            return null;
        }
    }
}
