/*
 * Fills an analog-output checkout view model from property values read off a device object. The
 * constructor gives the base presenter the AnalogOutput object type and then registers one mapper
 * delegate per property name through the base class's AddToMap. Each mapper takes the property's
 * EntityPropertyModel, the view model and a MappingBehaviour. On Map it converts the raw value
 * with TypeCast into a string, a float or a set of bit flags and writes it to the matching
 * view-model property. On Reset most mappers reassign the property to its own current value, a few
 * do nothing, and the run-time and transition-event mappers check the value before looking at the
 * behaviour.
 */
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using System;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    /// <summary>
    /// Shares the generic checkout flow of PointCheckoutPresenterBase, typed to the AO view model
    /// and core model, and is exposed to callers through IPointCheckoutPresenter for that view
    /// model.
    /// </summary>
    public class AoPointCheckoutPresenter : PointCheckoutPresenterBase<AoPointCheckoutViewModel, AoPointCheckoutCoreModel>, IPointCheckoutPresenter<AoPointCheckoutViewModel>
    {
        /// <summary>
        /// The object type passed to the base comes first, then the mapper table is built, so every
        /// instance starts with the full set of mappers registered once.
        /// </summary>
        public AoPointCheckoutPresenter()
            : base(BacnetObjectType.AnalogOutput)
        {
            FillViewModelMapper();
        }

        /// <summary>
        /// Each key is bound to a delegate with the same three-parameter shape, so one caller can
        /// dispatch any property without knowing its target type; a property name missing from this
        /// list gets no mapper from this class.
        /// </summary>
        private void FillViewModelMapper()
        {   
            //Add all the property mappers to the map. The key is the property name
            AddToMap("DeviceType",new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateDeviceType));
            AddToMap("Characteristics",  new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateCharacteristics));
            AddToMap("EngineeringUnit", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateEngineeringUnit));            
            AddToMap("TerminalAddress", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateTerminalAddress));
            AddToMap("PresentValue", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdatePresentValue));
            AddToMap("RelinquishDefault", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateRelinquishDefaultValue));
            AddToMap("PriorityArray", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdatePriorityArray));
            AddToMap("SafetyPosition", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateSafetyPosition));
            AddToMap("OpenRunTime", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateOpenRunTime));
            AddToMap("CloseRunTime",  new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateCloseRunTime));
            AddToMap("Cov", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateCov));
            AddToMap("Deadband", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateDeadband));
            AddToMap("HighLimit", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateHighLimit));
            AddToMap("LowLimit", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateLowLimit));
            AddToMap("LimitEnable", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateLimitEnable));
            AddToMap("PointTestHistory", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdatePointHistory));
            // The key is spelled "Hysterisis" and must stay spelled the same wherever this
            // property name is looked up.
            AddToMap("Hysterisis", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateHysterisis));
            AddToMap("PwmPeriod", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdatePwmPeriod));
            AddToMap("UnderdriveRepeatCount", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateUnderDriveRepeatCount));
            AddToMap("UnderdriveRepeatTime", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateUnderDriveRepeatTime));
            AddToMap("PowerupSynchronization", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdatePowerUpSynchronization));
            AddToMap("Synchronization", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateSynchronization));
            AddToMap("MaxPresentValue", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateMaxPresentValue));
            AddToMap("MinPresentValue",new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateMinPresentValue));
            // This entry points at a public static mapper that ignores MappingBehaviour, unlike
            // most others in the table.
            AddToMap("TransitionEvents", new Action<EntityPropertyModel, AoPointCheckoutViewModel, MappingBehaviour>(UpdateTransisitonEvents));

            
        }

        #region Mappers

        private void UpdateHysterisis(EntityPropertyModel epm, AoPointCheckoutViewModel vm , MappingBehaviour mappingBehaviour)
        {
            // Only Map and Reset are handled; any other MappingBehaviour value leaves the view
            // model untouched.
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // TypeCast.ToString turns the raw property value into the text the view model
                // shows.
                vm.Hysterisis = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // Reset writes the current value back onto itself, so the shown value does not
                // change.
                vm.Hysterisis = vm.Hysterisis;
            }            
        }

        /// <summary>
        /// Same Map/Reset pattern as the hysteresis mapper, for the PWM period text.
        /// </summary>
        private void UpdatePwmPeriod(EntityPropertyModel epm, AoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PwmPeriod = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.PwmPeriod = vm.PwmPeriod;
            }
        }

        /// <summary>
        /// Underdrive repeat count is kept as text, not as a number, in the view model.
        /// </summary>
        private void UpdateUnderDriveRepeatCount(EntityPropertyModel epm, AoPointCheckoutViewModel vm ,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.UnderdriveRepeatCount = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.UnderdriveRepeatCount = vm.UnderdriveRepeatCount;
            }
        }

        private void UpdateUnderDriveRepeatTime(EntityPropertyModel epm, AoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.UnderdriveRepeatTime = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.UnderdriveRepeatTime = vm.UnderdriveRepeatTime;
            }
        }

        /// <summary>
        /// Power-up synchronization and synchronization below are both stored as strings converted
        /// straight from the raw value.
        /// </summary>
        private void UpdatePowerUpSynchronization(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PowerupSynchronization = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.PowerupSynchronization = vm.PowerupSynchronization;
            }
        }

        private void UpdateSynchronization(EntityPropertyModel epm, AoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Synchronization = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.Synchronization = vm.Synchronization;
            }
        }

        /// <summary>
        /// Public, unlike most mappers, so it can also be called directly to push a new present
        /// value into the view model.
        /// </summary>
        public void UpdatePresentValue(EntityPropertyModel epm,AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PresentValue = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.PresentValue = vm.PresentValue;
            }
        }

        private void UpdateOpenRunTime(EntityPropertyModel epm, AoPointCheckoutViewModel vm , MappingBehaviour mappingBehaviour)
        {
            // This check runs before the behaviour test, so it applies on both Map and Reset;
            // epm.Value must be non-null here because ToString is called on it directly.
            if(epm.Value.ToString() == "unknown-property")
            {
               // When the device reports the property as unknown, the view shows "???" and neither
               // Map nor Reset logic runs.
               vm.OpenRunTime = "???";
                return;
            }
            // Reached only for a real value, which is then converted to text on Map or kept on
            // Reset.
            if (mappingBehaviour == MappingBehaviour.Map)
		    {
                vm.OpenRunTime = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.OpenRunTime = vm.OpenRunTime;
            }

        }

        private void UpdateCloseRunTime(EntityPropertyModel epm, AoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            // Same unknown-property handling as the open run time: the text "unknown-property"
            // gives "???" and returns early.
            if (epm.Value.ToString() == "unknown-property")
            {
                vm.CloseRunTime = "???";
                return;
            }
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.CloseRunTime = TypeCast.ToString(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.CloseRunTime = vm.CloseRunTime;
            }
        }

        /// <summary>
        /// Safety position has a fallback instead of showing an empty or failed read.
        /// </summary>
        private void UpdateSafetyPosition(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                var Value = TypeCast.ToString(epm.Value);
                // Null or empty text, or any read error, gives "4". For example, a raw "2" with
                // IsError false shows "2", while the same "2" with IsError true shows "4".
                if (string.IsNullOrEmpty(Value) || epm.IsError)
                    vm.SafetyPosition = "4";
                else
                    vm.SafetyPosition = Value;
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.SafetyPosition = vm.SafetyPosition;
            }
        }
        
        /// <summary>
        /// No Reset branch: on Reset the priority array text stays as last mapped.
        /// </summary>
        private void UpdatePriorityArray(EntityPropertyModel epm, AoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PriorityArray = TypeCast.ToString(epm.Value);
            }
        }

        private void UpdateRelinquishDefaultValue(EntityPropertyModel entityPropertyModel, AoPointCheckoutViewModel vm ,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // Relinquish default is stored as a float via TypeCast.ToFloat, unlike the
                // string-typed present value.
                vm.RelinquishDefault =TypeCast.ToFloat(entityPropertyModel.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.RelinquishDefault = vm.RelinquishDefault;
            }               
        }

        /// <summary>
        /// Static, like the mappers below it, because it only touches the view model passed in and
        /// needs no presenter state.
        /// </summary>
        private static void UpdateLimitEnable(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                var Value = TypeCast.ToString(epm.Value);
                // Only the first two characters are kept before the byte conversion. For example,
                // "1100" becomes "11", while text of two characters or fewer passes unchanged.
                if (Value.Length > 2)
                {
                    Value = Value.Substring(0, 2);
                }
                // The truncated text becomes a byte, and the byte is split into a bool per bit by
                // TypeCast.ByteToBoolArray.
                bool[] bitEnableFlag = TypeCast.ByteToBoolArray(TypeCast.ToByte(Value));
                // Low-limit enable is read from index 6 and high-limit enable from index 7 of that
                // bit array.
                vm.LimitEnable.LowLimitEnable = bitEnableFlag[6];
                vm.LimitEnable.HighLimitEnable = bitEnableFlag[7];
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // Reset reassigns both flags to themselves, so the checkboxes keep their current
                // state.
                vm.LimitEnable.HighLimitEnable = vm.LimitEnable.HighLimitEnable;
                vm.LimitEnable.LowLimitEnable = vm.LimitEnable.LowLimitEnable;
            }
        }

        /// <summary>
        /// Low limit, high limit, deadband and COV are all numeric view-model values filled with
        /// TypeCast.ToFloat on Map.
        /// </summary>
        private static void UpdateLowLimit(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.LowLimit = TypeCast.ToFloat(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.LowLimit = vm.LowLimit;
            }
        }

        private static void UpdateHighLimit(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.HighLimit = TypeCast.ToFloat(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.HighLimit = vm.HighLimit;
            }
        }

        private static void UpdateDeadband(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Deadband = TypeCast.ToFloat(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.Deadband = vm.Deadband;
            }
        }

        private static void UpdateCov(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Cov = TypeCast.ToFloat(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.Cov = vm.Cov;
            }
        }

        /// <summary>
        /// Map only: the terminal address text is left as it is on Reset.
        /// </summary>
        private static void UpdateTerminalAddress(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.TerminalAddress = TypeCast.ToString(epm.Value);
            }
        }
                
        /// <summary>
        /// Map only, like the terminal address; engineering unit text keeps its last mapped value
        /// on Reset.
        /// </summary>
        private static void UpdateEngineeringUnit(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.EngineeringUnit = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Characteristics are copied as text on Map and not touched on Reset.
        /// </summary>
        private static void UpdateCharacteristics(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Characteristics = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Device type follows the same Map-only rule.
        /// </summary>
        private static void UpdateDeviceType(EntityPropertyModel epm, AoPointCheckoutViewModel vm,MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.DeviceType = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Max and min present value are floats set only on Map, so a Reset leaves the last mapped
        /// bounds in place.
        /// </summary>
        private static void UpdateMaxPresentValue(EntityPropertyModel epm, AoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour) 
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.MaxPresentValue = TypeCast.ToFloat(epm.Value);
            }
        }

        private static void UpdateMinPresentValue(EntityPropertyModel epm, AoPointCheckoutViewModel vm, MappingBehaviour mappingBehaviour) 
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.MinPresentValue = TypeCast.ToFloat(epm.Value);
            }
        }
                
        /// <summary>
        /// Ignores mappingBehaviour, so Map and Reset do the same work here.
        /// </summary>
        public static void UpdateTransisitonEvents(EntityPropertyModel entityPropertyModel, AoPointCheckoutViewModel aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {          
            // On a read error, all three transition flags are cleared and the raw value is not
            // converted.
            if (entityPropertyModel.IsError)
            {
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = false;
                aiPointCheckoutViewModel.TransitionEvents.ToFault = false;
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = false;
                return;
            }
            // The value is converted to a byte and split into bits. Index 5 gives to-offnormal,
            // index 6 to-fault and index 7 to-normal, so the three flags come from three
            // neighbouring bits of one byte.
            bool[] transitionBits = TypeCast.ByteToBoolArray(TypeCast.ToByte(entityPropertyModel.Value));
            aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = transitionBits[5];
            aiPointCheckoutViewModel.TransitionEvents.ToFault = transitionBits[6];
            aiPointCheckoutViewModel.TransitionEvents.ToNormal = transitionBits[7];
            
        }

        #endregion
    }
}
