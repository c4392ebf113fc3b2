/*
 * Drives ISyncPresenter against a SyncServer that each test starts on its own copy of the data
 * folder, on a free loopback port. The tests import the sample project, apply later changesets
 * written as JSON files into the server's projects folder, reject a wrong passcode, reimport over
 * local changes, export tracked changes, list controller trees per project and fetch controller
 * binaries. Results are checked through repositories on the shared test database, where rows from
 * earlier tests remain. For that reason the checks pick out the sample project by its Guid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// Sync with the engineering tool through the presenters as the start wires them, against the sync stand-in
    /// serving a copy of its sample data on a free port of this machine.
    /// </summary>
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// Guid of the sample project in the copied data; other test classes can read it because it
        /// is internal.
        /// </summary>
        internal const string SampleProject = "a1b6d6f0-0000-4000-8000-000000000001";

        private const string Passcode = "1234";

        private readonly IInversionOfControlWrapper _container = TestProgram.Container;

        private readonly ISyncPresenter _sync;

        private readonly SyncServer.SyncServer _server;

        /// <summary>
        /// xUnit creates an instance for each test, so every test gets its own presenter, data copy
        /// and server, and Dispose stops that server.
        /// </summary>
        public SyncTests()
        {
            _sync = _container.Create<ISyncPresenter>();
            _server = StartServer(out Folder, out Address);
        }

        /// <summary>
        /// Set through the out parameters of StartServer in the constructor.
        /// </summary>
        internal string Folder;

        internal string Address;

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// The stand-in on a copy of its sample data, at 127.0.0.1 on a free port.
        /// </summary>
        internal static SyncServer.SyncServer StartServer(out string folder, out string address)
        {
            folder = TestDatabase.NewPath();
            // Files are copied with their paths relative to the data folder kept, creating
            // subfolders as needed, so the server sees the same layout.
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"), "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(folder, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "data"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }

            // Port 0 lets the operating system pick a free port. The listener is stopped again
            // straight away so that the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            address = "127.0.0.1:" + port;
            return new SyncServer.SyncServer(folder, port);
        }

        internal static int SampleProjectId()
        {
            // Gives 0 while the sample project has not been imported.
            return TestDatabase.Repository<Project>().Where(x => x.Guid == SampleProject).FirstOrDefault()?.Id ?? 0;
        }

        internal static List<DataPoint> SamplePoints()
        {
            var projectId = SampleProjectId();
            return TestDatabase.Repository<DataPoint>().Where(x => x.ProjectId == projectId).ToList();
        }

        [Fact]
        public void SyncImportsTheEngineeringToolsProjectWithItsParentsResolved()
        {
            var messages = new List<string>();
            // Collects every progress message, so the test can check that "Import completed" was
            // among them.
            _sync.OnImportSycnProgress += (sender, message) => messages.Add(message);

            // Project id 0 makes this a first import.
            var result = _sync.SyncFromStudio(Address, Passcode, 0);

            Assert.True(result.IsCompleted, string.Join(" ", result.ErrorMessages));
            Assert.Contains("Import completed", messages);
            var projectId = SampleProjectId();
            var controllers = TestDatabase.Repository<Controller>().Where(x => x.ProjectId == projectId).ToList();
            // Instance numbers are sorted before comparing, so the order the rows come back in
            // does not matter.
            Assert.Equal(new[] { 1001, 2001, 2002, 2003, 2501 }, controllers.Select(x => x.InstanceNumber).OrderBy(x => x));
            var plant = controllers.Single(x => x.InstanceNumber == 1001);
            var channel = TestDatabase.Repository<Channel>().Where(x => x.ControllerId == plant.Id).First();
            Assert.Null(plant.ChannelId);
            // Every controller except the plant must point to the plant, to the first channel
            // found for the plant and to the plant's subnet; the three are compared together as
            // one tuple.
            Assert.All(controllers.Where(x => x != plant), x => Assert.Equal((plant.Id, channel.Id, plant.SubnetId), (x.PlantControllerId, x.ChannelId.Value, x.SubnetId)));
            var points = SamplePoints();
            Assert.Equal(16, points.Count);
            Assert.Equal(6, points.Count(x => x.ControllerId == controllers.Single(c => c.InstanceNumber == 2001).Id));
            // After the first import, the local version records the server's version 1.
            Assert.Equal(1, TestDatabase.Repository<ProjectVersion>().Where(x => x.ProjectId == projectId).First().CloudVersionId);
        }

        [Fact]
        public void SyncAppliesTheLaterUpdateAndDeleteChangesets()
        {
            // Imports first, then writes versions 2 and 3 as changeset files so that the next
            // sync, given the existing project id, picks them up.
            Assert.True(_sync.SyncFromStudio(Address, Passcode, 0).IsCompleted);
            AddVersion(2, Operation.Update, "a1b6d6f0-0000-4000-8000-000000000101", new Dictionary<string, string> { { "DataPointName", "OutsideAirTemp" } });
            AddVersion(3, Operation.Delete, "a1b6d6f0-0000-4000-8000-000000000115", new Dictionary<string, string>());

            var result = _sync.SyncFromStudio(Address, Passcode, SampleProjectId());

            Assert.True(result.IsCompleted, string.Join(" ", result.ErrorMessages));
            // One update and one delete, taking the sample points from 16 to 15.
            Assert.Equal(2, result.ChangesetItemsCount);
            var points = SamplePoints();
            Assert.Equal("OutsideAirTemp", points.Single(x => x.Guid == "a1b6d6f0-0000-4000-8000-000000000101").DataPointName);
            Assert.DoesNotContain(points, x => x.Guid == "a1b6d6f0-0000-4000-8000-000000000115");
            Assert.Equal(15, points.Count);
        }

        [Fact]
        public void SyncWithAWrongPasscodeFailsWithoutTouchingTheDatabase()
        {
            // Points and projects are summed before and after, so any row added by a failed sync
            // changes the total.
            var before = TestDatabase.Repository<DataPoint>().Count() + TestDatabase.Repository<Project>().Count();

            var result = _sync.SyncFromStudio(Address, "4321", 0);

            Assert.False(result.IsCompleted);
            Assert.Contains("passcode", result.ErrorMessages.Single());
            Assert.Equal(before, TestDatabase.Repository<DataPoint>().Count() + TestDatabase.Repository<Project>().Count());
        }

        [Fact]
        public void ReimportReplacesTheLocalCopyOfTheProject()
        {
            Assert.True(_sync.SyncFromStudio(Address, Passcode, 0).IsCompleted);
            // A point that exists only locally; the reimport must remove it and bring the count
            // back to 16.
            var extra = new DataPoint { Guid = Guid.NewGuid().ToString(), ProjectId = SampleProjectId(), DataPointName = "LocalOnly" };
            TestDatabase.Repository<DataPoint>().Insert(extra, false);

            var result = _sync.ImportAllFromStudioInCaseOfFailure(Address, Passcode);

            Assert.True(result.IsCompleted, string.Join(" ", result.ErrorMessages));
            Assert.Equal(1, TestDatabase.Repository<Project>().Count(x => x.Guid == SampleProject));
            Assert.Equal(16, SamplePoints().Count);
            Assert.Null(TestDatabase.Repository<DataPoint>().Where(x => x.Guid == extra.Guid).FirstOrDefault());
        }

        [Fact]
        public void ReimportKeepsTheProjectsIdSoTheOpenProjectStaysOpen()
        {
            Assert.True(_sync.SyncFromStudio(Address, Passcode, 0).IsCompleted);
            // A second project is added before the reimport; afterwards both the open project id
            // and the sample project's id must be unchanged.
            TestDatabase.Repository<Project>().Insert(new Project { Guid = Guid.NewGuid().ToString(), ProjectName = "Other building" }, false);
            var openProject = _container.Create<IOpenProjectManager>();
            var open = openProject.GetOpenProjectId();
            var projectId = SampleProjectId();

            Assert.True(_sync.ImportAllFromStudioInCaseOfFailure(Address, Passcode).IsCompleted);

            Assert.Equal((open, projectId), (openProject.GetOpenProjectId(), SampleProjectId()));
        }

        [Fact]
        public void ExportAfterAPointWriteCarriesThatChange()
        {
            Assert.True(_sync.SyncFromStudio(Address, Passcode, 0).IsCompleted);
            var points = TestDatabase.Repository<DataPoint>();
            var point = points.Where(x => x.Guid == "a1b6d6f0-0000-4000-8000-000000000102").First();
            // The original is captured before the change and passed with the changed entity to
            // Update, so the change can be recorded for the export.
            var original = points.GetOriginalEntity(point);
            point.PointDescription = "Supply air temperature after the coil";
            points.Update(point, original);

            var result = _sync.ExportLatestChangeset(Address, point.ProjectId, Passcode);

            Assert.True(result.IsCompleted, string.Join(" ", result.ErrorMessages));
            // The server writes the exported changeset into exported/studio-1.json under its data
            // folder.
            var exported = JsonSerializer.Deserialize<Changeset>(File.ReadAllText(Path.Combine(Folder, "exported", "studio-1.json")));
            Assert.Equal(Guid.Parse(SampleProject), exported.ProjectId);
            var item = exported.ChangesetItems.Single(x => x.EntityId == Guid.Parse(point.Guid));
            Assert.Equal(EntityType.Datapoint, item.EntityType);
            Assert.Equal("Supply air temperature after the coil", item.Values["PointDescription"]);
            // After the export, no ChangeTracking rows remain for the project.
            Assert.Empty(TestDatabase.Repository<ChangeTracking>().Where(x => x.ProjectId == point.ProjectId).ToList());
        }

        /// <summary>
        /// One presenter lists each project it is asked for, not the first project's controllers again.
        /// </summary>
        [Fact]
        public void TheControllerTreeOfASecondProjectIsThatProjectsOwn()
        {
            Assert.True(_sync.SyncFromStudio(Address, Passcode, 0).IsCompleted);
            var presenter = _container.Create<IBinaryImportPresenter>();

            // A project id with no controllers gives an empty tree.
            Assert.Empty(presenter.GetPlantControllersWithChannelData(SampleProjectId() + 1000, -1, -1));
            var tree = presenter.GetPlantControllersWithChannelData(SampleProjectId(), -1, -1);

            Assert.NotEmpty(tree);
            // A fresh presenter must give the same controller ids in the same order, which shows
            // the first presenter's earlier call for the other project left nothing behind.
            Assert.Equal(_container.Create<IBinaryImportPresenter>().GetPlantControllersWithChannelData(SampleProjectId(), -1, -1).Select(x => x.PlantController.ControllerId),
                tree.Select(x => x.PlantController.ControllerId));
        }

        [Fact]
        public void BinariesOfThePickedControllersLandAsFiles()
        {
            Assert.True(_sync.SyncFromStudio(Address, Passcode, 0).IsCompleted);
            var projectId = SampleProjectId();
            var tree = _container.Create<IBinaryImportPresenter>().GetPlantControllersWithChannelData(projectId, -1, -1);
            // Picks the first plant controller and the first unitary controller on its first
            // channel.
            var picked = new[] { tree[0].PlantController, tree[0].ListOfChannelsWithUnitaryControllers[0].UnitaryControllerList[0] };

            var status = _sync.GetBinaryFiles(Address, projectId, picked.Select(x => x.ControllerGuid).ToList(), Passcode);

            Assert.Equal(ImportFileOperationStatus.Success, status);
            foreach (var controller in picked)
            {
                // Binaries are expected in a Binaries folder beside the database file, named by
                // controller Guid with a .bin extension.
                var file = Path.Combine(Path.GetDirectoryName(DBFilePath()), "Binaries", controller.ControllerGuid + ".bin");
                Assert.Equal(File.ReadAllBytes(Path.Combine(Folder, "binaries", controller.ControllerGuid + ".bin")), File.ReadAllBytes(file));
                // The controller row stores the file's byte length as a string.
                Assert.Equal(new FileInfo(file).Length.ToString(), TestDatabase.Repository<Controller>().Get(controller.ControllerId).LastBinaryGeneratedSize);
            }
        }

        private static string DBFilePath()
        {
            return Honeywell.CPOpen.Tool.ICS.DAL.Database.DBFilePathHolder.FilePath;
        }

        /// <summary>
        /// Writes a changeset with one data point item as version.json under projects/sample-guid
        /// in the server's folder, where the next sync reads it.
        /// </summary>
        private void AddVersion(int version, Operation operation, string entity, Dictionary<string, string> values)
        {
            var changeset = new Changeset
            {
                ProjectId = Guid.Parse(SampleProject),
                ProjectServerVersionId = version,
                ChangesetItems = new List<ChangesetItem> { new ChangesetItem { EntityId = Guid.Parse(entity), EntityType = EntityType.Datapoint, Operation = operation, Values = values } }
            };
            File.WriteAllText(Path.Combine(Folder, "projects", SampleProject, version + ".json"), JsonSerializer.Serialize(changeset));
        }
    }
}
