/*
 * COM interface for one change record returned by IApiService.GetChanges: the item path, its
 * ChangeType and ItemType, and an untyped Arg.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using ZpsCOMLib.WcfService;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("6C4F9A99-BAF5-4B58-BA6F-015BDA4E49F2")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IChange
    {
        [DispId(1)]
        string[] Path { get; set; }

        /// <summary>
        /// DateTime is a long, not System.DateTime, the same type as the time argument of
        /// GetChanges.
        /// </summary>
        [DispId(2)]
        long DateTime { get; set; }

        [DispId(3)]
        ChangeType ChangeType { get; set; }

        [DispId(4)]
        object Arg { get; set; }

        [DispId(5)]
        ItemType ItemType { get; set; }
    }
}
