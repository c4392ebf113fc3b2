using System;
using System.IO;
using Honeywell.CPOpen.Tool.ICS.App;
using Honeywell.CPOpen.Tool.ICS.Core;
using Honeywell.CPOpen.Tool.ICS.DAL.Database;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CpOpen.Tool.ICS.Core.Coordinator;
using SQLite.Net.Interop;
using SQLite.Net.Platform.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The database services as the start and 006's registration steps set them up. The DAL's shared connection
    /// opens one database per process, so the repositories of every test work on one database made once.
    /// </summary>
    internal static class TestDatabase
    {
        private static readonly Lazy<string> _shared = new Lazy<string>(() =>
        {
            var path = NewPath();
            Initialiser().InitialiseDatabase(path);
            return path;
        });

        /// <summary>
        /// The SQLite platform the container hands out.
        /// </summary>
        public static readonly ISQLitePlatform Platform = new SQLitePlatformGeneric();

        static TestDatabase()
        {
            var container = InversionOfControlWrapper.GetInstance();
            if (!container.IsRegisted<ILogger>())
            {
                container.RegisterInstance<ILogger>(new FileLogger(new FileManager(NewPath())));
            }

            container.RegisterInstance(Platform);
            container.RegisterInstance<IDatabaseContext>(new DatabaseContext(Platform));
            container.RegisterInstance<IObjectExtractor>(new ObjectExtractor());
            container.RegisterInstance<IOpenProjectManager>(new OpenProjectManager());
            container.RegisterInstance<IChangeTracker>(new ChangeTracker(new EntityComparer(new ObjectExtractor())));
            container.Register(typeof(IRepository<>), typeof(Repository<>));
        }

        /// <summary>
        /// A path in the temporary folder where no file is yet.
        /// </summary>
        public static string NewPath()
        {
            return Path.Combine(Path.GetTempPath(), "ics-test-" + Guid.NewGuid());
        }

        /// <summary>
        /// An initialiser over the DAL's own setup.
        /// </summary>
        public static DatabaseInitialiser Initialiser()
        {
            return new DatabaseInitialiser(new DatabaseSetup(), Platform);
        }

        /// <summary>
        /// A repository on the shared database.
        /// </summary>
        public static IRepository<T> Repository<T>() where T : class, new()
        {
            _ = _shared.Value;
            return InversionOfControlWrapper.GetInstance().Create<IRepository<T>>();
        }
    }
}
