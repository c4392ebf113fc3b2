/*
 * Answers, for one controller and plant, which output points the data point groups have and which
 * input data points and input parameter points feed a given output. Each public method loads the
 * matching groups through GetGroups, then filters and flattens them in memory, with ToIds
 * splitting the comma-separated id lists and Distinct dropping repeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The data point groups of the project in the database; a group's input ids are a comma-separated list.
    /// </summary>
    public class DataPointGroupService : RepositoryService<DataPointGroup>, IDataPointGroupService
    {
        public IEnumerable<int> GetOutputDataPointIds(int controllerId, int plantId)
        {
            return GetGroups(controllerId, plantId).Select(x => x.OutputDataPointId).Distinct().ToList();
        }

        public IEnumerable<int> GetInputDataPointIds(int controllerId, int plantId, int outputDataPointId)
        {
            // Several groups may share an output, so their lists are merged in first-seen order:
            // lists "3,5" and "5,7" for the same output give 3, 5, 7.
            return GetGroups(controllerId, plantId).Where(x => x.OutputDataPointId == outputDataPointId).SelectMany(x => ToIds(x.InputDataPointIds)).Distinct().ToList();
        }

        public IEnumerable<int> GetInputParameterPointIds(int controllerId, int plantId, int outputDataPointId)
        {
            return GetGroups(controllerId, plantId).Where(x => x.OutputDataPointId == outputDataPointId).SelectMany(x => ToIds(x.InputParameterPointIds)).Distinct().ToList();
        }

        private List<DataPointGroup> GetGroups(int controllerId, int plantId)
        {
            return Query().Where(x => x.ControllerId == controllerId && x.PlantId == plantId).ToList();
        }

        private static IEnumerable<int> ToIds(string ids)
        {
            // A null list counts as empty, and the empty entries from ",," or a trailing comma are
            // skipped. A non-numeric entry makes int.Parse throw FormatException when the caller's
            // query is enumerated.
            return (ids ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse);
        }
    }
}
