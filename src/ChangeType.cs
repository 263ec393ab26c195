/*
 * COM-visible kinds of change carried by IChange.ChangeType; Rename is pinned to 1, so zero names
 * no member.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [Guid("869F82B6-9862-4EAE-BF7C-382B3D32E99C")]
    public enum ChangeType
    {
        Rename = 1,
        Delete,
        UpdateFileStream,
        Create,
        Sort,
        UpdateImage,
        UpdateSecurity,
    }
}
