// Stand-in for the desktop engineering tool's sync service and for the cloud's project service, which can't be had:
// a small HTTP server on 127.0.0.1 that serves a data folder.
//   studio.txt          passcode=... and project=<guid>: the passcode the engineering tool asks for and its project
//   tokens.txt          one line per cloud token: <token> <expiry yyyy-MM-dd> <project guid> ...
//   projects/<guid>/<n>.json   version n of a project: a Changeset (007) of the entities that changed
//   binaries/<controller guid>.bin   a controller's application binary
//   exported/           where the changesets exported to it are kept (studio-<n>.json, cloud-<n>.json)
// Engineering tool (header Passcode, 401 when wrong): POST /studio/changeset (SyncQuery -> Changeset of the versions
// after the query's), POST /studio/export (Changeset -> its number), POST /studio/binaries (controller guids ->
// BinaryDetails), GET /studio/binary/<guid>. Cloud (header Authorization: Bearer <token>, 401 for an unknown or
// expired token): GET /cloud/projects, GET /cloud/projects/<guid>/changeset?after=<n> (CloudChangeset),
// POST /cloud/projects/<guid>/export (Changeset -> CloudExportResult), POST /cloud/binaries, GET /cloud/binary/<guid>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading;
using Honeywell.CPOpen.Tool.Server.Interfaces.Common;
using Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync;
using CloudProject = Honeywell.CPOpen.Tool.Server.Interfaces.Models.Sync.Models.Project;

namespace SyncServer
{
    /// <summary>
    /// The stand-in server; Main runs it on the data folder and port given (default: ./data, 8095) until stopped.
    /// </summary>
    public class SyncServer : IDisposable
    {
        private readonly string _folder;

        private readonly HttpListener _listener = new HttpListener();

        private readonly object _lock = new object();

