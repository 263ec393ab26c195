/*
 * A COM-visible entry of Item.CustomOperations built in ApiService.ToItem. OpenUrl stays null when
 * the service sent none.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("21C7B22A-6D08-4DE7-80AB-A8666C7565AD")]
    public class CustomOperations : ICustomOperations
    {
        public string DisplayName { get; set; }
        public IOpenUrl OpenUrl { get; set; }
        public string Name { get; set; }
    }
}
