/*
 * Exposes a COM-visible client for a local WCF service reached over a named pipe, and turns each
 * service reply into this library's own COM types. The Api property connects lazily: it opens a
 * client and pings it, and if no endpoint answers it starts ZpsHost.exe next to the calling
 * assembly and pings again. Each connected client goes into a static list shared by all instances,
 * and a single background thread pings that list every minute, dropping clients whose ping throws.
 * Most operations share one wrapper shape: call the service, convert with a ToResponse overload,
 * repeat once on TryItAgain, and send other exceptions through OnError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZpsCOMLib.WcfService;
using System.ServiceModel;
using System.Runtime.InteropServices;
using ZpsCOMLib;
using System.Threading;

namespace ZpsCOMLib
{
    /// <summary>
    /// With ClassInterfaceType.None, COM sees only the members of IApiService, and the fixed Guid
    /// keeps the class id the same on every registration.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("D2AA940F-56DE-4F1E-9F74-7BF87BBD42DE")]
    public class ApiService : IApiService
    {
        /// <summary>
        /// Shared by every ApiService in the process, and also the lock object for pingThread. The
        /// Api getter adds to it; PingThread and Close remove from it.
        /// </summary>
        static List<WcfApiServiceClient> clients = new List<WcfApiServiceClient>();
        /// <summary>
        /// Created at most once, under the clients lock, by the first successful connection. It is
        /// never reset, so that one thread serves all later instances.
        /// </summary>
        static Thread pingThread = null;

        /// <summary>
        /// A new random GUID string per instance, set once in the constructor.
        /// </summary>
        public string ID { get; set; }

        public ApiService()
        {
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Holds the ToString text, stack trace included, of the last exception seen by OnError or
        /// the Api getter. A later successful call never clears it.
        /// </summary>
        public string LastError { get; set; }

        /// <summary>
        /// Records the error and rethrows it, so this method never returns a Response. The
        /// wrappers' return OnError(error) always ends in that same exception reaching the COM
        /// caller.
        /// </summary>
        public Response OnError(Exception error)
        {
            LastError = error.ToString();
            throw error;
        }

        /// <summary>
        /// Throws a fixed exception and routes it through OnError, so the call always ends with
        /// LastError set and that exception propagated.
        /// </summary>
        public Response TestError()
        {
            try
            {
                throw new Exception("TestError Message");
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// Null before the first successful connection, and again after Close or a failed connect.
        /// The Api getter rebuilds it on the next access.
        /// </summary>
        private WcfApiServiceClient api;
        /// <summary>
        /// Only a null field leads to a connect. A client that faults during a later wrapper call
        /// stays cached here until Close sets the field back to null.
        /// </summary>
        public WcfApiServiceClient Api
        {
            get
            {
                try
                {
                    if (api == null)
                    {
                        // Every timeout is TimeSpan.MaxValue and the received message limit is
                        // Int32.MaxValue, so calls wait on the host without a deadline and large
                        // replies are accepted.
                        NetNamedPipeBinding binding = new NetNamedPipeBinding
                        {
                            MaxReceivedMessageSize = Int32.MaxValue,
                            OpenTimeout = TimeSpan.MaxValue,
                            CloseTimeout = TimeSpan.MaxValue,
                            SendTimeout = TimeSpan.MaxValue,
                            ReceiveTimeout = TimeSpan.MaxValue
                        };
                        // The host process is started with this same address as its quoted
                        // command-line argument.
                        string address = "net.pipe://localhost/ZpsCC/Api/";

                        api = new WcfApiServiceClient(binding, new EndpointAddress(address));
                        try
                        {
                            // The first ping shows whether a host already listens. Only
                            // EndpointNotFoundException leads to starting one; any other failure
                            // goes straight to the outer catch.
                            api.Ping();
                        }
                        catch (EndpointNotFoundException)
                        {
                            // GetCallingAssembly gives the assembly whose code called this getter,
                            // and ZpsHost.exe is looked for in the folder of its Location.
                            System.Reflection.Assembly asm = System.Reflection.Assembly.GetCallingAssembly();
                            string hostFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(asm.Location), "ZpsHost.exe");

                            // The double quotes keep the address as a single argument.
                            System.Diagnostics.Process proc = System.Diagnostics.Process.Start(hostFileName, string.Format("\"{0}\"", address));
                            // The host runs on by itself; only the process handle is released.
                            proc.Dispose();
                            // Up to 3 pings 500 ms apart, about 1.5 s for the host to open the
                            // pipe. If all of them fail, the last failure goes to the outer catch.
                            int wait = 3;
                            while (wait > 0)
                            {
                                try
                                {
                                    // A new client on each try, because a WCF client whose call
                                    // has thrown is faulted and can't be used again; the faulted
                                    // one is aborted.
                                    api.Abort();
                                    api = new WcfApiServiceClient(binding, new EndpointAddress(address));
                                    api.Ping();
                                    wait = 0;
                                }
                                catch (EndpointNotFoundException)
                                {
                                    // The counter runs 3, 2, 1 over the three tries. On the third
                                    // failure wait is 1, so the exception is rethrown at once
                                    // without a trailing sleep.
                                    if (wait == 1)
                                    {
                                        throw;
                                    }
                                    Thread.Sleep(500);
                                    wait--;
                                }
                            }
                        }

                        // Only a client that answered a ping is registered. The same lock also
                        // guards the one-time creation of pingThread.
                        lock (clients)
                        {
                            clients.Add(api);
                            if (pingThread == null)
                            {
                                // A background thread, so it doesn't keep the process alive.
                                pingThread = new Thread(PingThread) { IsBackground = true };
                                pingThread.Start();
                            }
                        }
                    }

                    return api;
                }
                catch (Exception error)
                {
                    // A client that failed to connect is not kept, so the next access connects
                    // again.
                    if (api != null)
                    {
                        api.Abort();
                        api = null;
                    }
                    // When the failure came from a wrapper's call to Api, the wrapper's OnError
                    // later sets LastError again with the same exception.
                    LastError = error.ToString();
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs for the life of the process. Each minute it copies the shared list, pings every
        /// client, and removes those whose ping threw. A removed client is not aborted and stays in
        /// its ApiService's api field.
        /// </summary>
        static void PingThread()
        {
            while (true)
            {
                // The sleep comes first, so a newly added client is first checked up to a minute
                // after it joined.
                Thread.Sleep(TimeSpan.FromMinutes(1));

                List<WcfApiServiceClient> deleteThis = new List<WcfApiServiceClient>();
                List<WcfApiServiceClient> checkThis = null;

                // The copy is taken under the lock, and the pings run outside it, so a slow ping
                // does not block the Api getter or Close on other threads.
                lock (clients)
                    checkThis = clients.ToList();

                foreach (WcfApiServiceClient client in checkThis)
                {
                    try
                    {
                        client.Ping();
                    }
                    catch
                    {
                        // Any exception marks the client for removal, not only communication
                        // errors.
                        deleteThis.Add(client);
                    }
                }

                // The lock is taken again because other threads may have changed the list while
                // the pings ran.
                lock (clients)
                    foreach (WcfApiServiceClient client in deleteThis)
                        clients.Remove(client);
            }
        }

        /// <summary>
        /// Goes through the Api getter, so when no client exists yet it connects first and may
        /// start the host.
        /// </summary>
        public void Ping()
        {
            try
            {
                Api.Ping();
            }
            catch (Exception error)
            {
                OnError(error);
            }
        }
        
        /// <summary>
        /// The client is taken out of the shared list before closing, so PingThread stops pinging
        /// it. Setting api to null makes the next Api access connect again.
        /// </summary>
        public void Close()
        {
            lock (clients)
                clients.Remove(api);
            try
            {
                api.Close();
            }
            catch (CommunicationException)
            {
                // A faulted client, e.g. after the host died, can't close; it is aborted instead.
                api.Abort();
            }
            api = null;
        }

        /// <summary>
        /// Copies field by field; key is read without a null check.
        /// </summary>
        protected SortKey ToSortKey(WcfService.SortKey key)
        {
            return new SortKey
            {
                DisplayName = key.DisplayName,
                Key = key.Key,
                DescOrNewToBegin = key.DescOrNewToBegin
            };
        }

        /// <summary>
        /// SortKeys and UpdateImage are mapped only when present and stay null otherwise. The three
        /// renaming rules go through ToRenamingRule, which handles null itself.
        /// </summary>
        protected AllowedOperations ToAllowedOperations(WcfService.AllowedOperations ops)
        {
            return new AllowedOperations
            {
                CreateFile = ToRenamingRule(ops.CreateFile),
                CreateFolder = ToRenamingRule(ops.CreateFolder),
                EnumFiles = ops.EnumFiles,
                EnumFolders = ops.EnumFolders,
                Delete = ops.Delete,
                GetImage = ops.GetImage,
                Rename = ToRenamingRule(ops.Rename),
                SortKeys = ops.SortKeys != null ? ops.SortKeys.Select(item => ToSortKey(item)).ToArray() : null,
                UpdateStream = ops.UpdateStream,
                SupportedFormats = ops.SupportedFormats,
                UpdateImage = ops.UpdateImage != null ? ToImageInfo(ops.UpdateImage) : null,
                AltStreams = ops.AltStreams
            };
        }

        protected RenamingRule ToRenamingRule(WcfService.RenamingRule rule)
        {
            // A missing rule stays null rather than becoming an empty RenamingRule.
            return rule != null ? new RenamingRule()
            {
                Name = rule.Name,
                InvalidChars = rule.InvalidChars,
                MaxLength = rule.MaxLength,
                OnlyOnce = rule.OnlyOnce
            }
            : null;
        }

        protected ImageInfo ToImageInfo(WcfService.ImageInfo info)
        {
            // ImageType is cast from the service enum by numeric value, so both enums must keep
            // matching underlying values. info itself is dereferenced without a null check.
            return new ImageInfo
            {
                Width = info.Width,
                Height = info.Height,
                Type = (ImageType)info.Type
            };
        }

        protected Icon ToIcon(WcfService.Icon icon)
        {
            return new Icon
            {
                Id = icon.Id,
                Tooltip = icon.Tooltip
            };
        }

        /// <summary>
        /// Optional values get fixed substitutes: a missing Index becomes -1, and a missing
        /// CreateTime or ModifyTime becomes DateTime.MinValue. Absent nested objects and arrays
        /// stay null. Type and FileType are cast by numeric value.
        /// </summary>
        public Item ToItem(WcfService.Item item)
        {
            return new Item
            {
                Id = item.Id,
                Index = item.Index ?? -1,
                DisplayName = item.DisplayName,
                PageUrl = item.PageUrl,
                Type = (ItemType)item.Type,
                FileType = (FileType)item.FileType,
                Version = item.Version,
                Size = item.Size,
                CreateTime = item.CreateTime ?? DateTime.MinValue,
                ModifyTime = item.ModifyTime ?? DateTime.MinValue,
                AllowedOperations = item.AllowedOperations != null ? ToAllowedOperations(item.AllowedOperations) : null,
                CustomOperations = item.CustomOperations != null ? item.CustomOperations.Select(op => new CustomOperations()
                {
                    DisplayName = op.DisplayName,
                    OpenUrl = op.OpenUrl != null ? ToOpenUrl(op.OpenUrl) : null,
                    Name = op.Name
                }).ToArray() : null,
                ImageInfo = item.ImageInfo != null ? ToImageInfo(item.ImageInfo) : null,
                Icons = item.Icons != null ? item.Icons.Select(icon => ToIcon(icon)).ToArray() : null,
                Sorting = item.Sorting != null ? ToSortKey(item.Sorting) : null,
                AltStreams = item.AltStreams != null ? item.AltStreams.Select(alt => ToAltStream(alt)).ToArray() : null
            };
        }

        /// <summary>
        /// Static because it reads no instance state. Every caller in this class tests url for null
        /// before calling.
        /// </summary>
        public static OpenUrl ToOpenUrl(WcfService.OpenUrl url)
        {
            return new OpenUrl
            {
                Url = url.Url,
                Width = url.Width,
                Height = url.Height,
                DefaultBrowser = url.DefaultBrowser,
                Text = url.Text
            };
        }

        /// <summary>
        /// altStream is read without a null check; ToItem maps each element of a non-null
        /// AltStreams array here.
        /// </summary>
        public AltStream ToAltStream(WcfService.AltStream altStream)
        {
            return new AltStream
            {
                Name = altStream.Name,
                Size = altStream.Size
            };
        }

        /// <summary>
        /// By default a TryItAgain error is turned into TryItAgainException, which each wrapper
        /// catches to repeat its call once with throwTryItAgain false. That second reply is
        /// converted as it is, even if it still carries TryItAgain. All other errors and warnings
        /// come back inside the Response, not as exceptions.
        /// </summary>
        public Response ToResponse(WcfService.Response rsp, bool throwTryItAgain = true)
        {
            // The check runs before any conversion, so a TryItAgain reply on the first attempt
            // produces no Response at all.
            if (throwTryItAgain && rsp.Error != null && rsp.Error.Code == WcfService.ErrorCode.TryItAgain)
            {
                throw new TryItAgainException();
            }

            // Error and Warning both become Error objects whose codes are cast by numeric value.
            // In this overload Result is passed through unchanged.
            return new Response()
            {
                Timestamp = rsp.Timestamp,
                Error = rsp.Error != null ? new Error
                {
                    Code = (ErrorCode)rsp.Error.Code,
                    Message = rsp.Error.Message
                } : null,
                Warning = rsp.Warning != null ? new Error
                {
                    Code = (ErrorCode)rsp.Warning.Code,
                    Message = rsp.Warning.Message
                } : null,
                OpenUrl = rsp.OpenUrl != null ? ToOpenUrl(rsp.OpenUrl) : null,
                Result = rsp.Result
            };
        }

        /// <summary>
        /// Same shape as the plain overload; Result is assigned without conversion.
        /// </summary>
        protected Response ToResponse(WcfService.ResponseOfbase64Binary rsp, bool throwTryItAgain = true)
        {
            if (throwTryItAgain && rsp.Error != null && rsp.Error.Code == WcfService.ErrorCode.TryItAgain)
            {
                throw new TryItAgainException();
            }

            return new Response()
            {
                Timestamp = rsp.Timestamp,
                Error = rsp.Error != null ? new Error
                {
                    Code = (ErrorCode)rsp.Error.Code,
                    Message = rsp.Error.Message
                } : null,
                Warning = rsp.Warning != null ? new Error
                {
                    Code = (ErrorCode)rsp.Warning.Code,
                    Message = rsp.Warning.Message
                } : null,
                OpenUrl = rsp.OpenUrl != null ? ToOpenUrl(rsp.OpenUrl) : null,
                Result = rsp.Result
            };
        }
        /// <summary>
        /// Converts a single Result item through ToItem when present, otherwise leaves it null.
        /// </summary>
        public Response ToResponse(WcfService.ResponseOfItem3lbZ_Slvs rsp, bool throwTryItAgain = true)
        {
            if (throwTryItAgain && rsp.Error != null && rsp.Error.Code == WcfService.ErrorCode.TryItAgain)
            {
                throw new TryItAgainException();
            }

            return new Response()
            {
                Timestamp = rsp.Timestamp,
                Error = rsp.Error != null ? new Error
                {
                    Code = (ErrorCode)rsp.Error.Code,
                    Message = rsp.Error.Message
                } : null,
                Warning = rsp.Warning != null ? new Error
                {
                    Code = (ErrorCode)rsp.Warning.Code,
                    Message = rsp.Warning.Message
                } : null,
                OpenUrl = rsp.OpenUrl != null ? ToOpenUrl(rsp.OpenUrl) : null,
                Result = rsp.Result != null ? ToItem(rsp.Result) : null
            };
        }

        /// <summary>
        /// Each element of a non-null Result array goes through ToItem. An empty array stays empty
        /// and a null one stays null.
        /// </summary>
        protected Response ToResponse(WcfService.ResponseOfArrayOfItem3lbZ_Slvs rsp, bool throwTryItAgain = true)
        {
            if (throwTryItAgain && rsp.Error != null && rsp.Error.Code == WcfService.ErrorCode.TryItAgain)
            {
                throw new TryItAgainException();
            }

            return new Response()
            {
                Timestamp = rsp.Timestamp,
                Error = rsp.Error != null ? new Error
                {
                    Code = (ErrorCode)rsp.Error.Code,
                    Message = rsp.Error.Message
                } : null,
                Warning = rsp.Warning != null ? new Error
                {
                    Code = (ErrorCode)rsp.Warning.Code,
                    Message = rsp.Warning.Message
                } : null,
                OpenUrl = rsp.OpenUrl != null ? ToOpenUrl(rsp.OpenUrl) : null,
                Result = rsp.Result != null ? rsp.Result.Select(item => ToItem(item)).ToArray() : null
            };
        }

        /// <summary>
        /// Same shape again, with Result assigned without conversion.
        /// </summary>
        protected Response ToResponse(WcfService.ResponseOfstring rsp, bool throwTryItAgain = true)
        {
            if (throwTryItAgain && rsp.Error != null && rsp.Error.Code == WcfService.ErrorCode.TryItAgain)
            {
                throw new TryItAgainException();
            }

            return new Response()
            {
                Timestamp = rsp.Timestamp,
                Error = rsp.Error != null ? new Error
                {
                    Code = (ErrorCode)rsp.Error.Code,
                    Message = rsp.Error.Message
                } : null,
                Warning = rsp.Warning != null ? new Error
                {
                    Code = (ErrorCode)rsp.Warning.Code,
                    Message = rsp.Warning.Message
                } : null,
                OpenUrl = rsp.OpenUrl != null ? ToOpenUrl(rsp.OpenUrl) : null,
                Result = rsp.Result
            };
        }

        /// <summary>
        /// No try/catch here. An exception from the service call reaches the caller without setting
        /// LastError, though a failed connect inside the Api getter still sets it.
        /// </summary>
        public void RefreshAuthorization()
        {
            Api.RefreshAuthorization();
        }

        public Change[] GetChanges(string[] path, long time, ItemType filter)
        {
            // The filter enum is cast to the service enum before the call. Each change is mapped
            // by hand: ChangeType and ItemType are cast by numeric value, and DateTime is a long
            // copied as is.
            return Api.GetChanges(path, time, (WcfService.ItemType)filter).Select(a => new Change
            {
                Arg = a.Arg,
                DateTime = a.DateTime,
                ChangeType = (ChangeType)a.ChangeType,
                ItemType = (ItemType)a.ItemType,
                Path = a.Path
            }).ToArray();
        }

        /// <summary>
        /// The Response wrappers share this shape. The first reply goes through ToResponse with
        /// throwTryItAgain true. On TryItAgain the call is sent a second time and converted with
        /// false, so a second TryItAgain comes back inside the Response instead of looping. An
        /// exception from that second call leaves the catch clause directly and so bypasses
        /// OnError.
        /// </summary>
        public Response SetCulture(string culture)
        {
            try
            {
                return ToResponse(Api.SetCulture(culture));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.SetCulture(culture), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// Like RefreshAuthorization, this has no error handling of its own.
        /// </summary>
        public void SetLogId(string id)
        {
            Api.SetLogId(id);
        }

        public Response SetAccessToken(string token)
        {
            try
            {
                return ToResponse(Api.SetAccessToken(token));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.SetAccessToken(token), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// The overload of ToResponse is chosen by the reply type each client call returns, so the
        /// repeated call converts the same way as the first.
        /// </summary>
        public Response Get(string[] path)
        {
            try
            {
                return ToResponse(Api.Get(path));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Get(path), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// The filter is cast to the service enum by numeric value on both tries.
        /// </summary>
        public Response Enum(string[] path, ItemType filter)
        {
            try
            {
                return ToResponse(Api.Enum(path, (WcfService.ItemType)filter));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Enum(path, (WcfService.ItemType)filter), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// A TryItAgain reply makes the create request go to the service a second time.
        /// </summary>
        public Response CreateFolder(string[] path, string name)
        {
            try
            {
                return ToResponse(Api.CreateFolder(path, name));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.CreateFolder(path, name), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// The byte array travels whole in the request message, and a retry sends all of it again.
        /// </summary>
        public Response CreateFile(string[] path, string name, Byte[] bytes)
        {
            try
            {
                return ToResponse(Api.CreateFile(path, name, bytes));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.CreateFile(path, name, bytes), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// Only filePath is sent; this process does not read the file.
        /// </summary>
        public Response File_CreateFile(string[] path, string name, string filePath)
        {
            try
            {
                return ToResponse(Api.File_CreateFile(path, name, filePath));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.File_CreateFile(path, name, filePath), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// The delete request is repeated once on TryItAgain.
        /// </summary>
        public Response Delete(string[] path)
        {
            try
            {
                return ToResponse(Api.Delete(path));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Delete(path), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// key and descOrNewToBegin pass through unchanged on both tries.
        /// </summary>
        public Response SortByKey(string[] path, string key, bool descOrNewToBegin)
        {
            try
            {
                return ToResponse(Api.SortByKey(path, key, descOrNewToBegin));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.SortByKey(path, key, descOrNewToBegin), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// The id array is forwarded as given, order included, on both tries.
        /// </summary>
        public Response SortCustom(string[] path, string[] id)
        {
            try
            {
                return ToResponse(Api.SortCustom(path, id));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.SortCustom(path, id), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// The rename is sent again with the same name on TryItAgain.
        /// </summary>
        public Response Rename(string[] path, string name)
        {
            try
            {
                return ToResponse(Api.Rename(path, name));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Rename(path, name), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }
        /// <summary>
        /// Argument order differs from CreateFile: bytes comes before name here.
        /// </summary>
        public Response UpdateFileStream(string[] path, Byte[] bytes, string name)
        {
            try
            {
                return ToResponse(Api.UpdateFileStream(path, bytes, name));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.UpdateFileStream(path, bytes, name), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// filePath, not the file content, is what this process sends.
        /// </summary>
        public Response File_UpdateFileStream(string[] path, string filePath, string name)
        {
            try
            {
                return ToResponse(Api.File_UpdateFileStream(path, filePath, name));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.File_UpdateFileStream(path, filePath, name), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// The stream is requested a second time on TryItAgain, and that reply is converted even if
        /// it still carries TryItAgain.
        /// </summary>
        public Response GetFileStream(string[] path, string name)
        {
            try
            {
                return ToResponse(Api.GetFileStream(path, name));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.GetFileStream(path, name), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// Only the path and name cross the WCF call; this class opens no pipe itself.
        /// </summary>
        public Response Pipe_GetFileStream(string[] path, string name)
        {
            try
            {
                return ToResponse(Api.Pipe_GetFileStream(path, name));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Pipe_GetFileStream(path, name), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// maxWidth and maxHeight are forwarded unchanged.
        /// </summary>
        public Response Pipe_GetImage(string[] path, int maxWidth, int maxHeight)
        {
            try
            {
                return ToResponse(Api.Pipe_GetImage(path, maxWidth, maxHeight));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Pipe_GetImage(path, maxWidth, maxHeight), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// pipeName and streamName are plain strings to the service call; no pipe is opened here.
        /// </summary>
        public Response Pipe_UpdateFileStream(string[] path, string pipeName, string streamName)
        {
            try
            {
                return ToResponse(Api.Pipe_UpdateFileStream(path, pipeName, streamName));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Pipe_UpdateFileStream(path, pipeName, streamName), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// As with Pipe_UpdateFileStream, only the pipe name string is passed on.
        /// </summary>
        public Response Pipe_UpdateImage(string[] path, string pipeName)
        {
            try
            {
                return ToResponse(Api.Pipe_UpdateImage(path, pipeName));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Pipe_UpdateImage(path, pipeName), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// The create request with its pipe name is sent a second time on TryItAgain.
        /// </summary>
        public Response Pipe_CreateFile(string[] path, string name, string pipeName)
        {
            try
            {
                return ToResponse(Api.Pipe_CreateFile(path, name, pipeName));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Pipe_CreateFile(path, name, pipeName), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// maxWidth and maxHeight pass through unchanged on both tries.
        /// </summary>
        public Response GetImage(string[] path, int maxWidth, int maxHeight)
        {
            try
            {
                return ToResponse(Api.GetImage(path, maxWidth, maxHeight));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.GetImage(path, maxWidth, maxHeight), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// name is forwarded as given; ToItem copies each custom operation's Name into
        /// Item.CustomOperations.
        /// </summary>
        public Response CallCustomOp(string[] path, string name)
        {
            try
            {
                return ToResponse(Api.CallCustomOp(path, name));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.CallCustomOp(path, name), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// No error handling here; exceptions reach the caller directly.
        /// </summary>
        public void RemoveFromCache(string[] path)
        {
            Api.RemoveFromCache(path);
        }

        /// <summary>
        /// Like RemoveFromCache, this has no try/catch.
        /// </summary>
        public void OpenConsole()
        {
            Api.OpenConsole();
        }

        /// <summary>
        /// Same wrapper shape as Move, with the same src and dst arrays.
        /// </summary>
        public Response CanMove(string[] src, string[] dst)
        {
            try
            {
                return ToResponse(Api.CanMove(src, dst));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.CanMove(src, dst), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// Same wrapper shape as Copy, with the same arguments.
        /// </summary>
        public Response CanCopy(string[] src, string[] dst)
        {
            try
            {
                return ToResponse(Api.CanCopy(src, dst));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.CanCopy(src, dst), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// A TryItAgain reply sends the move a second time with the same src and dst.
        /// </summary>
        public Response Move(string[] src, string[] dst)
        {
            try
            {
                return ToResponse(Api.Move(src, dst));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Move(src, dst), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// A TryItAgain reply sends the copy a second time.
        /// </summary>
        public Response Copy(string[] src, string[] dst)
        {
            try
            {
                return ToResponse(Api.Copy(src, dst));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Copy(src, dst), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// timeout is forwarded as given; no unit or range is applied here.
        /// </summary>
        public Response Timeout(int timeout)
        {
            try
            {
                return ToResponse(Api.Timeout(timeout));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.Timeout(timeout), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// Unlike the other wrappers, this takes a single id rather than a path array.
        /// </summary>
        public Response GetIconStream(string id)
        {
            try
            {
                return ToResponse(Api.GetIconStream(id));
            }
            catch (TryItAgainException)
            {
                return ToResponse(Api.GetIconStream(id), false);
            }
            catch (Exception error)
            {
                return OnError(error);
            }
        }

        /// <summary>
        /// Each call makes a new Uploader holding this instance.
        /// </summary>
        public IUploader CreateUploader()
        {
            return new Uploader(this);
        }
    }
}
