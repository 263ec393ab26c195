/*
 * Runs each job end to end through ApiService, Test or an Uploader against the ZpsHost.exe process
 * that ApiService starts. That process keeps its item tree between tests. Each test sets a token,
 * makes its own uniquely named folder under the root and checks the converted replies. Pipe_ calls
 * move bytes over named pipes: Serve offers bytes on a one-shot server pipe whose name the call
 * passes, and Read drains the pipe named in a Pipe_Get reply. EndHost kills the host so that
 * reconnection can be checked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace ZpsCOMLib.Tests
{
    /// <summary>
    /// One test a job, each through ApiService (or Test, or an Uploader) as a COM caller uses it;
    /// ApiService starts the ZpsHost.exe stand-in, which outlives a test, so each test makes its
    /// own folder.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// An empty path names the root, since Store.Find walks no names and returns Root.
        /// </summary>
        static readonly string[] Root = new string[0];

        /// <summary>
        /// Until a token is set, jobs answer SetAccessTokenNotCalled, so every job test starts
        /// here.
        /// </summary>
        static ApiService Connect()
        {
            ApiService api = new ApiService();
            Assert.Null(api.SetAccessToken("test-token").Error);
            return api;
        }

        static string[] NewFolder(ApiService api)
        {
            // The GUID in "N" form has no characters that CheckName rejects. It keeps this folder
            // apart from folders left by other tests and runs in the same host.
            string name = "test " + Guid.NewGuid().ToString("N");
            Assert.Null(api.CreateFolder(Root, name).Error);
            return new[] { name };
        }

        static string[] In(string[] folder, string name)
        {
            return folder.Append(name).ToArray();
        }

        static byte[] Bytes(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        /// <summary>
        /// This works only when Result holds bytes; any other Result makes the cast throw.
        /// </summary>
        static string Text(object bytes)
        {
            return Encoding.UTF8.GetString((byte[])bytes);
        }

        static string[] Names(Response response)
        {
            // Tests compare these arrays with Assert.Equal, so the order Enum answers is checked,
            // not just which items it lists.
            return ((Item[])response.Result).Select(item => item.DisplayName).ToArray();
        }

        /// <summary>
        /// Serves the bytes once on a new pipe, as a caller does for the host's Pipe_ calls.
        /// </summary>
        static string Serve(byte[] bytes)
        {
            // A fresh name for each call keeps concurrent serves from meeting on one pipe.
            string pipeName = "test." + Guid.NewGuid().ToString("N");
            // The server stream is made before returning, so the pipe exists by the time its name
            // reaches the host. The task only waits, writes once and disposes the pipe, which ends
            // the host's read.
            NamedPipeServerStream pipe = new NamedPipeServerStream(pipeName, PipeDirection.Out);
            Task.Run(() =>
            {
                using (pipe)
                {
                    pipe.WaitForConnection();
                    pipe.Write(bytes, 0, bytes.Length);
                }
            });
            return pipeName;
        }

        /// <summary>
        /// Reads what the host serves on the pipe that a Pipe_Get call names.
        /// </summary>
        static byte[] Read(Response response)
        {
            // A Pipe_Get reply's Result is the name of a pipe the host is serving.
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", (string)response.Result, PipeDirection.In))
            {
                // This waits up to five seconds for the host's pipe and throws TimeoutException
                // after that.
                pipe.Connect(5000);
                MemoryStream bytes = new MemoryStream();
                // CopyTo reads until the host closes its end.
                pipe.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        /// <summary>
        /// A PNG header, all that the host reads of an image.
        /// </summary>
        static byte[] Png(int width, int height)
        {
            // Bytes 16 to 19 are 0,0,0,width and bytes 20 to 23 are 0,0,0,height, which
            // ReadImageInfo reads big-endian. So Png(3, 2) reads as 3 by 2. Only sizes up to 255
            // survive the byte casts.
            return new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, (byte)width, 0, 0, 0, (byte)height, 8, 6, 0, 0, 0 };
        }

        /// <summary>
        /// A JPEG start with an APP0 segment before the frame segment that holds the size.
        /// </summary>
        static byte[] Jpeg(int width, int height)
        {
            // Trace through ReadImageInfo. At i = 2 it finds FF E0 with length 4, so i moves to 8.
            // At 8 it finds FF C0, a frame marker. Height comes from bytes 13 to 14 (0, height)
            // and width from bytes 15 to 16 (0, width).
            return new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0, 4, 0, 0, 0xFF, 0xC0, 0, 17, 8, 0, (byte)height, 0, (byte)width, 3, 0, 0, 0 };
        }

        /// <summary>
        /// Ends the ZpsHost.exe that ApiService started from the tests' folder, as a crash would.
        /// </summary>
        static void EndHost()
        {
            string hostFileName = Path.Combine(AppContext.BaseDirectory, "ZpsHost.exe");
            // Filtering by the module's full file name leaves any ZpsHost.exe run from another
            // folder alone.
            Process[] hosts = Process.GetProcessesByName("ZpsHost.exe").Where(host => host.MainModule.FileName == hostFileName).ToArray();
            // If no host is found, the test fails here instead of at a later step that expects a
            // failed call.
            Assert.NotEmpty(hosts);
            foreach (Process host in hosts)
            {
                host.Kill();
                // Waiting for exit makes the next call meet a dead host rather than one still
                // shutting down.
                host.WaitForExit();
            }
        }

        [Fact]
        public void Connect_PingCloseAndConnectAgain()
        {
            ApiService api = new ApiService();
            api.Ping();
            api.Close();
            // Close only releases the connection, and the next call connects again without an
            // error.
            api.Ping();
            Assert.Null(api.LastError);

            // The host dies: the failed call faults the channel, Close still releases it, and the
            // next call starts the host again.
            EndHost();
            // ThrowsAny accepts any CommunicationException subtype, since the exact fault depends
            // on how the pipe broke.
            Assert.ThrowsAny<CommunicationException>(() => api.Ping());
            api.Close();
            api.Ping();

            // The first ping fails other than for want of a host, here with the host closing the
            // connection: the failed client is not kept, so the next call connects.
            EndHost();
            ApiService other = new ApiService();
            // With the host gone, this server takes the pipe name of the host's net.pipe endpoint,
            // so the client connects here. It accepts and disconnects at once.
            using (NamedPipeServerStream closing = new NamedPipeServerStream(NamedPipeTransport.PipeName(new Uri("net.pipe://localhost/ZpsCC/Api/"))))
            {
                Task.Run(() =>
                {
                    closing.WaitForConnection();
                    closing.Disconnect();
                });
                Assert.ThrowsAny<CommunicationException>(() => other.Ping());
            }
            // This succeeds only because the failed client was dropped and the fake pipe is
            // disposed, so a new host is started.
            other.Ping();
        }

        [Fact]
        public void Session_SettingsAnswerAndTheirErrors()
        {
            ApiService api = new ApiService();
            // Jobs report a missing token as an Error in the reply rather than as an exception.
            Assert.Equal(ErrorCode.SetAccessTokenNotCalled, api.Get(Root).Error.Code);
            Assert.Null(api.SetCulture("cs-CZ").Error);
            Assert.Equal(ErrorCode.NotFound, api.SetCulture("no-such-culture").Error.Code);
            api.SetLogId("session test");
            // An empty token answers InvalidAccount, and the valid token set next still works.
            Assert.Equal(ErrorCode.InvalidAccount, api.SetAccessToken("").Error.Code);
            Assert.Null(api.SetAccessToken("test-token").Error);
            Assert.Null(api.Get(Root).Error);
        }

        [Fact]
        public void Browse_GetAndEnumAnswerConvertedItems()
        {
            ApiService api = Connect();
            string[] folder = NewFolder(api);
            api.CreateFolder(folder, "sub");
            api.CreateFile(folder, "image.png", Png(3, 2));

            Item image = (Item)api.Get(In(folder, "image.png")).Result;
            Assert.Equal(ItemType.File, image.Type);
            Assert.Equal(FileType.Bitmap, image.FileType);
            Assert.Equal(ImageType.Png, image.ImageInfo.Type);
            Assert.Equal((3, 2), (image.ImageInfo.Width, image.ImageInfo.Height));
            Assert.True(image.AllowedOperations.GetImage);
            // The folder has no custom order, so the host sends no Index, which ApiService turns
            // into -1.
            Assert.Equal(-1, image.Index);
            Assert.Equal("file", image.Icons.Single().Id);
            Assert.NotNull(image.CustomOperations.Single().OpenUrl);

            Item folderItem = (Item)api.Get(folder).Result;
            // The create rule carries the host's invalid characters, and '/' is one of them.
            Assert.Contains('/', folderItem.AllowedOperations.CreateFile.InvalidChars);
            Assert.Contains(folderItem.AllowedOperations.SortKeys, key => key.Key == "Name");

            // With no sort set, Enum keeps creation order. The Folder filter drops the file.
            Assert.Equal(new[] { "sub", "image.png" }, Names(api.Enum(folder, ItemType.Folder | ItemType.File)));
            Assert.Equal(new[] { "sub" }, Names(api.Enum(folder, ItemType.Folder)));
            Assert.Equal(ErrorCode.NotFound, api.Enum(In(folder, "missing"), ItemType.File).Error.Code);
        }

        [Fact]
        public void Create_FourWaysAndATakenNameIsRenamed()
        {
            ApiService api = Connect();
            string[] folder = NewFolder(api);
            string filePath = Path.GetTempFileName();
            File.WriteAllBytes(filePath, Bytes("from a file"));

            Assert.Equal(ItemType.Folder, ((Item)api.CreateFolder(folder, "sub").Result).Type);
            // Sizes are UTF-8 byte counts: "from bytes" is 10 bytes, and "from a file" and "from a
            // pipe" are 11 each.
            Assert.Equal(10UL, ((Item)api.CreateFile(folder, "bytes.txt", Bytes("from bytes")).Result).Size);
            Assert.Equal(11UL, ((Item)api.File_CreateFile(folder, "file.txt", filePath).Result).Size);
            Assert.Equal(11UL, ((Item)api.Pipe_CreateFile(folder, "pipe.txt", Serve(Bytes("from a pipe"))).Result).Size);

            Response taken = api.CreateFile(folder, "bytes.txt", Bytes("again"));
            Assert.Equal(ErrorCode.Renamed, taken.Warning.Code);
            // Store.Place builds the free name from the name without its extension ("bytes"), "
            // (2)" and the extension (".txt").
            Assert.Equal("bytes (2).txt", ((Item)taken.Result).DisplayName);
            Assert.Equal(ErrorCode.NotAllowed, api.CreateFolder(folder, "a:b").Error.Code);
            // 256 characters is one more than the 255 that CheckName allows.
            Assert.Equal(ErrorCode.NotAllowed, api.CreateFolder(folder, new string('x', 256)).Error.Code);
            Assert.Equal(ErrorCode.NotFound, api.CreateFolder(In(folder, "missing"), "x").Error.Code);
        }

        [Fact]
        public void Content_WrittenStreamsReadBack()
        {
            ApiService api = Connect();
            string[] file = In(NewFolder(api), "file.txt");
            // file.Take(1) is the folder path, since file is that folder plus "file.txt".
            api.CreateFile(file.Take(1).ToArray(), "file.txt", Bytes("one"));
            string filePath = Path.GetTempFileName();
            File.WriteAllBytes(filePath, Bytes("three"));

            // Both null and "" select the main content, because SetStream checks IsNullOrEmpty.
            Assert.Null(api.UpdateFileStream(file, Bytes("two"), null).Error);
            Assert.Equal("two", Text(api.GetFileStream(file, null).Result));
            Item item = (Item)api.File_UpdateFileStream(file, filePath, "").Result;
            Assert.Equal(5UL, item.Size);
            Assert.Null(api.Pipe_UpdateFileStream(file, Serve(Bytes("alternate")), "notes").Error);

            Assert.Equal("alternate", Text(api.GetFileStream(file, "notes").Result));
            Assert.Equal("alternate", Text(Read(api.Pipe_GetFileStream(file, "notes"))));
            Assert.Equal("three", Text(Read(api.Pipe_GetFileStream(file, null))));
            // "alternate" is 9 bytes, which is the size the item reports for its notes stream.
            Assert.Equal(9L, ((Item)api.Get(file).Result).AltStreams.Single(stream => stream.Name == "notes").Size);
            Assert.Equal(ErrorCode.NotFound, api.GetFileStream(file, "missing").Error.Code);
        }

        [Fact]
        public void Images_ReadReplaceAndIcons()
        {
            ApiService api = Connect();
            string[] folder = NewFolder(api);
            string[] image = In(folder, "image.png");
            api.CreateFile(folder, "image.png", Png(4, 4));
            api.CreateFile(folder, "text.txt", Bytes("text"));

            // A 4-by-4 image asked for at 100 by 100 comes back byte for byte as stored.
            Assert.Equal(Png(4, 4), api.GetImage(image, 100, 100).Result);
            Assert.Equal(Png(4, 4), Read(api.Pipe_GetImage(image, 100, 100)));
            // Once Jpeg(5, 7) replaces the content, the item's ImageInfo comes from the JPEG
            // branch, as 5 by 7.
            Assert.Null(api.Pipe_UpdateImage(image, Serve(Jpeg(5, 7))).Error);
            IImageInfo info = ((Item)api.Get(image).Result).ImageInfo;
            Assert.Equal(ImageType.Jpeg, info.Type);
            Assert.Equal((5, 7), (info.Width, info.Height));
            // The text file has no image header, so its GetImage is refused.
            Assert.Equal(ErrorCode.NotAllowed, api.GetImage(In(folder, "text.txt"), 100, 100).Error.Code);

            Item item = (Item)api.Get(image).Result;
            // Only the first eight bytes are compared, which checks that the icon starts with the
            // PNG signature.
            Assert.Equal(Png(1, 1).Take(8), ((byte[])api.GetIconStream(item.Icons[0].Id).Result).Take(8));
            Assert.Equal(ErrorCode.NotFound, api.GetIconStream("no-such-icon").Error.Code);
        }

        [Fact]
        public void Organize_RenameMoveCopyDelete()
        {
            ApiService api = Connect();
            string[] folder = NewFolder(api);
            string[] a = In(folder, "a");
            string[] b = In(folder, "b");
            api.CreateFolder(folder, "a");
            api.CreateFolder(folder, "b");
            api.CreateFile(a, "f.txt", Bytes("x"));

            Assert.Null(api.Rename(In(a, "f.txt"), "g.txt").Error);
            Assert.Null(api.Move(In(a, "g.txt"), b).Error);
            Assert.Equal(ErrorCode.NotFound, api.Get(In(a, "g.txt")).Error.Code);
            // This copies folder b into a, giving a/b/g.txt with the file's content.
            Assert.Null(api.Copy(b, a).Error);
            Assert.Equal("x", Text(api.GetFileStream(a.Concat(new[] { "b", "g.txt" }).ToArray(), null).Result));
            // Store.Target walks up from the destination a/b and meets a itself, so the move is
            // refused.
            Assert.Equal(ErrorCode.NotAllowed, api.CanMove(a, In(a, "b")).Error.Code);
            Assert.Equal(ErrorCode.NotAllowed, api.CanCopy(a, a).Error.Code);
            Assert.Null(api.CanMove(In(b, "g.txt"), a).Error);
            Assert.Null(api.Delete(b).Error);
            Assert.Equal(ErrorCode.NotFound, api.Get(In(b, "g.txt")).Error.Code);
        }

        [Fact]
        public void Sort_ByKeyAndCustomOrderChangeEnum()
        {
            ApiService api = Connect();
            string[] folder = NewFolder(api);
            api.CreateFile(folder, "b", Bytes("1"));
            api.CreateFile(folder, "a", Bytes("333"));
            api.CreateFile(folder, "c", Bytes("22"));

            Assert.Null(api.SortByKey(folder, "Name", false).Error);
            Assert.Equal(new[] { "a", "b", "c" }, Names(api.Enum(folder, ItemType.File)));
            Assert.Equal("Name", ((Item)api.Get(folder).Result).Sorting.Key);
            // With true the order is descending by size: a (3 bytes), c (2), then b (1).
            api.SortByKey(folder, "Size", true);
            Assert.Equal(new[] { "a", "c", "b" }, Names(api.Enum(folder, ItemType.File)));
            Assert.Equal(ErrorCode.NotAllowed, api.SortByKey(folder, "Colour", false).Error.Code);

            Item[] items = (Item[])api.Enum(folder, ItemType.File).Result;
            // items is [a, c, b], so the custom order lists b and then a. The test expects the
            // unlisted c to follow them, with each Index showing its place.
            Assert.Null(api.SortCustom(folder, new[] { items[2].Id, items[0].Id }).Error);
            Item[] sorted = (Item[])api.Enum(folder, ItemType.File).Result;
            Assert.Equal(new[] { "b", "a", "c" }, sorted.Select(item => item.DisplayName));
            Assert.Equal(new[] { 0, 1, 2 }, sorted.Select(item => item.Index));
        }

        [Fact]
        public void CustomOperation_AnswersItsOpenUrl()
        {
            ApiService api = Connect();
            string[] folder = NewFolder(api);
            ICustomOperations op = ((Item)api.Get(folder).Result).CustomOperations[0];

            // Calling the folder's "open" operation answers the same OpenUrl that its item
            // advertises.
            Assert.Equal(op.OpenUrl.Url, api.CallCustomOp(folder, op.Name).OpenUrl.Url);
            Assert.Equal(ErrorCode.NotFound, api.CallCustomOp(folder, "no-such-op").Error.Code);
        }

        [Fact]
        public void Changes_AfterATimestampListWhatChanged()
        {
            ApiService api = Connect();
            string[] folder = NewFolder(api);
            // The create's Timestamp is the change clock. GetChanges after it lists only later
            // changes, here the rename.
            long time = api.CreateFile(folder, "old.txt", Bytes("x")).Timestamp;
            api.Rename(In(folder, "old.txt"), "new.txt");

            Change change = api.GetChanges(folder, time, ItemType.File).Single();
            Assert.Equal(ChangeType.Rename, change.ChangeType);
            // The rename is recorded at the path the file left, with the new name as its Arg.
            Assert.Equal(In(folder, "old.txt"), change.Path);
            Assert.Equal("new.txt", change.Arg);
            Assert.True(change.DateTime > time);
            Assert.Empty(api.GetChanges(folder, time, ItemType.Folder));
        }

        [Fact]
        public void Utilities_Answer()
        {
            ApiService api = Connect();
            api.RemoveFromCache(Root);
            api.RefreshAuthorization();
            api.OpenConsole();
            Stopwatch watch = Stopwatch.StartNew();
            Assert.Null(api.Timeout(200).Error);
            // Timeout delays its reply by at least the given milliseconds.
            Assert.True(watch.ElapsedMilliseconds >= 200);
        }

        [Fact]
        public void Errors_ReachTheCallerWithLastError()
        {
            ApiService api = Connect();
            // Errors reach the caller as exceptions, and their message stays readable in
            // LastError.
            Assert.Throws<Exception>(() => api.TestError());
            Assert.Contains("TestError Message", api.LastError);
            Assert.Throws<FaultException>(() => api.File_CreateFile(Root, "x", "/no/such/file"));
            Assert.Contains("/no/such/file", api.LastError);
        }

        [Fact]
        public void Uploader_CommitsOrRollsBack()
        {
            ApiService api = Connect();
            string[] folder = NewFolder(api);
            string[] file = In(folder, "upload.txt");

            IUploader uploader = api.CreateUploader();
            Assert.Equal("upload.txt", ((Item)uploader.CreateFile(folder, "upload.txt", Serve(Bytes("staged"))).Result).DisplayName);
            Assert.Null(uploader.UpdateFileStream(Serve(Bytes("alternate")), "notes").Error);
            // Staged items stay out of the tree until Commit.
            Assert.Equal(ErrorCode.NotFound, api.Get(file).Error.Code);
            Assert.Equal("upload.txt", ((Item)uploader.Commit().Result).DisplayName);
            Assert.Equal("staged", Text(api.GetFileStream(file, null).Result));
            Assert.Equal("alternate", Text(api.GetFileStream(file, "notes").Result));

            IUploader update = api.CreateUploader();
            Assert.Null(update.UpdateFile(file).Error);
            update.UpdateFileStream(Serve(Bytes("changed")), null);
            Assert.Null(update.DeleteAltStream("notes").Error);
            // Rollback discards the staged copy, so the file keeps its committed content.
            Assert.Null(update.Rollback().Error);
            Assert.Equal("staged", Text(api.GetFileStream(file, null).Result));
            // After Rollback nothing is staged, so Commit answers NotFound.
            Assert.Equal(ErrorCode.NotFound, update.Commit().Error.Code);
        }

        [Fact]
        public void Test_AddsThroughTheTestService()
        {
            // The ping starts the host before Test connects.
            new ApiService().Ping();
            Test test = new Test();
            Assert.Equal(5, test.Add(2, 3));
            Assert.Throws<Exception>(() => test.Error());
        }
    }
}
