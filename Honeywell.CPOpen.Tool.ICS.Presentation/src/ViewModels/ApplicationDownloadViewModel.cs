/*
 * Reuses the point checkout base to hold one notifying display string. The constructor sets it to
 * empty, so readers never see null before the first update.
 */
namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    public class ApplicationDownloadViewModel : PointCheckoutBase
    {
        private string _displayText;


        public ApplicationDownloadViewModel()
        {
            DisplayText = string.Empty;
        }

        public string DisplayText
        {
            get
            {
                return _displayText;
            }

            set
            {
                _displayText = value;
                OnPropertyChanged("DisplayText");
            }
        }
    }
}
