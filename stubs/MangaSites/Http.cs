// Stands in for the websites' HTTP messages: the request a site handles and the reply it gives.
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;

namespace MangaSites
{
    public class Request
    {
        public string Method;
        public Uri Url;
        public string Host => Url.Host;
        public string Path => Url.AbsolutePath;
        public NameValueCollection Query;
        public NameValueCollection Form;
        public NameValueCollection Headers;
        public string Body;
    }

    public class Reply
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public byte[] Body = new byte[0];
        public NameValueCollection Headers = new NameValueCollection();

        public static Reply Html(string html)
        {
            return Text(html, "text/html; charset=utf-8");
        }

        public static Reply Text(string text, string contentType)
        {
            Reply reply = new Reply();
            reply.ContentType = contentType;
            reply.Body = Encoding.UTF8.GetBytes(text);
            return reply;
        }

        public static Reply Jpeg(string label)
        {
            using (Bitmap bmp = new Bitmap(800, 1200))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = new Font(FontFamily.GenericSansSerif, 48, FontStyle.Bold))
                using (StringFormat format = new StringFormat())
                {
                    g.Clear(Color.White);
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    g.DrawRectangle(Pens.Black, 10, 10, 779, 1179);
                    g.DrawString(label, font, Brushes.Black, new RectangleF(40, 40, 720, 1120), format);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Jpeg);
                    Reply reply = new Reply();
                    reply.ContentType = "image/jpeg";
                    reply.Body = ms.ToArray();
                    return reply;
                }
            }
        }

        public static Reply NotFound()
        {
            Reply reply = Html("<html><head><title>404 Not Found</title></head><body><h1>Not Found</h1></body></html>");
            reply.Status = 404;
            return reply;
        }

        public static Reply Redirect(string url)
        {
            Reply reply = Html("<html><body><a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">Found</a></body></html>");
            reply.Status = 302;
            reply.Headers["Location"] = url;
            return reply;
        }
    }

    public abstract class Site
    {
        public abstract string[] Hosts { get; }

        public abstract Reply Handle(Request req);

        protected static string Enc(string s)
        {
            return HttpUtility.HtmlEncode(s);
        }
    }
}
