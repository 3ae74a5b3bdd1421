/*
 * Connects the program to website plugins. Each assembly listed in Option.WEBSITE_PLUGIN is
 * loaded, and each concrete Template type in a namespace containing ".Website" is instantiated.
 * Public methods find a template by WEBSITE_NAME, call it, and convert the plugin library's WEB,
 * Search, Chapter and MangaInfo objects to and from this program's own types. GetTemplates runs
 * again on every public call, so each call loads the assemblies again and works on fresh template
 * instances; no template state carries over between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Manga.Objects;
using MangaPluginLib;

namespace Manga.Common
{
    public class Plugin
    {
        /// <summary>
        /// A plugin that fails to load is logged with an "ERROR:" prefix and skipped, so the
        /// remaining plugins still load. Templates already taken from a failing assembly stay in
        /// the list.
        /// </summary>
        private static List<Template> GetTemplates()
        {
            List<Template> templates = new List<Template>();
            foreach (PluginInfo info in Option.WEBSITE_PLUGIN)
            {
                try
                {
                    Assembly asm = Assembly.LoadFrom(info.file);
                    foreach (Type t in asm.GetTypes())
                    {
                        if (t.Namespace != null && t.Namespace.Contains(".Website") && !t.IsAbstract && typeof(Template).IsAssignableFrom(t))
                        {
                            templates.Add((Template)Activator.CreateInstance(t));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("ERROR: Plugin:" + info.file + ":" + ex.Message);
                }
            }
            return templates;
        }

        /// <summary>
        /// Returns the first template whose WEBSITE_NAME matches exactly, or null; the callers test
        /// for null.
        /// </summary>
        private static Template GetTemplate(string website)
        {
            foreach (Template t in GetTemplates())
            {
                if (t.WEBSITE_NAME == website)
                {
                    return t;
                }
            }
            return null;
        }

        private static WEB ToWEB(MangaPluginLib.Objects.WEB w)
        {
            return new WEB(w.NAME, w.URL, w.GROUP, w.LANGUAGE, w.DESCRIPTION, w.LIMITED);
        }

        private static Search ToSearch(MangaPluginLib.Objects.Search s)
        {
            // Only the plugin's CHAPTER type maps to MANGA_CHAPTER; any other type becomes MANGA.
            return new Search(s.WEBSITE, s.NAME, s.URL, s.TYPE == MangaPluginLib.Objects.Search.SEARCH_TYPE.CHAPTER ? Manga.Objects.Search.SEARCH_TYPE.MANGA_CHAPTER : Manga.Objects.Search.SEARCH_TYPE.MANGA);
        }

        /// <summary>
        /// Copies only the fields the plugin needs as input. Image lists and error text come back
        /// through GetChapter.
        /// </summary>
        private static MangaPluginLib.Objects.Chapter ToPluginChapter(Chapter c)
        {
            MangaPluginLib.Objects.Chapter chap = new MangaPluginLib.Objects.Chapter(c.WEBSITE, c.URL);
            chap.NAME = c.NAME;
            chap.TITLE = c.TITLE;
            chap.URL_DIRECT = c.URL_DIRECT;
            return chap;
        }

        public static List<WEB> GetWEBSITE()
        {
            List<WEB> websites = new List<WEB>();
            foreach (Template t in GetTemplates())
            {
                websites.Add(ToWEB(t.GetWEB()));
            }
            return websites;
        }

        /// <summary>
        /// Distinct ToString values in order of first appearance: ENG, THAI, ENG gives ENG, THAI.
        /// LANGUAGE is an object, so the text is that of whatever value the plugin supplied.
        /// </summary>
        public static List<string> GetLanguage()
        {
            List<string> languages = new List<string>();
            foreach (WEB w in GetWEBSITE())
            {
                if (!languages.Contains(w.LANGUAGE.ToString()))
                {
                    languages.Add(w.LANGUAGE.ToString());
                }
            }
            return languages;
        }

        public static List<string> GetGroup()
        {
            List<string> groups = new List<string>();
            foreach (WEB w in GetWEBSITE())
            {
                if (!groups.Contains(w.GROUP.ToString()))
                {
                    groups.Add(w.GROUP.ToString());
                }
            }
            return groups;
        }

        public static List<MangaInfo> GetMangaList(string website)
        {
            List<MangaInfo> list = new List<MangaInfo>();
            Template t = GetTemplate(website);
            if (t != null)
            {
                foreach (MangaPluginLib.Objects.MangaInfo i in t.GetMangaList())
                {
                    list.Add(new MangaInfo(i));
                }
            }
            return list;
        }

        /// <summary>
        /// Queries only templates whose name is in Option.WEBSITE_SEARCH, and joins their results
        /// in template order.
        /// </summary>
        public List<Search> Search(string keyword)
        {
            List<Search> list = new List<Search>();
            foreach (Template t in GetTemplates())
            {
                if (Option.WEBSITE_SEARCH.Contains(t.WEBSITE_NAME))
                {
                    foreach (MangaPluginLib.Objects.Search s in t.Search(keyword))
                    {
                        list.Add(ToSearch(s));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The first template that recognizes the URL wins. A Search result comes back as Search
        /// and a Chapter as Chapter. Any other result, including null, moves on to the next
        /// template, and null is returned when none match.
        /// </summary>
        public static object Detect(string url)
        {
            foreach (Template t in GetTemplates())
            {
                object found = t.Detect(url);
                if (found is MangaPluginLib.Objects.Search)
                {
                    return ToSearch((MangaPluginLib.Objects.Search)found);
                }
                if (found is MangaPluginLib.Objects.Chapter)
                {
                    return new Chapter((MangaPluginLib.Objects.Chapter)found);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false only when no template matches the website; otherwise info is replaced by a
        /// new MangaInfo built from the plugin's result.
        /// </summary>
        public static bool GetMangaInfo(Search search, ref MangaInfo info)
        {
            Template t = GetTemplate(search.WEBSITE);
            if (t == null)
            {
                return false;
            }
            info = new MangaInfo(t.GetMangaInfo(new MangaPluginLib.Objects.Search(search.WEBSITE, search.NAME, search.URL)));
            return true;
        }

        /// <summary>
        /// Results are copied back into the caller's chapter. Success means the plugin produced at
        /// least one image URL, and ERR_MSG carries its message otherwise.
        /// </summary>
        public static bool GetChapter(ref Chapter chap)
        {
            Template t = GetTemplate(chap.WEBSITE);
            if (t == null)
            {
                return false;
            }
            MangaPluginLib.Objects.Chapter c = ToPluginChapter(chap);
            t.GetChapter(ref c);
            chap.NAME = c.NAME;
            chap.TITLE = c.TITLE;
            chap.ERR_MSG = c.ERR_MSG;
            // A new list built from the plugin's images, held apart from the plugin's own list
            // object.
            chap.IMG_LIST = new List<string>(c.IMG_LIST);
            return chap.IMG_LIST.Count > 0;
        }

        /// <summary>
        /// Leaves info untouched when no template matches. Otherwise CHAPTER is replaced as a whole
        /// by the chapters the plugin returns.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            Template t = GetTemplate(info.WEBSITE);
            if (t == null)
            {
                return;
            }
            MangaPluginLib.Objects.MangaInfo i = new MangaPluginLib.Objects.MangaInfo();
            i.WEBSITE = info.WEBSITE;
            i.NAME = info.NAME;
            i.URL = info.URL;
            i.URL_LAST_CHAPTER = info.URL_LAST_CHAPTER;
            t.GetUpdateManga(ref i);
            info.CHAPTER = new List<Chapter>();
            foreach (MangaPluginLib.Objects.Chapter c in i.CHAPTER)
            {
                info.CHAPTER.Add(new Chapter(c));
            }
        }

        /// <summary>
        /// Looked up by reflection on each template's concrete type. The first template that has a
        /// RemoveWatermark(string) handles the file, whatever its website; false is returned when
        /// none has one.
        /// </summary>
        public static bool RemoveWatermark(string filename)
        {
            foreach (Template t in GetTemplates())
            {
                MethodInfo method = t.GetType().GetMethod("RemoveWatermark", new Type[] { typeof(string) });
                if (method != null)
                {
                    return (bool)method.Invoke(t, new object[] { filename });
                }
            }
            return false;
        }
    }
}
