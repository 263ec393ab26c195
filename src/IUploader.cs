/*
 * COM interface for an upload handed out by IApiService.CreateUploader. A file is created or
 * updated, and its image and streams are supplied through named pipes. Commit or Rollback ends the
 * upload.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("6407A85E-FC19-4A40-828A-2643A0C61A03")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUploader
    {
        Response CreateFile(string[] path, string name, string pipeName);

        Response UpdateFile(string[] path);

        Response Commit();

        Response Rollback();

        Response UpdateImage(string pipeName);

        Response UpdateFileStream(string pipeName, string streamName);

        Response DeleteAltStream(string name );
    }
}
