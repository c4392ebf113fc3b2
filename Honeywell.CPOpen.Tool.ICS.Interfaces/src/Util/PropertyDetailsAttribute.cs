using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    /// <summary>
    /// Marks a core-model property that <see cref="AttributeProcessor"/> turns into an
    /// <see cref="EntityPropertyModel"/>: where its value comes from and how it is read from the controller.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyDetailsAttribute : Attribute
    {
        /// <summary>
        /// Where the value is kept: the database, the controller or both.
        /// </summary>
        public Source Source { get; set; }

        /// <summary>
        /// Whether the technician may change the value.
        /// </summary>
        public IsEditable IsEditable { get; set; }

        /// <summary>
        /// The BACnet property id read or written on the controller.
        /// </summary>
        public int BacnetPropertyId { get; set; }

        /// <summary>
        /// The array index read or written, -1 for the whole property.
        /// </summary>
        public int ArrayIndex { get; set; } = -1;
    }
}
