namespace ZpsCOMLib.WcfService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WcfApiServiceClient : System.ServiceModel.ClientBase<IWcfApiService>, IWcfApiService {
        
        public WcfApiServiceClient() {
        }
        
        public WcfApiServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void RefreshAuthorization() {
            base.Channel.RefreshAuthorization();
        }
        
        public System.Threading.Tasks.Task RefreshAuthorizationAsync() {
            return base.Channel.RefreshAuthorizationAsync();
        }
        
        public void Ping() {
            base.Channel.Ping();
        }
        
        public System.Threading.Tasks.Task PingAsync() {
            return base.Channel.PingAsync();
        }
        
        public Change[] GetChanges(string[] path, long time, ItemType filter) {
            return base.Channel.GetChanges(path, time, filter);
        }
        
        public System.Threading.Tasks.Task<Change[]> GetChangesAsync(string[] path, long time, ItemType filter) {
            return base.Channel.GetChangesAsync(path, time, filter);
        }
        
        public Response SetCulture(string culture) {
            return base.Channel.SetCulture(culture);
        }
        
        public System.Threading.Tasks.Task<Response> SetCultureAsync(string culture) {
            return base.Channel.SetCultureAsync(culture);
        }
        
        public void SetLogId(string id) {
            base.Channel.SetLogId(id);
        }
        
        public System.Threading.Tasks.Task SetLogIdAsync(string id) {
            return base.Channel.SetLogIdAsync(id);
        }
        
        public Response SetAccessToken(string token) {
            return base.Channel.SetAccessToken(token);
        }
        
        public System.Threading.Tasks.Task<Response> SetAccessTokenAsync(string token) {
            return base.Channel.SetAccessTokenAsync(token);
        }
        
