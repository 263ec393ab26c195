/*
 * COM interface for a URL to open, with a window width and height, a DefaultBrowser flag and a
 * text; IResponse and ICustomOperations both carry one.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("DB041843-7ABF-4828-BED6-CD9CD664230C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOpenUrl {
        [DispId(1)]
        string Url { get; set; }

        [DispId(2)]
        int Width { get; set; }

        [DispId(3)]
        int Height { get; set; }

        [DispId(4)]
        bool DefaultBrowser { get; set; }

        [DispId(5)]
        string Text { get; set; }
    }
}
