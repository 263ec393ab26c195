using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [Flags]
    [ComVisible(true)]
    [Guid("1AAF68ED-AD72-4EBA-B8AA-4566B016EFB5")]
    public enum ItemType
    {
        /// <summary>
        /// Flags, so one Enum or GetChanges filter can ask for both; cast by numeric value from
        /// WcfService.ItemType.
        /// </summary>
        Folder = 1,
        File = 2
    }
}
