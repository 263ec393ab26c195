/*
 * A COM-visible image type and size, filled by ApiService.ToImageInfo for Item.ImageInfo and
 * AllowedOperations.UpdateImage. Type is cast from the service enum by numeric value.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("65B10E93-F863-4932-961F-4D1D230B9377")]
    public class ImageInfo : IImageInfo
    {
        public ImageType Type { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
