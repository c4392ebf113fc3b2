using System;
using System.Collections.Concurrent;
using System.IO;
using Honeywell.CPOpen.Tool.BacnetCommunicationFramework.Interfaces.Application;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces.Services;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Common.UI;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.ViewModels;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The application download screen: prepares the controller, downloads a file into it and shows the progress
    /// and the result.
    /// </summary>
    public static class ApplicationDownloadCommands
    {
        /// <summary>
        /// How long the screen waits for the result of a download.
        /// </summary>
        private const int ResultMilliseconds = 120000;

        /// <summary>
        /// Results that come one after the other are taken as complete after this long without one.
        /// </summary>
        private const int QuietMilliseconds = 1000;

        /// <summary>
        /// Adds the command to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, TextWriter output)
        {
            shell.Add("download", "controllerId filePath [password]", "downloads an application file into the controller", args =>
            {
                var controllerId = Shell.IntArgument(args, 0, "controllerId");
                if (args.Length < 2)
                {
                    throw new ArgumentException("missing filePath");
                }

                if (!File.Exists(args[1]))
                {
                    throw new ArgumentException($"no file at {args[1]}");
                }

                var controller = container.Create<IControllerService>().GetById(controllerId);
                if (controller == null)
                {
                    throw new ArgumentException($"unknown controller id {controllerId}");
                }

                // The downloader takes a folder of binaries; the chosen file goes into one of its own.
                var folder = Path.Combine(Path.GetTempPath(), "ics-download", controllerId.ToString());
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }

                Directory.CreateDirectory(folder);
                File.Copy(args[1], Path.Combine(folder, Path.GetFileName(args[1])));
                var presenter = container.Create<IApplicationDownloaderPresenter>();
                var prepared = presenter.PrepareDownloadAsync(new ControllerViewModel(controller), new ApplicationDownloadSetupDialogBuilder()).Result;
                if (prepared.Status != PrepareDownloadResultStatus.Success)
                {
                    output.WriteLine($"Download not started: {prepared.Status} {prepared.FailureReason}");
                    return;
                }

                // A download can report more than once (the presenter passes on each result); the screen shows each
                // until a second goes by without another.
                var results = new BlockingCollection<FileDownloadResult>();
                output.WriteLine($"Downloading {Path.GetFileName(args[1])} to {controller.ControllerName} (instance {controller.InstanceNumber})");
                presenter.Download(controller.InstanceNumber, folder, args.Length > 2 ? args[2] : string.Empty,
                    x => output.WriteLine($"{x.FileType} {x.PercentageDownloadedRoundOff}%"), results.Add);
                FileDownloadResult result;
                if (!results.TryTake(out result, ResultMilliseconds))
                {
                    output.WriteLine("Download: no result");
                }

                while (result != null)
                {
                    output.WriteLine(result.IsDownloadComplete ? "Download complete" : $"Download failed: {result.ReasonForFailure}");
                    results.TryTake(out result, QuietMilliseconds);
                }
            });
        }
    }
}
