/*
 * Holds license check results in one lazily created, process-wide instance.
 */
namespace Honeywell.CPOpen.Interfaces.Common
{
    public class LicenseInformation
    {
        private static LicenseInformation _licenseInformation;
        /// <summary>
        /// ExpiryType and Validity read "INVALID" until set, so an unset instance reads as invalid.
        /// </summary>
        private string _expiryType = "INVALID";
        private string _validity = "INVALID";
        private string _feature = string.Empty;

        public int ErrorCode{ get; set; }

        public string ExpiryType 
        { 
            get
            { 
                return _expiryType; 
            }
            set
            { 
                // Stored upper-cased so that input case does not matter, e.g. "valid" becomes
                // "VALID". A null value throws, because ToUpper is called on it.
                _expiryType = value.ToUpper();
            }
        }

        public string Validity 
        { 
            get
            { 
                return _validity; 
            }
            set
            { 
                _validity = value.ToUpper(); 
            }
        }

        public string Feature 
        { 
            get
            { 
                return _feature; 
            }
            set
            { 
                // Unlike the two above, Feature is kept exactly as given.
                _feature = value; 
            }
        }

        public static LicenseInformation GetInstance()
        {
            if (_licenseInformation == null)
            {
                _licenseInformation = new LicenseInformation();
            }
            return _licenseInformation;
        }
    }
}
