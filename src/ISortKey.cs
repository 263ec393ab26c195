/*
 * COM interface for one sort option an item offers: its key, the name shown for it, and the
 * direction flag that IApiService.SortByKey also takes.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("A8B2A49F-F0CA-444C-8910-5F9F7B8745D8")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISortKey
    {
        [DispId(1)]
        string Key { get; set; }

        [DispId(2)]
        string DisplayName { get; set; }

        [DispId(3)]
        bool DescOrNewToBegin { get; set; }
    }
}
