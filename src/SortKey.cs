/*
 * A COM-visible sort key copied by ApiService.ToSortKey, used for AllowedOperations.SortKeys and
 * Item.Sorting.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("330AA78B-7B5C-4156-ABE4-E27C9894C1A7")]
    public class SortKey : ISortKey
    {
        public string Key { get; set; }
        public string DisplayName { get; set; }
        public bool DescOrNewToBegin { get; set; }
    }
}
