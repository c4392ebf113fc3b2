using System;
using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// A plant's functional checkout: its outputs, the inputs and parameters of an output, their live values, their
    /// pins, writes of a value, and the mode and relinquish of its outputs. Answers from the controller come as events,
    /// off the caller's thread.
    /// </summary>
    public interface IFCPointSummaryCoordinator
    {
        /// <summary>
        /// Live properties of one point or parameter (those that were read).
        /// </summary>
        event EventHandler<EventArgs<PointEntityModel>> PointPropertiesReceieved;

        /// <summary>
        /// Properties that could not be read, by point id.
        /// </summary>
        event EventHandler<EventArgs<Dictionary<int, ErrorDetails>>> PointPropertiesErrorReceieved;

        /// <summary>
        /// The priority arrays of the outputs asked for by <see cref="RequestModeDataForAllDatapoints"/>.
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
        /// The answer to a write of <see cref="UpdatePresentValue"/> or <see cref="UpdateParameterDefaultValue"/>.
        /// </summary>
        event EventHandler<EventArgs<WriteResult>> UpdatePresentValueCompleted;

        /// <summary>
        /// The input points of an output of the plant, from the database, with their pins.
        /// </summary>
        IEnumerable<PointEntityModel> GetPointSummaryEntitiesForInput(int controllerId, int plantId, int outputPointId);

        /// <summary>
        /// The parameters of an output of the plant, from the database, with their pins.
        /// </summary>
        IEnumerable<PointEntityModel> GetInputParametersEntities(int controllerId, int plantId, int outputPointId);

        /// <summary>
        /// The output points of the plant, from the database, with their pins.
        /// </summary>
        IEnumerable<PointEntityModel> GetPointSummaryEntitiesForOutput(int controllerId, int plantId);

        /// <summary>
        /// Reads the live properties of the points from their controllers.
        /// </summary>
        void RefreshValuesFromController(IList<int> dataPointIds);

        /// <summary>
        /// Reads the live values of the parameters from their controllers.
        /// </summary>
        void RefreshParameterValuesFromController(List<int> parameterPointIds);

        /// <summary>
        /// Pins or unpins a point or (with a parameter id) a parameter of the plant in the position; false when it
        /// could not be saved.
        /// </summary>
        bool UpdateFunctionalCheckoutPinProperty(int plantId, int controllerId, int projectId, int? pointId, int? parameterId, PositionType positionType, bool isPinned);

        /// <summary>
        /// Writes a point's present value to its controller; false when nothing could be sent.
        /// </summary>
        bool UpdatePresentValue(int pointId, string value);

        /// <summary>
        /// Writes a parameter's value to its controller and, once written, keeps it as its default value; false when
        /// nothing could be sent.
        /// </summary>
        bool UpdateParameterDefaultValue(int parameterId, string value);

        /// <summary>
        /// Reads the priority arrays of the plant's commandable outputs; false when nothing could be sent.
        /// </summary>
        bool RequestModeDataForAllDatapoints(int controllerId, int plantId);

        /// <summary>
        /// Relinquishes the commands of the commandable outputs of the plant last listed or asked for its mode; false
        /// when nothing could be sent.
        /// </summary>
        bool RequestRelinquishControlForAllPoints();
    }
}
