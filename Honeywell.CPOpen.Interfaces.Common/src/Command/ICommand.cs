using System;

namespace Honeywell.CPOpen.Interfaces.Common.Command
{
    /// <summary>
    /// This interface defines contract for <see cref="FrameworkCommand"/> and <see cref="RelayCommand"/>.
    /// Any class implementing custom command class which needs to be exposed to the view
    /// should implement this interface.
    /// </summary>
    /// <example>
    /// interface can be created for each type of Command instance, or a single interface can be create for all the instances
    /// of ICommand.
    /// <code>
    /// public class ModifyCustomValueCommand: ICommand
    /// {
    ///     #region ICommand Members
    /// 
    ///     /// <summary>
    ///     /// command execution function
    ///     /// </summary>
    ///     /// <param name="parameter"></param>
    ///     public void Execute(object parameter)
    ///     {
    ///         CustomType obj = parameter as CustomType;
    /// 
    ///         if (obj != null)
    ///         {
    /// 
    ///             // perform update of c=the object
    ///             obj.Value = DateTime.Now.ToShortDateString();
    /// 
    ///         }
    ///     }
    ///     
    ///     /// <summary>
    ///     /// 
    ///     /// </summary>
    ///     /// <param name="parameter"></param>
    ///     /// <returns></returns>
    ///     public bool CanExecute(object parameter)
    ///     {
    ///         return true;
    ///     }
    /// 
    ///     /// <summary>
    ///     /// command exeucte changed to notify the UI that there is a state change
    ///     /// </summary>
    ///     public event EventHandler<CanExecuteChangedEventArgs> CanExecuteChanged;
    /// 
    ///     #endregion
    /// }
    /// 
    /// // register the command with the view using the attached properity
    /// // xmlns:Commanding="clr-namespace:Honeywell.CPOpen.Interfaces.Common.Command;assembly=Interfaces.Common"
    /// 
    /// 
    /// </code>
    ///     
    ///     
    /// <code>
    /// 
    /// public class ExitCommand : ICommand
    ///{
    ///    #region ICommand implementation
    ///    /// <summary>
    ///    /// 
    ///    /// </summary>
    ///    /// <param name="parameter"></param>
    ///    public void Execute(object parameter)
    ///    {
    ///
    ///     //perform modification
    ///    }
    ///    /// <summary>
    ///    /// 
    ///    /// </summary>
    ///    /// <param name="parameter"></param>
    ///    /// <returns></returns>
    ///    public bool CanExecute(object parameter)
    ///    {
    ///     //implementation of whether command can execute
    ///
    ///     return false;
    ///    }
    ///
    ///    /// <summary>
    ///    /// The CanExecuteChanged is raised whenever the VM state changed. If the VM allows
    ///    /// the use of this command, then the CanExecute will return true and the button will be enabled for use
    ///    /// </summary>
    ///    public event EventHandler<CanExecuteChangedEventArgs> CanExecuteChanged;
    ///
    ///    #endregion
    ///}
    ///
    ///// Register the ICommand instance in the VM and make it available to the views using property.
    ///// Commands can be attached to the UI controls using the standard CommmandBinding.ICommand
    /// </code>
    /// </example>
    public interface ICommand
    {
        /// <summary>
        /// changes in the state of the ICommand implementation will be posted to
        /// clients using this event
        /// </summary>
        event EventHandler<CanExecuteChangedEventArgs> CanExecuteChanged;

        /// <summary>
        /// determines whether the command can execute
        /// </summary>
        /// <param name="parameter">parameter used to determine</param>
        /// <returns>true if command can execute</returns>
        bool CanExecute(object parameter);

        /// <summary>
        /// the actual command to run
        /// </summary>
        /// <param name="parameter">parameter used</param>
        void Execute(object parameter);
    }
}
