/*
 * Starts the balancing tool executable from a folder beside the online tool's folder.
 */
using System.Diagnostics;
using System.IO;

namespace Honeywell.CPOpen.Interfaces.Common.VavBalancing
{
    public static class BalancingToolLauncher
    {
        private const string balancingToolFolderName = "Balancing Tool";
        private const string balancingExeName = "ComfortPoint Open Balancing Tool.exe";

        /// <summary>
        /// For "C:\Apps\Online" the target is "C:\Apps\Balancing Tool\ComfortPoint Open Balancing
        /// Tool.exe". Returns false if the folder or the file is missing, and true once the process
        /// starts, without waiting for it.
        /// </summary>
        public static bool LaunchComfortPointOpenBalancingToolFromOnlineTool(string onlineToolAppPath)
        {
            DirectoryInfo rootDir = new DirectoryInfo(onlineToolAppPath);
            if (rootDir.Exists)
            {
                string balancingToolDir = Path.Combine(Path.Combine(rootDir.Parent.FullName, balancingToolFolderName), balancingExeName);
                if (File.Exists(balancingToolDir))
                {
                    Process.Start(balancingToolDir);
                    return true;
                }
           
            }
            return false;
            
        }
    }
}
