/*
 * Static helpers copy single property values from an EntityPropertyModel onto an event enrollment
 * view model, and each helper writes one view model property. Nothing from the model is copied
 * unless the mapping behaviour is Map. Most values are passed through TypeCast.ToString and stored
 * as text. The event type is translated from a number to display text, and the notify type is
 * parsed into the NotifyType enum.
 */
using System;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Common
{
    internal class EnrollmentPresenterHelper
    {
        public static void UpdateName(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            // Any behaviour other than Map, including Reset, leaves Name as it was, and the
            // helpers below follow the same rule.
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Name = TypeCast.ToString(epm.Value);
            }
        }

        public static void UpdateDescription(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Description = TypeCast.ToString(epm.Value);
            }
        }

        public static void UpdateHighLimit(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // Limits are stored as text, so no numeric conversion or range check happens here.
                vm.HighLimit = TypeCast.ToString(epm.Value);
            }
        }

        public static void UpdateLowLimit(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.LowLimit = TypeCast.ToString(epm.Value);
            }
        }

        public static void UpdateTimeDelay(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.TimeDelay = TypeCast.ToString(epm.Value);
            }
        }

        public static void UpdateToNormalTimeDelay(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.ToNormalTimeDelay = TypeCast.ToString(epm.Value);
            }
        }

        public static void UpdateEventType(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // Maps the numeric event type to display text. Numbers that are not listed
                // become "unknown-type".
                switch (TypeCast.ToInt(epm.Value))
                {
                    // Example: a value of 2 gives "Change of value" and 11 gives "Unsigned Range",
                    // while 6 through 10 fall to the default.
                    case 1:
                        vm.EventType = "Change of state";
                        break;
                    case 2:
                        vm.EventType = "Change of value";
                        break;
                    case 3:
                        vm.EventType = "Command Failure";
                        break;
                    case 4:
                        vm.EventType = "Floating Limit";
                        break;
                    case 5:
                        vm.EventType = "Out Of Range";
                        break;
                    case 11:
                        vm.EventType = "Unsigned Range";
                        break;
                    default:
                        vm.EventType = "unknown-type";
                        break;
                }
            }
        }

        public static void UpdateNotifyType(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            // An errored property is skipped before the behaviour check, so even Map leaves
            // NotifyType untouched in that case.
            if (epm.IsError)
            {
                return;
            }

            if (mappingBehaviour == MappingBehaviour.Map)
            {
                // The value is read through its string form and parsed with int.Parse, which
                // throws for text that is not an integer. The number is then cast to NotifyType
                // without a range check, so a number with no named member is kept as it is.
                vm.NotifyType = (NotifyType)int.Parse(epm.Value.ToString());
            }
            else if (mappingBehaviour == MappingBehaviour.Reset)
            {
                vm.NotifyType = vm.NotifyType;
            }
        }

        public static void UpdateNotificationClass(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.NotificationClass = TypeCast.ToString(epm.Value);
            }
        }

        public static void UpdateTransitionEvents(EntityPropertyModel epm, EventEnrollmentBase vm, MappingBehaviour mappingBehaviour)
        {
            if (mappingBehaviour == MappingBehaviour.Map)
            {
                vm.Name = TypeCast.ToString(epm.Value);
            }
        }
    }
}
