namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.ObjectCreate
{
    /// <summary>
    /// This class defines interface to encode create object data.
    /// </summary>
    public interface ICreateObjectDataEncoder
    {
        /// <summary>
        /// To Encode data into byte array.
        /// </summary>
        /// <typeparam name="T">The Type of data</typeparam>
        /// <param name="data">The data to be encoded.</param>
        /// <returns>Encoded byte array.</returns>
        byte[] EncodeData<T>(T data);
    }
}
