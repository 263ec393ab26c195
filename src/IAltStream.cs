/*
 * COM interface for one named alternate stream of an item and its size, as listed by
 * IItem.AltStreams.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("FECC04D2-3D35-4509-A0BC-967245BA499A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAltStream {
        string Name { get; set; }

        long Size { get; set; }

    }
}
