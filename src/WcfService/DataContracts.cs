/*
 * Declares the data contracts exchanged with the host over the API contract. Every reply derives
 * from ResponseBase, and its subclasses differ only in the type of Result: untyped, bytes, a
 * string, one Item, an Item array, or an Item with a path. Item describes an entry together with
 * its allowed operations, sort keys, image data, icons and alternate streams. Change records what
 * GetChanges returns. The enums at the end carry the numeric values that the COM side casts from.
 */
namespace ZpsCOMLib.WcfService {
    using System;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// What every reply carries; each Response type below adds its own Result.
    /// </summary>
    [DataContract]
    public class ResponseBase {
        [DataMember] public long Timestamp { get; set; }
        [DataMember] public Error Error { get; set; }
        /// <summary>
        /// Uses the same Error type as Error; either one may be null.
        /// </summary>
        [DataMember] public Error Warning { get; set; }
        [DataMember] public OpenUrl OpenUrl { get; set; }
    }
    
    [DataContract]
    public class Response : ResponseBase {
        /// <summary>
        /// Uploader.Keep builds one of these from a typed reply by copying the four base fields, so
        /// that ToResponse can handle it.
        /// </summary>
        [DataMember] public object Result { get; set; }
    }
    
    [DataContract]
    public class ResponseOfbase64Binary : ResponseBase {
        /// <summary>
        /// Returned by GetFileStream, GetImage and GetIconStream. Program reads the file's content
        /// from it as UTF-8.
        /// </summary>
        [DataMember] public byte[] Result { get; set; }
    }
    
    [DataContract]
    public class ResponseOfstring : ResponseBase {
        /// <summary>
        /// Returned by Pipe_GetImage and Pipe_GetFileStream.
        /// </summary>
        [DataMember] public string Result { get; set; }
    }
    
    [DataContract]
    public class ResponseOfItem3lbZ_Slvs : ResponseBase {
        [DataMember] public Item Result { get; set; }
    }
    
    [DataContract]
    public class ResponseOfArrayOfItem3lbZ_Slvs : ResponseBase {
        [DataMember] public Item[] Result { get; set; }
    }
    
    [DataContract]
    public class ResponseOfItemAndPath3lbZ_Slvs : ResponseBase {
        /// <summary>
        /// Returned only by TRANS_CreateFile and TRANS_UpdateFile.
        /// </summary>
        [DataMember] public ItemAndPath Result { get; set; }
    }
    
    /// <summary>
    /// A TRANS_ reply: the staged item and the path that the following TRANS_ calls take.
    /// </summary>
    [DataContract]
    public class ItemAndPath {
        [DataMember] public Item Item { get; set; }
        /// <summary>
        /// Uploader keeps this array and sends it with every later TRANS_ call.
        /// </summary>
        [DataMember] public string[] Path { get; set; }
    }
    
    [DataContract]
    public class Error {
        [DataMember] public ErrorCode Code { get; set; }
        [DataMember] public string Message { get; set; }
    }
    
    [DataContract]
    public class OpenUrl {
        [DataMember] public string Url { get; set; }
        [DataMember] public int Width { get; set; }
        [DataMember] public int Height { get; set; }
        [DataMember] public bool DefaultBrowser { get; set; }
        [DataMember] public string Text { get; set; }
    }
    
    [DataContract]
    public class Item {
        [DataMember] public string Id { get; set; }
        /// <summary>
        /// Nullable, so a reply may leave it out.
        /// </summary>
        [DataMember] public int? Index { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public string PageUrl { get; set; }
        [DataMember] public ItemType Type { get; set; }
        [DataMember] public FileType FileType { get; set; }
        [DataMember] public ulong Version { get; set; }
        /// <summary>
        /// A ulong here, while AltStream.Size is a long.
        /// </summary>
        [DataMember] public ulong Size { get; set; }
        /// <summary>
        /// Both times are nullable and may be absent.
        /// </summary>
        [DataMember] public DateTime? CreateTime { get; set; }
        [DataMember] public DateTime? ModifyTime { get; set; }
        [DataMember] public AllowedOperations AllowedOperations { get; set; }
        [DataMember] public CustomOperations[] CustomOperations { get; set; }
        [DataMember] public ImageInfo ImageInfo { get; set; }
        [DataMember] public Icon[] Icons { get; set; }
        [DataMember] public SortKey Sorting { get; set; }
        [DataMember] public AltStream[] AltStreams { get; set; }
    }
    
