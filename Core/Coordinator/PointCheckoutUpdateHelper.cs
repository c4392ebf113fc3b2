/*
 * Writes one edited point property and reports how the write went, choosing among a database, a
 * controller and a both-places updater by the property's source. Update answers at once with a
 * WriteResult. Controller writes end there as InProgress or Failed, and their final outcome comes
 * later through the completed callback. Database writes finish at once, and their result is the
 * returned one.
 */
using System;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CpOpen.Tool.ICS.Core.Coordinator
{
    /// <summary>
    /// Writes a point property with the updater of its source.
    /// </summary>
    public class PointCheckoutUpdateHelper<T> : IPointCheckoutUpdateHelper<T> where T : PointCheckoutCoreModelBase
    {
        private readonly PointPropertiesUpdaterToController _toController;

        private readonly PointPropertiesUpdaterToDatabase<T> _toDatabase;

        private readonly PointPropertiesUpdaterToBoth<T> _toBoth;

        public PointCheckoutUpdateHelper(PointPropertiesUpdaterToController toController, PointPropertiesUpdaterToDatabase<T> toDatabase, PointPropertiesUpdaterToBoth<T> toBoth)
        {
            _toController = toController;
            _toDatabase = toDatabase;
            _toBoth = toBoth;
        }

        /// <summary>
        /// Only the first entry of ListOfPropertyDetailsModel is written, so the list must not be
        /// empty because First() throws InvalidOperationException on an empty sequence. The
        /// returned result carries the immediate status, and a later result may follow through
        /// completed.
        /// </summary>
        public WriteResult Update(PointEntityModel pointEntityModel, bool isControllerOnline, Action<WriteResult> completed)
        {
            var property = pointEntityModel.ListOfPropertyDetailsModel.First();
            // Turns the updaters' boolean outcome into a WriteResult for the same property, so the
            // caller gets Success or Failed when a controller answers.
            Action<bool> done = written => completed(new WriteResult { EntityPropertyModel = property, WriteStatusData = written ? WriteStatus.Success : WriteStatus.Failed });
            var commonData = pointEntityModel.PointEntityCommonData;
            // Database-sourced properties get no callback because that path is synchronous, so
            // completed never fires for them. Both goes to the combined updater, and every other
            // source goes to the controller.
            var status = property.Source == Source.Database ? _toDatabase.Update(commonData.PointId, property)
                : property.Source == Source.Both ? _toBoth.Update(commonData, property, isControllerOnline, done)
                : _toController.Update(commonData, property, isControllerOnline, done);
            return new WriteResult { EntityPropertyModel = property, WriteStatusData = status };
        }
    }
}
