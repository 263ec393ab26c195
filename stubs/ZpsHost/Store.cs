// Stand-in for ZpsHost.exe: the in-memory item tree that every session shares.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZpsCOMLib.WcfService;
using SortKey = ZpsCOMLib.WcfService.SortKey;

namespace ZpsHost
{
    /// <summary>
    /// A folder or a file. A file's bytes are its Content and its named alternate Streams.
    /// </summary>
    class Node
    {
        static long ids;

        public string Id = "i" + ++ids;
        public string Name;
        public bool Folder;
        public Node Parent;
        public List<Node> Children = new List<Node>();
        public byte[] Content = new byte[0];
        public Dictionary<string, byte[]> Streams = new Dictionary<string, byte[]>();
        public ulong Version = 1;
        public DateTime Created = DateTime.UtcNow;
        public DateTime Modified = DateTime.UtcNow;
        /// <summary>
        /// The folder's order after SortByKey; null keeps Children's order.
        /// </summary>
        public SortKey Sorting;
        /// <summary>
        /// Set by SortCustom: Children stand in the caller's order, and each child's Index shows it.
        /// </summary>
        public bool CustomOrder;
        /// <summary>
        /// For a staged copy of an existing file: the file that the commit updates.
        /// </summary>
        public Node Original;

        public ItemType Type
        {
            get { return Folder ? ItemType.Folder : ItemType.File; }
        }

        /// <summary>
        /// The names from the root; the root's path is empty.
        /// </summary>
        public string[] Path
        {
            get { return Parent == null ? new string[0] : Parent.Path.Append(Name).ToArray(); }
        }
    }

    /// <summary>
    /// An operation's failure, answered as the reply's Error.
    /// </summary>
    class HostError : Exception
    {
        public readonly ErrorCode Code;

        public HostError(ErrorCode code, string message) : base(message)
        {
            Code = code;
        }
    }

    /// <summary>
    /// The tree, the change list and the staged uploads, all under Lock. Clock counts the changes
    /// and is every reply's Timestamp.
    /// </summary>
    static class Store
    {
        public static readonly object Lock = new object();
        public static readonly Node Root = new Node { Name = "", Folder = true };
        public static readonly List<Change> Changes = new List<Change>();
        public static readonly Dictionary<string, Node> Staged = new Dictionary<string, Node>();
        public static long Clock;
        public static readonly SortKey[] SortKeys =
        {
            new SortKey { Key = "Name", DisplayName = "Name" },
            new SortKey { Key = "Size", DisplayName = "Size" }
        };
        static readonly char[] InvalidChars = "\\/:*?\"<>|".ToCharArray();
        const uint MaxLength = 255;

        public static Node Find(string[] path)
        {
            Node node = Root;
            foreach (string name in path)
            {
                node = node.Children.FirstOrDefault(child => child.Name == name)
                    ?? throw new HostError(ErrorCode.NotFound, "Nothing at " + string.Join("/", path));
            }
            return node;
        }

        public static Node FolderAt(string[] path)
        {
            Node node = Find(path);
            return node.Folder ? node : throw new HostError(ErrorCode.NotAllowed, string.Join("/", path) + " is not a folder.");
        }

        /// <summary>
        /// An item that may be renamed, moved or deleted: anything but the root.
        /// </summary>
        public static Node Entry(string[] path)
        {
            Node node = Find(path);
            return node != Root ? node : throw new HostError(ErrorCode.NotAllowed, "The root can't be renamed, moved or deleted.");
        }

        /// <summary>
        /// The item at src and, as folder, the folder at dst that it may move or copy into: never a
        /// folder into itself or into one of its own subfolders.
        /// </summary>
        public static Node Target(string[] src, string[] dst, out Node folder)
        {
            Node node = Entry(src);
            folder = FolderAt(dst);
            for (Node above = folder; above != null; above = above.Parent)
            {
                if (above == node)
                {
                    throw new HostError(ErrorCode.NotAllowed, "A folder can't go into itself.");
                }
            }
            return node;
        }

