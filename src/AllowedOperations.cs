/*
 * A COM-visible holder for the operation settings the service reports for one item.
 * ApiService.ToAllowedOperations fills it from the service's AllowedOperations.
 */
using System;
using System.Runtime.InteropServices;

namespace ZpsCOMLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("085DDADA-6343-4675-A925-F6426667726C")]
    public class AllowedOperations : IAllowedOperations
    {
        /// <summary>
        /// A rule stays null when the service sent none, and the same holds for CreateFile and
        /// Rename.
        /// </summary>
        public IRenamingRule CreateFolder { get; set; }
        public IRenamingRule CreateFile { get; set; }
        public bool EnumFolders { get; set; }
        public bool EnumFiles { get; set; }
        public bool Delete { get; set; }
        public IRenamingRule Rename { get; set; }
        public bool UpdateStream { get; set; }
        public bool GetImage { get; set; }
        /// <summary>
        /// Null when the service sent no sort keys.
        /// </summary>
        public ISortKey[] SortKeys { get; set; }
        public string[] SupportedFormats { get; set; }
        public IImageInfo UpdateImage { get; set; }
        public bool AltStreams { get; set; }
    }
}
