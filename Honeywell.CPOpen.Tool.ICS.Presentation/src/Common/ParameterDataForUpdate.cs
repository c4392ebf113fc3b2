/*
 * Pairs a point id with the list of updated data that belongs to it.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Common
{
    public class ParameterDataForUpdate
    {
        public int PointId { get; set; }

        public List<UpdatedData> ListOfUpdatedData { get; set; }
    }
}
