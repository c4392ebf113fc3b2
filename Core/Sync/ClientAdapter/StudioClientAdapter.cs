using System;
using System.Collections.Generic;
using System.Net.Http;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;

namespace Honeywell.CPOpen.Tool.ICS.Core.Sync.ClientAdapter
{
    /// <summary>
    /// The desktop engineering tool's sync service over HTTP at an address (host, or host:port); each call carries
    /// the tool's passcode.
    /// </summary>
    public interface IStudioClientAdapter
    {
        /// <summary>
        /// The tool's changes of its project after the version the query names, as one changeset.
        /// </summary>
        Changeset GetChangeset(string ipAddress, string passcode, SyncQuery query);

        /// <summary>
        /// Hands the changeset to the tool; the number under which the tool keeps it.
        /// </summary>
        int ExportChangeset(string ipAddress, string passcode, Changeset changeset);

        /// <summary>
        /// The details of the controllers' application binaries that the tool has.
        /// </summary>
        IList<BinaryDetails> GetBinaryDetails(string ipAddress, string passcode, IList<string> controllerGuids);

        /// <summary>
        /// The controller's application binary.
        /// </summary>
        byte[] GetBinary(string ipAddress, string passcode, Guid controllerGuid);
    }

    /// <summary>
    /// The desktop engineering tool's sync service over HTTP.
    /// </summary>
    public class StudioClientAdapter : IStudioClientAdapter
    {
        private const string PasscodeHeader = "Passcode";

        public Changeset GetChangeset(string ipAddress, string passcode, SyncQuery query)
        {
            return SyncHttp.Send<Changeset>(HttpMethod.Post, Url(ipAddress, "changeset"), PasscodeHeader, passcode, query);
        }

        public int ExportChangeset(string ipAddress, string passcode, Changeset changeset)
        {
            return SyncHttp.Send<int>(HttpMethod.Post, Url(ipAddress, "export"), PasscodeHeader, passcode, changeset);
        }

        public IList<BinaryDetails> GetBinaryDetails(string ipAddress, string passcode, IList<string> controllerGuids)
        {
            return SyncHttp.Send<List<BinaryDetails>>(HttpMethod.Post, Url(ipAddress, "binaries"), PasscodeHeader, passcode, controllerGuids);
        }

        public byte[] GetBinary(string ipAddress, string passcode, Guid controllerGuid)
        {
            return SyncHttp.GetBytes(Url(ipAddress, "binary/" + controllerGuid), PasscodeHeader, passcode);
        }

        private static string Url(string ipAddress, string path)
        {
            return string.Format("http://{0}/studio/{1}", ipAddress, path);
        }
    }
}
