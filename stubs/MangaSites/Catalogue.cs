// Stands in for the websites' content: the one catalogue of manga and chapters that every site renders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace MangaSites
{
    public class MangaEntry
    {
        public string Id;
        public string Name, AltName, Author, Artist, Status, Type, Description;
        [XmlArrayItem("Genre")]
        public List<string> Genres = new List<string>();
        [XmlArrayItem("Chapter")]
        public List<ChapterEntry> Chapters = new List<ChapterEntry>();
    }

    public class ChapterEntry
    {
        public int Volume;
        public string Number;
        public string Title;
        [XmlIgnore]
        public DateTime Date;
        public int Pages;

        // days before now, as the file keeps it; Date is computed from it on load
        [XmlAttribute("DaysAgo")]
        public int DaysAgo
        {
            get { return (int)Math.Round((DateTime.Now - Date).TotalDays); }
            set { Date = DateTime.Now.AddDays(-value); }
        }
    }

    [XmlRoot("Catalogue")]
    public class CatalogueFile
    {
        [XmlElement("Manga")]
        public List<MangaEntry> Manga = new List<MangaEntry>();
    }

    public static class Catalogue
    {
        private static readonly object sync = new object();
        private static List<MangaEntry> manga;

        public static List<MangaEntry> Manga
        {
            get
            {
                lock (sync)
                {
                    if (manga == null)
                    {
                        Load();
                    }
                    return manga;
                }
            }
        }

        public static MangaEntry Find(string id)
        {
            return Manga.FirstOrDefault(m => string.Equals(m.Id, id, StringComparison.OrdinalIgnoreCase));
        }

        public static List<MangaEntry> Search(string keyword)
        {
            keyword = (keyword ?? "").Trim();
            return Manga.Where(m => m.Name.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0
                || (m.AltName ?? "").IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
        }

        public static void AddChapter(string id, ChapterEntry c)
        {
            lock (sync)
            {
                Find(id).Chapters.Add(c);
            }
        }

        public static void Reset()
        {
            lock (sync)
            {
                Load();
            }
        }

        private static void Load()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(Catalogue).Assembly.Location), "catalogue.xml");
            if (!File.Exists(file))
            {
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.xml");
            }
            using (FileStream fs = File.OpenRead(file))
            {
                manga = ((CatalogueFile)new XmlSerializer(typeof(CatalogueFile)).Deserialize(fs)).Manga;
            }
        }
    }
}
