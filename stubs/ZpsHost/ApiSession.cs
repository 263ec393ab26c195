// Stand-in for ZpsHost.exe: the IWcfApiService operations, computed on the in-memory Store.
using System;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using ZpsCOMLib.WcfService;
using SortKey = ZpsCOMLib.WcfService.SortKey;

namespace ZpsHost
{
    /// <summary>
    /// One client connection's session. Each public method answers the IWcfApiService operation
    /// of its name; operations that nothing here calls are not served.
    /// </summary>
    class ApiSession
    {
        const string StagedRoot = "*staged";
        static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
        static bool console;
        static long uploads;

        CultureInfo culture = CultureInfo.InvariantCulture;
        string logId;
        string token;

        /// <summary>
        /// Logs the request after OpenConsole, answers an item operation before SetAccessToken
        /// with Error SetAccessTokenNotCalled, and otherwise calls the operation's method.
        /// </summary>
        public object Invoke(OperationDescription op, object[] args)
        {
            string[] path = args.Length > 0 ? args[0] as string[] : null;
            if (console)
            {
                Console.WriteLine("{0} {1} {2}", logId, op.Name, path != null ? string.Join("/", path) : "");
            }
            Type type = op.SyncMethod.ReturnType;
            if (token == null && path != null && typeof(ResponseBase).IsAssignableFrom(type))
            {
                return Answer((ResponseBase)Activator.CreateInstance(type), r => throw new HostError(ErrorCode.SetAccessTokenNotCalled, "SetAccessToken has not been called."));
            }
            MethodInfo method = GetType().GetMethod(op.SyncMethod.Name) ?? throw new NotSupportedException(op.Name + " is not served by this stand-in.");
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Runs an operation's body under the store's lock; a HostError becomes the reply's Error.
        /// </summary>
        static T Answer<T>(T rsp, Action<T> body) where T : ResponseBase
        {
            lock (Store.Lock)
            {
                try
                {
                    body(rsp);
                }
                catch (HostError error)
                {
                    rsp.Error = new Error { Code = error.Code, Message = error.Message };
                }
                rsp.Timestamp = Store.Clock;
            }
            return rsp;
        }

