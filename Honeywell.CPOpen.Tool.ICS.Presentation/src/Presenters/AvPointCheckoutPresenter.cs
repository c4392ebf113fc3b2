namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    #region Using Directives

    using System;

    using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
    using Honeywell.CPOpen.Tool.ICS.Core.Model;
    using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
    using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
    using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
    using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
    #endregion

    /// <summary>
    /// Class AvPointCheckoutPresenter.
    /// Implements the <see cref="PointCheckoutPresenterBase{T, TK}" />
    /// </summary>
    /// <seealso cref="PointCheckoutPresenterBase{T, TK}" />
    public class AvPointCheckoutPresenter : PointCheckoutPresenterBase<AvPointCheckoutViewModel, AvPointCheckoutCoreModel>, IPointCheckoutPresenter<AvPointCheckoutViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvPointCheckoutPresenter"/> class.
        /// </summary>
        public AvPointCheckoutPresenter()
            : base(BacnetObjectType.AnalogValue)
        {
            // The property map is filled once, when the presenter is built.
            FillViewModelMapper();
        }

        /// <summary>
        /// Fills the view model mapper.
        /// </summary>
        private void FillViewModelMapper()
        {
            // Each key links a property name to the handler that copies it into the view model.
            // The same handler is called with Map to load a value or with Reset to keep the
            // current one.
            AddToMap("EngineeringUnit", UpdateEngineeringUnit);
            AddToMap("PresentValue", UpdatePresentValue);
            AddToMap("Cov", UpdateCov);
            AddToMap("Deadband", UpdateDeadband);
            AddToMap("HighLimit", UpdateHighLimit);
            AddToMap("LowLimit", UpdateLowLimit);
            AddToMap("LimitEnable", UpdateLimitEnable);
            AddToMap("PointTestHistory", UpdatePointHistory);
            AddToMap("MappedToModbus", UpdateMappedToModbus);
            AddToMap("RelinquishDefault", UpdatRelinquishDefault);
            AddToMap("PriorityArray", UpdatPriorityArray);
            AddToMap("MaxPresentValue", UpdateMaxPresentValue);
            AddToMap("MinPresentValue", UpdateMinPresentValue);
            AddToMap("ControllerReference", PointPresenterHelper.UpdateControllerName);
            AddToMap("PlantReference", PointPresenterHelper.UpdatePlantName);
            AddToMap("TransitionEvents", UpdateTransisitonEvents);
        }

        /// <summary>
        /// Updates the mapped to modbus.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="vm">The vm.</param>
        /// <param name="operation">The operation.</param>
        private static void UpdateMappedToModbus(EntityPropertyModel epm, AvPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            // A null, 0 or empty-string value shows "false" whatever the operation. Only other
            // values go through Map or Reset.
            if (epm.Value == null || epm.Value.Equals(0) || epm.Value.Equals(""))
            {
                vm.MappedToModbus = "false";
                return;
            }

            if (operation == MappingBehaviour.Map)
            {
                // Shows the bool as text, so it reads "True" or "False", while the empty case
                // above shows lower-case "false".
                vm.MappedToModbus = epm.Value.ToBool().ToString();
            }
            else if (operation == MappingBehaviour.Reset)
            {
                // Reset assigns the field to itself, which keeps the current value.
                vm.MappedToModbus = vm.MappedToModbus;
            }
        }

        /// <summary>
        /// Updats the relinquish default.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="vm">The vm.</param>
        /// <param name="operation">The operation.</param>
        private static void UpdatRelinquishDefault(EntityPropertyModel epm, AvPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            if (operation == MappingBehaviour.Map)
            {
                vm.RelinquishDefault = epm.Value.ToFloat();
            }
            else if (operation == MappingBehaviour.Reset)
            {
                vm.RelinquishDefault = vm.RelinquishDefault;
            }
        }

        /// <summary>
        /// Updats the priority array.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="vm">The vm.</param>
        /// <param name="operation">The operation.</param>
        private static void UpdatPriorityArray(EntityPropertyModel epm, AvPointCheckoutViewModel vm, MappingBehaviour operation)
        {
            if (operation == MappingBehaviour.Map)
            {
                // The priority array is shown only as a single text value.
                vm.PriorityArray = TypeCast.ToString(epm.Value);
            }
            else if (operation == MappingBehaviour.Reset)
            {
                vm.PriorityArray = vm.PriorityArray;
            }
        }

        #region Head Building
        /// <summary>
        /// Updates the limit enable.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewmodel">The viewmodel.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private static void UpdateLimitEnable(EntityPropertyModel epm, AvPointCheckoutViewModel viewmodel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // Only the first two characters of the value's text form are kept before it is
                // turned into a byte. For example, "123" is reduced to "12".
                String hHLE = TypeCast.ToString(epm.Value);
                if (hHLE.Length > 2)
                {
                    hHLE = hHLE.Substring(0, 2);
                }

                // Low and high limit enable are read from elements 6 and 7 of the flag array made
                // from that byte. The array must have at least 8 elements.
                bool[] hHLEArray = TypeCast.ByteToBoolArray(hHLE.ToByte());
                viewmodel.LimitEnable.LowLimitEnable = hHLEArray[6];

                viewmodel.LimitEnable.HighLimitEnable = hHLEArray[7];
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // No need to do any thing as no changes has been done in the property
                viewmodel.LimitEnable.HighLimitEnable = viewmodel.LimitEnable.HighLimitEnable;

                // Reset leaves both flags as they are.
                viewmodel.LimitEnable.LowLimitEnable = viewmodel.LimitEnable.LowLimitEnable;
            }
        }

        /// <summary>
        /// Updates the low limit.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewmodel">The viewmodel.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private static void UpdateLowLimit(EntityPropertyModel epm, AvPointCheckoutViewModel viewmodel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The float conversion's result on null or non-numeric values depends on ToFloat.
                viewmodel.LowLimit = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // No need to do any thing as no changes has been done in the property
                viewmodel.LowLimit = viewmodel.LowLimit;
            }
        }

        /// <summary>
        /// Updates the high limit.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewmodel">The viewmodel.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private static void UpdateHighLimit(EntityPropertyModel epm, AvPointCheckoutViewModel viewmodel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                viewmodel.HighLimit = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // No need to do any thing as no changes has been done in the property
                viewmodel.HighLimit = viewmodel.HighLimit;
            }
        }

        /// <summary>
        /// Updates the deadband.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewmodel">The viewmodel.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private static void UpdateDeadband(EntityPropertyModel epm, AvPointCheckoutViewModel viewmodel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                viewmodel.Deadband = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // No need to do any thing as no changes has been done in the property
                viewmodel.Deadband = viewmodel.Deadband;
            }
        }

        /// <summary>
        /// Updates the cov.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewmodel">The viewmodel.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private static void UpdateCov(EntityPropertyModel epm, AvPointCheckoutViewModel viewmodel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                viewmodel.Cov = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // No need to do any thing as no changes has been done in the property
                viewmodel.Cov = viewmodel.Cov;
            }
        }
        #endregion
        #region Body Building
        /// <summary>
        /// Updates the present value.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private void UpdatePresentValue(EntityPropertyModel epm, AvPointCheckoutViewModel viewModel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The present value is kept as text, while the limits and the Cov value are stored
                // as floats.
                viewModel.PresentValue = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // No need to do any thing as no changes has been done in the property
                viewModel.PresentValue = viewModel.PresentValue;
            }
        }

        /// <summary>
        /// Updates the engineering unit.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private static void UpdateEngineeringUnit(EntityPropertyModel epm, AvPointCheckoutViewModel viewModel, MappingBehaviour mappingBehaviour)
        {
            // EngineeringUnit, MaxPresentValue and MinPresentValue have no Reset branch; Reset
            // does nothing to them.
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                viewModel.EngineeringUnit = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Updates the max present value.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private static void UpdateMaxPresentValue(EntityPropertyModel epm, AvPointCheckoutViewModel viewModel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                viewModel.MaxPresentValue = epm.Value.ToFloat();
            }
        }

        /// <summary>
        /// Updates the minimum present value.
        /// </summary>
        /// <param name="epm">The epm.</param>
        /// <param name="viewModel">The view model.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        private static void UpdateMinPresentValue(EntityPropertyModel epm, AvPointCheckoutViewModel viewModel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                viewModel.MinPresentValue = epm.Value.ToFloat();
            }
        }
        #endregion
        #region Tail Building
        /// <summary>
        /// Updates the transisiton events.
        /// </summary>
        /// <param name="entityPropertyModel">The entity property model.</param>
        /// <param name="aiPointCheckoutViewModel">The ai point checkout view model.</param>
        /// <param name="mappingBehaviour">The mapping behaviour.</param>
        public static void UpdateTransisitonEvents(EntityPropertyModel entityPropertyModel, AvPointCheckoutViewModel aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            // When the property read fails, all three transition flags are cleared, so the screen
            // shows them off rather than keeping older values.
            if (entityPropertyModel.IsError)
            {
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = false;
                aiPointCheckoutViewModel.TransitionEvents.ToFault = false;
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = false;
            }
            else
            {
                // To-off-normal, to-fault and to-normal come from elements 5, 6 and 7 of the flag
                // array made from the value's byte.
                bool[] transitionEvents = TypeCast.ByteToBoolArray(TypeCast.ToByte(entityPropertyModel.Value));
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = transitionEvents[5];
                aiPointCheckoutViewModel.TransitionEvents.ToFault = transitionEvents[6];
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = transitionEvents[7];
            }
        }
        #endregion
    }
}
