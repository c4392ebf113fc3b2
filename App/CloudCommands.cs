/*
 * Registers the cloud sync commands on one shared presenter. The cloud URL from the settings is
 * first stored in the user preferences, and the presenter's progress, token expiry and service
 * messages are relayed to the output. Each command passes the token from its first argument to a
 * presenter call. The open project's id is asked for each time a command runs, so a command acts
 * on whichever project is open at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The cloud sync screens: the token's project list, download of a project, export of the open project's changes
    /// and the binary import. The cloud's URL comes from the settings, through the preferences as on a device.
    /// </summary>
    public static class CloudCommands
    {
        /// <summary>
        /// Adds the commands to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, Settings settings, TextWriter output)
        {
            // Set once, when the commands are added and before the presenter is created.
            container.Create<IUserPreferences>().SetValue("CloudUrl", settings.Get("cloud.url"));
            var presenter = container.Create<ICloudSyncPresenter>();
            presenter.OnImportSyncProgress += (sender, status) => output.WriteLine("  " + status);
            presenter.OnTokenExpired += (sender, args) => output.WriteLine("The cloud token has expired; sign in again.");
            presenter.OnServiceNotAvailable += (sender, message) => output.WriteLine(message);
            // The token is the first argument of every command; without it the command throws
            // before any call.
            Func<string[], string> token = args => args.Length > 0 ? args[0] : throw new ArgumentException("missing token");
            Func<int> projectId = () => container.Create<IOpenProjectManager>().GetOpenProjectId();
            shell.Add("cloud-projects", "token", "lists the token's projects in the cloud", args =>
            {
                var result = presenter.GetCloudProjectList(token(args));
                foreach (var project in result.Projects)
                {
                    output.WriteLine($"{project.ProjectGuid} {project.Name} ({project.Description}), version {project.NumberOfChangesets}");
                }

                // The count is printed only for a completed list; otherwise the presenter's error
                // messages are joined with spaces.
                output.WriteLine(result.IsCompleted ? $"{result.Projects.Count} projects." : "No project list: " + string.Join(" ", result.ErrorMessages));
            });
            shell.Add("cloud-download", "token projectGuid", "downloads the latest version of a cloud project", args =>
            {
                var result = presenter.SyncFromCloud(args.Length > 1 ? args[1] : throw new ArgumentException("missing projectGuid"), token(args));
                output.WriteLine(result.IsCompleted ? $"Downloaded {result.ChangesetItemsCount} changed items." : "Download failed: " + string.Join(" ", result.ErrorMessages));
            });
            shell.Add("cloud-export", "token", "sends the open project's local changes to the cloud", args =>
            {
                // If no project is open, or the project service does not know the id, the command
                // ends before anything is sent.
                var project = container.Create<IProjectService>().GetById(projectId()) ?? throw new ArgumentException("no open project");
                var result = presenter.ExportLatestChangeset(project.Id, project.Guid, token(args));
                output.WriteLine(result.IsCompleted ? $"Exported {result.ChangesetItemsCount} changed items as version {result.ProjectVersionId}." : "Export failed: " + string.Join(" ", result.ErrorMessages));
            });
            shell.Add("cloud-binaries", "token controllerId ...", "fetches the binaries of the controllers given from the cloud", args =>
            {
                var tree = container.Create<IBinaryImportPresenter>().GetPlantControllersWithChannelData(projectId(), -1, -1);
                // Flattens the plant tree: each plant controller is followed by the unitary
                // controllers on its channels, and a null list counts as empty.
                var controllers = tree.SelectMany(x => new[] { x.PlantController }.Concat(x.ListOfChannelsWithUnitaryControllers.SelectMany(c => c.UnitaryControllerList ?? new List<ControllerViewModel>())))
                    .ToList();
                // Every argument after the token is parsed at its own index and mapped to that
                // controller's GUID. "cloud-binaries tok 4 9" looks up ids 4 and 9, and an unknown
                // id throws before any import starts.
                var guids = args.Skip(1).Select((x, i) => Shell.IntArgument(args, i + 1, "controllerId"))
                    .Select(id => controllers.FirstOrDefault(x => x.ControllerId == id)?.ControllerGuid ?? throw new ArgumentException($"no controller {id} in the open project"))
                    .ToList();
                var status = presenter.ImportBinaries(token(args), projectId(), guids);
                // Any status other than Success is reported as a partial fetch.
                output.WriteLine(status == ImportFileOperationStatus.Success ? "All binaries fetched." : "Not all binaries were fetched.");
            });
        }
    }
}
