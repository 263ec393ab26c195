/*
 * A COM-visible record that ApiService.GetChanges builds for each change the service reports.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("69EB6F1A-0DB8-4923-8693-5BC2A04D303F")]
    public class Change : IChange
    {
        public string[] Path { get; set; }
        /// <summary>
        /// A long copied from the service unchanged, not a System.DateTime.
        /// </summary>
        public long DateTime { get; set; }
        public ChangeType ChangeType { get; set; }
        public Object Arg { get; set; }
        public ItemType ItemType { get; set; }
    }
}
