using System;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// Writes a point property kept in both places: to the controller when online and, once it took the value,
    /// to the database; only to the database when offline.
    /// </summary>
    public class PointPropertiesUpdaterToBoth<T> where T : PointCheckoutCoreModelBase
    {
        private readonly PointPropertiesUpdaterToController _toController;

        private readonly PointPropertiesUpdaterToDatabase<T> _toDatabase;

        public PointPropertiesUpdaterToBoth(PointPropertiesUpdaterToController toController, PointPropertiesUpdaterToDatabase<T> toDatabase)
        {
            _toController = toController;
            _toDatabase = toDatabase;
        }

        /// <summary>
        /// InProgress while the controller's answer is awaited (completed then gets the final result), else the
        /// database's result.
        /// </summary>
        public WriteStatus Update(PointEntityCommonData commonData, EntityPropertyModel property, bool isControllerOnline, Action<bool> completed)
        {
            if (!isControllerOnline)
            {
                return _toDatabase.Update(commonData.PointId, property);
            }

            return _toController.Update(commonData, property, true,
                written => completed(written && _toDatabase.Update(commonData.PointId, property) == WriteStatus.Success));
        }
    }
}
