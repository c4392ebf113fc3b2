/*
 * Describes one user-facing message: ID, headers, text, help, and icon and button types as
 * strings; marked serializable.
 */
using System;

namespace Honeywell.CPOpen.Interfaces.Common
{
    [Serializable]
    public class UserMessage
    {
        public string Id { get; set; }
        public string DialogHeader { get; set; }
        public string MessageHeader { get; set; }
        public string Message { get; set; }
        public string HelpMessage { get; set; }
        public string MessageIconType { get; set; }
        public string MessageButtonType { get; set; }
    }
}
