/*
 * Describes a supported site; Template.GetWEB builds one from a plugin's fields and passes false
 * for LIMITED, overriding the field's default of true.
 */
using System;

namespace MangaPluginLib.Objects
{
    [Serializable()]
    public class WEB
    {
        public string NAME = "";
        public string URL = "";
        public string GROUP = "";
        public string LANGUAGE = "";
        public string DESCRIPTION = "";
        public bool LIMITED = true;

        public WEB(string NAME, string URL, string GROUP, string LANGUAGE, string DESCRIPTION, bool LIMITED)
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
