using System;
using System.Collections.Generic;
using System.Net.Http;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;
using CloudProject = Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models.Project;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter
{
    /// <summary>
    /// The cloud's project service over HTTP at a base URL; each call carries the user's token.
    /// </summary>
    public interface ICloudAdapter
    {
        /// <summary>
        /// The token's projects.
        /// </summary>
        List<CloudProject> GetProjects(string baseUrl, string token);

        /// <summary>
        /// The project's changes after the version given, as one changeset.
        /// </summary>
        CloudChangeset GetChangeset(string baseUrl, string token, Guid project, int afterVersionId);

        /// <summary>
        /// Hands the changeset to the cloud; the version it made of it.
        /// </summary>
        CloudExportResult ExportChangeset(string baseUrl, string token, Changeset changeset);

        /// <summary>
        /// The details of the controllers' application binaries that the cloud has.
        /// </summary>
        IList<BinaryDetails> GetBinaryDetails(string baseUrl, string token, IList<string> controllerGuids);

        /// <summary>
        /// The controller's application binary.
        /// </summary>
        byte[] GetBinary(string baseUrl, string token, Guid controllerGuid);
    }

    /// <summary>
    /// The cloud's project service over HTTP, the token as bearer.
    /// </summary>
    public class CloudAdapter : ICloudAdapter
    {
        private const string AuthorizationHeader = "Authorization";

        public List<CloudProject> GetProjects(string baseUrl, string token)
        {
            return SyncHttp.Send<List<CloudProject>>(HttpMethod.Get, Url(baseUrl, "projects"), AuthorizationHeader, Bearer(token), null);
        }

        public CloudChangeset GetChangeset(string baseUrl, string token, Guid project, int afterVersionId)
        {
            return SyncHttp.Send<CloudChangeset>(HttpMethod.Get, Url(baseUrl, string.Format("projects/{0}/changeset?after={1}", project, afterVersionId)), AuthorizationHeader, Bearer(token), null);
        }

        public CloudExportResult ExportChangeset(string baseUrl, string token, Changeset changeset)
        {
            return SyncHttp.Send<CloudExportResult>(HttpMethod.Post, Url(baseUrl, string.Format("projects/{0}/export", changeset.ProjectId)), AuthorizationHeader, Bearer(token), changeset);
        }

        public IList<BinaryDetails> GetBinaryDetails(string baseUrl, string token, IList<string> controllerGuids)
        {
            return SyncHttp.Send<List<BinaryDetails>>(HttpMethod.Post, Url(baseUrl, "binaries"), AuthorizationHeader, Bearer(token), controllerGuids);
        }

        public byte[] GetBinary(string baseUrl, string token, Guid controllerGuid)
        {
            return SyncHttp.GetBytes(Url(baseUrl, "binary/" + controllerGuid), AuthorizationHeader, Bearer(token));
        }

        private static string Url(string baseUrl, string path)
        {
            return baseUrl.TrimEnd('/') + "/" + path;
        }

        private static string Bearer(string token)
        {
            return "Bearer " + token;
        }
    }
}
