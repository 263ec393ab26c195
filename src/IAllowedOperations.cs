/*
 * COM interface telling what may be done with an item, as returned by IItem.AllowedOperations.
 * Plain operations are true/false flags, while create and rename each carry an IRenamingRule,
 * sorting carries a list of ISortKey, and image updates carry an IImageInfo.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("069C19D7-5986-4255-813C-02039581924F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAllowedOperations
    {
        /// <summary>
        /// Late-bound COM callers reach members of a dual interface by these DispIds, so changing a
        /// number breaks them.
        /// </summary>
        [DispId(1)]
        IRenamingRule CreateFolder { get; set; }

        [DispId(2)]
        IRenamingRule CreateFile { get; set; }

        [DispId(3)]
        bool Delete { get; set; }

        [DispId(4)]
        IRenamingRule Rename { get; set; }

        [DispId(5)]
        bool UpdateStream { get; set; }

        [DispId(6)]
        bool GetImage { get; set; }

        [DispId(7)]
        ISortKey[] SortKeys { get; set; }

        [DispId(8)]
        bool EnumFolders { get; set; }

        [DispId(9)]
        bool EnumFiles { get; set; }

        [DispId(10)]
        string[] SupportedFormats { get; set; }

        [DispId(11)]
        IImageInfo UpdateImage { get; set; }

        [DispId(12)]
        bool AltStreams { get; set; }


    }
}
