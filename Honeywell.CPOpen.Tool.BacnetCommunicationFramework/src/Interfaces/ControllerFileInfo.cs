/*
 * Pairs a file instance number with a type string, and sorts such pairs by Instance in descending
 * order.
 */
using System;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    internal class ControllerFileInfo : IComparable
    {
        public uint Instance { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// A larger Instance compares as smaller, so an entry with Instance 7 sorts before one with
        /// Instance 3.
        /// </summary>
        public int CompareTo(object obj)
        {
            var controllerFileInfo = obj as ControllerFileInfo;
            if (controllerFileInfo.Instance < Instance)
                return -1;
            else if (controllerFileInfo.Instance > Instance)
                return 1;
            return 0;
        }
    }
}
