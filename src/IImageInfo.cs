/*
 * COM interface giving an image's ImageType and its width and height, used by IItem.ImageInfo and
 * IAllowedOperations.UpdateImage.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("59891A68-3246-4476-9CC6-587A0212A8E0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IImageInfo
    {
        [DispId(1)]
        ImageType Type { get; set; }

        [DispId(2)]
        int Width { get; set; }

        [DispId(3)]
        int Height { get; set; }
    }
}
