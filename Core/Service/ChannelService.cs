/*
 * Reads the channels of the given plant controllers and returns them as core models for the
 * network tree.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.CpOpen.Tool.ICS.Core.Model;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The channels of plant controllers in the database.
    /// </summary>
    public class ChannelService : RepositoryService<Channel>, IChannelService
    {
        public IEnumerable<ChannelCoreModel> GetChannelsByControllerIds(List<int> controllerIds)
        {
            // Every channel is loaded and then filtered in memory. Sorting by controller, then by
            // channel number, groups each controller's channels in channel order. An empty id list
            // yields no channels.
            return Query().ToList()
                .Where(x => controllerIds.Contains(x.ControllerId))
                .OrderBy(x => x.ControllerId)
                .ThenBy(x => x.ChannelNumber)
                .Select(x => new ChannelCoreModel { Id = x.Id, ChannelName = x.ChannelName, ControllerId = x.ControllerId })
                .ToList();
        }
    }
}
