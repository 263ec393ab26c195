/*
 * COM-facing contract of the file service, where every item is addressed by a path given as a
 * string array and most calls return a Response holding a result, an error or a warning. File data
 * moves in one of three ways: inline as byte arrays, through a named pipe in the Pipe_ members, or
 * through a local file path in the File_ members. Beside the item calls there are session calls
 * such as SetAccessToken, SetCulture and SetLogId. CreateUploader hands out a separate IUploader
 * object for uploads.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using ZpsCOMLib.WcfService;
using System.Threading;
using System.Windows;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("7AF38813-9A44-4415-8773-5DB004E79C61")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IApiService
    {
        [DispId(1)]
        void Ping();

        [DispId(2)]
        void Close();

        [DispId(3)]
        void RemoveFromCache(string[] path);

        [DispId(4)]
        void RefreshAuthorization();

        /// <summary>
        /// GetChanges keeps DispId 37 though it sits between 4 and 5; callers bind to DispIds, not
        /// to member order, so these numbers must stay as they are.
        /// </summary>
        [DispId(37)]
        Change[] GetChanges(string[] path, long time, ItemType filter);

        [DispId(5)]
        Response SetCulture(string culture);

        [DispId(6)]
        void SetLogId(string id);

        [DispId(7)]
        Response SetAccessToken(string token);

        [DispId(8)]
        Response Get(string[] path);

        [DispId(9)]
        Response Enum(string[] path, ItemType filter);

        [DispId(10)]
        Response CreateFolder(string[] path, string name);

        [DispId(11)]
        Response CreateFile(string[] path, string name, byte[] bytes);

        [DispId(12)]
        Response Delete(string[] path);

        [DispId(14)]
        Response Rename(string[] path, string name);

        [DispId(15)]
        Response UpdateFileStream(string[] path, byte[] bytes, string name);

        [DispId(16)]
        Response GetFileStream(string[] path, string name);

        [DispId(17)]
        Response GetImage(string[] path, int maxWidth, int maxHeight);

        [DispId(18)]
        Response CallCustomOp(string[] path, string name);

        [DispId(19)]
        string LastError { get; set; }

        [DispId(20)]
        Response TestError();

        [DispId(21)]
        void OpenConsole();

        [DispId(22)]
        string ID { get; set; }

        [DispId(23)]
        Response Pipe_GetFileStream(string[] path, string streamName);

        [DispId(24)]
        Response Pipe_GetImage(string[] path, int maxWidth, int maxHeight);

        [DispId(25)]
        Response File_CreateFile(string[] path, string name, string filePath);

        [DispId(26)]
        Response File_UpdateFileStream(string[] path, string filePath, string streamName);

        /// <summary>
        /// CanMove and CanCopy take the same src and dst paths as Move and Copy.
        /// </summary>
        [DispId(27)]
        Response CanMove(string[] src, string[] dst);

        [DispId(28)]
        Response CanCopy(string[] src, string[] dst);

        [DispId(29)]
        Response Move(string[] src, string[] dst);

        [DispId(30)]
        Response Copy(string[] src, string[] dst);

        /// <summary>
        /// descOrNewToBegin is the same flag as ISortKey.DescOrNewToBegin, so a key and direction
        /// taken from an item's SortKeys can be passed straight in.
        /// </summary>
        [DispId(31)]
        Response SortByKey(string[] path, string key, bool descOrNewToBegin);

        [DispId(32)]
        Response SortCustom(string[] path, string[] id);

        [DispId(34)]
        Response Pipe_CreateFile(string[] path, string name, string pipeName);

        [DispId(35)]
        Response Pipe_UpdateFileStream(string[] path, string pipeName, string streamName);

        [DispId(36)]
        Response Timeout(int timeout);

        [DispId(38)]
        Response GetIconStream(string id);

        [DispId(39)]
        Response Pipe_UpdateImage(string[] path, string pipeName);

        [DispId(40)]
        IUploader CreateUploader();
    }
}
