/*
 * Runs one pass through the COM-facing API in order: it sets the token, makes a folder named by
 * the time, writes, lists, reads and renames a file in it, does a staged upload fed from a pipe,
 * then prints the folder's changes and Test.Add. Each call's Response goes to the console through
 * Print. The upload's bytes reach the host through a pipe that Serve opens before handing over its
 * name.
 */
using System;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ZpsCOMLib;

namespace Example
{
    /// <summary>
    /// Plays the COM caller: uses ApiService, its Uploader and Test as a COM program would, and
    /// prints what the host answers. ApiService starts ZpsHost.exe itself when nothing answers.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            IApiService api = new ApiService();
            Print("SetAccessToken", api.SetAccessToken("example-token"));

            // The name carries hours, minutes and seconds, so a run at 14:05:09 uses "Example
            // 140509". The one-element array is the path of that folder, which the later calls
            // reuse.
            string[] folder = { "Example " + DateTime.Now.ToString("HHmmss") };
            // An empty path array is the parent path here, and the new folder takes folder[0] as
            // its name.
            Print("CreateFolder", api.CreateFolder(new string[0], folder[0]));
            Print("CreateFile", api.CreateFile(folder, "notes.txt", Encoding.UTF8.GetBytes("Hello from the COM caller")));

            // Both flags are set, giving 3, so folders and files are listed together, and Result
            // is read as an Item array.
            Response list = api.Enum(folder, ItemType.Folder | ItemType.File);
            Console.WriteLine("Enum: " + string.Join(", ", ((Item[])list.Result).Select(item => item.DisplayName + " (" + item.Size + " bytes)")));

            // Append yields a new sequence, so folder stays one element long and can still serve
            // as the parent path below.
            Response content = api.GetFileStream(folder.Append("notes.txt").ToArray(), null);
            Console.WriteLine("GetFileStream: " + Encoding.UTF8.GetString((byte[])content.Result));
            Print("Rename", api.Rename(folder.Append("notes.txt").ToArray(), "readme.txt"));

            IUploader uploader = api.CreateUploader();
            // Serve returns as soon as the pipe exists, so the host can connect and read while
            // CreateFile is waiting.
            Print("Uploader.CreateFile", uploader.CreateFile(folder, "upload.txt", Serve(Encoding.UTF8.GetBytes("Uploaded through a pipe"))));
            // Commit takes no path; it sends the one that the uploader kept from CreateFile's
            // reply.
            Print("Uploader.Commit", uploader.Commit());

            foreach (Change change in api.GetChanges(folder, 0, ItemType.Folder | ItemType.File))
            {
                Console.WriteLine("Change {0}: {1} {2} {3}", change.DateTime, change.ChangeType, string.Join("/", change.Path), change.Arg);
            }

            Console.WriteLine("Test.Add(2, 3) = " + new Test().Add(2, 3));
        }

        /// <summary>
        /// Serves the bytes once on a new pipe for the host to read, and answers its name.
        /// </summary>
        static string Serve(byte[] bytes)
        {
            // The "N" format gives 32 hex digits without dashes, so each call gets a fresh pipe
            // name.
            string pipeName = "example." + Guid.NewGuid().ToString("N");
            NamedPipeServerStream pipe = new NamedPipeServerStream(pipeName, PipeDirection.Out);
            // The write runs on a background task because WaitForConnection blocks until the host
            // opens the pipe, and the name has to be returned first. The using block closes the
            // pipe after one write, so each pipe serves one reader.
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

        static void Print(string call, Response response)
        {
            // An Item Result shows its name, id and version, any other Result shows as it is, and
            // a null Result shows as "ok". Error and Warning are added only when present.
            Item item = response.Result as Item;
            Console.WriteLine("{0}: {1}{2}{3}", call,
                item != null ? item.DisplayName + " (id " + item.Id + ", version " + item.Version + ")" : response.Result ?? "ok",
                response.Error != null ? " Error " + response.Error.Code + ": " + response.Error.Message : "",
                response.Warning != null ? " Warning " + response.Warning.Code + ": " + response.Warning.Message : "");
        }
    }
}
