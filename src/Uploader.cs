/*
 * Wraps each staged (TRANS_) host call on service.Api in one pattern. The call runs in a try
 * block. If it throws TryItAgainException, the same host call is made once more with false for
 * throwTryItAgain. Any other exception goes to service.OnError, which returns the Response
 * instead. The only state is the path field. Keep sets it from the reply to CreateFile or
 * UpdateFile, and every later call sends it, so one of those two has to come first.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    /// <summary>
    /// Staged upload over the host's TRANS_ calls, handed out by ApiService.CreateUploader.
    /// CreateFile or UpdateFile starts it and keeps the path that the host answers; the other
    /// calls take no path and send that one.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("D8B9DE7C-F4D5-4B27-AC76-E42690AB2D8E")]
    public class Uploader : IUploader
    {
        /// <summary>
        /// Supplies the channel (Api), the reply conversion (ToResponse, ToItem) and the error
        /// handling that every method here uses.
        /// </summary>
        private ApiService service;
        /// <summary>
        /// Null until a start reply carries a Result. Each later start reply replaces it, and the
        /// other calls send it unchanged.
        /// </summary>
        private string[] path;

        public Uploader(ApiService service)
        {
            this.service = service;
        }

        public Response CreateFile(string[] path, string name, string pipeName)
        {
            try
            {
                // pipeName is passed on as it stands; the host reads the file's bytes from that
                // pipe.
                return Keep(service.Api.TRANS_CreateFile(path, name, pipeName));
            }
            catch (TryItAgainException)
            {
                // This is the second and last attempt. An exception thrown here leaves the method,
                // because sibling catch clauses do not cover it.
                return Keep(service.Api.TRANS_CreateFile(path, name, pipeName), false);
            }
            catch (Exception error)
            {
                // Every other exception is turned into a Response by OnError rather than reaching
                // the COM caller.
                return service.OnError(error);
            }
        }

        public Response UpdateFile(string[] path)
        {
            try
            {
                // Only the item's path is sent; the staged path comes back in the reply and
                // replaces the kept one.
                return Keep(service.Api.TRANS_UpdateFile(path));
            }
            catch (TryItAgainException)
            {
                return Keep(service.Api.TRANS_UpdateFile(path), false);
            }
            catch (Exception error)
            {
                return service.OnError(error);
            }
        }

        public Response Commit()
        {
            try
            {
                // Sends the kept path, which is still null if no start call has yet returned a
                // Result.
                return service.ToResponse(service.Api.TRANS_Commit(path));
            }
            catch (TryItAgainException)
            {
                return service.ToResponse(service.Api.TRANS_Commit(path), false);
            }
            catch (Exception error)
            {
                return service.OnError(error);
            }
        }

        public Response Rollback()
        {
            try
            {
                return service.ToResponse(service.Api.TRANS_Rollback(path));
            }
            catch (TryItAgainException)
            {
                return service.ToResponse(service.Api.TRANS_Rollback(path), false);
            }
            catch (Exception error)
            {
                return service.OnError(error);
            }
        }

        public Response UpdateImage(string pipeName)
        {
            try
            {
                // Only the image's pipe is new here; the item is named by the kept path.
                return service.ToResponse(service.Api.TRANS_UpdateImage(path, pipeName));
            }
            catch (TryItAgainException)
            {
                return service.ToResponse(service.Api.TRANS_UpdateImage(path, pipeName), false);
            }
            catch (Exception error)
            {
                return service.OnError(error);
            }
        }

        public Response UpdateFileStream(string pipeName, string streamName)
        {
            try
            {
                return service.ToResponse(service.Api.TRANS_UpdateFileStream(path, pipeName, streamName));
            }
            catch (TryItAgainException)
            {
                return service.ToResponse(service.Api.TRANS_UpdateFileStream(path, pipeName, streamName), false);
            }
            catch (Exception error)
            {
                return service.OnError(error);
            }
        }

        public Response DeleteAltStream(string name)
        {
            try
            {
                return service.ToResponse(service.Api.TRANS_DeleteAltStream(path, name));
            }
            catch (TryItAgainException)
            {
                return service.ToResponse(service.Api.TRANS_DeleteAltStream(path, name), false);
            }
            catch (Exception error)
            {
                return service.OnError(error);
            }
        }

        /// <summary>
        /// Converts a reply that starts the upload like ApiService.ToResponse, with the staged Item
        /// as Result, and keeps its Path for the calls that follow.
        /// </summary>
        private Response Keep(WcfService.ResponseOfItemAndPath3lbZ_Slvs rsp, bool throwTryItAgain = true)
        {
            // The four shared fields are copied into an untyped Response, so ToResponse handles
            // errors, warnings and TryItAgain as for any other reply. If it throws, the kept path
            // stays as it was, because the assignment comes afterwards.
            Response res = service.ToResponse(new WcfService.Response
            {
                Timestamp = rsp.Timestamp,
                Error = rsp.Error,
                Warning = rsp.Warning,
                OpenUrl = rsp.OpenUrl
            }, throwTryItAgain);
            // A reply with no Result, such as one that only carries an Error, leaves the earlier
            // path and a null Result in place.
            if (rsp.Result != null)
            {
                path = rsp.Result.Path;
                res.Result = service.ToItem(rsp.Result.Item);
            }
            return res;
        }
    }
}
