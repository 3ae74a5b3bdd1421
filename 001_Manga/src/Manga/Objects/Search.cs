/*
 * A serializable search hit or detected link: the website it belongs to, a name, a URL, and
 * whether it points to a whole manga or to one chapter.
 */
using System;

namespace Manga.Objects
{
    [Serializable]
    public class Search
    {
        /// <summary>
        /// Explicit values keep the numbers fixed for serialized instances.
        /// </summary>
        public enum SEARCH_TYPE
        {
            MANGA = 0,
            MANGA_CHAPTER = 1
        }

        /// <summary>
        /// A hit is a whole manga unless the four-argument constructor says otherwise.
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
