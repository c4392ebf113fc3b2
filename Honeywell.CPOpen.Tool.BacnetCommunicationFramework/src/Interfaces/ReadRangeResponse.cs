/*
 * Response type that adds no members of its own beyond ReponseBase.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    internal class ReadRangeResponse : ReponseBase
    {
    }
}
