/*
 * COM interface for one extra operation listed in IItem.CustomOperations, with a Name, a
 * DisplayName and an IOpenUrl.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("BC25DA5F-0B0F-466A-8FDF-5EA3B8FFF637")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICustomOperations
    {
        [DispId(1)]
        string DisplayName { get; set; }

        [DispId(2)]
        IOpenUrl OpenUrl { get; set; }

        [DispId(3)]
        string Name { get; set; }
    }
}