        public ResponseOfItem3lbZ_Slvs Get(string[] path) {
            return base.Channel.Get(path);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> GetAsync(string[] path) {
            return base.Channel.GetAsync(path);
        }
        
        public ResponseOfArrayOfItem3lbZ_Slvs Enum(string[] path, ItemType filter) {
            return base.Channel.Enum(path, filter);
        }
        
        public System.Threading.Tasks.Task<ResponseOfArrayOfItem3lbZ_Slvs> EnumAsync(string[] path, ItemType filter) {
            return base.Channel.EnumAsync(path, filter);
        }
        
        public ResponseOfItem3lbZ_Slvs CreateFolder(string[] path, string name) {
            return base.Channel.CreateFolder(path, name);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> CreateFolderAsync(string[] path, string name) {
            return base.Channel.CreateFolderAsync(path, name);
        }
        
        public ResponseOfItem3lbZ_Slvs CreateFile(string[] path, string name, byte[] bytes) {
            return base.Channel.CreateFile(path, name, bytes);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> CreateFileAsync(string[] path, string name, byte[] bytes) {
            return base.Channel.CreateFileAsync(path, name, bytes);
        }
        
        public Response Delete(string[] path) {
            return base.Channel.Delete(path);
        }
        
        public System.Threading.Tasks.Task<Response> DeleteAsync(string[] path) {
            return base.Channel.DeleteAsync(path);
        }
        
        public Response SortByKey(string[] path, string key, bool descOrNewToBegin) {
            return base.Channel.SortByKey(path, key, descOrNewToBegin);
        }
        
        public System.Threading.Tasks.Task<Response> SortByKeyAsync(string[] path, string key, bool descOrNewToBegin) {
            return base.Channel.SortByKeyAsync(path, key, descOrNewToBegin);
        }
        
        public Response SortCustom(string[] path, string[] id) {
            return base.Channel.SortCustom(path, id);
        }
        
        public System.Threading.Tasks.Task<Response> SortCustomAsync(string[] path, string[] id) {
            return base.Channel.SortCustomAsync(path, id);
        }
        
        public Response Rename(string[] path, string name) {
            return base.Channel.Rename(path, name);
        }
        
        public System.Threading.Tasks.Task<Response> RenameAsync(string[] path, string name) {
            return base.Channel.RenameAsync(path, name);
        }
        
        public Response UpdateFileStream(string[] path, byte[] bytes, string streamName) {
            return base.Channel.UpdateFileStream(path, bytes, streamName);
        }
        
        public System.Threading.Tasks.Task<Response> UpdateFileStreamAsync(string[] path, byte[] bytes, string streamName) {
            return base.Channel.UpdateFileStreamAsync(path, bytes, streamName);
        }
        
        public ResponseOfbase64Binary GetFileStream(string[] path, string name) {
            return base.Channel.GetFileStream(path, name);
        }
        
        public System.Threading.Tasks.Task<ResponseOfbase64Binary> GetFileStreamAsync(string[] path, string name) {
            return base.Channel.GetFileStreamAsync(path, name);
        }
        
        public ResponseOfbase64Binary GetImage(string[] path, int maxWidth, int maxHeight) {
            return base.Channel.GetImage(path, maxWidth, maxHeight);
        }
        
        public System.Threading.Tasks.Task<ResponseOfbase64Binary> GetImageAsync(string[] path, int maxWidth, int maxHeight) {
            return base.Channel.GetImageAsync(path, maxWidth, maxHeight);
        }
        
        public Response CallCustomOp(string[] path, string name) {
            return base.Channel.CallCustomOp(path, name);
        }
        
        public System.Threading.Tasks.Task<Response> CallCustomOpAsync(string[] path, string name) {
            return base.Channel.CallCustomOpAsync(path, name);
        }
        
        public void RemoveFromCache(string[] path) {
            base.Channel.RemoveFromCache(path);
        }
        
        public System.Threading.Tasks.Task RemoveFromCacheAsync(string[] path) {
            return base.Channel.RemoveFromCacheAsync(path);
        }
        
        public void OpenConsole() {
            base.Channel.OpenConsole();
        }
        
        public System.Threading.Tasks.Task OpenConsoleAsync() {
            return base.Channel.OpenConsoleAsync();
        }
        
        public ResponseOfstring Pipe_GetImage(string[] path, int maxWidth, int maxHeight) {
            return base.Channel.Pipe_GetImage(path, maxWidth, maxHeight);
        }
        
        public System.Threading.Tasks.Task<ResponseOfstring> Pipe_GetImageAsync(string[] path, int maxWidth, int maxHeight) {
            return base.Channel.Pipe_GetImageAsync(path, maxWidth, maxHeight);
        }
        
        public Response Pipe_UpdateImage(string[] path, string pipeName) {
            return base.Channel.Pipe_UpdateImage(path, pipeName);
        }
        
        public System.Threading.Tasks.Task<Response> Pipe_UpdateImageAsync(string[] path, string pipeName) {
            return base.Channel.Pipe_UpdateImageAsync(path, pipeName);
        }
        
        public ResponseOfItem3lbZ_Slvs Pipe_CreateFile(string[] path, string name, string pipeName) {
            return base.Channel.Pipe_CreateFile(path, name, pipeName);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> Pipe_CreateFileAsync(string[] path, string name, string pipeName) {
            return base.Channel.Pipe_CreateFileAsync(path, name, pipeName);
        }
        
        public Response Pipe_UpdateFileStream(string[] path, string pipeName, string streamName) {
            return base.Channel.Pipe_UpdateFileStream(path, pipeName, streamName);
        }
        
        public System.Threading.Tasks.Task<Response> Pipe_UpdateFileStreamAsync(string[] path, string pipeName, string streamName) {
            return base.Channel.Pipe_UpdateFileStreamAsync(path, pipeName, streamName);
        }
        
        public ResponseOfstring Pipe_GetFileStream(string[] path, string name) {
            return base.Channel.Pipe_GetFileStream(path, name);
        }
        
        public System.Threading.Tasks.Task<ResponseOfstring> Pipe_GetFileStreamAsync(string[] path, string name) {
            return base.Channel.Pipe_GetFileStreamAsync(path, name);
        }
        
        public ResponseOfItem3lbZ_Slvs File_CreateFile(string[] path, string name, string filePath) {
            return base.Channel.File_CreateFile(path, name, filePath);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> File_CreateFileAsync(string[] path, string name, string filePath) {
            return base.Channel.File_CreateFileAsync(path, name, filePath);
        }
        
        public ResponseOfItem3lbZ_Slvs File_UpdateFileStream(string[] path, string filePath, string streamName) {
            return base.Channel.File_UpdateFileStream(path, filePath, streamName);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> File_UpdateFileStreamAsync(string[] path, string filePath, string streamName) {
            return base.Channel.File_UpdateFileStreamAsync(path, filePath, streamName);
        }
        
        public Response DeleteAltStream(string[] path, string name) {
            return base.Channel.DeleteAltStream(path, name);
        }
        
        public System.Threading.Tasks.Task<Response> DeleteAltStreamAsync(string[] path, string name) {
            return base.Channel.DeleteAltStreamAsync(path, name);
        }
        
        public Response CanMove(string[] src, string[] dst) {
            return base.Channel.CanMove(src, dst);
        }
        
        public System.Threading.Tasks.Task<Response> CanMoveAsync(string[] src, string[] dst) {
            return base.Channel.CanMoveAsync(src, dst);
        }
        
        public Response CanCopy(string[] src, string[] dst) {
            return base.Channel.CanCopy(src, dst);
        }
        
        public System.Threading.Tasks.Task<Response> CanCopyAsync(string[] src, string[] dst) {
            return base.Channel.CanCopyAsync(src, dst);
        }
        
        public Response Move(string[] src, string[] dst) {
            return base.Channel.Move(src, dst);
        }
        
        public System.Threading.Tasks.Task<Response> MoveAsync(string[] src, string[] dst) {
            return base.Channel.MoveAsync(src, dst);
        }
        
        public Response Copy(string[] src, string[] dst) {
            return base.Channel.Copy(src, dst);
        }
        
        public System.Threading.Tasks.Task<Response> CopyAsync(string[] src, string[] dst) {
            return base.Channel.CopyAsync(src, dst);
        }
        
        public Response Timeout(int timeout) {
            return base.Channel.Timeout(timeout);
        }
        
        public System.Threading.Tasks.Task<Response> TimeoutAsync(int timeout) {
            return base.Channel.TimeoutAsync(timeout);
        }
        
        public ResponseOfbase64Binary GetIconStream(string id) {
            return base.Channel.GetIconStream(id);
        }
        
        public System.Threading.Tasks.Task<ResponseOfbase64Binary> GetIconStreamAsync(string id) {
            return base.Channel.GetIconStreamAsync(id);
        }
        
        public Response TRANS_IsSupport(string[] path) {
            return base.Channel.TRANS_IsSupport(path);
        }
        
        public System.Threading.Tasks.Task<Response> TRANS_IsSupportAsync(string[] path) {
            return base.Channel.TRANS_IsSupportAsync(path);
        }
        
        public ResponseOfItemAndPath3lbZ_Slvs TRANS_CreateFile(string[] path, string name, string pipeName) {
            return base.Channel.TRANS_CreateFile(path, name, pipeName);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItemAndPath3lbZ_Slvs> TRANS_CreateFileAsync(string[] path, string name, string pipeName) {
            return base.Channel.TRANS_CreateFileAsync(path, name, pipeName);
        }
        
        public Response TRANS_UpdateFileStream(string[] path, string pipeName, string streamName) {
            return base.Channel.TRANS_UpdateFileStream(path, pipeName, streamName);
        }
        
        public System.Threading.Tasks.Task<Response> TRANS_UpdateFileStreamAsync(string[] path, string pipeName, string streamName) {
            return base.Channel.TRANS_UpdateFileStreamAsync(path, pipeName, streamName);
        }
        
        public Response TRANS_UpdateImage(string[] path, string pipeName) {
            return base.Channel.TRANS_UpdateImage(path, pipeName);
        }
        
        public System.Threading.Tasks.Task<Response> TRANS_UpdateImageAsync(string[] path, string pipeName) {
            return base.Channel.TRANS_UpdateImageAsync(path, pipeName);
        }
        
        public ResponseOfItemAndPath3lbZ_Slvs TRANS_UpdateFile(string[] path) {
            return base.Channel.TRANS_UpdateFile(path);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItemAndPath3lbZ_Slvs> TRANS_UpdateFileAsync(string[] path) {
            return base.Channel.TRANS_UpdateFileAsync(path);
        }
        
        public ResponseOfItem3lbZ_Slvs TRANS_Commit(string[] path) {
            return base.Channel.TRANS_Commit(path);
        }
        
        public System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> TRANS_CommitAsync(string[] path) {
            return base.Channel.TRANS_CommitAsync(path);
        }
        
        public Response TRANS_Rollback(string[] path) {
            return base.Channel.TRANS_Rollback(path);
        }
        
        public System.Threading.Tasks.Task<Response> TRANS_RollbackAsync(string[] path) {
            return base.Channel.TRANS_RollbackAsync(path);
        }
        
        public Response TRANS_DeleteAltStream(string[] path, string name) {
            return base.Channel.TRANS_DeleteAltStream(path, name);
        }
        
        public System.Threading.Tasks.Task<Response> TRANS_DeleteAltStreamAsync(string[] path, string name) {
            return base.Channel.TRANS_DeleteAltStreamAsync(path, name);
        }
    }
}
