/*
 * Stores and reads the link rows between a recorded test and the reasons chosen for it. GetReasons
 * resolves the linked reason ids to CheckoutReasons rows, and AddReasons writes one link row per
 * reason id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// Which reasons were given for a recorded test.
    /// </summary>
    public class HistoryReasonMapperService : RepositoryService<HistoryReasonMapper>, IHistoryReasonMapperService
    {
        public List<PointCheckoutReasons> GetReasons(int testHistoryId)
        {
            var reasonIds = Query().Where(x => x.TestHistoryId == testHistoryId).ToList().Select(x => x.ReasonId).ToList();
            // All reason rows are loaded and matched in memory, so a reason linked twice still
            // appears once, and a linked id with no reason row is dropped.
            return Query<CheckoutReasons>().ToList().Where(x => reasonIds.Contains(x.Id))
                .Select(x => new PointCheckoutReasons { ReasonId = x.Id, ReasonDescription = x.ReasonDescription })
                .ToList();
        }

        public void AddReasons(int testHistoryId, int projectId, IEnumerable<int> reasonIds)
        {
            foreach (var reasonId in reasonIds)
            {
                // Each link gets a new Guid string. Duplicate ids in the input produce duplicate
                // link rows.
                Query().Insert(new HistoryReasonMapper { Guid = Guid.NewGuid().ToString(), ProjectId = projectId, TestHistoryId = testHistoryId, ReasonId = reasonId }, true);
            }
        }
    }
}
