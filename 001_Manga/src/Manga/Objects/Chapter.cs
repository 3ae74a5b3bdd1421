/*
 * Defines the two serializable records that the site scrapers and the rest of the program pass
 * around: one for a series and one for a chapter. Each has a constructor that converts the plugin
 * library's record of the same name into it. MangaInfo holds series metadata as plain strings and
 * owns a list of Chapter objects. Chapter holds per-chapter download state, naming fields and the
 * image URL of each of its pages.
 */
using System;
using System.Collections.Generic;
using Manga.Common;
using Manga.Objects;
using Chilkat;
using HtmlAgilityPack;
using MangaPluginLib.Objects;

namespace Manga.Objects
{
    [Serializable]
    public class MangaInfo
    {
        public enum FOLLOW_STATUS_TYPE { FOLLOW = 0, NOT_FOLLOW = 1 }

        public FOLLOW_STATUS_TYPE FOLLOW_STATUS = FOLLOW_STATUS_TYPE.NOT_FOLLOW;
        public string WEBSITE = "";
        public string URL = "";
        public string URL_LAST_CHAPTER = "";
        public string TOTAL_CHAPTER = "";
        public string NAME = "";
        public string ALT_NAME = "";
        public string AUTHOR = "";
        public string ARTIST = "";
        public string GENRES = "";
        public string TYPE = "";
        public string STATUS = "";
        public string DESCRIPTION = "";
        public string IMG_URL = "";
        /// <summary>
        /// Kept out of serialization, so a restored MangaInfo carries no chapters. With the runtime
        /// formatters the field comes back null rather than an empty list, because field
        /// initializers do not run on deserialization.
        /// </summary>
        [NonSerialized]
        public List<Chapter> CHAPTER = new List<Chapter>();

        public MangaInfo() { }

        /// <summary>
        /// Copies the plugin record's metadata and converts each of its chapters one by one;
        /// FOLLOW_STATUS is not copied and stays NOT_FOLLOW.
        /// </summary>
        public MangaInfo(MangaPluginLib.Objects.MangaInfo i)
        {
            this.WEBSITE = i.WEBSITE;
            this.URL = i.URL;
            this.URL_LAST_CHAPTER = i.URL_LAST_CHAPTER;
            this.TOTAL_CHAPTER = i.TOTAL_CHAPTER;
            this.NAME = i.NAME;
            this.ALT_NAME = i.ALT_NAME;
            this.AUTHOR = i.AUTHOR;
            this.ARTIST = i.ARTIST;
            this.GENRES = i.GENRES;
            this.TYPE = i.TYPE;
            this.STATUS = i.STATUS;
            this.DESCRIPTION = i.DESCRIPTION;
            this.IMG_URL = i.IMG_URL;
            foreach (MangaPluginLib.Objects.Chapter c in i.CHAPTER)
            {
                CHAPTER.Add(new Chapter(c));
            }
        }
    }

    [Serializable]
    public class Chapter
    {
        public enum Status { NEW, QUEUE, WAIT, DOWNLOAD, CANCEL, ERROR, FINISH, FINISH_ZIP }

        public Status STATUS = Status.NEW;
        public string WEBSITE = "";
        public string NAME = "";
        public string ERR_MSG = "";
        public string URL_DIRECT = "";
        public string URL = "";
        public string TITLE = "";
        public string GROUP = "";
        public string LANGUAGE = "";
        public string CONTRIBUTOR = "";
        public string DATE = "";
        public string SAVE_PATH = "";
        public string ZIP_FILENAME = "";
        public string KEYWORD = "";
        public bool EMAIL = false;
        public List<string> IMG_LIST = new List<string>();

        public Chapter() { }

        /// <summary>
        /// Used by the Detect methods for a pasted link; every other field keeps its empty default
        /// until scraping fills it.
        /// </summary>
        public Chapter(string WEBSITE, string URL)
        {
            this.WEBSITE = WEBSITE;
            this.URL = URL;
        }

        /// <summary>
        /// Copies only the scraped fields; STATUS, SAVE_PATH, ZIP_FILENAME, KEYWORD and EMAIL keep
        /// their defaults, so a converted chapter starts as NEW.
        /// </summary>
        public Chapter(MangaPluginLib.Objects.Chapter c)
        {
            this.WEBSITE = c.WEBSITE;
            this.NAME = c.NAME;
            this.ERR_MSG = c.ERR_MSG;
            this.URL_DIRECT = c.URL_DIRECT;
            this.URL = c.URL;
            this.TITLE = c.TITLE;
            this.GROUP = c.GROUP;
            this.LANGUAGE = c.LANGUAGE;
            this.CONTRIBUTOR = c.CONTRIBUTOR;
            this.DATE = c.DATE;
            // Builds a new list from the source's URLs, so adding to or clearing either chapter's
            // list leaves the other untouched.
            this.IMG_LIST = new List<string>(c.IMG_LIST);
        }
    }
}
