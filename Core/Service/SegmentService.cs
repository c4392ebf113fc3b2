using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;

namespace Honeywell.CPOpen.Tool.ICS.Core.Service
{
    /// <summary>
    /// The service of the functional checkout segments of the project's plants, as 006's RegisterInterfaces registers it (no member is called yet).
    /// </summary>
    public class SegmentService : ISegmentService
    {
    }
}
