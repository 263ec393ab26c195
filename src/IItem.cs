/*
 * COM interface describing one item as the service reports it: identity, display name and page
 * URL, kind, size and version, times, and nested descriptions of allowed operations, custom
 * operations, image, icons, sort order and alternate streams.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("E46F9BF0-B87C-4804-A06B-7BD869D6AA52")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IItem
    {
        [DispId(1)]
        string Id { get; set; }

        [DispId(2)]
        int Index { get; set; }

        [DispId(3)]
        string DisplayName { get; set; }

        [DispId(4)]
        string PageUrl { get; set; }

        [DispId(5)]
        ItemType Type { get; set; }

        [DispId(6)]
        FileType FileType { get; set; }

        [DispId(7)]
        ulong Version { get; set; }

        [DispId(8)]
        ulong Size { get; set; }

        /// <summary>
        /// CreateTime and ModifyTime are System.DateTime here, while IChange and IResponse hold
        /// time as a long.
        /// </summary>
        [DispId(9)]
        DateTime CreateTime { get; set; }

        [DispId(10)]
        DateTime ModifyTime { get; set; }

        [DispId(11)]
        IAllowedOperations AllowedOperations { get; set; }

        /// <summary>
        /// DispId 12 has no member in this interface, so the numbering goes from 11 to 13.
        /// </summary>
        [DispId(13)]
        ICustomOperations[] CustomOperations { get; set; }

        [DispId(14)]
        IImageInfo ImageInfo { get; set; }

        [DispId(15)]
        IIcon[] Icons { get; set; }

        /// <summary>
        /// Sorting is of the SortKey type, not the ISortKey interface used in
        /// IAllowedOperations.SortKeys.
        /// </summary>
        [DispId(16)]
        SortKey Sorting { get; set; }

        [DispId(17)]
        IAltStream[] AltStreams { get; set; }
    }
}
