/*
 * A COM-visible code and message pair that ApiService.ToResponse uses for both Response.Error and
 * Response.Warning.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("AA4A2C44-E3A9-4D28-B519-4E7B40DCDB42")]
    public class Error : IError
    {
        public ErrorCode Code { get; set; }
        public string Message { get; set; }
    }
}