        public static void CheckName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(InvalidChars) >= 0 || name.Length > MaxLength)
            {
                throw new HostError(ErrorCode.NotAllowed, "The name breaks the rule: " + name);
            }
        }

        /// <summary>
        /// Names node and puts it into folder, where a rename leaves it in its place. A name that
        /// another item has becomes a free one, "name (2).ext", with Warning Renamed.
        /// </summary>
        public static void Place(Node folder, Node node, string name, ResponseBase rsp)
        {
            CheckName(name);
            string free = name;
            for (int n = 2; folder.Children.Any(child => child != node && child.Name == free); n++)
            {
                free = string.Format("{0} ({1}){2}", System.IO.Path.GetFileNameWithoutExtension(name), n, System.IO.Path.GetExtension(name));
            }
            if (free != name)
            {
                rsp.Warning = new Error { Code = ErrorCode.Renamed, Message = string.Format("{0} is taken; the item is named {1}.", name, free) };
            }
            node.Name = free;
            node.Parent = folder;
            if (!folder.Children.Contains(node))
            {
                folder.Children.Add(node);
            }
        }

        /// <summary>
        /// Adds a change at the item's path, or at path where the item has left it.
        /// </summary>
        public static void Record(ChangeType type, Node node, object arg, string[] path = null)
        {
            Changes.Add(new Change { Path = path ?? node.Path, DateTime = ++Clock, ChangeType = type, Arg = arg, ItemType = node.Type });
        }

        /// <summary>
        /// Writes the content, or the alternate stream streamName when that is not empty.
        /// </summary>
        public static void SetStream(Node node, string streamName, byte[] bytes)
        {
            if (node.Folder)
            {
                throw new HostError(ErrorCode.NotAllowed, "A folder has no content.");
            }
            if (string.IsNullOrEmpty(streamName))
            {
                node.Content = bytes ?? new byte[0];
            }
            else
            {
                node.Streams[streamName] = bytes ?? new byte[0];
            }
            node.Version++;
            node.Modified = DateTime.UtcNow;
        }

        public static byte[] GetStream(Node node, string streamName)
        {
            if (string.IsNullOrEmpty(streamName))
            {
                return node.Content;
            }
            return node.Streams.TryGetValue(streamName, out byte[] bytes) ? bytes : throw new HostError(ErrorCode.NotFound, "No stream named " + streamName);
        }

        /// <summary>
        /// A copy with new ids, children included.
        /// </summary>
        public static Node Clone(Node node)
        {
            Node copy = new Node { Name = node.Name, Folder = node.Folder, Content = node.Content, Streams = new Dictionary<string, byte[]>(node.Streams), Version = node.Version, Sorting = node.Sorting, CustomOrder = node.CustomOrder };
            foreach (Node child in node.Children)
            {
                Node childCopy = Clone(child);
                childCopy.Parent = copy;
                copy.Children.Add(childCopy);
            }
            return copy;
        }

        /// <summary>
        /// The folder's children in its order: SortByKey's key, else the order they stand in.
        /// </summary>
        public static IEnumerable<Node> Ordered(Node folder, CultureInfo culture)
        {
            SortKey sort = folder.Sorting;
            if (sort == null)
            {
                return folder.Children;
            }
            IEnumerable<Node> ordered = sort.Key == "Size"
                ? folder.Children.OrderBy(child => child.Content.Length)
                : folder.Children.OrderBy(child => child.Name, StringComparer.Create(culture, true));
            return sort.DescOrNewToBegin ? ordered.Reverse() : ordered;
        }

        /// <summary>
        /// Format and size from a PNG or JPEG header; null for other content.
        /// </summary>
        public static ImageInfo ReadImageInfo(byte[] bytes)
        {
            if (bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                return new ImageInfo { Type = ImageType.Png, Width = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), Height = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)) };
            }
            if (bytes.Length >= 4 && bytes[0] == 0xFF && bytes[1] == 0xD8)
            {
                // Segments follow the start marker, each FF, its marker and a 2-byte length; a
                // start-of-frame segment (C0 to CF, but not C4, C8 and CC) holds the size.
                for (int i = 2; i + 8 < bytes.Length && bytes[i] == 0xFF; i += 2 + BinaryPrimitives.ReadUInt16BigEndian(bytes.AsSpan(i + 2)))
                {
                    byte marker = bytes[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        return new ImageInfo { Type = ImageType.Jpeg, Height = BinaryPrimitives.ReadUInt16BigEndian(bytes.AsSpan(i + 5)), Width = BinaryPrimitives.ReadUInt16BigEndian(bytes.AsSpan(i + 7)) };
                    }
                }
            }
            return null;
        }

        static RenamingRule Rule(string name)
        {
            return new RenamingRule { Name = name, InvalidChars = InvalidChars, MaxLength = MaxLength };
        }

        public static Item ToItem(Node node)
        {
            ImageInfo image = ReadImageInfo(node.Content);
            bool entry = node.Parent != null;
            string pageUrl = "http://localhost/items/" + node.Id;
            return new Item
            {
                Id = node.Id,
                Index = entry && node.Parent.CustomOrder ? node.Parent.Children.IndexOf(node) : (int?)null,
                DisplayName = node.Name,
                PageUrl = pageUrl,
                Type = node.Type,
                FileType = image != null ? FileType.Bitmap : FileType.Unknown,
                Version = node.Version,
                Size = (ulong)node.Content.Length,
                CreateTime = node.Created,
                ModifyTime = node.Modified,
                AllowedOperations = new AllowedOperations
                {
                    CreateFolder = node.Folder ? Rule("New folder") : null,
                    CreateFile = node.Folder ? Rule("New file") : null,
                    EnumFolders = node.Folder,
                    EnumFiles = node.Folder,
                    Delete = entry,
                    Rename = entry ? Rule(node.Name) : null,
                    UpdateStream = !node.Folder,
                    GetImage = image != null,
                    SortKeys = node.Folder ? SortKeys : null,
                    SupportedFormats = image != null ? new[] { "jpeg", "png" } : null,
                    UpdateImage = image,
                    AltStreams = !node.Folder
                },
                CustomOperations = new[]
                {
                    new CustomOperations { Name = "open", DisplayName = "Open", OpenUrl = new OpenUrl { Url = pageUrl, Width = 800, Height = 600, Text = node.Name } }
                },
                ImageInfo = image,
                Icons = new[] { new Icon { Id = node.Folder ? "folder" : "file", Tooltip = node.Folder ? "Folder" : "File" } },
                Sorting = node.Sorting,
                AltStreams = node.Streams.Select(stream => new AltStream { Name = stream.Key, Size = stream.Value.Length }).ToArray()
            };
        }
    }
}
