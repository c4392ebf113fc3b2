using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Common;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Common
{
    /// <summary>
    /// Helper class to fill the point checkout properties in a point model view model
    /// </summary>
    public static class PointPresenterHelper
    {
        /// <summary>
        /// Point types that support state text field
        /// </summary>
        private static List<int> _listOfPointTypesThatSupportStateText = new List<int>()
        {
            4,
            5,
            6,
            17,
            18,
            7
        };

        /// <summary>
        /// Function that filters pointCheckoutModel with the modified properties only, for saving
        /// </summary>
        public static PointEntityModel FillPointEntityModel(ParameterDataForUpdate parameterData, PointEntityModel pointCheckoutEntityModel)
        {
            // A null model gives null back rather than an empty update.
            if (pointCheckoutEntityModel == null)
            {
                return null;
            }

            // Works on a copy so the caller's model keeps its full property list; only the copy is
            // trimmed below.
            var pointEntityModelForUpdate = pointCheckoutEntityModel.Copy();

            // Get the list of property names from ListOfPropertyDetailsModel
            var listOfUpdatedPropertyNames =
                parameterData.ListOfUpdatedData.Select(y => y.PropertyName).ToList();

            // Keeps only properties whose name appears in the update list; updated names with no
            // matching property are dropped silently.
            var listOfUpdatedEntityPropertyModel = pointEntityModelForUpdate.ListOfPropertyDetailsModel
                .Where(x => listOfUpdatedPropertyNames.Contains(x.Name)).ToList();

            // The returned model carries only the changed properties, so saving it writes nothing
            // else.
            pointEntityModelForUpdate.ListOfPropertyDetailsModel = listOfUpdatedEntityPropertyModel;

            // Process the List
            foreach (var entityPropertyModel in pointEntityModelForUpdate.ListOfPropertyDetailsModel)
            {
                // Update the Value in the Entity property
                entityPropertyModel.Value =
                    parameterData.ListOfUpdatedData.First(x => String.CompareOrdinal(x.PropertyName, entityPropertyModel.Name) == 0).
                        Value;
            }

            // Each kept property takes the value of the first update entry with the same name
            // under ordinal, case-sensitive matching, so later duplicates are ignored.
            return pointEntityModelForUpdate;
        }

        #region Mapping for Point Checkout

        /// <summary>
        /// Mapping for Instance Id
        /// </summary>
        public static void UpdateInstanceId(EntityPropertyModel entityPropertyModel, PointCheckoutBase aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                aiPointCheckoutViewModel.InstanceId = TypeCast.ToInt(entityPropertyModel.Value);
            }
        }

        /// <summary>
        /// Mapping for Event Inhibit
        /// </summary>
        public static void UpdateEventInhibit(EntityPropertyModel entityPropertyModel, PointCheckoutBase aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                aiPointCheckoutViewModel.EventInhibit = TypeCast.ToInt(entityPropertyModel.Value);
            }
        }

        /// <summary>
        /// Mapping for Controller Name
        /// </summary>
        public static void UpdateControllerName(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.ControllerName = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Mapping for Plant Name
        /// </summary>
        public static void UpdatePlantName(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PlantName = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Mapping for Plant Id
        /// </summary>
        public static void UpdatePlantId(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PlantId = TypeCast.ToInt(epm.Value);
            }
        }

        /// <summary>
        /// Mapping for Notify Type
        /// </summary>
        public static void UpdateNotifyType(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            // A property read with an error leaves NotifyType unchanged for every behaviour.
            if (epm.IsError)
            {
                return;
            }

            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The stored value must be an integer string; anything else makes int.Parse throw.
                vm.NotifyType = (NotifyType)(int.Parse(epm.Value.ToString()));
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // Not taken care, may or may not be a necessity
                vm.NotifyType = vm.NotifyType;
            }
        }

        /// <summary>
        /// Mapping for NotificationClass
        /// </summary>
        public static void UpdateNotificationClass(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.NotificationClass = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Mapping for Event Enable
        /// </summary>
        public static void UpdateToEventEnable(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            // On a read error all three event-enable flags are cleared instead of being left at
            // old values.
            if (epm.IsError)
            {
                vm.EventEnable.ToOffNormal = false;
                vm.EventEnable.ToFault = false;
                vm.EventEnable.ToNormal = false;
                return;
            }
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The flags come from the last three entries of the bool array built from the
                // byte: index 5 to-offnormal, 6 to-fault, 7 to-normal.
                var byteArray = TypeCast.ToByte(epm.Value);
                var tmpArray = TypeCast.ByteToBoolArray(byteArray);
                vm.EventEnable.ToOffNormal = tmpArray[5];
                vm.EventEnable.ToFault = tmpArray[6];
                vm.EventEnable.ToNormal = tmpArray[7];
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.EventEnable.ToNormal = vm.EventEnable.ToNormal;
                vm.EventEnable.ToFault = vm.EventEnable.ToFault;
                vm.EventEnable.ToOffNormal =
                    vm.EventEnable.ToOffNormal;
            }
        }

        /// <summary>
        /// Updates OutOfService
        /// </summary>
        public static void UpdateOutOfService(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            // An errored OutOfService read leaves the view model value as it was.
            if (epm.IsError)
            {
                vm.OutOfService = vm.OutOfService;
                return;
            }
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.OutOfService = TypeCast.StringToBool(epm.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                // Not taken care, may or may not be a necessity
                vm.OutOfService = vm.OutOfService;
            }
        }

        /// <summary>
        /// Mapping for Description
        /// </summary>
        public static void UpdateDescription(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Description = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Mapping for Mode
        /// </summary>
        public static void UpdateMode(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Mode = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Mapping for checkout status
        /// </summary>
        public static void UpdateCheckoutStatus(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The value must be boxed as PointCheckoutStatus or an int the cast accepts;
                // another boxed type makes the unboxing cast throw.
                int.TryParse((((int)(PointCheckoutStatus)(epm.Value)).ToString()), out int val);
                vm.CheckoutStatus = PointTypeMapperHelper.GetPointCheckoutStatusString(val);
            }
        }

        /// <summary>
        /// Mapping for wiring checkout status
        /// </summary>
        public static void UpdateWiringCheckoutStatus(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                int.TryParse((((int)(PointCheckoutStatus)(epm.Value)).ToString()), out int val);
                vm.WiringCheckoutStatus = PointTypeMapperHelper.GetPointCheckoutStatusString(val);
            }
        }

        /// <summary>
        /// Mapping For Status Flags 
        /// </summary>
        public static void UpdateStatusFlags(EntityPropertyModel entityPropertyModel, PointCheckoutBase aiPointCheckoutViewModel, MappingBehaviour operation)
        {
            // Status flags arrive as a character string, one position per flag, in the order of
            // StatusFlagBitPositions.
            var statusFlags = TypeCast.ToString(entityPropertyModel.Value);
            // Shorter strings leave all four flags untouched rather than setting some of them.
            if (statusFlags.Length < 4) // Minimum flag expected
            {
                return;
            }

            // For example "1000" gives InAlarm from the first character and Fault, Overridden and
            // OutOfService from the rest.
            var inAlarm = statusFlags.Substring(0, 1);
            var fault = statusFlags.Substring(1, 1);
            var overridden = statusFlags.Substring(2, 1);
            var outOfService = statusFlags.Substring(3, 1);

            aiPointCheckoutViewModel.StatusFlags.InAlarm = TypeCast.ToBool(inAlarm);
            aiPointCheckoutViewModel.StatusFlags.Fault = TypeCast.ToBool(fault);
            aiPointCheckoutViewModel.StatusFlags.Overridden = TypeCast.ToBool(overridden);
            aiPointCheckoutViewModel.StatusFlags.OutOfService = TypeCast.ToBool(outOfService);
        }

        /// <summary>
        /// Mapping methods Updates Reliability
        /// </summary>
        public static void UpdateReliability(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Reliability = PointDataConverter.GetReliabilityString(TypeCast.ToString(epm.Value));
            }
        }

        /// <summary>
        /// Updates Event State
        /// </summary>
        public static void UpdateEventState(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.EventState = PointDataConverter.GetEventStateString(TypeCast.ToString(epm.Value));
            }
        }

        /// <summary>
        /// returns Event State
        /// </summary>
        /// <param name="eventStateIntValue">the event state value as int</param>
        public static string GetEventStateString(object eventStateIntValue)
        {
            return PointDataConverter.GetEventStateString(TypeCast.ToString(eventStateIntValue));
        }

        /// <summary>
        /// Mapping methods Updates Type of point
        /// </summary>
        public static void UpdatePointType(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The value is unboxed as DbPointType and its numeric value picks the type name.
                var pointObjectId = Convert.ToInt32((DbPointType)(epm.Value));
                vm.Type = PointTypeMapperHelper.GetPointTypeName(pointObjectId);
            }
        }

        /// <summary>
        /// Mapping for Point Name
        /// </summary>
        public static void UpdatePointName(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PointName = TypeCast.ToString(epm.Value);
            }
        }

        /// <summary>
        /// Mapping for ObjectId
        /// </summary>
        public static void UpdateObjectId(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.ObjectId = TypeCast.ToInt(epm.Value);
            }
        }

        /// <summary>
        /// Mapping for PointId
        /// </summary>
        public static void UpdatePointId(EntityPropertyModel epm, PointCheckoutBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.PointId = TypeCast.ToInt(epm.Value);
            }
        }

        #endregion

        #region Analog Input

        /// <summary>
        /// Mapping method for TimeDelay
        /// </summary>
        public static void UpdateTimeDelay(EntityPropertyModel entityPropertyModel, PointCheckoutBase aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                aiPointCheckoutViewModel.TimeDelay = TypeCast.ToString(entityPropertyModel.Value);
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                aiPointCheckoutViewModel.TimeDelay = (aiPointCheckoutViewModel.TimeDelay);
            }
        }

        /// <summary>
        /// Mapping method for AckedTransisitons
        /// </summary>
        public static void UpdateAckedTransisitons(EntityPropertyModel entityPropertyModel, PointCheckoutBase aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            // Unlike the other mappers, this runs whatever the behaviour, so Reset also reloads
            // the flags from the value.
            if (entityPropertyModel.IsError)
            {
                aiPointCheckoutViewModel.AckedTransitions.ToOffNormal = false;
                aiPointCheckoutViewModel.AckedTransitions.ToFault = false;

                aiPointCheckoutViewModel.AckedTransitions.ToNormal = false;
                return;
            }
            // Same bit layout as event enable: entries 5, 6 and 7 give to-offnormal, to-fault and
            // to-normal.
            var byteArray = TypeCast.ToByte(entityPropertyModel.Value);
            var tmpArray = TypeCast.ByteToBoolArray(byteArray);
            aiPointCheckoutViewModel.AckedTransitions.ToOffNormal = tmpArray[5];
            aiPointCheckoutViewModel.AckedTransitions.ToFault = tmpArray[6];
            aiPointCheckoutViewModel.AckedTransitions.ToNormal = tmpArray[7];
        }

        /// <summary>
        /// Mapping method for EventTimeStamp
        /// </summary>
        public static void UpdateEventTimeStamp(EntityPropertyModel entityPropertyModel, PointCheckoutBase aiPointCheckoutViewModel, MappingBehaviour mappingBehaviour)
        {
            // Only a string array is taken; any other value type leaves the existing time stamps
            // as they were.
            var timeStampValues = entityPropertyModel.Value as string[];
            if (timeStampValues == null)
            {
                return;
            }

            // Cloned so later changes to the property array do not reach the view model.
            aiPointCheckoutViewModel.EventTimeStamps = (string[])timeStampValues.Clone();
        }

        #endregion

        #region Multi State Text Common

        /// <summary>
        /// Returns if the point supports StateText field in adv props view
        /// </summary>
        /// <param name="type">Point type</param>
        public static bool PointSupportsStateText(int type)
        {
            // Point type numbers are matched against the fixed list above.
            return _listOfPointTypesThatSupportStateText.Contains(type);
        }

        /// <summary>
        /// Get state text string for mv based 0. eg: state0 or state 1
        /// </summary>
        public static string GetStateTextStringForMv(string allStates, string presentValue)
        {
            // Texts are split on semicolons with empty entries kept, so positions stay aligned
            // with state numbers.
            string[] splittedResult = allStates.Split(new[] { ";" },
                StringSplitOptions.None);

            //For MSI/V index starts from 1 
            var index = TypeCast.ToInt(presentValue, out bool status);

            // Multistate values count from 1; an unparsable, zero or negative value falls back to
            // "State1".
            if (status == false || index <= 0)
            {
                return $"State{1}";
            }

            // Incase there is anomoly in sc text, it will return State followed by the index
            if (splittedResult == null || splittedResult.Length < index)
            {
                // With "Off;On" and value 3 there is no third text, so "State3" is returned.
                return $"State{index}";
            }

            // With "Off;On;Auto" and value 2 this returns "On".
            return splittedResult[index - 1];
        }

        /// <summary>
        /// Gets state test string from index i.e present value in state text separated format
        /// </summary>
        /// <param name="allStates">By default is semi colon separated</param>
        /// <param name="presentValue">By default is zero indexed</param>
        public static string GetStateTextString(string allStates, string presentValue)
        {
            string[] splittedResult = allStates.Split(new[] { ";" },
                StringSplitOptions.None);

            //For BI/O index starts from 0 
            var index = TypeCast.ToInt(presentValue, out bool status);

            // Binary values count from 0; an unparsable value falls back to "State0".
            if (status == false)
            {
                return $"State{0}";
            }

            // Incase there is anomoly in sc text, it will return State followed by the index
            if (splittedResult == null || splittedResult.Length < index + 1)
            {
                // A negative index passes this check and makes the indexer below throw.
                return $"State{index}";
            }

            // With "Inactive;Active" and value 1 this returns "Active".
            return splittedResult[index];
        }

        #endregion
    }

    /// <summary>
    /// A name and value pair for one edited property; names are matched ordinally against stored
    /// property names.
    /// </summary>
    public class UpdatedData
    {
        public string PropertyName { get; set; }
        public object Value { get; set; }
    }
}
