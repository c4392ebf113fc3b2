/*
 * Implements IXmlFilePathFinder with a finder that reports no support-file XML path.
 */
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework
{
    public class XmlFilePathFinder : IXmlFilePathFinder
    {
        #region IXmlFilePathFinder Members

        public string GetSupportFileXmlFilePath()
        {
            // Returns an empty string on every call and reads no state.
            return string.Empty;
        }

        #endregion
    }
}
