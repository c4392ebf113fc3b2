/*
 * Serializes project password recovery details under an XML root element named ProjectPassword,
 * through XmlSerializer attributes. Six string properties turn a null or empty backing field into
 * an empty string when read, so they are always written, possibly as empty elements. The remaining
 * auto-properties, such as EmailId and ContactNumber, are left out when null. All public
 * read-write properties become elements, including the file path and the generated file name.
 */
using System.Xml.Serialization;

namespace Honeywell.CPOpen.Interfaces.Common.ProjectPassword
{
    [XmlRoot("ProjectPassword", Namespace = "", IsNullable = false)]
    public class ProjectPasswordRecoveryData
    {
        private string _currentDateTime;
        private string _macId;
        private string _machineName;
        private string _loggedInUserName;
        private string _employeeID;
        private string _passwordRecoveryRemarks;
        public int ProjectId { get; set; }
        public string ProjectGuid { get; set; }
        public string ProjectName { get; set; }
        public string PasswordHash { get; set; }
        public string ProjectCreatedDate { get; set; }

        /// <summary>
        /// Reads and writes the _currentDateTime field. The property and field names differ, and
        /// the XML uses RecoveryFileDateTime.
        /// </summary>
        public string RecoveryFileDateTime
        {
            get { return string.IsNullOrEmpty(_currentDateTime) ? string.Empty : _currentDateTime; }
            set { _currentDateTime = value; }
        }

        public string MacId
        {
            get { return string.IsNullOrEmpty(_macId) ? string.Empty : _macId; }
            set { _macId = value; }
        }

        public string MachineName
        {
            get { return string.IsNullOrEmpty(_machineName) ? string.Empty : _machineName;}
            set { _machineName = value; }
        }

        public string LoggedInUserName
        {
            get { return string.IsNullOrEmpty(_loggedInUserName) ? string.Empty : _loggedInUserName; }
            set { _loggedInUserName = value; }
        }

        public string EmployeeId
        {
            get { return string.IsNullOrEmpty(_employeeID) ? string.Empty : _employeeID; }
            set { _employeeID = value; }
        }

        /// <summary>
        /// These two have no null normalization, so they read null until set.
        /// </summary>
        public string EmailId { get; set; }
        public string ContactNumber { get; set; }

        public string PasswordRecoveryRemarks
        {
            get { return string.IsNullOrEmpty(_passwordRecoveryRemarks) ? string.Empty : _passwordRecoveryRemarks; }
            set { _passwordRecoveryRemarks = value; }
        }

        public string ProjectPasswordRecoveryFilePath { get; set; }
        public string GeneratedProjectPasswordRecoveryFileName { get; set; }
    }
}
