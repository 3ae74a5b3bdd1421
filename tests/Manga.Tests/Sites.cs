// Test fixture: runs the websites' stand-in (MangaSites) in-process and points the program at it.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using Manga.Common;
using Xunit;

namespace Manga.Tests
{
    // Site tests share Option and the catalogue: they run one at a time in this collection.
    [CollectionDefinition("Sites", DisableParallelization = true)]
    public class SitesCollection
    {
    }

    public static class Sites
    {
        private static readonly object sync = new object();
        private static int port;

        public static int Start()
        {
            lock (sync)
            {
                // A port of 0 means not started yet; the lock makes two first calls start only one
                // server.
                if (port != 0)
                {
                    return port;
                }
                // Mono's System.Web takes over the configuration system the first time HttpUtility runs, and
                // AppSettings goes empty: the program reads its config once at start, a test host many times
                FieldInfo system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
                // Reading a setting first loads the configuration, so the object saved next is the
                // loaded one. The HttpUtility calls then run the takeover, and the saved object is
                // put back over it.
                string unused = System.Configuration.ConfigurationManager.AppSettings["SAVE_PATH"];
                object config = system.GetValue(null);
                System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.HtmlDecode("&amp;"));
                system.SetValue(null, config);
                port = MangaSites.Server.Start(0);
                Option.USE_PROXY = true;
                Option.PROXY_HOST = "127.0.0.1";
                Option.PROXY_PORT = port;
                Option.PROXY_USER = "";
                Option.PROXY_PASSWORD = "";
                WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
                Utils.CheckUsers();
                // A fresh folder for each process, so files saved by earlier runs are never seen.
                Option.SAVE_PATH = Path.Combine(Path.GetTempPath(), "MangaTests_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Option.SAVE_PATH);
                return port;
            }
        }
    }
}
