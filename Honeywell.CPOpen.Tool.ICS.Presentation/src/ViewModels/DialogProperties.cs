/*
 * Defines two plain data holders. DialogProperty fixes its id, title and type at construction and
 * leaves only Value writable. PrepareDownloadResult pairs a status with an optional failure text,
 * and neither type raises change notifications.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    #region Import Name Spaces
    using System;
    #endregion

    public class DialogProperty
    {
        public int Id { get; private set; }
        public string Title { get; private set; }
        public DialogPropertyType Type { get; private set; }
        /// <summary>
        /// This may contain pre-Set value 
        /// </summary>        
        public object Value { get; set; }

        /// <summary>
        /// Value is not set here and stays null until assigned.
        /// </summary>
        public DialogProperty(int id, string title, DialogPropertyType type)
        {
            Id = id;
            Title = title;            
            Type = type;
        }
    }

    public class PrepareDownloadResult
    {
        public PrepareDownloadResultStatus Status { get; set; }
        public string FailureReason { get; set; }
    }
}
