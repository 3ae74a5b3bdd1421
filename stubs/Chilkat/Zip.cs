// Stand-in for Chilkat.Zip: opens a zip archive (System.IO.Compression) and hands out its entries by index
using System;
using System.IO;
using System.IO.Compression;

namespace Chilkat
{
    public class Zip
    {
        private ZipArchive archive;

        public string LastErrorText { get; private set; }

        public Zip()
        {
            LastErrorText = "";
        }

        /// <summary>
        /// This stub ignores the unlock code and always returns false, unlike Chilkat, which
        /// returns true once the component is unlocked.
        /// </summary>
        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public bool OpenZip(string zipPath)
        {
            if (archive != null)
            {
                archive.Dispose();
                archive = null;
            }
            try
            {
                archive = new ZipArchive(new MemoryStream(File.ReadAllBytes(zipPath)), ZipArchiveMode.Read);
                LastErrorText = "";
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = "OpenZip: " + zipPath + ": " + ex.Message;
                return false;
            }
        }

        public int NumEntries
        {
            get { return archive == null ? 0 : archive.Entries.Count; }
        }

        public ZipEntry GetEntryByIndex(int index)
        {
            if (archive == null || index < 0 || index >= archive.Entries.Count)
                return null;
            return new ZipEntry(archive.Entries[index]);
        }

        public void CloseZip()
        {
            if (archive != null)
            {
                archive.Dispose();
                archive = null;
            }
        }
    }
}
