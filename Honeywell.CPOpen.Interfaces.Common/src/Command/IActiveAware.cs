using System;

namespace Honeywell.CPOpen.Interfaces.Common.Command
{
    /// <summary>
    /// It's an interface making it easy to notify that a user wants to activate a 
    /// particular viewmodel and it says whether it's active
    /// It is expected that the viewmodel implementing IActiveAware
    /// to raise IsActiveChanged event
    /// </summary>
    public interface IActiveAware
    {
        /// <summary>
        /// IsActive flag is used to activate a particular viewmodel 
        /// during the initialization and event handling
        /// </summary>
        bool IsActive { get; set; }
        /// <summary>
        /// This event raised, are registered via the MVVMEventRegisterrs.cs file
        /// </summary>
        event EventHandler IsActiveChanged;
    }
}
