using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("6AE2E161-12A2-44AB-88B6-EB97A4F5BCE0")]
    public enum ImageType
    {
        /// <summary>
        /// Cast by numeric value from WcfService.ImageType; keep the two sets alike.
        /// </summary>
        Jpeg = 1,
        Png = 2
    }
}
