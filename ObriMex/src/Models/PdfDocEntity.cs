/*
 * A PDF's file name with its contents held in memory.
 */
using System.IO;

namespace ObriMex.Models
{
    public class PdfDocEntity
    {
        public string FileName { get; set; }
        public MemoryStream File { get; set; }
    }
}
