/*
 * Gives multi-state input objects their own BacnetObject type, adding no members.
 */
namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.BacnetObjects
{
    public class BacnetMultiStateInputObject : BacnetObject
    {
    }
}
