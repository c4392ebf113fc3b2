/*
 * Links a controller, by Guid and by name, to a binary's size and date, both kept as strings.
 */
using System;

namespace Honeywell.CPOpen.Tool.Server.Interfaces.Common
{
    public class BinaryDetails
    {
        public string BinaryFileSize { get; set; }

        public string BinaryDate { get; set; }

        public Guid ControllerGuid { get; set; }

        public string ControllerName { get; set; }
    }
}
