using System.Collections.Generic;
using Honeywell.CpOpen.Tool.ICS.Core.Model;

namespace Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services
{
    /// <summary>
    /// The channels of plant controllers in the database.
    /// </summary>
    public interface IChannelService
    {
        /// <summary>
        /// The channels of the given plant controllers.
        /// </summary>
        IEnumerable<ChannelCoreModel> GetChannelsByControllerIds(List<int> controllerIds);
    }
}