        /// <summary>
        /// Listens on http://127.0.0.1:port/ and serves the data folder.
        /// </summary>
        public SyncServer(string folder, int port)
        {
            _folder = folder;
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            var folder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data");
            var port = args.Length > 1 ? int.Parse(args[1]) : 8095;
            using (new SyncServer(folder, port))
            {
                Console.WriteLine("Sync stand-in on http://127.0.0.1:{0}/ serving {1}; Ctrl+C stops it.", port, folder);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var answer = Route(context.Request);
                if (answer == null)
                {
                    response.StatusCode = 401;
                }
                else
                {
                    var bytes = answer as byte[] ?? JsonSerializer.SerializeToUtf8Bytes(answer, answer.GetType());
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is DirectoryNotFoundException)
            {
                response.StatusCode = 404;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                response.StatusCode = 500;
            }

            response.Close();
        }

        /// <summary>
        /// The answer to the request; null when it is not authorised.
        /// </summary>
        private object Route(HttpListenerRequest request)
        {
            var path = request.Url.AbsolutePath.Trim('/').Split('/');
            if (path[0] == "studio")
            {
                var studio = ReadSettings("studio.txt");
                if (request.Headers["Passcode"] != studio["passcode"])
                {
                    return null;
                }

                switch (path[1])
                {
                    case "changeset":
                        var query = Read<SyncQuery>(request);
                        var project = query.ProjectId == Guid.Empty ? Guid.Parse(studio["project"]) : query.ProjectId;
                        return GetChangeset(project, query.LastSyncedServerVersionId);
                    case "export":
                        return Keep("studio", Read<Changeset>(request));
                    default:
                        return Binaries(path, request);
                }
            }

            var projects = TokenProjects(request.Headers["Authorization"]);
            if (path[0] != "cloud" || projects == null)
            {
                return null;
            }

            if (path[1] == "projects" && path.Length == 2)
            {
                return projects.Select(x => GetChangeset(x, 0)).Select(x => ProjectOf(x)).ToList();
            }

            if (path[1] == "projects")
            {
                var project = Guid.Parse(path[2]);
                if (!projects.Contains(project))
                {
                    return null;
                }

                if (path[3] == "export")
                {
                    var exported = Read<Changeset>(request);
                    return new CloudExportResult { ProjectId = project, ProjectVersionId = Keep("cloud", exported), ProjectVersionUniqueId = Guid.NewGuid() };
                }

                var changeset = GetChangeset(project, int.Parse(request.QueryString["after"] ?? "0", CultureInfo.InvariantCulture));
                return new CloudChangeset { ProjectId = project, ProjectVersionId = changeset.ProjectServerVersionId, ProjectUniqueVersionId = Guid.NewGuid(), ChangesetItems = changeset.ChangesetItems };
            }

            return Binaries(path, request);
        }

        private object Binaries(string[] path, HttpListenerRequest request)
        {
            if (path[1] == "binary")
            {
                return File.ReadAllBytes(BinaryPath(path[2]));
            }

            var names = Directory.GetDirectories(Path.Combine(_folder, "projects"))
                .SelectMany(x => GetChangeset(Guid.Parse(Path.GetFileName(x)), 0).ChangesetItems)
                .Where(x => x.EntityType == EntityType.Controller && x.Values.ContainsKey("ControllerName"))
                .GroupBy(x => x.EntityId)
                .ToDictionary(x => x.Key, x => x.Last().Values["ControllerName"]);
            return Read<List<string>>(request).Select(Guid.Parse).Where(x => File.Exists(BinaryPath(x.ToString()))).Select(x => new BinaryDetails
            {
                ControllerGuid = x,
                ControllerName = names.ContainsKey(x) ? names[x] : x.ToString(),
                BinaryFileSize = new FileInfo(BinaryPath(x.ToString())).Length.ToString(CultureInfo.InvariantCulture),
                BinaryDate = File.GetLastWriteTime(BinaryPath(x.ToString())).ToString("s", CultureInfo.InvariantCulture)
            }).ToList();
        }

        /// <summary>
        /// The project's versions after the one given, merged into one changeset in version order.
        /// </summary>
        private Changeset GetChangeset(Guid project, int after)
        {
            var versions = Directory.GetFiles(Path.Combine(_folder, "projects", project.ToString()), "*.json")
                .Select(x => JsonSerializer.Deserialize<Changeset>(File.ReadAllText(x)))
                .OrderBy(x => x.ProjectServerVersionId)
                .ToList();
            return new Changeset
            {
                ProjectId = project,
                ProjectServerVersionId = versions.Count == 0 ? 0 : versions.Last().ProjectServerVersionId,
                ChangesetItems = versions.Where(x => x.ProjectServerVersionId > after).SelectMany(x => x.ChangesetItems).ToList()
            };
        }

        private static CloudProject ProjectOf(Changeset changeset)
        {
            string name = null, description = null, value;
            foreach (var item in changeset.ChangesetItems.Where(x => x.EntityType == EntityType.Project))
            {
                name = item.Values.TryGetValue("ProjectName", out value) ? value : name;
                description = item.Values.TryGetValue("ProjectDescription", out value) ? value : description;
            }

            return new CloudProject { ProjectGuid = changeset.ProjectId, Name = name, Description = description, NumberOfChangesets = changeset.ProjectServerVersionId };
        }

        /// <summary>
        /// The projects of the bearer token, or null when the token is unknown or expired.
        /// </summary>
        private List<Guid> TokenProjects(string authorization)
        {
            var token = (authorization ?? string.Empty).Replace("Bearer ", string.Empty).Trim();
            var line = File.ReadAllLines(Path.Combine(_folder, "tokens.txt"))
                .Select(x => x.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .FirstOrDefault(x => x.Length > 1 && x[0] == token);
            if (line == null || DateTime.ParseExact(line[1], "yyyy-MM-dd", CultureInfo.InvariantCulture) < DateTime.Today)
            {
                return null;
            }

            return line.Skip(2).Select(Guid.Parse).ToList();
        }

        private int Keep(string kind, Changeset changeset)
        {
            lock (_lock)
            {
                var folder = Path.Combine(_folder, "exported");
                Directory.CreateDirectory(folder);
                var number = Directory.GetFiles(folder, kind + "-*.json").Length + 1;
                File.WriteAllText(Path.Combine(folder, string.Format("{0}-{1}.json", kind, number)), JsonSerializer.Serialize(changeset, new JsonSerializerOptions { WriteIndented = true }));
                Console.WriteLine("Kept an exported changeset of {0} items as {1}-{2}.json", changeset.ChangesetItems.Count, kind, number);
                return number;
            }
        }

        private Dictionary<string, string> ReadSettings(string file)
        {
            return File.ReadAllLines(Path.Combine(_folder, file)).Where(x => x.Contains("="))
                .ToDictionary(x => x.Substring(0, x.IndexOf('=')).Trim(), x => x.Substring(x.IndexOf('=') + 1).Trim());
        }

        private string BinaryPath(string guid)
        {
            return Path.Combine(_folder, "binaries", Guid.Parse(guid) + ".bin");
        }

        private static T Read<T>(HttpListenerRequest request)
        {
            return JsonSerializer.Deserialize<T>(request.InputStream);
        }
    }
}
