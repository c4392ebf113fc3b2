namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis
{
    /// <summary>
    /// This class defines the interface for Application Uploader.
    /// </summary>
    public interface ISynchronousApplicationUploader
    {
        /// <summary>
        /// To Read file from the device's file object in chunks.
        /// </summary>
        /// <param name="bufferSize">Size of the buffer to be get from the device in one communication.</param>
        /// <param name="totalFilesize">Total size of the file in one communication.</param>
        /// <param name="sizeRead">The size read after completing the communication with the device.</param>
        /// <param name="deviceIstance">Instance Id of the device.</param>
        /// <param name="fileInstanceId">Instance Id of the file object in the device.</param>
        /// <returns>Response received by the user whether the communication acknowledged (Success) or Not.</returns>
        ReadWriteAck ReadFile(uint bufferSize, uint totalFilesize, ref int sizeRead, uint deviceIstance, uint fileInstanceId);

        /// <summary>
        /// To Read file from the device's file object in chunks from particular start index.
        /// </summary>
        /// <param name="bufferSize">Size of the buffer to be get from the device in one communication.</param>
        /// <param name="totalFilesize">Total size of the file in one communication.</param>
        /// <param name="sizeRead">The size read after completing the communication with the device.</param>
        /// <param name="deviceIstance">Instance Id of the device.</param>
        /// <param name="fileInstanceId">Instance Id of the file object in the device.</param>
        /// <param name="startIndex">Start Index of the Data to be read at.</param>
        /// <returns>Response received by the user whether the communication acknowledged (Success) or Not.</returns>
        ReadWriteAck ReadFileFromPosition(uint bufferSize, uint totalFilesize, ref int sizeRead, uint deviceIstance, uint fileInstanceId, uint startIndex);

        /// <summary>
        /// To Open a Binary file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="readOnly">'1' to specify read only, '0' for Read and Write Only.</param>
        /// <returns>Success for '0', '-1' in the case of opening a file.</returns>
        int OpenBinaryFile(string filePath, int readOnly);
    }
}
