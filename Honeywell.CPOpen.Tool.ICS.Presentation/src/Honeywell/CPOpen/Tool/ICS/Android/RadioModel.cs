/*
 * Holds one reason entry made of an integer id, a description, a free-text comment and an enabled
 * flag. The values are set through the public properties or through one of three constructors, and
 * each constructor fills a different subset.
 */
using Xamarin.Forms;

namespace Honeywell.CpOpen.Tool.ICS.Android
{
    public class RadioModel
    {
        /// <summary>
        /// ReasonId 
        /// </summary> 
        public int ReasonId
        {
            get;
            set;
        }

        /// <summary>
        /// ReasonDescription 
        /// </summary>  
        public string ReasonDescription
        {
            get;
            set;
        }

        /// <summary>
        /// IsEnabled 
        /// </summary>  
        public bool IsEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Comment 
        /// </summary> 
        public string Comment
        {
            get;
            set;
        }

        public RadioModel()
        {
            // Only this constructor gives Comment a non-null default; the other two leave any
            // string they do not set as null.
            Comment = string.Empty;
        }

        /// <summary>
        /// Leaves Comment null and IsEnabled false.
        /// </summary>
        public RadioModel(int reasonId, string reasonDescription)
        {
            this.ReasonId = reasonId;
            this.ReasonDescription = reasonDescription;
        }

        /// <summary>
        /// Leaves ReasonDescription null.
        /// </summary>
        public RadioModel(int reasonId, string comment, bool isEnabled)
        {
            this.ReasonId = reasonId;
            this.Comment = comment;
            this.IsEnabled = isEnabled;
        }

    }
}
