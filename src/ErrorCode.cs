/*
 * COM-visible error codes carried by IError.Code; None is 0 and each later member counts up by
 * one, to AccessDenied at 10.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("CAD7E0D3-F0C8-476F-AB97-3CA8569562A8")]
    public enum ErrorCode {
        None,
        UnknownError,
        NotFound,
        NotAllowed,
        RequireAuthorization,
        AccountNotFound,
        SetAccessTokenNotCalled,
        TryItAgain,
        InvalidAccount,
        SharingViolation,
        AccessDenied,
        /// <summary>
        /// Renamed stands apart at 100000, far above the counted members.
        /// </summary>
        Renamed = 100000
    }

}
