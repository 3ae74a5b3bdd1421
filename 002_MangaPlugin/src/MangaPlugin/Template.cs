/*
 * Base class for a site plugin, where subclasses implement detection, listing, search, manga
 * lookup and chapter scraping. The base class joins GetMangaInfo and GetChapter into an update
 * pass. GetUpdateManga rebuilds a MangaInfo's chapter list from a fresh lookup and fetches each
 * chapter in list order. It stops at the one recorded in URL_LAST_CHAPTER, so only chapters listed
 * before it are collected.
 */
using MangaPluginLib.Objects;
using System;
using System.Collections.Generic;

namespace MangaPluginLib
{
    public abstract class Template
    {
        public string WEBSITE_NAME = "";
        public string WEBSITE_URL = "";
        public string GROUP = "";
        public string LANGUAGE = "";
        public string DESCRIPTION = "";

        public Template(string WEBSITE_NAME, string WEBSITE_URL, string GROUP, string LANGUAGE, string DESCRIPTION)
        {
            this.WEBSITE_NAME = WEBSITE_NAME;
            this.WEBSITE_URL = WEBSITE_URL;
            this.GROUP = GROUP;
            this.LANGUAGE = LANGUAGE;
            this.DESCRIPTION = DESCRIPTION;
        }

        /// <summary>
        /// Any exception clears the chapter list, so a failed update leaves info with no chapters
        /// rather than a partial set; the fresh lookup uses only WEBSITE, NAME and URL.
        /// </summary>
        public void GetUpdateManga(ref MangaInfo info)
        {
            try {
                info.CHAPTER = new List<Chapter>();

                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo m = GetMangaInfo(search);

                foreach (var c in m.CHAPTER)
                {
                    Chapter chap = c;
                    // When URL_LAST_CHAPTER matches no listed chapter, every chapter is fetched
                    // and added.
                    if (chap.URL == info.URL_LAST_CHAPTER)
                    {
                        break;
                    }
                    
                    // The loop variable can't be passed by ref, so the reference is copied into
                    // chap, which GetChapter may fill in or replace.
                    GetChapter(ref chap);
                    info.CHAPTER.Add(chap);
                }
            } catch (Exception ex)
            {
                Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace);
                info.CHAPTER.Clear();
            }

        }

        public WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, false);
        }

        public abstract object Detect(string url);
        public abstract List<MangaInfo> GetMangaList();
        public abstract List<Search> Search(string keyword);
        public abstract MangaInfo GetMangaInfo(Search search);
        public abstract void GetChapter(ref Chapter chap);
    }
}
