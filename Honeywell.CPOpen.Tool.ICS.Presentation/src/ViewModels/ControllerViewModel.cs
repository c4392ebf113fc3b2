namespace Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels
{
    using Honeywell.CpOpen.Tool.ICS.Core.Model;
    using System;

    /// <summary>
    /// Thin wrapper; every property reads and writes straight through to CoreModel, so changes show
    /// in the wrapped model at once.
    /// </summary>
    public class ControllerViewModel
    {
        /// <summary>
        /// CoreModel hold the ControllerCoreModel data (as a wrapper).
        /// </summary>
        public readonly ControllerCoreModel CoreModel;

        /// <summary>
        /// ControllerIsChecked is property is used to configure if the controller needs to be displayed as checked or un-checked
        /// while populating the tree in channel view.
        /// </summary>
        public bool ControllerIsChecked { get; set; }

        /// <summary>
        /// The model is not checked; a null model makes every wrapper property throw
        /// NullReferenceException.
        /// </summary>
        public ControllerViewModel(ControllerCoreModel model)
        {
            // CoreModel is readonly, so the wrapped instance cannot be swapped after construction,
            // though its fields can change.
            CoreModel = model;
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int ControllerId
        {
            // No change notification is raised by any wrapper setter; a bound view won't refresh
            // on its own.
            get { return CoreModel.Id; }
            set { CoreModel.Id = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int ProjectId
        {
            get { return CoreModel.ProjectId; }
            set { CoreModel.ProjectId = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public string ControllerName
        {
            get { return CoreModel.ControllerName; }
            set { CoreModel.ControllerName = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public string ControllerDescription
        {
            get { return CoreModel.ControllerDescription; }
            set { CoreModel.ControllerDescription = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int? SubnetId
        {
            // Null means the controller has no subnet value.
            get { return CoreModel.SubnetId; }
            set { CoreModel.SubnetId = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int? ChannelId
        {
            // Null means the controller has no channel value.
            get { return CoreModel.ChannelId; }
            set { CoreModel.ChannelId = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int ControllerTypeId
        {
            get { return CoreModel.ControllerTypeId; }
            set { CoreModel.ControllerTypeId = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public string ControllerGuid
        {
            // Exposed under a different name from the model field.
            get { return CoreModel.Guid; }
            set { CoreModel.Guid = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int InstanceNumber
        {
            get { return CoreModel.InstanceNumber; }
            set { CoreModel.InstanceNumber = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public string UniqueId
        {
            get { return CoreModel.UniqueId; }
            set { CoreModel.UniqueId = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public string IpAddress
        {
            get { return CoreModel.IpAddress; }
            set { CoreModel.IpAddress = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int PlantControllerId
        {
            get { return CoreModel.PlantControllerId; }
            set { CoreModel.PlantControllerId = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public bool IsOnline
        {
            get { return CoreModel.IsOnline; }
            set { CoreModel.IsOnline = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int PointCheckoutPercentage
        {
            // The percentage is passed through with no range check.
            get { return CoreModel.PointCheckoutPercentage; }
            set { CoreModel.PointCheckoutPercentage = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int WiringCheckoutPercentage
        {
            get { return CoreModel.WiringCheckoutPercentage; }
            set { CoreModel.WiringCheckoutPercentage = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int MappedDeviceInstance
        {
            get { return CoreModel.MappedDeviceInstance; }
            set { CoreModel.MappedDeviceInstance = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public string LastBinaryGenerated
        {
            get { return CoreModel.LastBinaryGenerated; }
            set { CoreModel.LastBinaryGenerated = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public string LastBinaryGeneratedSize
        {
            get { return CoreModel.LastBinaryGeneratedSize; }
            set { CoreModel.LastBinaryGeneratedSize = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int InstallationStatus
        {
            get { return CoreModel.InstallationStatus; }
            set { CoreModel.InstallationStatus = value; }
        }

        /// <summary>
        /// This property is a wrapper over ControllerCoreModel's.
        /// </summary>
        public int FunctionalChekoutPercentage
        {
            // The property name differs in spelling from the model field it wraps.
            get { return CoreModel.FunctionalCheckoutPercentage; }
            set { CoreModel.FunctionalCheckoutPercentage = value; }
        }
    }
}
