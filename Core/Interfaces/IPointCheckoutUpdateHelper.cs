using System;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Core.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces
{
    /// <summary>
    /// Writes a point property where its source says: the controller, the database or both.
    /// </summary>
    public interface IPointCheckoutUpdateHelper<T> where T : PointCheckoutCoreModelBase
    {
        /// <summary>
        /// Writes the model's first property. Success or Failed when done; InProgress when the controller's answer is
        /// awaited, which then comes to completed.
        /// </summary>
        WriteResult Update(PointEntityModel pointEntityModel, bool isControllerOnline, Action<WriteResult> completed);
    }
}
