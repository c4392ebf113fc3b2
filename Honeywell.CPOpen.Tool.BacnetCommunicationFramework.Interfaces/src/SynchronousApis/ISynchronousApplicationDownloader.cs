namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.SynchronousApis
{
    using File;

    /// <summary>
    /// This class defines the interface for Application Downlader.
    /// </summary>
    public interface ISynchronousApplicationDownloader
    {
        /// <summary>
        /// Called when [re initialize].
        /// </summary>
        /// <param name="deviceInstance">The device instance.</param>
        /// <param name="controllerPassword">The controller password.</param>
        /// <param name="reinitializeState">State of the reinitialize.</param>
        /// <returns>The response whether acknowledged or not.</returns>
        ReadWriteAck OnReInitialize(uint deviceInstance, string controllerPassword, ReinitializeState reinitializeState);
      
        /// <summary>
        /// To Create a file object for specific device.
        /// </summary>
        /// <param name="deviceInstance">The device's instance.</param>
        /// <param name="ins">The ins of the Device.</param>
        /// <param name="objectID">The object ID of the file object to be created.</param>
        /// <param name="fileName">The file name.</param>
        /// <param name="fileType">The file type of the file.</param>
        void CreateFileObject(uint deviceInstance, int ins, ref int objectID, string fileName, string fileType);

        /// <summary>
        /// Set File Size property of a file object of a specific device
        /// </summary>
        /// <param name="fileSizeProperty">The file size property.</param>
        /// <param name="fileSizeValue">The file size value.</param>
        /// <param name="deviceInstance">The Instance Id of the device of whose file object's property we need to set.</param>
        /// <param name="fileInstance">The file instances Id of which the property is to be set.</param>
        int SetFileSize(int fileSizeProperty, string fileSizeValue, uint deviceInstance, uint fileInstance);

        /// <summary>
        /// To Open a Binary file
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="readOnly">'1' to specify read only, '0' for Read and Write Only.</param>
        /// <returns>Success for '0', '-1' in the case of opening a file.</returns>
        int OpenBinaryFile(string filePath, int readOnly);

        /// <summary>
        /// To Write file into a device's file object in chunks cutting off from the first.
        /// </summary>
        /// <param name="deviceInstance">The device instance.</param>
        /// <param name="fileInstanceId">The file object instance.</param>
        /// <param name="bufferLength">Buffer length of the chunk to be sent.</param>
        /// <param name="sizeWritten">Actual size written.</param>
        /// <param name="fileWriteDelay">The file Write Delay between communicating chunks with the device FileObject.</param>
        /// <returns>Success for '0', '-1' in case of write file failure.</returns>
        int WriteFileData(uint deviceInstance, uint fileInstanceId, uint bufferLength, ref int sizeWritten, FileWriteDelay fileWriteDelay);

        /// <summary>
        /// To Write file into a device's file object in chunks by providing start index.
        /// </summary>
        /// <param name="deviceInstance">The device instance.</param>
        /// <param name="fileInstanceId">The file object instance.</param>
        /// <param name="bufferLength">Buffer length of the chunk to be sent.</param>
        /// <param name="position">The start index to cut the stream to be sent.</param>
        /// <param name="sizeWritten">Actual size written.</param>
        /// <param name="fileWriteDelay">The file Write Delay between communicating chunks with the device FileObject.</param>
        /// <returns>Success for '0', '-1' in case of write file failure.</returns>
        int WriteFileDataFromPosition(uint deviceInstance, uint fileInstanceId, uint bufferLength, int position, out int sizeWritten, FileWriteDelay fileWriteDelay);
    }
}
