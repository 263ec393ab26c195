/*
 * COM interface for the reply to a service call: a timestamp, a URL to open, an error, a warning
 * and an untyped Result.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("F90036A4-A042-44D2-AC71-222AD254FA07")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IResponse
    {
        /// <summary>
        /// Timestamp is a long, the same type as the time argument of IApiService.GetChanges.
        /// </summary>
        [DispId(1)]
        long Timestamp { get; set; }

        [DispId(2)]
        OpenUrl OpenUrl { get; set; }

        [DispId(3)]
        Error Error { get; set; }

        [DispId(4)]
        Error Warning { get; set; }

        [DispId(5)]
        object Result { get; set; }
    }
}
