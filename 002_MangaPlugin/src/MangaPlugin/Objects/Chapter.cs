/*
 * Holds one chapter's scraped details and page image addresses; the two-argument constructor sets
 * only the site and address, leaving the other fields empty until a plugin's GetChapter fills
 * them.
 */
using System;
using System.Collections.Generic;

namespace MangaPluginLib.Objects
{
    [Serializable()]
    public class Chapter
    {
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
        /// <summary>
        /// Binary serialization skips this list, so a deserialized Chapter has a null list rather
        /// than an empty one.
        /// </summary>
        [NonSerialized()]
        public List<string> IMG_LIST = new List<string>();

        public Chapter()
        {
        }

        public Chapter(string WEBSITE, String URL)
        {
            this.WEBSITE = WEBSITE;
            this.URL = URL;
        }

    }
}
