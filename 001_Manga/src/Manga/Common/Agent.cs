/*
 * Routes manga operations to site classes found by reflection in the running assembly and calls
 * their static methods by name. A class counts as a site when its namespace contains "Website.";
 * most methods pick the one whose class name equals the requested site. Access is gated by
 * Option.WEBSITE_ALLOW, or Option.WEBSITE_SEARCH for searching, and the caller falls back to
 * Plugin when Option.LOAD_PLUGIN is set. Search is the only instance method, and it shares the
 * lists, keyword and total_secs fields with its worker threads. TestWebsite walks the site classes
 * and logs TEST, WARN and ERROR lines for each one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Web;
using Manga.Objects;



namespace Manga.Common
{
    /// <summary>
    /// Only Search and its thread worker use instance state, so each Search call overwrites the
    /// fields left by the previous one.
    /// </summary>
    public class Agent
    {
        /// <summary>
        /// Filled by the worker threads of Search, which append under a lock on this list. Search
        /// clears it at the start of each call and returns this same list, so a list a caller kept
        /// from an earlier call is cleared and refilled by the next one.
        /// </summary>
        public List<Search> lists = new List<Search>();
        /// <summary>
        /// Each worker thread reads this field, so Search has to assign it before starting the
        /// threads; otherwise the workers would search for the previous keyword.
        /// </summary>
        public string keyword = "";
        /// <summary>
        /// Wall-clock seconds of the last Search call, with the plugin search included.
        /// </summary>
        public double total_secs = 0;

        /// <summary>
        /// While this is true, TestWebsite waits before testing each next type, checking it every
        /// 100 ms; TestWebsite only reads it.
        /// </summary>
        public static bool run_test = false;
        /// <summary>
        /// arg must be a string. An empty string tests every type in a "Website." namespace; any
        /// other value limits the test to types whose full name contains it, e.g. "ENG" selects
        /// every class in a namespace path containing ENG.
        /// </summary>
        public static void TestWebsite(object arg)
        {
            string search_word = (string)arg;

            // The page limits of these site classes are 2 for the test run and are assigned again
            // after the loop.
            Website.ENG.BATOTO.LIMIT_PAGE = 2;
            Website.TH.Anity.LIMIT_PAGE = 2;
            Website.ENG.MangaEden.LIMIT_PAGE = 2;
            Website.ENG.MangaVolume.LIMIT_PAGE = 2;
            Website.HENG.PervEden.LIMIT_PAGE = 2;
            Website.HENG.EXHentaiGalleries.LIMIT_PAGE = 2;



            // Each type gets this many rounds of: random manga, GetMangaInfo, Detect on its URL,
            // random chapter, GetChapter, Detect on the chapter URL.
            int try_count = 3; // Try Detect 3 manga info

            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (Type type in assembly.GetTypes())
            {
                // A do-while loop, so every type costs at least one 100 ms sleep, even when
                // run_test is false.
                do
                {
                    System.Threading.Thread.Sleep(100);
                } while (run_test);

                // This namespace test is how every dispatcher in this class recognises site
                // classes.
                if (!type.Namespace.Contains("Website."))
                {
                    continue;
                }
                if (search_word != "")
                {
                    if (!type.FullName.Contains(search_word))
                    {
                        continue;
                    }
                }

                Console.WriteLine("===============================");
                Console.WriteLine("TEST: " + type.Name);

                // GetMangaList
                List<MangaInfo> mangaInfo = new List<MangaInfo>();
                // The method is invoked with a null target, so only a static GetMangaList works;
                // any failure is logged and the type is skipped.
                MethodInfo method = type.GetMethod("GetMangaList");
                if (method != null)
                {
                    Console.WriteLine("TEST: " + type.Name + ": [GetMangaList]");
                    try
                    {
                        mangaInfo = (List<MangaInfo>)method.Invoke(null, null);

                        Console.WriteLine("TEST: " + type.Name + ": GetMangaList : Found " + mangaInfo.Count);
                        // An empty list skips the whole type, including its Search test, because
                        // the rounds below index into this list.
                        if (mangaInfo.Count == 0)
                        {
                            Console.WriteLine("ERROR: " + type.Name + ": GetMangaList : 0");
                            continue;// if 0         
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("ERROR: " + type.Name + ": GetMangaList : " + ex.Message);
                        continue;
                    }
                }
                else
                {
                    Console.WriteLine("WARN: " + type.Name + ": GetMangaList : INVALID");
                    continue;
                }





                // GetMangaInfo
                Random r = new Random();
                int index = 0;
                for (int i = 0; i < try_count; i++)
                {
                    Console.WriteLine("-------------------------------");

                    // Next(0, Count) returns 0 to Count-1, and Count is at least 1 here. The same
                    // manga can be drawn in more than one round.
                    index = r.Next(0, mangaInfo.Count);
                    MangaInfo info = mangaInfo[index];

                    // Wraps the listed entry's site, name and URL into the Search argument that
                    // GetMangaInfo takes.
                    Search src = new Search(info.WEBSITE, info.NAME, info.URL);

                    method = type.GetMethod("GetMangaInfo");
                    if (method != null)
                    {
                        Console.WriteLine("TEST: " + type.Name + ": [GetMangaInfo] : " + info.URL);
                        try
                        {
                            object[] argv = { src };
                            // info is replaced by the fetched result, so the later steps of this
                            // round use its URL and chapter list.
                            info = (MangaInfo)method.Invoke(null, argv);

                            Console.WriteLine("TEST: " + type.Name + ": GetMangaInfo : " + info.NAME + " : Found " + info.CHAPTER.Count);
                            // A continue inside this for loop only ends the current round; the
                            // next round draws another manga.
                            if (info.CHAPTER.Count == 0)
                            {
                                Console.WriteLine("ERROR: " + type.Name + " : GetMangaInfo : 0");
                                continue;// if 0           
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("ERROR: " + type.Name + ": GetMangaInfo : " + ex.Message);
                            continue;
                        }
                    }
                    else
                    {
                        Console.WriteLine("WARN: " + type.Name + ": GetMangaInfo : INVALID");
                        continue;
                    }


                    // Detect
                    method = type.GetMethod("Detect");
                    if (method != null)
                    {
                        // urls is used only for the segment count printed below.
                        string[] urls = info.URL.Split('/');

                        Console.WriteLine("TEST: " + type.Name + ": [Detect][MangaInfo] : " + info.URL + "[" + urls.Length + "]");
                        try
                        {
                            object[] argv = { info.URL };
                            object detect = method.Invoke(null, argv);
                            // Detect on a manga URL passes only when it returns a Search. A null
                            // or any other type is logged, but the round still goes on to the
                            // chapter step.
                            if (detect == null)
                            {
                                Console.WriteLine("ERROR: " + type.Name + ": Detect : NULL");
                            }
                            else if (detect.GetType() == (typeof(Search)))
                            {
                                Console.WriteLine("TEST: " + type.Name + ": Detect : OK");
                            }
                            else
                            {
                                Console.WriteLine("ERROR: " + type.Name + ": Detect: " + detect.GetType());
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("ERROR: " + type.Name + ": Detect : " + ex.Message);
                        }
                    }
                    else
                    {
                        Console.WriteLine("WARN: " + type.Name + ": Detect : INVALID");
                    }




                    // GetChapter
                    index = r.Next(0, info.CHAPTER.Count);
                    // CHAPTER.Count is at least 1 here, because an empty chapter list ended the
                    // round above.
                    Chapter chap = info.CHAPTER[index];

                    method = type.GetMethod("GetChapter");
                    if (method != null)
                    {
                        Console.WriteLine("TEST: " + type.Name + ": [GetChapter] : " + chap.URL);
                        try
                        {
                            object[] argv = { chap };

                            // The return value is ignored; the outcome is read from chap.IMG_LIST
                            // after the call.
                            method.Invoke(null, argv);


                            Console.WriteLine("TEST: " + type.Name + ": GetChapter : " + chap.NAME + " : Found " + chap.IMG_LIST.Count);
                            if (chap.IMG_LIST.Count == 0)
                            {
                                Console.WriteLine("ERROR: " + type.Name + " : GetChapter : 0");
                                continue;// if 0           
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("ERROR: " + type.Name + ": GetChapter : " + ex.Message);
                            continue;
                        }
                    }
                    else
                    {
                        Console.WriteLine("WARN: " + type.Name + ": GetChapter : INVALID");
                        continue;
                    }

                    // Detect
                    method = type.GetMethod("Detect");
                    // The second Detect gets the chapter URL and passes only when it returns a
                    // Chapter.
                    if (method != null)
                    {
                        string[] urls = chap.URL.Split('/');

                        Console.WriteLine("TEST: " + type.Name + ": [Detect][MangaInfo] : " + chap.URL + "[" + urls.Length + "]");
                        try
                        {
                            object[] argv = { chap.URL };
                            object detect = method.Invoke(null, argv);
                            if (detect == null)
                            {
                                Console.WriteLine("ERROR: " + type.Name + ": Detect : NULL");
                            }
                            else if (detect.GetType() == (typeof(Chapter)))
                            {
                                Console.WriteLine("TEST: " + type.Name + ": Detect : OK");
                            }
                            else
                            {
                                Console.WriteLine("ERROR: " + type.Name + ": Detect : " + detect.GetType());
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("ERROR: " + type.Name + ": Detect : " + ex.Message);
                        }
                    }
                    else
                    {
                        Console.WriteLine("WARN: " + type.Name + ": Detect : INVALID");
                    }
                }

                // Search
                method = type.GetMethod("Search", new Type[] { typeof(string) });
                // The typed GetMethod picks the Search(string) overload. It runs once per type,
                // after all rounds, with a fixed keyword; zero hits is only a warning.
                if (method != null)
                {
                    Console.WriteLine("TEST: " + type.Name + ": [Search] 'love'");
                    try
                    {
                        object[] argv = { "love" };
                        List<Search> search = (List<Search>)method.Invoke(null, argv);

                        if (search.Count == 0)
                        {
                            Console.WriteLine("WARN: " + type.Name + ": Search Found : " + search.Count);
                        }
                        else
                        {
                            Console.WriteLine("TEST: " + type.Name + ": Search Found : " + search.Count);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("ERROR: " + type.Name + ": Search : " + ex.Message);
                    }
                }
                else
                {
                    Console.WriteLine("WARN: " + type.Name + ": Search : INVALID");
                }


                Console.WriteLine("TEST: " + type.Name + " : FINISH");
            }

            // The page limits are assigned again after every selected type has been tested.
            Website.ENG.BATOTO.LIMIT_PAGE = 9999;
            Website.TH.Anity.LIMIT_PAGE = 9999;
            Website.ENG.MangaEden.LIMIT_PAGE = 9999;
            Website.ENG.MangaVolume.LIMIT_PAGE = 9999;
            Website.HENG.PervEden.LIMIT_PAGE = 2;
            Website.HENG.EXHentaiGalleries.LIMIT_PAGE = 2;


            Console.WriteLine("TEST: FINISH");
        }

        public static List<WEB> GetWEBSITE()
        {
            // Whether plugin sites are included follows Option.LOAD_PLUGIN.
            return GetWEBSITE(Option.LOAD_PLUGIN);
        }
        /// <summary>
        /// Built-in sites come first, each built by a static GetWEB. Plugin sites follow only when
        /// load_plugin is true and their trimmed NAME equals no built-in NAME, e.g. a plugin named
        /// " Foo " is dropped when a built-in "Foo" exists. Only the plugin name is trimmed.
        /// </summary>
        public static List<WEB> GetWEBSITE(bool load_plugin)
        {
            List<WEB> websites = new List<WEB>();

            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.Namespace.Contains("Website."))
                {
                    continue;
                }

                MethodInfo method = type.GetMethod("GetWEB");
                if (method != null)
                {
                    // Types without a GetWEB method are left out of the list.
                    websites.Add((WEB)method.Invoke(null, null));
                }
            }

            if (load_plugin)
            {
                foreach (WEB web_plugin in Plugin.GetWEBSITE())
                {
                    bool is_found = false;
                    foreach (WEB web in websites)
                    {
                        if (web.NAME == web_plugin.NAME.Trim())
                        {
                            is_found = true;
                            break;
                        }
                    }
                    if (!is_found)
                    {
                        websites.Add(web_plugin);
                    }
                }
            }
            return websites;

        }
        /// <summary>
        /// Joins Option.WEBSITE_SEARCH with ", ". For "A" and "B" the builder holds "A, B, ", and
        /// removing the last two characters gives "A, B"; an empty setting gives "".
        /// </summary>
        public static string GetSearchWebsite()
        {
            StringBuilder website = new StringBuilder();
            foreach (string str in Option.WEBSITE_SEARCH)
            {
                website.Append(str);
                website.Append(", ");
            }
            if (website.Length > 2)
            {
                website.Remove(website.Length - 2, 2);
            }
            return website.ToString();
        }


        /// <summary>
        /// Calls GetMangaList on the built-in class whose Name equals website, but only when
        /// website is in Option.WEBSITE_ALLOW. If the site is not allowed, or no such class exists,
        /// the plugin answers when LOAD_PLUGIN is set; otherwise the result is an empty list.
        /// Exceptions from the site call are not caught here.
        /// </summary>
        public static List<MangaInfo> GetMangaList(string website)
        {
            List<MangaInfo> info = new List<MangaInfo>();

            if (Option.WEBSITE_ALLOW.Contains(website))
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                foreach (Type type in assembly.GetTypes())
                {
                    if (!type.Namespace.Contains("Website."))
                    {
                        continue;
                    }
                    if (type.Name == website)
                    {
                        MethodInfo method = type.GetMethod("GetMangaList");
                        if (method != null)
                        {
                            // The first matching class returns its list directly.
                            return (List<MangaInfo>)method.Invoke(null, null);
                        }
                    }
                }
            }
            if (Option.LOAD_PLUGIN)
            {
                return Plugin.GetMangaList(website);
            }

            return info;
        }

        /// <summary>
        /// Starts one thread per name in Option.WEBSITE_SEARCH, each running the private
        /// Search(object) overload, and waits for them all. It then adds plugin results on the
        /// calling thread. The order of results from different sites depends on which thread takes
        /// the lock first.
        /// </summary>
        public System.Collections.Generic.List<Search> Search(string keyword)
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            lists.Clear();
            this.keyword = keyword;
            int i = 0;
            System.Threading.Thread[] threads = new System.Threading.Thread[Option.WEBSITE_SEARCH.Count];

            foreach (string str in Option.WEBSITE_SEARCH)
            {
                // Thread takes a ParameterizedThreadStart here, so the method group binds to
                // Search(object), and the site name goes in through Start.
                threads[i] = new System.Threading.Thread(Search);
                threads[i].Start(str);
                i++;
            }

            // Checks every 100 ms until no thread is alive, so all site searches have finished
            // before the plugin results are added.
            while (true)
            {
                bool is_wait = false;
                for (i = 0; i < threads.Length; i++)
                {
                    if (threads[i].IsAlive)
                    {
                        is_wait = true;
                        break;
                    }
                }

                if (!is_wait)
                {
                    break;
                }
                System.Threading.Thread.Sleep(100);
            }


            // The worker threads have all ended by now, so the plugin results are added without
            // the lock.
            if (Option.LOAD_PLUGIN)
            {
                Plugin plugin = new Plugin();
                lists.AddRange(plugin.Search(keyword));
            }



            stopwatch.Stop();
            total_secs = stopwatch.Elapsed.TotalSeconds;
            return lists;
        }
        /// <summary>
        /// Worker for one site name. It ignores names not in Option.WEBSITE_SEARCH, finds the class
        /// by Name and calls its Search(string) with the shared keyword field. A failure is only
        /// logged, and that site adds no results.
        /// </summary>
        private void Search(object obj)
        {
            string website = (string)obj;
            if (Option.WEBSITE_SEARCH.Contains(website))
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                foreach (Type type in assembly.GetTypes())
                {
                    if (!type.Namespace.Contains("Website."))
                    {
                        continue;
                    }
                    if (type.Name == website)
                    {
                        MethodInfo method = type.GetMethod("Search", new Type[] { typeof(string) });
                        if (method != null)
                        {
                            try
                            {
                                object[] argv = { keyword };
                                List<Search> found = (List<Search>)method.Invoke(null, argv);
                                // Several workers append at once, and List<T> does not synchronise
                                // its own writes, so every AddRange goes through this lock.
                                lock (lists)
                                {
                                    lists.AddRange(found);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("ERROR: " + type.Name + ": Search : " + ex.Message);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Returns the result of the first class in a "Website." namespace that has a
        /// RemoveWatermark method, whatever site the file came from. The plugin is asked only when
        /// no built-in class has the method.
        /// </summary>
        public static bool RemoveWatermark(string filename)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.Namespace.Contains("Website."))
                {
                    continue;
                }
                MethodInfo method = type.GetMethod("RemoveWatermark");
                if (method != null)
                {
                    object[] argv = { filename };
                    return (bool)method.Invoke(null, argv);
                }
            }

            if (Option.LOAD_PLUGIN)
            {
                return Plugin.RemoveWatermark(filename);
            }
            return false;
        }


        /// <summary>
        /// Tries each site class's Detect in assembly type order, and the first non-null result
        /// wins. A site whose Detect accepts many URLs can therefore take them before later sites
        /// see them. Falls back to the plugin, otherwise returns null.
        /// </summary>
        public static object Detect(string url)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.Namespace.Contains("Website."))
                {
                    continue;
                }



                MethodInfo method = type.GetMethod("Detect");
                if (method != null)
                {
                    object[] argv = { url };
                    object success = method.Invoke(null, argv);

                    if (success != null)
                    {
                        return success;
                    }
                }
            }

            if (Option.LOAD_PLUGIN)
            {
                return Plugin.Detect(url);
            }
            return null;
        }


        /// <summary>
        /// Returns true when a built-in or plugin class produced the info, which then replaces
        /// info. If the site is not in WEBSITE_ALLOW, it returns false and leaves info unchanged.
        /// On an exception it writes the message to info.STATUS, with the stack trace in ULTIMATE
        /// releases, and returns false.
        /// </summary>
        public static bool GetMangaInfo(Search search, ref MangaInfo info)
        {
            if (Option.WEBSITE_ALLOW.Contains(search.WEBSITE))
            {

                try
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    foreach (Type type in assembly.GetTypes())
                    {
                        if (!type.Namespace.Contains("Website."))
                        {
                            continue;
                        }
                        if (type.Name == search.WEBSITE)
                        {
                            MethodInfo method = type.GetMethod("GetMangaInfo");
                            if (method != null)
                            {
                                object[] argv = { search};
                                info = (MangaInfo)method.Invoke(null, argv);
                                return true;
                            }
                        }
                    }
                    // Reached only when no built-in class matched; the plugin's result is returned
                    // as is. Without LOAD_PLUGIN the call ends in the final false.
                    if (Option.LOAD_PLUGIN)
                    {
                        return Plugin.GetMangaInfo(search, ref info);
                    }
                }
                catch (Exception ex)
                {
                    if (Option.RELEASE == Option.RELEASE_TYPE.ULTIMATE)
                    {
                        info.STATUS = "GetMangaInfo():" + ex.Message + ":" + ex.StackTrace;
                    }
                    else
                    {
                        info.STATUS = "GetMangaInfo():" + info.WEBSITE + ":" + ex.Message;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Success means the site put at least one image URL into chap.IMG_LIST. On an exception
        /// the message goes to chap.ERR_MSG, formatted the same way as the STATUS text in
        /// GetMangaInfo.
        /// </summary>
        public static bool GetChapter(ref Chapter chap)
        {
            if (Option.WEBSITE_ALLOW.Contains(chap.WEBSITE))
            {
                try
                {

                    Assembly assembly = Assembly.GetExecutingAssembly();
                    foreach (Type type in assembly.GetTypes())
                    {
                        if (!type.Namespace.Contains("Website."))
                        {
                            continue;
                        }
                        if (type.Name == chap.WEBSITE)
                        {
                            MethodInfo method = type.GetMethod("GetChapter");
                            if (method != null)
                            {
                                object[] argv = { chap };
                                // The site method fills chap in place through the argument array,
                                // and the result is read from chap.IMG_LIST afterwards.
                                method.Invoke(null, argv);

                                if (chap.IMG_LIST.Count > 0)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    if (Option.LOAD_PLUGIN)
                    {
                        return Plugin.GetChapter(ref chap);
                    }
                }
                catch (Exception ex)
                {
                    if (Option.RELEASE == Option.RELEASE_TYPE.ULTIMATE)
                    {
                        chap.ERR_MSG = "GetChapter():" + ex.Message + ":" + ex.StackTrace;
                    }
                    else
                    {
                        chap.ERR_MSG = "GetChapter():" + chap.WEBSITE + ":" + ex.Message;
                    }
                    return false;
                }
            }
            return false;
        }


        /// <summary>
        /// There is no catch here, so exceptions from the site call reach the caller. The plugin is
        /// used only when no built-in class with GetUpdateManga matched.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            if (Option.WEBSITE_ALLOW.Contains(info.WEBSITE))
            {

                Assembly assembly = Assembly.GetExecutingAssembly();
                foreach (Type type in assembly.GetTypes())
                {
                    if (!type.Namespace.Contains("Website."))
                    {
                        continue;
                    }
                    if (type.Name == info.WEBSITE)
                    {
                        MethodInfo method = type.GetMethod("GetUpdateManga");
                        if (method != null)
                        {
                            object[] argv = { info };

                            method.Invoke(null, argv);
                            return;
                        }
                    }
                }

                if (Option.LOAD_PLUGIN)
                {
                    Plugin.GetUpdateManga(ref info);
                }
            }
        }

        /// <summary>
        /// last_update must be a Chapter; a failed cast lands in the catch below. Any exception is
        /// shown through Utils.ShowError and yields an empty list, as does a name that matches
        /// nothing. The plugin is never consulted here.
        /// </summary>
        public static List<Chapter> GetLastUpdateManga(string website, object last_update)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                foreach (Type type in assembly.GetTypes())
                {
                    if (!type.Namespace.Contains("Website."))
                    {
                        continue;
                    }
                    if (type.Name == website)
                    {
                        MethodInfo method = type.GetMethod("GetLastUpdateManga");
                        if (method != null)
                        {
                            object[] argv = { (Chapter)last_update };

                            return (List<Chapter>)method.Invoke(null, argv);
                        }
                    }

                    // The names NekoPostM and NekoPostD route to NekoPost's manga and doujin
                    // methods. This check sits inside the loop, so it fires on the first type that
                    // passes the namespace filter.
                    if (("NekoPostM" == website))
                    {
                        return Website.TH.NekoPost.GetLastUpdateManga((Chapter)last_update);
                    }
                    else if (("NekoPostD" == website))
                    {
                        return Website.TH.NekoPost.GetLastUpdateDoujin((Chapter)last_update);
                    }
                }


            }
            catch (Exception ex)
            {
                Common.Utils.ShowError(ex.Message + "\n" + ex.StackTrace);
            }
            return new List<Chapter>();
        }

    }
}
