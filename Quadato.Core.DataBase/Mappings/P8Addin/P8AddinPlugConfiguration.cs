using System;
using Quadato.Core.DataBase.Mappings.Ordering;

namespace Quadato.Core.DataBase.Mappings.P8Addin
{
    /// <summary>
    /// A user's plug configuration and the state of its macro file.
    /// </summary>
    public class P8AddinPlugConfiguration : PlugConfiguration
    {
        public P8AddinUser User { get; set; }
        public string IdForUser { get; set; }
        public bool IsP8Generated { get; set; }
        public DateTime? TimeFileGenerated { get; set; }
        public DateTime? TimeFileLastDownloaded { get; set; }
        public int DownloadCount { get; set; }
    }
}
