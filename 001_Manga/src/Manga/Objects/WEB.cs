/*
 * A serializable description of one supported website as a plugin reports it. GROUP and LANGUAGE
 * are typed object so they can hold the plugin's own enum values; Plugin.GetGroup and GetLanguage
 * compare them by ToString.
 */
using System;

namespace Manga.Objects
{
    [Serializable]
    public class WEB
    {
        public enum GROUP_TYPE { NONE, MANGA, HMANGA }
        public enum LANGUAGE_TYPE { NONE, ENG, THAI, MULTI }

        public string NAME = "";
        public string URL = "";
        public object GROUP = GROUP_TYPE.NONE;
        public object LANGUAGE = LANGUAGE_TYPE.NONE;
        public string DESCRIPTION = "";
        /// <summary>
        /// Defaults to true, but the constructor always overwrites it with the plugin's value.
        /// </summary>
        public bool LIMITED = true;

        public WEB(string NAME, string URL, object GROUP, object LANGUAGE, string DESCRIPTION, bool LIMITED)
        {
            this.NAME = NAME;
            this.URL = URL;
            this.GROUP = GROUP;
            this.LANGUAGE = LANGUAGE;
            this.DESCRIPTION = DESCRIPTION;
            this.LIMITED = LIMITED;
        }
    }
}
