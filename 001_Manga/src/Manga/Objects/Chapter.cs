using System;
using System.Collections.Generic;
using Manga.Common;
using Manga.Controller;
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
        [NonSerialized]
        public List<Chapter> CHAPTER = new List<Chapter>();

        public MangaInfo() { }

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
            foreach (MangaPluginLib.Objects.Chapter kk in i.CHAPTER)
            {
                CHAPTER.Add(new Chapter(kk));
            }
        }
    }
}
