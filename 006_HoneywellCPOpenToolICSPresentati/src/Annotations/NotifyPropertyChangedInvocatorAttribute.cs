using System;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Annotations
{
    /// <summary>
    /// Marks a method that raises PropertyChanged for the property whose name it is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
