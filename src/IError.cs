/*
 * COM interface pairing an ErrorCode from the ErrorCode enum with a text message.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("98FEE804-805E-470D-B392-B7DF5A99D505")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IError {
        [DispId(1)]
        ErrorCode Code { get; set; }

        [DispId(2)]
        string Message { get; set; }
    }
}