        /// <summary>
        /// Reads the bytes that the caller serves on its pipe.
        /// </summary>
        static byte[] ReadPipe(string pipeName)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.In))
            {
                pipe.Connect(10000);
                MemoryStream bytes = new MemoryStream();
                pipe.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        /// <summary>
        /// Serves the bytes once on a new pipe and answers its name.
        /// </summary>
        static string ServePipe(byte[] bytes)
        {
            string pipeName = "zps." + Guid.NewGuid().ToString("N");
            NamedPipeServerStream pipe = new NamedPipeServerStream(pipeName, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            Task.Run(async () =>
            {
                using (pipe)
                {
                    await pipe.WaitForConnectionAsync();
                    await pipe.WriteAsync(bytes);
                }
            });
            return pipeName;
        }

        public void Ping()
        {
        }

        /// <summary>
        /// The stand-in has no account to refresh.
        /// </summary>
        public void RefreshAuthorization()
        {
        }

        /// <summary>
        /// The stand-in keeps no cache to drop.
        /// </summary>
        public void RemoveFromCache(string[] path)
        {
        }

        public void OpenConsole()
        {
            console = true;
        }

        public void SetLogId(string id)
        {
            logId = id;
        }

        public Response SetCulture(string culture)
        {
            return Answer(new Response(), r =>
            {
                try
                {
                    this.culture = CultureInfo.GetCultureInfo(culture, true);
                }
                catch (CultureNotFoundException)
                {
                    throw new HostError(ErrorCode.NotFound, "Unknown culture: " + culture);
                }
            });
        }

        public Response SetAccessToken(string token)
        {
            return Answer(new Response(), r =>
            {
                this.token = !string.IsNullOrEmpty(token) ? token : throw new HostError(ErrorCode.InvalidAccount, "The access token is empty.");
            });
        }

        public Response Timeout(int timeout)
        {
            Thread.Sleep(timeout);
            return Answer(new Response(), r => { });
        }

        public Change[] GetChanges(string[] path, long time, ItemType filter)
        {
            lock (Store.Lock)
            {
                return Store.Changes.Where(c => c.DateTime > time && (filter & c.ItemType) != 0 && c.Path.Take(path.Length).SequenceEqual(path)).ToArray();
            }
        }

        public ResponseOfItem3lbZ_Slvs Get(string[] path)
        {
            return Answer(new ResponseOfItem3lbZ_Slvs(), r => r.Result = Store.ToItem(Store.Find(path)));
        }

        public ResponseOfArrayOfItem3lbZ_Slvs Enum(string[] path, ItemType filter)
        {
            return Answer(new ResponseOfArrayOfItem3lbZ_Slvs(), r => r.Result = Store.Ordered(Store.FolderAt(path), culture).Where(node => (filter & node.Type) != 0).Select(Store.ToItem).ToArray());
        }

        public ResponseOfItem3lbZ_Slvs CreateFolder(string[] path, string name)
        {
            return Create(path, name, true, null);
        }

        public ResponseOfItem3lbZ_Slvs CreateFile(string[] path, string name, byte[] bytes)
        {
            return Create(path, name, false, bytes);
        }

        public ResponseOfItem3lbZ_Slvs File_CreateFile(string[] path, string name, string filePath)
        {
            return Create(path, name, false, File.ReadAllBytes(filePath));
        }

        public ResponseOfItem3lbZ_Slvs Pipe_CreateFile(string[] path, string name, string pipeName)
        {
            return Create(path, name, false, ReadPipe(pipeName));
        }

        static ResponseOfItem3lbZ_Slvs Create(string[] path, string name, bool folder, byte[] content)
        {
            return Answer(new ResponseOfItem3lbZ_Slvs(), r =>
            {
                Node node = new Node { Folder = folder, Content = content ?? new byte[0] };
                Store.Place(Store.FolderAt(path), node, name, r);
                Store.Record(ChangeType.Create, node, null);
                r.Result = Store.ToItem(node);
            });
        }

        public Response Rename(string[] path, string name)
        {
            return Answer(new Response(), r =>
            {
                Node node = Store.Entry(path);
                Store.Place(node.Parent, node, name, r);
                Store.Record(ChangeType.Rename, node, node.Name, path);
                r.Result = node.Name;
            });
        }

        public Response Delete(string[] path)
        {
            return Answer(new Response(), r =>
            {
                Node node = Store.Entry(path);
                Store.Record(ChangeType.Delete, node, null);
                node.Parent.Children.Remove(node);
            });
        }

        public Response CanMove(string[] src, string[] dst)
        {
            return Answer(new Response(), r => Store.Target(src, dst, out Node folder));
        }

        public Response CanCopy(string[] src, string[] dst)
        {
            return Answer(new Response(), r => Store.Target(src, dst, out Node folder));
        }

        public Response Move(string[] src, string[] dst)
        {
            return Answer(new Response(), r =>
            {
                Node node = Store.Target(src, dst, out Node folder);
                Store.Record(ChangeType.Delete, node, null);
                node.Parent.Children.Remove(node);
                Store.Place(folder, node, node.Name, r);
                Store.Record(ChangeType.Create, node, null);
                r.Result = node.Name;
            });
        }

        public Response Copy(string[] src, string[] dst)
        {
            return Answer(new Response(), r =>
            {
                Node copy = Store.Clone(Store.Target(src, dst, out Node folder));
                Store.Place(folder, copy, copy.Name, r);
                Store.Record(ChangeType.Create, copy, null);
                r.Result = copy.Name;
            });
        }

        /// <summary>
        /// Writes a live file's content or alternate stream and records the change.
        /// </summary>
        static Node Write(string[] path, string streamName, byte[] bytes)
        {
            Node node = Store.Find(path);
            Store.SetStream(node, streamName, bytes);
            Store.Record(ChangeType.UpdateFileStream, node, string.IsNullOrEmpty(streamName) ? null : streamName);
            return node;
        }

        public Response UpdateFileStream(string[] path, byte[] bytes, string streamName)
        {
            return Answer(new Response(), r => Write(path, streamName, bytes));
        }

        public ResponseOfItem3lbZ_Slvs File_UpdateFileStream(string[] path, string filePath, string streamName)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            return Answer(new ResponseOfItem3lbZ_Slvs(), r => r.Result = Store.ToItem(Write(path, streamName, bytes)));
        }

        public Response Pipe_UpdateFileStream(string[] path, string pipeName, string streamName)
        {
            byte[] bytes = ReadPipe(pipeName);
            return Answer(new Response(), r => Write(path, streamName, bytes));
        }

        public ResponseOfbase64Binary GetFileStream(string[] path, string name)
        {
            return Answer(new ResponseOfbase64Binary(), r => r.Result = Store.GetStream(Store.Find(path), name));
        }

        public ResponseOfstring Pipe_GetFileStream(string[] path, string name)
        {
            return Answer(new ResponseOfstring(), r => r.Result = ServePipe(Store.GetStream(Store.Find(path), name)));
        }

        /// <summary>
        /// The node, when it holds a PNG or JPEG image; NotAllowed for any other item.
        /// </summary>
        static Node Image(Node node)
        {
            return Store.ReadImageInfo(node.Content) != null ? node : throw new HostError(ErrorCode.NotAllowed, node.Name + " is not an image.");
        }

        /// <summary>
        /// Answers the image as stored: scaling it to maxWidth and maxHeight is a renderer's work,
        /// which the stand-in doesn't rebuild.
        /// </summary>
        public ResponseOfbase64Binary GetImage(string[] path, int maxWidth, int maxHeight)
        {
            return Answer(new ResponseOfbase64Binary(), r => r.Result = Image(Store.Find(path)).Content);
        }

        public ResponseOfstring Pipe_GetImage(string[] path, int maxWidth, int maxHeight)
        {
            return Answer(new ResponseOfstring(), r => r.Result = ServePipe(Image(Store.Find(path)).Content));
        }

        public Response Pipe_UpdateImage(string[] path, string pipeName)
        {
            byte[] bytes = ReadPipe(pipeName);
            return Answer(new Response(), r =>
            {
                Node node = Image(Store.Find(path));
                Store.SetStream(node, null, bytes);
                Store.Record(ChangeType.UpdateImage, node, null);
            });
        }

        public ResponseOfbase64Binary GetIconStream(string id)
        {
            return Answer(new ResponseOfbase64Binary(), r => r.Result = id == "folder" || id == "file" ? BlankPng : throw new HostError(ErrorCode.NotFound, "No icon " + id));
        }

        public Response SortByKey(string[] path, string key, bool descOrNewToBegin)
        {
            return Answer(new Response(), r =>
            {
                Node folder = Store.FolderAt(path);
                SortKey sort = Store.SortKeys.FirstOrDefault(k => k.Key == key) ?? throw new HostError(ErrorCode.NotAllowed, "No sort key " + key);
                folder.Sorting = new SortKey { Key = sort.Key, DisplayName = sort.DisplayName, DescOrNewToBegin = descOrNewToBegin };
                folder.CustomOrder = false;
                Store.Record(ChangeType.Sort, folder, key);
            });
        }

        public Response SortCustom(string[] path, string[] id)
        {
            return Answer(new Response(), r =>
            {
                Node folder = Store.FolderAt(path);
                // An id that isn't listed is -1, as uint the largest, so its item goes last.
                folder.Children = folder.Children.OrderBy(node => (uint)Array.IndexOf(id, node.Id)).ToList();
                folder.Sorting = null;
                folder.CustomOrder = true;
                Store.Record(ChangeType.Sort, folder, null);
            });
        }

        public Response CallCustomOp(string[] path, string name)
        {
            return Answer(new Response(), r =>
            {
                CustomOperations op = Store.ToItem(Store.Find(path)).CustomOperations.FirstOrDefault(o => o.Name == name)
                    ?? throw new HostError(ErrorCode.NotFound, "No custom operation " + name);
                r.OpenUrl = op.OpenUrl;
            });
        }

        /// <summary>
        /// Keeps a staged copy and answers it with the path that the other TRANS_ calls take.
        /// </summary>
        static ItemAndPath Stage(Node node)
        {
            string key = (++uploads).ToString();
            Store.Staged[key] = node;
            return new ItemAndPath { Item = Store.ToItem(node), Path = new[] { StagedRoot, key } };
        }

        static Node Staged(string[] path)
        {
            if (path == null || path.Length != 2 || path[0] != StagedRoot || !Store.Staged.TryGetValue(path[1], out Node node))
            {
                throw new HostError(ErrorCode.NotFound, "No staged upload at that path.");
            }
            return node;
        }

        public ResponseOfItemAndPath3lbZ_Slvs TRANS_CreateFile(string[] path, string name, string pipeName)
        {
            byte[] bytes = ReadPipe(pipeName);
            return Answer(new ResponseOfItemAndPath3lbZ_Slvs(), r =>
            {
                Node folder = Store.FolderAt(path);
                Store.CheckName(name);
                r.Result = Stage(new Node { Name = name, Parent = folder, Content = bytes });
            });
        }

        public ResponseOfItemAndPath3lbZ_Slvs TRANS_UpdateFile(string[] path)
        {
            return Answer(new ResponseOfItemAndPath3lbZ_Slvs(), r =>
            {
                Node node = Store.Find(path);
                if (node.Folder)
                {
                    throw new HostError(ErrorCode.NotAllowed, "A folder has no content.");
                }
                Node copy = Store.Clone(node);
                copy.Id = node.Id;
                copy.Parent = node.Parent;
                copy.Original = node;
                r.Result = Stage(copy);
            });
        }

        public Response TRANS_UpdateFileStream(string[] path, string pipeName, string streamName)
        {
            byte[] bytes = ReadPipe(pipeName);
            return Answer(new Response(), r => Store.SetStream(Staged(path), streamName, bytes));
        }

        public Response TRANS_UpdateImage(string[] path, string pipeName)
        {
            byte[] bytes = ReadPipe(pipeName);
            return Answer(new Response(), r => Store.SetStream(Image(Staged(path)), null, bytes));
        }

        public Response TRANS_DeleteAltStream(string[] path, string name)
        {
            return Answer(new Response(), r =>
            {
                if (!Staged(path).Streams.Remove(name))
                {
                    throw new HostError(ErrorCode.NotFound, "No stream named " + name);
                }
            });
        }

        /// <summary>
        /// Puts a new file into its folder, or gives an existing file the staged bytes.
        /// </summary>
        public ResponseOfItem3lbZ_Slvs TRANS_Commit(string[] path)
        {
            return Answer(new ResponseOfItem3lbZ_Slvs(), r =>
            {
                Node node = Staged(path);
                Store.Staged.Remove(path[1]);
                if (node.Original == null)
                {
                    Store.Place(node.Parent, node, node.Name, r);
                    Store.Record(ChangeType.Create, node, null);
                }
                else
                {
                    Node original = node.Original;
                    Store.SetStream(original, null, node.Content);
                    original.Streams = node.Streams;
                    Store.Record(ChangeType.UpdateFileStream, original, null);
                    node = original;
                }
                r.Result = Store.ToItem(node);
            });
        }

        public Response TRANS_Rollback(string[] path)
        {
            return Answer(new Response(), r =>
            {
                Staged(path);
                Store.Staged.Remove(path[1]);
            });
        }
    }
}
