using System;
using System.IO;
using Honeywell.CPOpen.Tool.ICS.Core.Init;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Init;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The start: does the host's part of the device (settings, platform services, start-up steps), then
    /// reads typed commands.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the program; the optional argument is the path of the settings file.
        /// </summary>
        public static int Main(string[] args)
        {
            var settings = new Settings(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings"));
            var storage = settings.GetPath("storage", settings.Folder);
            Directory.CreateDirectory(storage);

            var container = InversionOfControlWrapper.GetInstance();
            RegisterPlatform(container, storage);

            var initializer = new Initializer();
            initializer.Add(new RegisterLogger());
            initializer.Initialize();
            FileLogger.SetLogLevel(int.Parse(settings.Get("loglevel", "4")));
            Logger.Info("Start", () => $"Started with settings from {settings.Folder}");

            RegisterPresenters(container);
            var shell = new Shell(Console.Out);
            EulaCommands.Add(shell, container, Console.Out);
            shell.Run(Console.In);
            Logger.Info("Start", () => "Stopped");
            System.Threading.Thread.Sleep(500);
            return 0;
        }

        /// <summary>
        /// Registers what the platform hands in on a device.
        /// </summary>
        private static void RegisterPlatform(IInversionOfControlWrapper container, string storage)
        {
            container.RegisterInstance<IFileManager>(new FileManager(storage));
            container.RegisterInstance<IUserPreferences>(new UserPreferences(Path.Combine(storage, "preferences")));
        }

        /// <summary>
        /// The presenters of the jobs the start offers, as 006's RegisterInterfaces registers them; that step
        /// registers the whole Core layer and joins the start once all of it is in the build.
        /// </summary>
        private static void RegisterPresenters(IInversionOfControlWrapper container)
        {
            container.Register<IEulaPresenter, EulaPresenter>();
        }
    }
}
