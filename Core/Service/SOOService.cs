using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The service of the sequences of operation of the project's plants, as 006's RegisterInterfaces registers it (no member is called yet).
    /// </summary>
    public class SOOService : ISOOService
    {
    }
}
