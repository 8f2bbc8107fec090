// Stand-in for the host's SDK assemblies torneTec.Common.* and DEVICELib: only what the feature providers and the sample host call.
using System;
using System.Collections.Generic;

namespace torneTec.Common.MessageHandler
{
    public enum MessageSeverity
    {
        Info,
        Warning,
        Error
    }

    public interface IMessage
    {
        int MessageCode { get; }
        MessageSeverity Severity { get; }
        string DialogFormat { get; }
        object[] Parameters { get; }
    }

    public interface IMessageHandler
    {
        void SubmitChildMessage(int messageCode, MessageSeverity severity, string dialogFormat, object[] parameters);
    }

    public static class MessageHandlerFactory
    {
        public static IMessageHandler CreateMessageHandler(int module, int subModule, string componentName)
        {
            return new ConsoleMessageHandler(module, subModule, componentName);
        }

        private class ConsoleMessageHandler : IMessageHandler
        {
            private readonly int m_Module;
            private readonly int m_SubModule;
            private readonly string m_ComponentName;

            public ConsoleMessageHandler(int module, int subModule, string componentName)
            {
                m_Module = module;
                m_SubModule = subModule;
                m_ComponentName = componentName;
            }

            public void SubmitChildMessage(int messageCode, MessageSeverity severity, string dialogFormat, object[] parameters)
            {
                Console.WriteLine("{0} {1}/{2}/{3} {4}: {5}", m_ComponentName, m_Module, m_SubModule, messageCode,
                    severity, string.Format(dialogFormat, parameters));
            }
        }
    }
}

namespace torneTec.Common.PlatformNavigator
{
    public enum ContextMenuNodeEvents
    {
        NodeSelect = 1
    }

    public interface IPNCallBack
    {
        void OnEvent(long eventType, object eventArgs1, object eventArgs2, object eventArgs3);
    }

    public interface IPlatformNavigator2
    {
        void AddParent(object parent);
        int AddEventListener(object listener);
        void RemoveEventListener(int cookie);
    }

    public interface IPlatformNavigatorProvider
    {
        object GetNavigatorController();
    }
}

namespace torneTec.Common.PropertyConfiguration
{
    public interface IPNPropertyPages
    {
        void ExecuteMenuCommand(string nodeType, long lMenuCommand, long lMenuItemId,
            ref object vaParam1, ref object vaParam2, ref object vaParam3, ref object pvaParam4);
        void GetMenuEntryState(string nodeType, ref int menuItemId);
    }
}

namespace DEVICELib
{
    public interface IPlatformGroup
    {
        IEnumerable<torneTec.InterfaceDefinitions.PlatformManagement.IPlatformObject> GetChildren();
    }
}
