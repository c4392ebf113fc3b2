/*
 * Maps a model name to a folder name by an exact, case-sensitive lookup in a table rebuilt on each
 * call. Any name not in the table gets DefaultProfile.
 */
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Cache.BacnetObjectDetailsFillers
{
    public static class ObjectDetailxmlFolderHelper
    {
        public static string GetCompatibleModelName(string modelName)
        {
            const string IPC = "IPC";
            const string DefaultProfile = "DefaultProfile";
            const string Pegasus = "Pegasus";

            var modelNameToFolderMaps = new Dictionary<string, string>();

            modelNameToFolderMaps.Add("CP-CORE", IPC);
            modelNameToFolderMaps.Add("CP-IPC", IPC);

            modelNameToFolderMaps.Add("CP-VAV", DefaultProfile);
            modelNameToFolderMaps.Add("CPO-VAV2A", DefaultProfile);
            modelNameToFolderMaps.Add("CPO-VAV2A-P", DefaultProfile);
            modelNameToFolderMaps.Add("CP-FCU", DefaultProfile);
            modelNameToFolderMaps.Add("CP-DIO", DefaultProfile);
            modelNameToFolderMaps.Add("CPO-DIO", DefaultProfile);

            modelNameToFolderMaps.Add("CPO-PC-6A", Pegasus);

            // For example, "CP-IPC" gives "IPC", but "cp-ipc" falls back to "DefaultProfile". A
            // null modelName makes ContainsKey throw ArgumentNullException.
            if (modelNameToFolderMaps.ContainsKey(modelName))
            {
                return modelNameToFolderMaps[modelName];
            }

            return DefaultProfile;
        }
    }
}
