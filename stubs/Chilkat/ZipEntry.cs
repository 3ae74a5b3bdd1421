// Stand-in for Chilkat.ZipEntry: one entry of a Zip, its name and its inflated bytes
using System.IO;
using System.IO.Compression;

namespace Chilkat
{
    public class ZipEntry
    {
        private ZipArchiveEntry entry;

        internal ZipEntry(ZipArchiveEntry entry)
        {
            this.entry = entry;
        }

        public string FileName
        {
            get { return entry.FullName; }
        }

        public bool IsDirectory
        {
            get { return entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\"); }
        }

        public byte[] Inflate()
        {
            using (var input = entry.Open())
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
