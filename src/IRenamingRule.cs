/*
 * COM interface holding the rules for a new name: the characters it may not contain, its maximum
 * length, and whether it may be set only once.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("5F98F5A2-7478-4640-A7CB-19E815324DEF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRenamingRule {
        [DispId(1)]
        string Name { get; set; }

        [DispId(2)]
        char[] InvalidChars { get; set; }

        [DispId(3)]
        uint MaxLength { get; set; }

        [DispId(4)]
        bool OnlyOnce { get; set; }
    }
}
