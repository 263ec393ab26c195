/*
 * A COM-visible name and size pair, copied by ApiService.ToAltStream for each entry of
 * Item.AltStreams.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("BBA7CE82-D160-4DB4-B8B6-B3A920BA1561")]
    public class AltStream : IAltStream
    {
        public string Name { get; set; }
        public long Size { get; set; }
    }
}
