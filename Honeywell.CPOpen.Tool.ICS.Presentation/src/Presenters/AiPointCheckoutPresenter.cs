/*
 * Presents the data for an analog input point checkout: it turns raw entity property values into
 * fields on an AiPointCheckoutViewModel. The constructor registers one handler per property name
 * through AddToMap. Each handler takes a MappingBehaviour. Map writes a converted value into the
 * view model. Reset assigns a view model property to itself so that its change notification fires
 * again. The present value is also split into a whole-number text and a fractional-digits text,
 * and two packed byte values are unpacked into individual boolean flags.
 */
using System;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Presenters
{
    /// <summary>
    /// Fixes the base presenter's type arguments to the analog input view model and core model, so
    /// every registered handler receives an AiPointCheckoutViewModel.
    /// </summary>
    public class AiPointCheckoutPresenter : PointCheckoutPresenterBase<AiPointCheckoutViewModel, AiPointCheckoutCoreModel>,
        IPointCheckoutPresenter<AiPointCheckoutViewModel>
    {
        /// <summary>
        /// Passes BacnetObjectType.AnalogInput to the base before the body runs, then registers the
        /// handlers and adds one more property to the base's _propertiesToUpdate list.
        /// </summary>
        public AiPointCheckoutPresenter() : base(BacnetObjectType.AnalogInput)
        {
            FillViewModelMapper();
            _propertiesToUpdate.Add(BacnetPropertyId.PropMaxPresValue); // get MaxPresValue as well 
        }

        /// <summary>
        /// The string keys are the lookup names the base uses to find a handler. They must match
        /// the incoming property names exactly, spelling included, so "Characterstics" and
        /// "PointTestHistory" are kept as written.
        /// </summary>
        private void FillViewModelMapper()
        {
            AddToMap("DeviceType", UpdateDeviceType);
            AddToMap("Characterstics", UpdateCharacteristics);
            AddToMap("EngineeringUnit", UpdateEngineeringUnit);
            AddToMap("TerminalAddress", UpdateTerminalAddress);
            AddToMap("PresentValue", UpdatePresentValue);
            AddToMap("RecordedValue", UpdateRecordedValue);
            AddToMap("Offset", UpdateOffset);
            AddToMap("Cov", UpdateCov);
            AddToMap("Deadband", UpdateDeadband);
            AddToMap("HighLimit", UpdateHighLimit);
            AddToMap("LowLimit", UpdateLowLimit);
            AddToMap("LimitEnable", UpdateLimitEnable);
            AddToMap("PointTestHistory", UpdatePointHistory);
            AddToMap("MaxPresentValue", UpdateMaxPresentValue);
            AddToMap("MinPresentValue", UpdateMinPresentValue);
            AddToMap("TransitionEvents", UpdateTransisitonEvents);
        }

        private static void UpdateLimitEnable(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            // Any MappingBehaviour value other than Map or Reset leaves the view model unchanged.
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                string limitEnable = TypeCast.ToString(epm.Value);

                //Keep only the first two characters of the LimitEnable encoded value
                if (limitEnable.Length > 2)
                {
                    limitEnable = limitEnable.Substring(0, 2); 
                }
                // Only positions 6 and 7 of the unpacked array are read, so the array from
                // ByteToBoolArray must hold at least eight entries. Low limit comes from position
                // 6 and high limit from position 7.
                bool[] boolLimitEnable = limitEnable.ToByte().ByteToBoolArray();
                vm.LimitEnable.LowLimitEnable = boolLimitEnable[6];
                vm.LimitEnable.HighLimitEnable = boolLimitEnable[7];
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                //setting viewmodel property to itself will trigger onPropertychanged event in viewmodel  
                vm.LimitEnable.HighLimitEnable = vm.LimitEnable.HighLimitEnable;
                vm.LimitEnable.LowLimitEnable = vm.LimitEnable.LowLimitEnable;
            }
        }

        /// <summary>
        /// Map converts the value with ToFloat. Reset reassigns the current value to itself, as in
        /// UpdateLimitEnable. UpdateHighLimit, UpdateDeadband, UpdateCov, UpdateOffset and
        /// UpdateRecordedValue follow the same pattern.
        /// </summary>
        private static void UpdateLowLimit(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.LowLimit = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.LowLimit = vm.LowLimit;
            }
        }

        private static void UpdateHighLimit(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.HighLimit = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.HighLimit = vm.HighLimit;
            }
        }

        private static void UpdateDeadband(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Deadband = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.Deadband = vm.Deadband;
            }
        }

        private static void UpdateCov(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Cov = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.Cov = vm.Cov;
            }
        }

        private static void UpdateOffset(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Offset = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.Offset = vm.Offset;
            }
        }

        private static void UpdateRecordedValue(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.RecordedValue = epm.Value.ToFloat();
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.RecordedValue = vm.RecordedValue;
            }

        }

        /// <summary>
        /// An instance method, unlike most of the other handlers, because it calls the instance
        /// helper SplitAndMapPresentValue.
        /// </summary>
        private void UpdatePresentValue(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // Sets the numeric PresentValue first. The split below then fills the two text
                // parts from the same raw value.
                vm.PresentValue = epm.Value.ToFloat();
                //Split the float into two parts.
                SplitAndMapPresentValue(epm.Value, vm);

            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // Reset re-raises notifications only for the two split text parts, not for the
                // numeric PresentValue.
                vm.PresentValueMantissa = vm.PresentValueMantissa;
                vm.PresentValueCharacteristic = vm.PresentValueCharacteristic;
            }

        }

        /// <summary>
        /// Splits the text form of the value at the decimal point. For "12.5", the mantissa is
        /// "12." and the characteristic is "5". The mantissa always keeps a trailing dot.
        /// </summary>
        private void SplitAndMapPresentValue(object presentValue, AiPointCheckoutViewModel vm)
        {
            var presentValueAsString = TypeCast.ToString(presentValue);
            if (presentValueAsString.IndexOf('.') == -1)
            {
                //If present value doesnot have '.' and if we split this, then the split will return only one item. So adding a '.' to present value.
                vm.PresentValueMantissa = presentValue + ".";
                vm.PresentValueCharacteristic = 0.ToString();
            }
            else
            {
                // RemoveEmptyEntries drops empty pieces. So "12." becomes one piece, ".5" becomes
                // one piece, and "1.2.3" becomes three pieces.
                var values = presentValueAsString.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                // When there is not exactly one dot with digits on both sides (for example "12."
                // or ".5"), neither text part is updated and the previous values stay in the view
                // model.
                if (values.Length == 2)
                {
                    vm.PresentValueMantissa = values[0] + ".";
                    vm.PresentValueCharacteristic = values[1];
                }
            }
        }
       
        /// <summary>
        /// There is no Reset branch here. Reset leaves TerminalAddress untouched. The same holds
        /// for EngineeringUnit, Characteristics and DeviceType.
        /// </summary>
        private static void UpdateTerminalAddress(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.TerminalAddress = TypeCast.ToString(epm.Value);
            }
            
        }

        private static void UpdateEngineeringUnit(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)

            {
                vm.EngineeringUnit = TypeCast.ToString(epm.Value);
            }
        }

        private static void UpdateCharacteristics(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Characteristics = TypeCast.ToString(epm.Value);
            }

        }

        private static void UpdateDeviceType(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.DeviceType = TypeCast.ToString(epm.Value);
            }

        }

        /// <summary>
        /// Map-only, like UpdateMinPresentValue. On Reset neither bound raises a change
        /// notification.
        /// </summary>
        private static void UpdateMaxPresentValue(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
            MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.MaxPresentValue = epm.Value.ToFloat(); 
            }
        }

        private static void UpdateMinPresentValue(EntityPropertyModel epm, AiPointCheckoutViewModel vm,
           MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.MinPresentValue = epm.Value.ToFloat();
            }
        }


        /// <summary>
        /// The only public handler. It never reads mappingBehaviour, so Map and Reset run the same
        /// code. What it writes depends only on the entity's IsError flag.
        /// </summary>
        public static void UpdateTransisitonEvents(EntityPropertyModel entityPropertyModel,
            AiPointCheckoutViewModel aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            //If Event transition is error set defualt values
            if (entityPropertyModel.IsError)
            {
                // An errored read clears all three flags rather than leaving the earlier values in
                // place.
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = false;
                aiPointCheckoutViewModel.TransitionEvents.ToFault = false;
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = false;
            }
            else
            {
                //Fault and Normal bits are not used while Reading Event Transisiton from controller. So information is partial.
                bool[] val = entityPropertyModel.Value.ToByte().ByteToBoolArray();

                // Positions 5, 6 and 7 of the unpacked byte are mapped, in order, to
                // to-off-normal, to-fault and to-normal.
                aiPointCheckoutViewModel.TransitionEvents.ToOffNormal = val[5];
                aiPointCheckoutViewModel.TransitionEvents.ToFault = val[6];
                aiPointCheckoutViewModel.TransitionEvents.ToNormal = val[7];

            }

        }
    }
}
