/*
 * Holds the application's settings as public static fields that any code can read or overwrite
 * directly. The groups are contact and version data, machine and licence values, status messages
 * and links, download and alert preferences, email and proxy settings, and form endpoints. Every
 * field starts with a compiled-in default. LoadConfig then overwrites a subset of them from the
 * appSettings section of the configuration file, so anything read before it runs sees the
 * defaults. Fields that LoadConfig does not assign, such as UPDATE_LEVEL, the website lists and
 * the file names, keep their defaults unless other code sets them.
 */
using System;
using System.Collections;
using System.Configuration;

namespace Manga.Common
{
    public class Option
    {
        public enum RELEASE_TYPE
        {
            LIMITED,
            FULL,
            ULTIMATE,
            OPEN
        }

        //------------------Contact-------------------

        public static string EMAIL = "contact@example.com";


        //------------------Version-------------------

        public static string VERSION = "2556-08-17";

        /// <summary>
        /// Current release tier; LoadConfig leaves it at LIMITED, so any other tier comes from
        /// assignment elsewhere.
        /// </summary>
        public static RELEASE_TYPE RELEASE = RELEASE_TYPE.LIMITED;


        //------------------Serial Key-------------------

        public static string IP = "";
        /// <summary>
        /// The machine and key values start empty and PASS and STAT_PASS start false; LoadConfig
        /// assigns none of them, so they stay this way until other code sets them.
        /// </summary>
        public static string IP_LOCAL = "";
        public static string MAC_ADDRESS = "";
        public static string COMPUTER_NAME = "";
        public static string OS_VERSION = "";
        public static string SERIAL = "";
        public static string USB_SERIAL = "";
        public static bool PASS = false;
        public static bool STAT_PASS = false;


        //------------------License Status-------------------

        public static string TITLE = "";
        public static string MESSAGE = "";
        /// <summary>
        /// ERR_MESSAGE starts as a dash, unlike the other status messages, which start empty.
        /// </summary>
        public static string ERR_MESSAGE = "-";
        public static string MSG_VERSION = "";
        public static string MSG_MAC_ADDRESS = "";
        public static string MSG_COMPUTER_NAME = "";
        public static string MSG_SERIAL = "";
        public static string MSG_USB_SERIAL = "";

        /// <summary>
        /// Version and link values start empty and are never read from configuration by LoadConfig.
        /// </summary>
        public static string LASTEST_VERSION = "";
        public static string LASTEST_VERSION_URL = "";
        public static string CHANGE_LOG_URL = "";
        public static string HELP_URL = "";
        public static string ADVERTISE_URL = "";
        public static string SITE_URL = "";

        //------------------Apps Configuration-------------------

        public static string USER_AGENT = "Mozilla/5.0 (Windows NT 6.1; Win64; x64; rv:16.0; .NET CLR 4.0.30319; ffco7) Gecko/20121026 Firefox/18.0";
        /// <summary>
        /// Unlock codes for the Chilkat components, held as literal strings and not read from
        /// configuration.
        /// </summary>
        public static string CHILKAT_SERIAL_HTML2XML = "CHILKAT_HTML2XML_UNLOCK_CODE";
        public static string CHILKAT_SERIAL_HTTP = "CHILKAT_HTTP_UNLOCK_CODE";
        public static string CHILKAT_SERIAL_ZIP = "CHILKAT_ZIP_UNLOCK_CODE";


        /// <summary>
        /// WIDTH and DISABLE_ALERT keep these defaults, because LoadConfig does not assign them.
        /// </summary>
        public static int WIDTH = 750;
        public static bool DISABLE_ALERT = false;

        /// <summary>
        /// Of the numeric limits, LoadConfig only reloads MAX_DOWNLOAD and MAX_RETRY, so these caps
        /// keep their compiled values.
        /// </summary>
        public static int MAX_EMAIL = 1;
        public static int MAX_WAIT_DOWNLOAD = 50;

        public static int MAX_FOLLOW = 2;
        public static int MAX_SEARCH = 2;
        public static int MAX_DETECT = 2;
        public static int MAX_PLUGIN = 1;

        public static string MAIN_APP = "Manga";
        public static string UPDATE_APP = "MangaUpdate.exe";

        /// <summary>
        /// [ID] and [AMOUNT] are literal tokens meant to be replaced by string substitution before
        /// the link is used.
        /// </summary>
        public static string PAYPAL_URL = "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=[ID]&amount=[AMOUNT]";
        public static string ID = "";


        public static string TEMP_PATH = @"C:\Temp\";
        public static string DOWNLOAD_LIST_FILENAME = @"Save.xml";
        public static string SEARCH_LIST_FILENAME = @"Search.xml";

