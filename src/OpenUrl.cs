/*
 * COM-visible URL settings copied by ApiService.ToOpenUrl for responses and custom operations: a
 * URL, width, height, browser flag and text.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("2FA4D91A-CF1F-40D1-99DE-0F05B36EDE16")]
    public class OpenUrl : IOpenUrl
    {
        public string Url { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool DefaultBrowser { get; set; }
        public string Text { get; set; }
    }
}
