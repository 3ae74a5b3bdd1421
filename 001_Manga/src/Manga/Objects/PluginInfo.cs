/*
 * Serializable record of plugin metadata: string fields that start empty and an untyped list of
 * websites that starts empty.
 */
using System;
using System.Collections;

namespace Manga.Objects
{
    [Serializable]
    public class PluginInfo
    {
        public string file = "";
        public string name = "";
        public string version = "";
        public string by = "";
        public string comment = "";
        public ArrayList website = new ArrayList();
    }
   
}
