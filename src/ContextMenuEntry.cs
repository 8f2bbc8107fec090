using System;

namespace torneTec.PlatformManagement.FeatureProvider
{
    /// <summary>
    /// Helper class for context menu entries to manange, to create and to access them.
    /// </summary>
    public class ContextMenuEntry
    {
        private string m_NodeName;
        private int m_ParentMenuEntryId;
        private string m_MenuEntryText;
        private int m_MenuEntryCmdId;
        private int m_MenuEntryState;
        private int m_MenuEntryType;
        private string m_MenuEntryGUID;
        private string m_MenuEntryStringID;
        private MenuItemVisibleAttribute m_VisibleAttribute;

        /// <summary>
        /// Constructor
        /// </summary>
        public ContextMenuEntry()
        {
            m_NodeName = "";
            m_ParentMenuEntryId = -1;
            m_MenuEntryText = "";
            m_MenuEntryCmdId = -1;
            m_MenuEntryState = 1;
            m_MenuEntryType = 0;
            m_MenuEntryGUID = "";
            m_MenuEntryStringID = "";
            m_VisibleAttribute = MenuItemVisibleAttribute.miaNone;
        }

        /// <summary>
        /// This property specifies if a system menu node will be shown for a hierarchical menu entry.
        /// </summary>
        public MenuItemVisibleAttribute VisibleAttribute
        {
            set { m_VisibleAttribute = value; }
            get { return m_VisibleAttribute; }
        }

        /// <summary>
        /// This property sets the parent node within the navigator of the current menu entry, e.g. Platform, Variable
        /// </summary>
        public string NodeName
        {
            set { m_NodeName = value; }
            get { return m_NodeName; }
        }

        /// <summary>
        /// Command id of the parent menu entry 
        /// </summary>
        public int ParentMenuEntryId
        {
            set { m_ParentMenuEntryId = value; }
            get { return m_ParentMenuEntryId; }
        }

        /// <summary>
        /// Caption string of the menu entry
        /// </summary>
        public string MenuEntryText
        {
            set { m_MenuEntryText = value; }
            get { return m_MenuEntryText; }
        }

        /// <summary>
        /// Command id of the menu entry
        /// </summary>
        public int MenuEntryCmdId
        {
            set { m_MenuEntryCmdId = value; }
            get { return m_MenuEntryCmdId; }
        }

        /// <summary>
        /// State of the menu entry flags e.g. mef_EnabledCheckmarked.
        /// </summary>
        public int MenuEntryState
        {
            set { m_MenuEntryState = value; }
            get { return m_MenuEntryState; }
        }

        /// <summary>
        /// Type of the menu entry flags e.g. mef_Hierarchical
        /// </summary>
        public int MenuEntryType
        {
            set { m_MenuEntryType = value; }
            get { return m_MenuEntryType; }
        }

        /// <summary>
        /// GUID of the menu entry
        /// </summary>
        public string MenuEntryGUID
        {
            set { m_MenuEntryGUID = value; }
            get { return m_MenuEntryGUID; }
        }

        /// <summary>
        /// String ID of the menu entry
        /// </summary>
        public string MenuEntryStringID
        {
            set { m_MenuEntryStringID = value; }
            get { return m_MenuEntryStringID; }
        }

    }
}
