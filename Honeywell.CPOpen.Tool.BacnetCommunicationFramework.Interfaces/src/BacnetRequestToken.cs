/*
 * Pairs a request id with a TimeSpan time stamp.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    public class BacnetRequestToken
    {
        public int RequestId { get; set; }
        public TimeSpan TimeStamp { get; set; }
    }
}
