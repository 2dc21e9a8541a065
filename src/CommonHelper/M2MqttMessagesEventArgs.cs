/*
 * Wraps one message string as event data, set once through the constructor and read-only
 * afterwards.
 */
using System;

namespace CommonHelper
{
    public class M2MqttMessagesEventArgs : EventArgs
    {
        public string Messages { get; }

        public M2MqttMessagesEventArgs(string messages)
        {
            Messages = messages;
        }
    }
}
