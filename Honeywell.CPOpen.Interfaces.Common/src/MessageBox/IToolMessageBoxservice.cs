using System;

namespace Honeywell.CPOpen.Interfaces.Common.MessageBox
{
    /// <summary>
    /// IToolMessageBoxService provides methods to retrive and use Message details depending on the options
    /// provided
    /// </summary>
    public interface IToolMessageBoxService
    {
        /// <summary>
        /// Displays the message with selected button type.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageButtonType">The message button type.</param>
        /// <returns>Responses based on button type</returns>
        SelectedButtonType ShowMessage(string message, MessageBoxButton messageButtonType);

        /// <summary>
        /// Displays the error message with selected button type.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageButtonType">The message button type.</param>
        /// <returns>Responses based on selected button types</returns>
        SelectedButtonType ShowErrorMessage(string message, MessageBoxButton messageButtonType);

        /// <summary>
        /// Displays the message with selected button type.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageHeader">The message header.</param>
        /// <param name="dialogHeader">The dialog header.</param>
        /// <param name="helpMessage">The help message.</param>
        /// <param name="messageBoxButton">The message box button.</param>
        /// <returns>Responses based on selected button types</returns>
        SelectedButtonType ShowErrorMessage(string message, string messageHeader, string dialogHeader, string helpMessage, MessageBoxButton messageBoxButton);
        /// <summary>
        /// Displays the message with selected button type.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="messageHeader">The message header.</param>
        /// <param name="dialogHeader">The dialog header.</param>
        /// <param name="helpMessage">The help message.</param>
        /// <param name="messageButtonType">Type of the message button.</param>
        /// <param name="messageBoxIcon">The message box icon.</param>
        /// <returns>Returns the selected button type.</returns>
        SelectedButtonType ShowMessage(string message, string messageHeader, string dialogHeader,
                                               string helpMessage, MessageBoxButton messageButtonType,
                                               MessageBoxIcon messageBoxIcon);

        // CDB00464908 - Message are not displaying on top of StudioLive
        /// <summary>
        /// Gets or sets a value indicating whether [show top most].
        /// </summary>
        /// <value><c>true</c> if [show top most]; otherwise, <c>false</c>.</value>
        bool ShowTopMost{get; set;}
    }

    /// <summary>
    /// Enum of Message Box button
    /// </summary>
    public enum MessageBoxButton
    {
        /// <summary>
        /// SelectedButtonType has a member for every button named in these sets: Ok, Yes, No,
        /// Cancel and Continue.
        /// </summary>
        Ok,

        /// <summary>
        /// These names can clash with the WPF or Windows Forms MessageBoxButton and MessageBoxIcon
        /// types when both namespaces are imported.
        /// </summary>
        YesNo,

        YesNoCancel,

        ContinueCancel
    }

    /// <summary>
    /// Enum of message box icon
    /// </summary>
    public enum MessageBoxIcon
    {
        /// <summary>
        /// Only the six-argument ShowMessage overload takes an icon. The other overloads offer no
        /// way to choose one.
        /// </summary>
        Error,

        Exclamation,

        Information,

        Question,

        Warning
    }

    /// <summary>
    /// Enum of selected button types
    /// </summary>
    public enum SelectedButtonType
    {
        /// <summary>
        /// Values run from Ok 0 to Continue 4 in the same order as SelectedMessageBoxButton. A cast
        /// between them keeps its meaning only while the order matches.
        /// </summary>
        Ok,

        Cancel,

        Yes,

        No,

        Continue
    }
}
