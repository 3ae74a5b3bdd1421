/*
 * Identifies a manga or chapter by site, title and address, either as a search result or as a
 * lookup key for GetMangaInfo.
 */
using System;

namespace MangaPluginLib.Objects
{
    [Serializable()]
    public class Search
    {
        public enum SEARCH_TYPE
        {
            CHAPTER = 0,
            MANGA = 1
        }

        /// <summary>
        /// Defaults to MANGA, so the constructors that take no type argument produce manga entries.
        /// </summary>
        public SEARCH_TYPE TYPE = SEARCH_TYPE.MANGA;
        public string WEBSITE = "";
        public string NAME = "";
        public string URL = "";

        public Search()
        {

        }

        public Search(string WEBSITE, string NAME, string URL)
        {
            this.WEBSITE = WEBSITE;
            this.NAME = NAME;
            this.URL = URL;
        }

        public Search(string WEBSITE, string NAME, string URL, SEARCH_TYPE TYPE)
        {
            this.WEBSITE = WEBSITE;
            this.NAME = NAME;
            this.URL = URL;
            this.TYPE = TYPE;
        }
    }
}
