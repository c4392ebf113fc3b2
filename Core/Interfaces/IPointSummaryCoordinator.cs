using System;
using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// The points of one controller: their database rows, their live values, their mode, and relinquishing their
    /// commands. Answers from the controller come as events, off the caller's thread.
    /// </summary>
    public interface IPointSummaryCoordinator
    {
        /// <summary>
        /// Live properties of one point (those that were read).
        /// </summary>
        event EventHandler<EventArgs<PointEntityModel>> PointPropertiesReceieved;

        /// <summary>
        /// Properties that could not be read, by point id.
        /// </summary>
        event EventHandler<EventArgs<Dictionary<int, ErrorDetails>>> PointPropertiesErrorReceieved;

        /// <summary>
        /// The priority arrays of the points asked for by <see cref="RequestModeDataForDatapoints"/>.
        /// </summary>
        event EventHandler<EventArgs<List<PointEntityModel>>> ModeDataReceived;

        /// <summary>
        /// The controller did not answer the mode request.
        /// </summary>
        event EventHandler RefershModeRequestTimedOut;

        /// <summary>
        /// All relinquish writes were answered; true when every one succeeded.
        /// </summary>
        event EventHandler<EventArgs<bool>> RelinquishControlCompleted;

        /// <summary>
        /// The controller did not answer a relinquish write.
        /// </summary>
        event EventHandler RelinquishControlRequestTimedOut;

        /// <summary>
        /// The controller's points that pass the context's filters, from the database.
        /// </summary>
        IEnumerable<PointEntityModel> GetListofPointSummaryEntityModel(PointSummaryContext pointSummaryContext);

        /// <summary>
        /// One page (from 0) of <see cref="GetListofPointSummaryEntityModel"/>.
        /// </summary>
        IEnumerable<PointEntityModel> GetListofPointSummaryEntityModelPaged(PointSummaryContext pointSummaryContext, uint pageNumber, uint pageSize);

        /// <summary>
        /// Reads the live properties of the points from their controllers; answers come as
        /// <see cref="PointPropertiesReceieved"/> and <see cref="PointPropertiesErrorReceieved"/>.
        /// </summary>
        void RefreshValuesFromController(IList<int> dataPointIds);

        /// <summary>
        /// The plants of the controller's points, by id.
        /// </summary>
        IEnumerable<KeyValuePair<int, string>> GetPlantData(int controllerId);

        /// <summary>
        /// The point (or wiring) checkout status id of each point.
        /// </summary>
        IEnumerable<KeyValuePair<int, int>> GetPointCheckoutStatus(List<int> dataPointIds, bool isWiring);

        /// <summary>
        /// Reads the priority arrays of the controller's commandable points; false when nothing could be sent.
        /// </summary>
        bool RequestModeDataForDatapoints(int controllerId);

        /// <summary>
        /// Relinquishes the commands of the commandable points of the controller last listed or asked for its
        /// mode; false when nothing could be sent.
        /// </summary>
        bool RequestRelinquishControlForAllPoints();
    }
}
