/*
 * Describes a dialog filled through Addproperty and its title, message and button captions, then
 * shown by ShowForResult, whose task yields a DialogProperty sequence.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces 
{
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    public interface IPropertyDialog
    {
        void Addproperty(DialogProperty property);

        string Title { get; set; }

        string Message { get; set; }

        string ConfirmTitle { get; set; }

        string CancelTitle { get; set; }

        Task<IEnumerable<DialogProperty>> ShowForResult();
    }
}