        public static string WEBSITE_MANGALIST_FILENAME = "MangaList";
        public static string WEBSITE_SEARCH_FILENAME = "Search";
        public static string WEBSITE_DETECT_FILENAME = "Detect";
        public static string WEBSITE_PLUGIN_FILENAME = "Plugin";
        public static string UPDATE_LIST_FILENAME = "Update";
        public static string FOLLOW_LIST_FILENAME = "Follow";

        /// <summary>
        /// These collections are created once, when the type initializes, and start empty;
        /// LoadConfig does not fill them, so other code adds to and reads the same shared
        /// instances.
        /// </summary>
        public static ArrayList WEBSITE_ALLOW = new ArrayList();
        public static Hashtable WEBSITE_DESC = new Hashtable();

        public static ArrayList WEBSITE_MANGALIST = new ArrayList();
        public static ArrayList WEBSITE_SEARCH = new ArrayList();
        public static ArrayList WEBSITE_DETECT = new ArrayList();
        public static ArrayList WEBSITE_PLUGIN = new ArrayList();

        /// <summary>
        /// The values from here down are in effect until LoadConfig replaces them with the matching
        /// appSettings keys.
        /// </summary>
        public static string SAVE_PATH = @"C:\Manga";
        public static bool AUTO_DETECT_CLIPBOARD = true;
        public static bool MINIMIZE_TO_TRAY = true;
        public static bool CONFIRM_EXIT = true;
        public static bool SAVE_SEARCH_LIST = false;
        public static bool SAVE_JOB_LIST = true;
        public static bool REMOVE_FINISH_JOB_ON_EXIT = true;
        public static bool CHECK_VERSION_UPDATE = true;

        public static bool LOAD_PLUGIN = true;

        public static int MAX_DOWNLOAD = 1;
        public static int MAX_RETRY = 3;
        public static bool RESUME_DOWNLOAD = true;
        public static bool ZIP = true;

        public static bool ALERT_DOWNLOAD_MSG = true;
        public static bool ALERT_DOWNLOAD_SOUND = true;

        public static bool REMOVE_MANGAFOX_WATERMARK = false;

        /// <summary>
        /// UPDATE_LEVEL is not read from configuration, while UPDATE_MINS is.
        /// </summary>
        public static int UPDATE_LEVEL = 3;
        public static int UPDATE_MINS = 15;

        public static bool AUTO_UPDATE = true;
        public static bool ALERT_UPDATE_MSG = true;
        public static bool ALERT_UPDATE_SOUND = true;

        public static bool ALERT_EMAIL_FLAG = false;
        public static bool ALERT_EMAIL_SEND_DL_FLAG = false;
        public static string ALERT_EMAIL = "";
        public static string ALERT_EMAIL_SMTP_HOST = "";
        public static string ALERT_EMAIL_SMTP_PORT = "";
        public static string ALERT_EMAIL_SMTP_USER = "";
        public static string ALERT_EMAIL_SMTP_PASSWORD = "";
        public static bool ALERT_EMAIL_SMTP_SSL = true;

        public static bool USE_PROXY = false;
        public static string PROXY_HOST = "";
        /// <summary>
        /// LoadConfig replaces this default: a blank PROXY_PORT setting gives 0, not 8080.
        /// </summary>
        public static int PROXY_PORT = 8080;
        public static string PROXY_USER = "";
        public static string PROXY_PASSWORD = "";

        //------------------URL-------------------
        //Document ID
        public static string URL_DOC = "https://docs.google.com/document/d/DOCUMENT_ID/edit?usp=sharing";

        //Statistic FormID
        public static string URL_STAT = "https://docs.google.com/forms/d/STAT_FORM_ID/formResponse";

        //Report FormID
        public static string URL_DONATE = "https://docs.google.com/forms/d/DONATE_FORM_ID/formResponse";
        public static string URL_DONATE_REPORT = "https://docs.google.com/forms/d/DONATE_REPORT_FORM_ID/formResponse";
        public static string URL_SUGGESTION = "https://docs.google.com/forms/d/SUGGESTION_FORM_ID/formResponse";
        public static string URL_BUG_REPORT = "https://docs.google.com/forms/d/BUG_REPORT_FORM_ID/formResponse";

        //------------------Function------------------

