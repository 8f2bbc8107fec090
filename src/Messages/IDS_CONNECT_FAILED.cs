/*
 * Describes, as an IMessage with fixed values, the error raised when connecting to the component
 * state events fails; the dialog text needs no parameters.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformManagement.FeatureProvider.Messages
{
    /// <summary>
    /// Message: the connection to the component state events failed.
    /// </summary>
    public class IDS_CONNECT_FAILED : IMessage
    {
        public int MessageCode
        {
            get { return 1; }
        }

        public MessageSeverity Severity
        {
            get { return MessageSeverity.Error; }
        }

        public string DialogFormat
        {
            get { return "Connecting to the component state events failed."; }
        }

        public object[] Parameters
        {
            // Each read returns a new empty array, as the format string has no placeholders.
            get { return new object[0]; }
        }
    }
}
