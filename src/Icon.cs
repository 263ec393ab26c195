/*
 * A COM-visible id and tooltip pair, copied by ApiService.ToIcon into each entry of Item.Icons.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("04C91D5B-AD07-4957-80B0-07C9A0D278C3")]
    public class Icon : IIcon
    {
        public string Id { get; set; }
        public string Tooltip { get; set; }
    }
}