        public static void LoadConfig()
        {
            // Each read indexes AppSettings by key, and a missing key yields null. The ToString
            // calls then throw NullReferenceException and loading stops partway, so later fields
            // keep their previous values.
            SAVE_PATH = ConfigurationManager.AppSettings["SAVE_PATH"].ToString();
            // Convert.ToBoolean returns false for a null (missing) setting and throws
            // FormatException for any text other than true or false, ignoring case.
            AUTO_DETECT_CLIPBOARD = Convert.ToBoolean(ConfigurationManager.AppSettings["AUTO_DETECT_CLIPBOARD"]);
            MINIMIZE_TO_TRAY = Convert.ToBoolean(ConfigurationManager.AppSettings["MINIMIZE_TO_TRAY"]);
            CONFIRM_EXIT = Convert.ToBoolean(ConfigurationManager.AppSettings["CONFIRM_EXIT"]);
            SAVE_SEARCH_LIST = Convert.ToBoolean(ConfigurationManager.AppSettings["SAVE_SEARCH_LIST"]);
            SAVE_JOB_LIST = Convert.ToBoolean(ConfigurationManager.AppSettings["SAVE_JOB_LIST"]);
            REMOVE_FINISH_JOB_ON_EXIT = Convert.ToBoolean(ConfigurationManager.AppSettings["REMOVE_FINISH_JOB_ON_EXIT"]);
            CHECK_VERSION_UPDATE = Convert.ToBoolean(ConfigurationManager.AppSettings["CHECK_VERSION_UPDATE"]);            

            // Convert.ToInt16 gives 0 for a missing key and throws OverflowException above 32767;
            // the short result widens into the int field. For example, "3" gives MAX_DOWNLOAD 3.
            MAX_DOWNLOAD = Convert.ToInt16(ConfigurationManager.AppSettings["MAX_DOWNLOAD"]);
            MAX_RETRY = Convert.ToInt16(ConfigurationManager.AppSettings["MAX_RETRY"]);
            RESUME_DOWNLOAD = Convert.ToBoolean(ConfigurationManager.AppSettings["RESUME_DOWNLOAD"]);
            ZIP = Convert.ToBoolean(ConfigurationManager.AppSettings["ZIP"]);

            ALERT_DOWNLOAD_MSG = Convert.ToBoolean(ConfigurationManager.AppSettings["ALERT_DOWNLOAD_MSG"]);
            ALERT_DOWNLOAD_SOUND = Convert.ToBoolean(ConfigurationManager.AppSettings["ALERT_DOWNLOAD_SOUND"]);

            REMOVE_MANGAFOX_WATERMARK = Convert.ToBoolean(ConfigurationManager.AppSettings["REMOVE_MANGAFOX_WATERMARK"]);

            // Same Int16 rule: a missing key gives 0 minutes rather than the default of 15.
            UPDATE_MINS = Convert.ToInt16(ConfigurationManager.AppSettings["UPDATE_MINS"]);
            AUTO_UPDATE = Convert.ToBoolean(ConfigurationManager.AppSettings["AUTO_UPDATE"]);
            ALERT_UPDATE_MSG = Convert.ToBoolean(ConfigurationManager.AppSettings["ALERT_UPDATE_MSG"]);
            ALERT_UPDATE_SOUND = Convert.ToBoolean(ConfigurationManager.AppSettings["ALERT_UPDATE_SOUND"]);

            ALERT_EMAIL_FLAG = Convert.ToBoolean(ConfigurationManager.AppSettings["ALERT_EMAIL_FLAG"]);
            ALERT_EMAIL_SEND_DL_FLAG = Convert.ToBoolean(ConfigurationManager.AppSettings["ALERT_EMAIL_SEND_DL_FLAG"]);
            ALERT_EMAIL = ConfigurationManager.AppSettings["ALERT_EMAIL"].ToString();
            ALERT_EMAIL_SMTP_HOST = ConfigurationManager.AppSettings["ALERT_EMAIL_SMTP_HOST"].ToString();
            // The SMTP port stays a string here, unlike PROXY_PORT, which is converted to a
            // number.
            ALERT_EMAIL_SMTP_PORT = ConfigurationManager.AppSettings["ALERT_EMAIL_SMTP_PORT"].ToString();
            ALERT_EMAIL_SMTP_USER = ConfigurationManager.AppSettings["ALERT_EMAIL_SMTP_USER"].ToString();
            ALERT_EMAIL_SMTP_PASSWORD = ConfigurationManager.AppSettings["ALERT_EMAIL_SMTP_PASSWORD"].ToString();
            ALERT_EMAIL_SMTP_SSL = Convert.ToBoolean(ConfigurationManager.AppSettings["ALERT_EMAIL_SMTP_SSL"]);

            USE_PROXY = Convert.ToBoolean(ConfigurationManager.AppSettings["USE_PROXY"]);
            PROXY_HOST = ConfigurationManager.AppSettings["PROXY_HOST"].ToString();
            // Trim runs before the empty test, so a value of spaces also gives 0, while a missing
            // key makes Trim throw. For example, "3128" gives 3128, and "" gives 0 rather than the
            // 8080 default.
            PROXY_PORT = ConfigurationManager.AppSettings["PROXY_PORT"].Trim() == "" ? 0 : Convert.ToInt32(ConfigurationManager.AppSettings["PROXY_PORT"]);
            PROXY_USER = ConfigurationManager.AppSettings["PROXY_USER"].ToString();
            PROXY_PASSWORD = ConfigurationManager.AppSettings["PROXY_PASSWORD"].ToString();
        }
    }
}
