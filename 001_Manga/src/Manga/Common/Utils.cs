/*
 * Shared helpers built on the plugin library's Utils: machine identification and licence status,
 * usage statistics, HTTP calls that use the proxy settings in Option, zip and binary-serialization
 * file helpers, alert email, image helpers and message boxes. Most network helpers catch errors,
 * log a "WARN:" line to Console, and return "" or false. HTTPDownload and the file and
 * serialization helpers let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Manga.Objects;

namespace Manga.Common
{
    public class Utils : MangaPluginLib.Utils
    {
        // The websites read an <option> as an empty element, with its text as the next sibling.
        static Utils()
        {
            // HtmlNode.ElementsFlags is process-wide, so this setting applies to all HTML parsing
            // once the class is first used.
            HtmlAgilityPack.HtmlNode.ElementsFlags["option"] = HtmlAgilityPack.HtmlElementFlag.Empty;
        }

        //------------------Licence-------------------

        public static int CheckUsers()
        {
            // Fills Option with this machine's identity before the licence lookup.
            Option.COMPUTER_NAME = Environment.MachineName;
            Option.OS_VERSION = Environment.OSVersion.ToString();
            // Only the first non-loopback interface is used, because of the break at the end. Its
            // MAC becomes MAC_ADDRESS, and the last IPv4 unicast address on it becomes IP_LOCAL.
            // If every interface is loopback, both keep their earlier values.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                Option.MAC_ADDRESS = nic.GetPhysicalAddress().ToString();
                foreach (UnicastIPAddressInformation ip in nic.GetIPProperties().UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        Option.IP_LOCAL = ip.Address.ToString();
                    }
                }
                break;
            }
            // SERIAL is the UTF-8 text "machine name|MAC" encoded as Base64.
            Option.SERIAL = EncodeToBase64(Option.COMPUTER_NAME + "|" + Option.MAC_ADDRESS);

            // WEBSITE_ALLOW is rebuilt from scratch with the name of each website
            // Agent.GetWEBSITE(false) returns.
            Option.WEBSITE_ALLOW.Clear();
            foreach (WEB web in Agent.GetWEBSITE(false))
            {
                Option.WEBSITE_ALLOW.Add(web.NAME);
            }

            // The licence document lists the machines that have paid; this program has no key of its own.
            // A refused or unreachable licence server leaves the program LIMITED.
            string doc = HttpQuickGetStr(Option.URL_DOC);
            // Only whether the reply is empty is checked, and 1 is returned on every path.
            Option.ERR_MESSAGE = doc == "" ? "Licence server refused or unreachable" : "Licence not found";
            return 1;
        }

        public static void SubmitStat()
        {
            // Each value is URL-encoded, so an '&' or '=' in a machine name cannot split the form
            // body. STAT_PASS becomes true for any non-empty reply.
            string data = "IP_LOCAL=" + HttpUtility.UrlEncode(Option.IP_LOCAL)
                + "&MAC_ADDRESS=" + HttpUtility.UrlEncode(Option.MAC_ADDRESS)
                + "&COMPUTER_NAME=" + HttpUtility.UrlEncode(Option.COMPUTER_NAME)
                + "&OS_VERSION=" + HttpUtility.UrlEncode(Option.OS_VERSION)
                + "&SERIAL=" + HttpUtility.UrlEncode(Option.SERIAL)
                + "&VERSION=" + HttpUtility.UrlEncode(Option.VERSION);
            Option.STAT_PASS = HTTPPost(Option.URL_STAT, data) != "";
        }

        //------------------HTTP-------------------

        private static HttpWebRequest CreateRequest(string url)
        {
            // Every request built here uses the same user agent and, when enabled, the same
            // authenticated proxy.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = Option.USER_AGENT;
            if (Option.USE_PROXY)
            {
                WebProxy proxy = new WebProxy(Option.PROXY_HOST, Option.PROXY_PORT);
                proxy.Credentials = new NetworkCredential(Option.PROXY_USER, Option.PROXY_PASSWORD);
                req.Proxy = proxy;
            }
            return req;
        }

        /// <summary>
        /// StreamReader defaults to UTF-8 unless the body starts with a byte-order mark.
        /// </summary>
        private static string ReadText(HttpWebRequest req)
        {
            using (WebResponse response = req.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        public static string HttpQuickGetStr(string url)
        {
            try
            {
                return ReadText(CreateRequest(url));
            }
            catch (Exception ex)
            {
                Console.WriteLine("WARN: HttpQuickGetStr():" + ex.Message + ":" + url);
                return "";
            }
        }

        /// <summary>
        /// The caller keeps the Http object through ref. It is created on the first call, so
        /// cookies persist across later calls. keep_cookie only takes effect at creation, and later
        /// calls ignore it.
        /// </summary>
        public static string HttpQuickGetStr(string url, bool keep_cookie, ref Chilkat.Http http)
        {
            if (http == null)
            {
                http = new Chilkat.Http();
                http.UserAgent = Option.USER_AGENT;
                http.CookieDir = Option.SAVE_PATH + "\\Cookies";
                http.SendCookies = keep_cookie;
                http.SaveCookies = keep_cookie;
            }
            string html = http.QuickGetStr(url);
            // A null result from QuickGetStr is logged and turned into "", matching the other
            // overload.
            if (html == null)
            {
                Console.WriteLine("WARN: HttpQuickGetStr():" + url);
                return "";
            }
            return html;
        }

        /// <summary>
        /// Hides the base single-argument version and passes Option's proxy settings to the base
        /// six-argument overload.
        /// </summary>
        public static new string HttpWebRequest(string url)
        {
            return HttpWebRequest(url, Option.USE_PROXY, Option.PROXY_HOST, Option.PROXY_PORT.ToString(), Option.PROXY_USER, Option.PROXY_PASSWORD);
        }

        public static string HTTPPost(string url, string data)
        {
            try
            {
                HttpWebRequest req = CreateRequest(url);
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(data);
                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                return ReadText(req);
            }
            catch (Exception ex)
            {
                Console.WriteLine("WARN: HTTPPost():" + ex.Message + ":" + url);
                return "";
            }
        }

        /// <summary>
        /// Uses a HEAD request, so the body is not downloaded. Any failure, such as a 404, counts
        /// as not an image.
        /// </summary>
        public static bool HTTPIsContentTypeImage(string url, string referer)
        {
            try
            {
                HttpWebRequest req = CreateRequest(url);
                req.Method = "HEAD";
                req.Referer = referer;
                using (WebResponse response = req.GetResponse())
                {
                    return response.ContentType.StartsWith("image");
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Exceptions reach the caller. Returns true only when at least one byte was written, and
        /// an empty file is left on disk otherwise.
        /// </summary>
        public static bool HTTPDownload(string url, string referer, string filename)
        {
            HttpWebRequest req = CreateRequest(url);
            req.Referer = referer;
            using (WebResponse response = req.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (FileStream file = File.Create(filename))
            {
                stream.CopyTo(file);
                return file.Length > 0;
            }
        }

        //------------------File-------------------

        public static void Zip(string folder, string zip_filename, string name)
        {
            // The archive is rebuilt rather than appended to. Each top-level file, with no
            // subfolders, goes under a folder named name: name "Ch1" and file "01.jpg" give entry
            // "Ch1/01.jpg".
            if (File.Exists(zip_filename))
            {
                File.Delete(zip_filename);
            }
            using (ZipArchive zip = ZipFile.Open(zip_filename, ZipArchiveMode.Create))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    zip.CreateEntryFromFile(file, name + "/" + Path.GetFileName(file));
                }
            }
        }

        public static void DeleteDirectory(string path)
        {
            // Deletes recursively; it throws when the path does not exist.
            Directory.Delete(path, true);
        }

        public static void SerializeObjectToFile(string path, string filename, object obj)
        {
            Directory.CreateDirectory(path);
            // Creates the folder first, and File.Create overwrites an existing file.
            using (FileStream stream = File.Create(path + "\\" + filename))
            {
                new BinaryFormatter().Serialize(stream, obj);
            }
        }

        public static void SerializeObjectToFile<T>(string path, string filename, T obj)
        {
            // The cast to object sends the call to the non-generic overload instead of back into
            // this one.
            SerializeObjectToFile(path, filename, (object)obj);
        }

        public static T DeserializeObjectFromFile<T>(string filename)
        {
            using (FileStream stream = File.OpenRead(filename))
            {
                // The cast throws InvalidCastException when the file holds some other type.
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        //------------------Email-------------------

        public static bool SendEmail(string title, string body)
        {
            return SendEmail(title, body, "");
        }

        public static bool SendEmail(string title, string body, string attachment)
        {
            try
            {
                using (MailMessage mail = new MailMessage())
                using (SmtpClient smtp = new SmtpClient(Option.ALERT_EMAIL_SMTP_HOST, Convert.ToInt32(Option.ALERT_EMAIL_SMTP_PORT)))
                {
                    // The sender is the SMTP user when it looks like an address; otherwise the
                    // alert address sends to itself.
                    mail.From = new MailAddress(Option.ALERT_EMAIL_SMTP_USER.Contains("@") ? Option.ALERT_EMAIL_SMTP_USER : Option.ALERT_EMAIL);
                    mail.To.Add(Option.ALERT_EMAIL);
                    mail.Subject = title;
                    mail.Body = body;
                    // An attachment of "" means none, and a path that does not exist is skipped
                    // without an error.
                    if (attachment != "" && File.Exists(attachment))
                    {
                        mail.Attachments.Add(new Attachment(attachment));
                    }
                    smtp.EnableSsl = Option.ALERT_EMAIL_SMTP_SSL;
                    // Credentials are set only when a user is configured. A non-numeric port makes
                    // Convert.ToInt32 throw inside the try, which gives false.
                    if (Option.ALERT_EMAIL_SMTP_USER != "")
                    {
                        smtp.Credentials = new NetworkCredential(Option.ALERT_EMAIL_SMTP_USER, Option.ALERT_EMAIL_SMTP_PASSWORD);
                    }
                    smtp.Send(mail);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: SendEmail():" + ex.Message);
                return false;
            }
        }

        //------------------Image-------------------

        public static Image ImageCrop(ref Image image, Rectangle area)
        {
            // Copies the area of the source into a new bitmap of that size, then disposes the
            // source, so the caller must use only the returned image.
            Bitmap crop = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(crop))
            {
                g.DrawImage(image, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
            }
            image.Dispose();
            return crop;
        }

        public static Image ConvertByteArrayToImage(byte[] data)
        {
            // The MemoryStream is left open because an Image built with FromStream needs its
            // stream for its whole lifetime.
            return Image.FromStream(new MemoryStream(data));
        }

        //------------------UI-------------------

        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInfo(string message)
        {
            MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarn(string message)
        {
            MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowLimited(string message)
        {
            MessageBox.Show("This function is limited in the LIMITED version. " + message, "LIMITED", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void TextBoxPureNumberOnly(ref KeyPressEventArgs e)
        {
            // Lets digits and control keys such as Backspace through and swallows everything else.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        public static string EncodeToBase64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
