// Stand-in for the host's SDK assembly torneTec.PlatformManagement.Foundation: only what the feature providers call.
using System;
using torneTec.Common.MessageHandler;
using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformManagement.Foundation
{
    public class MessageWrapper
    {
        private readonly IMessageHandler m_Handler;

        public MessageWrapper(IMessageHandler handler)
        {
            m_Handler = handler;
        }

        public void SubmitAndForget(IMessage message)
        {
            m_Handler.SubmitChildMessage(message.MessageCode, message.Severity, message.DialogFormat, message.Parameters);
        }
    }

    public abstract class FeatureProviderBase : IFeatureProvider, IDisposable
    {
        private MessageWrapper m_MessageWrapper;

        protected abstract int SubModuleNumber { get; }

        protected IFeatureManager FeatureManager { get; private set; }

        protected bool Disposed { get; private set; }

        public object Feature
        {
            get { return this; }
        }

        protected MessageWrapper MessageWrapper
        {
            get
            {
                if (null == m_MessageWrapper)
                {
                    m_MessageWrapper = new MessageWrapper(MessageHandlerFactory.CreateMessageHandler(
                        PlatformManagementConstants.s_PlatformManagement, SubModuleNumber, GetType().Name));
                }
                return m_MessageWrapper;
            }
        }

        public virtual bool Create(object featureManager, object configuration)
        {
            FeatureManager = featureManager as IFeatureManager;
            return null != FeatureManager;
        }

        public virtual long VerifyConfiguration()
        {
            return (long)(null == FeatureManager ? ComponentFailures.CreateFailed : ComponentFailures.FailNo);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            Disposed = true;
        }
    }
}
