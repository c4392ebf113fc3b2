using System;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Annotations
{
    /// <summary>
    /// Marks the method of an INotifyPropertyChanged class that raises PropertyChanged (a code-analysis hint only).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
