/*
 * A COM-visible item description that ApiService.ToItem fills from each service item. Its nested
 * operations, image info, icons, sorting and alternate streams are carried as COM objects.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("47D8E957-BEBD-438E-A16D-96265E2E79D2")]
    public class Item : IItem
    {
        public string Id { get; set; }
        /// <summary>
        /// -1 when the service sent no index.
        /// </summary>
        public int Index { get; set; }
        public string DisplayName { get; set; }
        public string PageUrl { get; set; }
        public ItemType Type { get; set; }
        public FileType FileType { get; set; }
        public UInt64 Version { get; set; }
        public UInt64 Size { get; set; }
        /// <summary>
        /// DateTime.MinValue when the service sent no time; ModifyTime follows the same rule.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public DateTime ModifyTime { get; set; }
        public IAllowedOperations AllowedOperations { get; set; }
        public ICustomOperations[] CustomOperations { get; set; }
        public IImageInfo ImageInfo { get; set; }
        public IIcon[] Icons { get; set; }
        public SortKey Sorting { get; set; }
        /// <summary>
        /// Null when the service sent no alternate streams.
        /// </summary>
        public IAltStream[] AltStreams { get; set; }
    }
}
