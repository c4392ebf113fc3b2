namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces
{
    /// <summary>
    /// The error class and code of an answer without error.
    /// </summary>
    internal enum GeneralError : uint
    {
        NoError = 0
    }
}
