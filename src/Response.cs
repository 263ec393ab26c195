using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    /// <summary>
    /// Built by ApiService.ToResponse from every host reply. Error and Warning stay null when the
    /// host sends none.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("2313B7EE-D731-4A4C-AFE0-8CE28A7CB223")]
    public class Response : IResponse
    {
        public long Timestamp { get; set; }
        public OpenUrl OpenUrl { get; set; }
        public Error Error { get; set; }
        public Error Warning { get; set; }
        public object Result { get; set; }
    }
}
