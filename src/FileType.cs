/*
 * COM-visible media kinds reported by IItem.FileType, each pinned to an explicit value from 0 to
 * 5.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("25777E4F-AB27-4843-93AC-957B5D5ED3C6")]
    public enum FileType {
        Unknown = 0,
        Bitmap = 1,
        AGif = 2,
        Vector = 3,
        Video = 4,
        Audio = 5
    }
}
