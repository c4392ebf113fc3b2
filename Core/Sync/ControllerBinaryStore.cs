using System;
using System.IO;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Sync;
using Honeywell.CPOpen.Tool.ICS.DAL.Database;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync
{
    /// <summary>
    /// Keeps fetched application binaries as files in the Binaries folder beside the database, named by the
    /// controller's guid, and records their date and size on the controller.
    /// </summary>
    internal class ControllerBinaryStore
    {
        private readonly IEntityOperationHandler<Controller> _controllers = InversionOfControlWrapper.GetInstance().Create<IEntityOperationHandler<Controller>>();

        /// <summary>
        /// The file of the controller's binary.
        /// </summary>
        public static string GetPath(Guid controllerGuid)
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(DBFilePathHolder.FilePath)), "Binaries", controllerGuid + ".bin");
        }

        /// <summary>
        /// Writes the binary's file and records it on the controller; the file's path.
        /// </summary>
        public string Save(BinaryDetails details, byte[] binary)
        {
            var path = GetPath(details.ControllerGuid);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, binary);
            var controller = _controllers.GetByGuid(details.ControllerGuid.ToString());
            if (controller != null)
            {
                controller.LastBinaryGenerated = details.BinaryDate;
                controller.LastBinaryGeneratedSize = details.BinaryFileSize;
                _controllers.Save(controller, false);
            }

            return path;
        }
    }
}
