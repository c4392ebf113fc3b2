/*
 * Turns typed sync commands into calls on one sync presenter, created when the commands are added,
 * and prints each result as one line. The passcode is the first argument and the address the
 * second, so an address can be typed only after a passcode. Either one left out falls back to the
 * settings' studio.passcode or studio.address. The open project's id is asked for again on every
 * command, so a project opened later is the one used. Progress that the presenter reports during
 * an import is written, indented, as it arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The sync screens for the desktop engineering tool: import, re-import, export, and the binary import that
    /// picks controllers in the network tree. The tool's address and passcode default to the settings'.
    /// </summary>
    public static class SyncCommands
    {
        /// <summary>
        /// Adds the commands to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, Settings settings, TextWriter output)
        {
            // One presenter serves every command, so the progress handler below is attached only
            // once.
            var presenter = container.Create<ISyncPresenter>();
            presenter.OnImportSycnProgress += (sender, status) => output.WriteLine("  " + status);
            // For "sync 1234", index 0 gives "1234" and index 1 is past the end, so the address
            // comes from the settings.
            Func<string[], int, string> passcode = (args, index) => args.Length > index ? args[index] : settings.Get("studio.passcode");
            Func<string[], int, string> address = (args, index) => args.Length > index ? args[index] : settings.Get("studio.address");
            Func<int> projectId = () => container.Create<IOpenProjectManager>().GetOpenProjectId();
            shell.Add("sync", "[passcode [address]]", "imports the engineering tool's latest project version", args =>
                Print(output, presenter.SyncFromStudio(address(args, 1), passcode(args, 0), projectId())));
            shell.Add("reimport", "[passcode [address]]", "imports the engineering tool's project whole, after a failed sync", args =>
                Print(output, presenter.ImportAllFromStudioInCaseOfFailure(address(args, 1), passcode(args, 0))));
            shell.Add("export", "[passcode [address]]", "sends the open project's local changes to the engineering tool", args =>
            {
                var result = presenter.ExportLatestChangeset(address(args, 1), projectId(), passcode(args, 0));
                output.WriteLine(result.IsCompleted ? $"Exported {result.ChangesetItemsCount} changed items." : "Export failed: " + string.Join(" ", result.ErrorMessages));
            });
            shell.Add("binaries", "[controllerId ...]", "lists the controllers with their binaries, or fetches the binaries of the controllers given", args =>
            {
                var tree = container.Create<IBinaryImportPresenter>().GetPlantControllersWithChannelData(projectId(), -1, -1);
                // Flattens the tree so that each plant controller is followed by the unitary
                // controllers of its channels; a channel whose list is null adds none.
                var controllers = tree.SelectMany(x => new[] { x.PlantController }.Concat(x.ListOfChannelsWithUnitaryControllers.SelectMany(c => c.UnitaryControllerList ?? new List<ControllerViewModel>())))
                    .ToList();
                if (args.Length == 0)
                {
                    foreach (var controller in controllers)
                    {
                        // Controllers with a nonzero PlantControllerId, the ones under a plant
                        // controller, are indented two spaces.
                        output.WriteLine($"{(controller.PlantControllerId == 0 ? "" : "  ")}{controller.ControllerId,3} {controller.ControllerName,-14} binary: {(string.IsNullOrEmpty(controller.LastBinaryGenerated) ? "none" : controller.LastBinaryGenerated + ", " + controller.LastBinaryGeneratedSize + " bytes")}");
                    }

                    return;
                }

                // Every id is parsed and matched before anything is fetched, because ToList runs
                // the whole query. An id missing from the list throws an ArgumentException, which
                // the shell prints with the usage. For "binaries 3 7", the guids of controllers 3
                // and 7 are sent.
                var guids = args.Select((x, i) => Shell.IntArgument(args, i, "controllerId"))
                    .Select(id => controllers.FirstOrDefault(x => x.ControllerId == id)?.ControllerGuid ?? throw new ArgumentException($"no controller {id} in the open project"))
                    .ToList();
                // Unlike the other commands, the fetch takes the address and passcode from the
                // settings alone, never from the arguments.
                var status = presenter.GetBinaryFiles(settings.Get("studio.address"), projectId(), guids, settings.Get("studio.passcode"));
                output.WriteLine(status == ImportFileOperationStatus.Success ? "All binaries fetched." : "Not all binaries were fetched.");
            });
        }

        /// <summary>
        /// Reports a completed import by its count of changed items, and otherwise by its error
        /// messages joined with spaces.
        /// </summary>
        private static void Print(TextWriter output, InsertOperationResult result)
        {
            output.WriteLine(result.IsCompleted ? $"Imported {result.ChangesetItemsCount} changed items." : "Import failed: " + string.Join(" ", result.ErrorMessages));
        }
    }
}
