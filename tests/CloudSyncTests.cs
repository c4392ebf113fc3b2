/*
 * Runs cloud project listing and download through the cloud sync presenter against a local sync
 * server, then checks the database and the two failure events. xUnit creates a new instance for
 * each test, so the constructor starts a fresh server, points the CloudUrl preference at it and
 * subscribes the recorders, and Dispose unsubscribes them and stops the server. The token string
 * decides the server's answer: "sample-token" succeeds and "expired-token" leads to
 * OnTokenExpired.
 */
using System;
using System.IO;
using System.Linq;
using Honeywell.CPOpen.Tool.ICS.DAL.Models;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// Sync with the cloud through the presenter as the start wires it, against the sync stand-in serving a copy
    /// of its sample data on a free port of this machine; the cloud URL comes from the preferences.
    /// </summary>
    public class CloudSyncTests : IDisposable
    {
        /// <summary>
        /// Static, so every test shares one preferences object, and each constructor overwrites
        /// CloudUrl before use.
        /// </summary>
        private static readonly IUserPreferences Preferences = TestProgram.Container.Create<IUserPreferences>();

        private readonly ICloudSyncPresenter _cloud;

        private readonly SyncServer.SyncServer _server;

        /// <summary>
        /// Counts how often OnTokenExpired was raised; the tests expect exactly one or none.
        /// </summary>
        private int _tokenExpired;

        /// <summary>
        /// Holds the last message of OnServiceNotAvailable and stays null until that event is
        /// raised.
        /// </summary>
        private string _serviceNotAvailable;

        /// <summary>
        /// The stand-in's second project, which only the cloud tests download (the studio tests change the first).
        /// </summary>
        private const string SecondProject = "a1b6d6f0-0000-4000-8000-000000000002";

        public CloudSyncTests()
        {
            string folder, address;
            _server = SyncTests.StartServer(out folder, out address);
            // The URL is set before the presenter is created and points at the server just
            // started.
            Preferences.SetValue("CloudUrl", "http://" + address + "/cloud");
            _cloud = TestProgram.Container.Create<ICloudSyncPresenter>();
            _cloud.OnTokenExpired += TokenExpired;
            _cloud.OnServiceNotAvailable += ServiceNotAvailable;
        }

        public void Dispose()
        {
            _cloud.OnTokenExpired -= TokenExpired;
            _cloud.OnServiceNotAvailable -= ServiceNotAvailable;
            _server.Dispose();
        }

        [Fact]
        public void CloudProjectListAndDownloadFillTheDatabase()
        {
            var list = _cloud.GetCloudProjectList("sample-token");

            // The error messages serve as the assertion message, so a failed request shows why it
            // failed.
            Assert.True(list.IsCompleted, string.Join(" ", list.ErrorMessages));
            Assert.Equal(new[] { "Sample building", "Second building" }, list.Projects.Select(x => x.Name));
            var result = _cloud.SyncFromCloud(SecondProject, "sample-token");
            Assert.True(result.IsCompleted, string.Join(" ", result.ErrorMessages));
            var project = TestDatabase.Repository<Project>().Where(x => x.Guid == SecondProject).First();
            Assert.Equal("Floor 1", TestDatabase.Repository<Subnet>().Where(x => x.ProjectId == project.Id).First().SubnetName);
        }

        [Fact]
        public void AnExpiredTokenRaisesTokenExpired()
        {
            var result = _cloud.SyncFromCloud(SyncTests.SampleProject, "expired-token");

            Assert.False(result.IsCompleted);
            Assert.Equal(1, _tokenExpired);
            Assert.Null(_serviceNotAvailable);
        }

        [Fact]
        public void AStoppedCloudRaisesServiceNotAvailable()
        {
            // Stops the server before the request, so the request finds nothing listening; Dispose
            // later stops it a second time.
            _server.Dispose();

            var list = _cloud.GetCloudProjectList("sample-token");

            Assert.False(list.IsCompleted);
            Assert.Equal("The cloud service is not available.", _serviceNotAvailable);
            Assert.Equal(0, _tokenExpired);
        }

        private void TokenExpired(object sender, EventArgs e)
        {
            _tokenExpired++;
        }

        private void ServiceNotAvailable(object sender, string message)
        {
            _serviceNotAvailable = message;
        }
    }
}
