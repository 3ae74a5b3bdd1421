// Stand-in for Chilkat.Rar: opens a rar archive and extracts it into a folder (SharpCompress)
using System;
using System.IO;
using SharpCompress.Archives.Rar;

namespace Chilkat
{
    public class Rar
    {
        private RarArchive archive;

        public string LastErrorText { get; private set; }

        public Rar()
        {
            LastErrorText = "";
        }

        public bool Open(string path)
        {
            Close();
            try
            {
                archive = RarArchive.Open(path);
                var count = archive.Entries.Count;
                LastErrorText = "";
                return true;
            }
            catch (Exception ex)
            {
                Close();
                LastErrorText = "Open: " + path + ": " + ex.Message;
                return false;
            }
        }

        public bool Unrar(string dirPath)
        {
            if (archive == null)
            {
                LastErrorText = "Unrar: no archive is open";
                return false;
            }
            try
            {
                var reader = archive.ExtractAllEntries();
                while (reader.MoveToNextEntry())
                {
                    if (reader.Entry.IsDirectory)
                        continue;
                    var name = reader.Entry.Key.Replace('\\', '/').TrimStart('/');
                    if (name == "" || Array.IndexOf(name.Split('/'), "..") >= 0)
                        continue;
                    var target = Path.Combine(dirPath, name);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (var output = File.Create(target))
                    {
                        reader.WriteEntryTo(output);
                    }
                }
                LastErrorText = "";
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = "Unrar: " + ex.Message;
                return false;
            }
        }

        public void Close()
        {
            if (archive != null)
            {
                archive.Dispose();
                archive = null;
            }
        }
    }
}
