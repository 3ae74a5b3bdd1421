/*
 * Holds one manga's scraped details as strings plus its chapter list; Template.GetUpdateManga
 * compares URL_LAST_CHAPTER with freshly fetched chapters to decide where to stop.
 */
using System;
using System.Collections.Generic;

namespace MangaPluginLib.Objects
{
    [Serializable()]
    public class MangaInfo
    {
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
        /// Serialization skips the chapter list, so it comes back null after deserializing.
        /// </summary>
        [NonSerialized()]
        public List<Chapter> CHAPTER = new List<Chapter>();
    }
}
