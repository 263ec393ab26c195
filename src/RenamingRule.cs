/*
 * COM-visible naming constraints copied by ApiService.ToRenamingRule for the create and rename
 * entries of AllowedOperations. A missing service rule yields null, not an empty rule.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("A72235E1-F9D8-4D55-B42F-20BA17126161")]
    public class RenamingRule : IRenamingRule
    {
        public string Name { get; set; }
        public char[] InvalidChars { get; set; }
        public uint MaxLength { get; set; }
        public bool OnlyOnce { get; set; }
    }
}
