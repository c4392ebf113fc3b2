/*
 * Reads and writes the checkout test records of a data point. GetPointTestHistory returns the
 * records of one checkout type, each with its reasons fetched through the reason mapper service.
 * AddPointTestRecord inserts a record and then stores its reasons against the new row's Id.
 * Numeric values travel as strings in PointTestRecord, converted with TypeCast.ToString on reading
 * and ToFloat on writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Enums;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Model;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The recorded checkout tests of points, with their reasons.
    /// </summary>
    public class PointHistoryService : RepositoryService<CheckoutTestHistory>, IPointHistoryService
    {
        private readonly IHistoryReasonMapperService _historyReasonMapperService;

        public PointHistoryService(IHistoryReasonMapperService historyReasonMapperService)
        {
            _historyReasonMapperService = historyReasonMapperService;
        }

        public List<PointTestRecord> GetPointTestHistory(int pointId, CheckoutType checkoutType)
        {
            // The checkout type is compared by its int value, and descending Id puts the most
            // recently inserted record first. Null text columns become empty strings. Each record
            // makes its own reason query, so the number of queries grows with the length of the
            // history.
            return Query().Where(x => x.DataPointId == pointId && x.CheckoutType == (int) checkoutType)
                .OrderByDescending(x => x.Id).ToList()
                .Select(x => new PointTestRecord
                {
                    HistoryId = x.Id,
                    PointId = x.DataPointId,
                    Name = x.TestedBy ?? string.Empty,
                    DateTime = x.TestedOn ?? string.Empty,
                    CheckoutStatusValue = CheckoutStatusHelper.GetPointCheckoutStatus(x.CheckoutStatusId),
                    CheckoutType = checkoutType,
                    PresentValue = TypeCast.ToString(x.PresentValue),
                    RecordTestValue = TypeCast.ToString(x.RecordTestValue),
                    SensorOffset = TypeCast.ToString(x.SensorOffset),
                    EngineeringUnit = x.EngineeringUnit ?? string.Empty,
                    StateText = x.StateText ?? string.Empty,
                    Comment = x.Comment ?? string.Empty,
                    CheckoutReasons = _historyReasonMapperService.GetReasons(x.Id)
                })
                .ToList();
        }

        public int AddPointTestRecord(int pointId, int projectId, PointTestRecord record)
        {
            // A null or empty DateTime is replaced by the current time from TimeProvider. Status
            // and checkout type are stored as their int values.
            var history = new CheckoutTestHistory
            {
                Guid = Guid.NewGuid().ToString(),
                ProjectId = projectId,
                DataPointId = pointId,
                TestedBy = record.Name,
                TestedOn = string.IsNullOrEmpty(record.DateTime) ? TimeProvider.GetCurrentTime() : record.DateTime,
                CheckoutStatusId = (int) record.CheckoutStatusValue,
                CheckoutType = (int) record.CheckoutType,
                PresentValue = record.PresentValue.ToFloat(),
                RecordTestValue = record.RecordTestValue.ToFloat(),
                SensorOffset = record.SensorOffset.ToFloat(),
                EngineeringUnit = record.EngineeringUnit,
                StateText = record.StateText,
                Comment = record.Comment
            };
            // An OperationResult of 0 is treated as a failed insert: the method returns 0 and
            // writes no reasons.
            if (Query().Insert(history, true).OperationResult == 0)
            {
                return 0;
            }

            // Reasons are written only after the history row is inserted, because they are keyed
            // by its Id. A null reason list writes nothing.
            _historyReasonMapperService.AddReasons(history.Id, projectId, (record.CheckoutReasons ?? new List<PointCheckoutReasons>()).Select(x => x.ReasonId));
            // Returns the history object's Id as it stands after the insert, and callers treat 0
            // as failure.
            return history.Id;
        }
    }
}