    [DataContract]
    public class AllowedOperations {
        /// <summary>
        /// Creating, renaming and this member carry a RenamingRule object, while the other
        /// operations are plain booleans.
        /// </summary>
        [DataMember] public RenamingRule CreateFolder { get; set; }
        [DataMember] public RenamingRule CreateFile { get; set; }
        [DataMember] public bool EnumFolders { get; set; }
        [DataMember] public bool EnumFiles { get; set; }
        [DataMember] public bool Delete { get; set; }
        [DataMember] public RenamingRule Rename { get; set; }
        [DataMember] public bool UpdateStream { get; set; }
        [DataMember] public bool GetImage { get; set; }
        /// <summary>
        /// The keys that can be offered; Item.Sorting holds a single SortKey.
        /// </summary>
        [DataMember] public SortKey[] SortKeys { get; set; }
        [DataMember] public string[] SupportedFormats { get; set; }
        [DataMember] public ImageInfo UpdateImage { get; set; }
        [DataMember] public bool AltStreams { get; set; }
    }
    
    [DataContract]
    public class RenamingRule {
        [DataMember] public string Name { get; set; }
        [DataMember] public char[] InvalidChars { get; set; }
        [DataMember] public uint MaxLength { get; set; }
        [DataMember] public bool OnlyOnce { get; set; }
    }
    
    [DataContract]
    public class SortKey {
        /// <summary>
        /// Matches the key and descOrNewToBegin arguments of SortByKey.
        /// </summary>
        [DataMember] public string Key { get; set; }
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public bool DescOrNewToBegin { get; set; }
    }
    
    [DataContract]
    public class ImageInfo {
        [DataMember] public ImageType Type { get; set; }
        [DataMember] public int Width { get; set; }
        [DataMember] public int Height { get; set; }
    }
    
    [DataContract]
    public class Icon {
        [DataMember] public string Id { get; set; }
        [DataMember] public string Tooltip { get; set; }
    }
    
    [DataContract]
    public class AltStream {
        [DataMember] public string Name { get; set; }
        [DataMember] public long Size { get; set; }
    }
    
    [DataContract]
    public class CustomOperations {
        [DataMember] public string DisplayName { get; set; }
        [DataMember] public OpenUrl OpenUrl { get; set; }
        [DataMember] public string Name { get; set; }
    }
    
    [DataContract]
    public class Change {
        [DataMember] public string[] Path { get; set; }
        /// <summary>
        /// A long, not a System.DateTime, like the time argument of GetChanges; Program prints it
        /// as a number.
        /// </summary>
        [DataMember] public long DateTime { get; set; }
        [DataMember] public ChangeType ChangeType { get; set; }
        /// <summary>
        /// Untyped; Program prints it as it stands.
        /// </summary>
        [DataMember] public object Arg { get; set; }
        [DataMember] public ItemType ItemType { get; set; }
    }
    
    /// <summary>
    /// The enums below keep the names and values of their COM twins, which ApiService casts to by
    /// numeric value.
    /// </summary>
    public enum ErrorCode {
        /// <summary>
        /// The members without a value number on from 0, so TryItAgain is 7 and AccessDenied is 10.
        /// Renamed is set far apart at 100000. Because the cast is numeric, inserting a member in
        /// the middle would shift every later value.
        /// </summary>
        None,
        UnknownError,
        NotFound,
        NotAllowed,
        RequireAuthorization,
        AccountNotFound,
        SetAccessTokenNotCalled,
        TryItAgain,
        InvalidAccount,
        SharingViolation,
        AccessDenied,
        Renamed = 100000,
    }
    
    public enum FileType {
        /// <summary>
        /// Every value is explicit, from 0 to 5.
        /// </summary>
        Unknown = 0,
        Bitmap = 1,
        AGif = 2,
        Vector = 3,
        Video = 4,
        Audio = 5,
    }
    
    public enum ChangeType {
        /// <summary>
        /// The numbering starts at 1, so Delete is 2 and UpdateSecurity is 7, and 0 has no name.
        /// </summary>
        Rename = 1,
        Delete,
        UpdateFileStream,
        Create,
        Sort,
        UpdateImage,
        UpdateSecurity,
    }
    
    /// <summary>
    /// Flags: Folder | File is 3, the filter that Program passes to Enum and GetChanges.
    /// </summary>
    [Flags]
    public enum ItemType {
        Folder = 1,
        File = 2,
    }
    
    public enum ImageType {
        Jpeg = 1,
        Png = 2,
    }
}
