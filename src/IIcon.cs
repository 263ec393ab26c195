/*
 * COM interface for one icon listed by IItem.Icons, with its Id and a tooltip text.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("610DB2BB-12C9-407D-8E78-3706196FCD57")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IIcon
    {
        [DispId(1)]
        string Id { get; set; }

        [DispId(2)]
        string Tooltip { get; set; }
    }
}
