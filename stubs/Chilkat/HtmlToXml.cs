// Stand-in for Chilkat.HtmlToXml: HTML parsed by HtmlAgilityPack written out as XML, each text node as a <text> element
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using HtmlAgilityPack;

namespace Chilkat
{
    public class HtmlToXml
    {
        public string Html { get; set; }

        public HtmlToXml()
        {
            Html = "";
        }

        /// <summary>
        /// UnlockComponent here ignores the code and always returns false, while Chilkat's returns
        /// true when unlocking succeeds.
        /// </summary>
        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public string ToXml()
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(Html ?? "");
            var sw = new StringWriter();
            var settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            using (var writer = XmlWriter.Create(sw, settings))
            {
                writer.WriteStartElement("root");
                WriteChildren(writer, doc.DocumentNode);
                writer.WriteEndElement();
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n" + sw.ToString();
        }

        private static void WriteChildren(XmlWriter writer, HtmlNode node)
        {
            foreach (var child in node.ChildNodes)
            {
                WriteNode(writer, child);
            }
        }

        private static void WriteNode(XmlWriter writer, HtmlNode node)
        {
            if (node.NodeType == HtmlNodeType.Text)
            {
                var text = XmlText(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text));
                if (text.Trim() != "")
                {
                    writer.WriteElementString("text", text);
                }
                return;
            }
            if (node.NodeType != HtmlNodeType.Element)
            {
                return;
            }
            var name = node.Name.ToLowerInvariant();
            if (!IsName(name))
            {
                WriteChildren(writer, node);
                return;
            }
            writer.WriteStartElement(name);
            var written = new HashSet<string>();
            foreach (var attribute in node.Attributes)
            {
                var attributeName = attribute.Name.ToLowerInvariant();
                if (IsName(attributeName) && !attributeName.StartsWith("xmlns") && written.Add(attributeName))
                {
                    writer.WriteAttributeString(attributeName, XmlText(HtmlEntity.DeEntitize(attribute.Value ?? "")));
                }
            }
            WriteChildren(writer, node);
            writer.WriteEndElement();
        }

        private static bool IsName(string name)
        {
            if (name == "" || name.Contains(":"))
                return false;
            try
            {
                XmlConvert.VerifyName(name);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        private static string XmlText(string text)
        {
            var sb = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    sb.Append(c).Append(text[++i]);
                }
                else if (XmlConvert.IsXmlChar(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
