/*
 * Contract for showing messages looked up by ID, or given as raw text, and returning the button
 * the user picked.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Interfaces.Common
{
    public interface ICustomMessageBox
    {
        bool ShowTopMost { get; set; }
        /// <summary>
        /// The two parameter lists fill the message text and its help text respectively.
        /// </summary>
        SelectedMessageBoxButton ShowMessage(string messageId, IList<string> messageParam, IList<string> messageHelpParam);
        
        SelectedMessageBoxButton ShowMessage(string messageId);
        
        SelectedMessageBoxButton ShowCustomErrorMessage(string message, string messageHeader, string dialogHeader);
        
        SelectedMessageBoxButton ShowCustomErrorMessage(string message, string messageHeader, string dialogHeader, string helpMessage);

        SelectedMessageBoxButton ShowMessageAsNumberedList(string messageId, IList<string> messageParam, IList<string> messageHelpParam);

        /// <summary>
        /// Returns a UserMessage for the same inputs as ShowMessage, rather than a button choice.
        /// </summary>
        UserMessage GetMessage(string messageId, IList<string> messageParam, IList<string> messageHelpParam);
    }
}
