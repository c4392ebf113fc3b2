using System.Collections.Generic;

namespace Honeywell.CPOpen.Interfaces.Common.Licensing.External
{
    /// <summary>
    /// Defines a function for subscribing , for the license. 
    /// </summary>
    public interface ILicensable
    {
        /// <summary>
        /// This method hooks up all the events of this object to license manager. 
        /// These events will raise data changed events to the License Manager if a event happens.  
        /// </summary>
        void SubscribeForLicense();
    }

    /// <summary>
    /// Interfaces are defined for factory pattern. This interface is inherited by license provider
    /// concrete classes which initializes and builds instance of license interface
    /// </summary>
    public interface ILicenseProvider
    {
        /// <summary>
        /// Gets the view to be fit as a license provider for a product is required to implement
        /// ILicenseProvider to create and wrap up different view models i.e. UI classes for this specific activity.
        /// </summary>
        /// <returns>Instance of the view created.</returns>
        ILicenseView GetView();

        /// <summary>
        /// Checks whether license is available for a specific feature.
        /// </summary>
        /// <param name="feature">Name of the feature to be licensed.</param>
        /// <returns>True if the given feature is licensed else false.</returns>
        bool IsFeatureLicensed(string feature);

        /// <summary>
        /// This method handles the initialization of license framework
        /// Application should pass the required path for SPI + Studio as a string to this method.
        /// This method will give an instance of Licenseinformation type containing the required 
        /// information to be displayed in about dialogs. 
        /// </summary>
        /// <param name="licenseFilesPath">Full license file path</param>
        /// <returns>Returns the application information to be displayed in about dialogs.</returns>
        LicenseInformation Initialize(string licenseFilesPath);

        /// <summary>
        /// This method will set parameters to license provider, which are required to initialize.
        /// In scenarion, where initilization parameters are no available at startup time, 
        /// setting the params via this method and then calling Initialize() api will be handy.
        /// </summary>
        /// <param name="productName">License provider or product name must be set in license details.</param>
        /// <param name="productVersion">Product version to whom license is provided for set in license details.</param>
        /// <param name="licenseFilePathInSpecialFolder">License file path relative to special folder. 
        /// Example: For SylkBus it will be "Honeywell/SylkBus".</param>
        void SetInitializationParamters(string productName, string productVersion, string licenseFilePathInSpecialFolder);

        /// <summary>
        /// This method will filter non-supported controller types from provided controller list.This
        /// method will call only when IsControllerFilteringNeeded returns true.
        /// </summary>
        /// <param name="nonFilteredControllerTypeIds">List of non-filtered controller type Ids to filter from.</param>
        /// <returns>List of supported controller type list.</returns>
        IList<string> FilterControllerTypes(IList<string> nonFilteredControllerTypeIds);

        /// <summary>
        /// This method will return list of supported controller type Ids
        /// </summary>
        /// <returns>List of supported controller type Ids</returns>
        IList<string> GetSupportedControllerTypes();

        /// <summary>
        /// This property will provide information whether filtering needed or not.  
        /// </summary>
        bool IsControllerFilteringNeeded { get; }

        /// <summary>
        /// This property will provide information whether filtering needed or not for copy replicate.  
        /// </summary>
        bool IsCopyreplicateFilteringNeeded { get; }

        /// <summary>
        /// This Method will return true if function block is supported.
        /// </summary>
        /// <param name="functionBlockName">Function block name</param>
        /// <returns>True if supported; False otherwise.</returns>
        bool IsFunctionBlockSupported(string functionBlockName);

        /// <summary>
        /// This Method will return supported controller type for copy/replace.
        /// </summary>
        /// <returns>List of controller type Ids</returns>
        IList<string> GetSupportedControllerTypesForCopyReplicate();
    }

    /// <summary>
    /// View dialog as defined in the license provider OEMs
    /// </summary>
    public interface ILicenseView
    {
        /// <summary>
        /// Need to display a particular page of the Tab Strip of the OEM.
        /// </summary>
        void Display();
    }    
}
