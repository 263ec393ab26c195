namespace ZpsCOMLib.WcfService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WcfService.IWcfApiService")]
    public interface IWcfApiService {
        
        [System.ServiceModel.OperationContractAttribute()]
        void RefreshAuthorization();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task RefreshAuthorizationAsync();
        
        [System.ServiceModel.OperationContractAttribute()]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task PingAsync();
        
        [System.ServiceModel.OperationContractAttribute()]
        Change[] GetChanges(string[] path, long time, ItemType filter);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Change[]> GetChangesAsync(string[] path, long time, ItemType filter);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response SetCulture(string culture);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> SetCultureAsync(string culture);
        
        [System.ServiceModel.OperationContractAttribute()]
        void SetLogId(string id);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task SetLogIdAsync(string id);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response SetAccessToken(string token);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> SetAccessTokenAsync(string token);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItem3lbZ_Slvs Get(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> GetAsync(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfArrayOfItem3lbZ_Slvs Enum(string[] path, ItemType filter);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfArrayOfItem3lbZ_Slvs> EnumAsync(string[] path, ItemType filter);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItem3lbZ_Slvs CreateFolder(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> CreateFolderAsync(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItem3lbZ_Slvs CreateFile(string[] path, string name, byte[] bytes);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> CreateFileAsync(string[] path, string name, byte[] bytes);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response Delete(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> DeleteAsync(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response SortByKey(string[] path, string key, bool descOrNewToBegin);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> SortByKeyAsync(string[] path, string key, bool descOrNewToBegin);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response SortCustom(string[] path, string[] id);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> SortCustomAsync(string[] path, string[] id);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response Rename(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> RenameAsync(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response UpdateFileStream(string[] path, byte[] bytes, string streamName);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> UpdateFileStreamAsync(string[] path, byte[] bytes, string streamName);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfbase64Binary GetFileStream(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfbase64Binary> GetFileStreamAsync(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfbase64Binary GetImage(string[] path, int maxWidth, int maxHeight);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfbase64Binary> GetImageAsync(string[] path, int maxWidth, int maxHeight);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response CallCustomOp(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> CallCustomOpAsync(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        void RemoveFromCache(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task RemoveFromCacheAsync(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        void OpenConsole();
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task OpenConsoleAsync();
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfstring Pipe_GetImage(string[] path, int maxWidth, int maxHeight);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfstring> Pipe_GetImageAsync(string[] path, int maxWidth, int maxHeight);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response Pipe_UpdateImage(string[] path, string pipeName);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> Pipe_UpdateImageAsync(string[] path, string pipeName);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItem3lbZ_Slvs Pipe_CreateFile(string[] path, string name, string pipeName);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> Pipe_CreateFileAsync(string[] path, string name, string pipeName);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response Pipe_UpdateFileStream(string[] path, string pipeName, string streamName);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> Pipe_UpdateFileStreamAsync(string[] path, string pipeName, string streamName);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfstring Pipe_GetFileStream(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfstring> Pipe_GetFileStreamAsync(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItem3lbZ_Slvs File_CreateFile(string[] path, string name, string filePath);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> File_CreateFileAsync(string[] path, string name, string filePath);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItem3lbZ_Slvs File_UpdateFileStream(string[] path, string filePath, string streamName);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> File_UpdateFileStreamAsync(string[] path, string filePath, string streamName);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response DeleteAltStream(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> DeleteAltStreamAsync(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response CanMove(string[] src, string[] dst);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> CanMoveAsync(string[] src, string[] dst);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response CanCopy(string[] src, string[] dst);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> CanCopyAsync(string[] src, string[] dst);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response Move(string[] src, string[] dst);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> MoveAsync(string[] src, string[] dst);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response Copy(string[] src, string[] dst);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> CopyAsync(string[] src, string[] dst);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response Timeout(int timeout);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> TimeoutAsync(int timeout);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfbase64Binary GetIconStream(string id);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfbase64Binary> GetIconStreamAsync(string id);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response TRANS_IsSupport(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> TRANS_IsSupportAsync(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItemAndPath3lbZ_Slvs TRANS_CreateFile(string[] path, string name, string pipeName);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItemAndPath3lbZ_Slvs> TRANS_CreateFileAsync(string[] path, string name, string pipeName);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response TRANS_UpdateFileStream(string[] path, string pipeName, string streamName);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> TRANS_UpdateFileStreamAsync(string[] path, string pipeName, string streamName);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response TRANS_UpdateImage(string[] path, string pipeName);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> TRANS_UpdateImageAsync(string[] path, string pipeName);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItemAndPath3lbZ_Slvs TRANS_UpdateFile(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItemAndPath3lbZ_Slvs> TRANS_UpdateFileAsync(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        ResponseOfItem3lbZ_Slvs TRANS_Commit(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<ResponseOfItem3lbZ_Slvs> TRANS_CommitAsync(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response TRANS_Rollback(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> TRANS_RollbackAsync(string[] path);
        
        [System.ServiceModel.OperationContractAttribute()]
        Response TRANS_DeleteAltStream(string[] path, string name);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Threading.Tasks.Task<Response> TRANS_DeleteAltStreamAsync(string[] path, string name);
    }
}
