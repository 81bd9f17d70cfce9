using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Dymbrary.Converters.Html
{
    /// <summary>
    /// Turns the HTML of product sheets into XAML text for XamlReader: p, div, br, b/strong, i/em, u,
    /// ul/ol/li, h1-h6 and text; other tags are dropped and their text kept, script and style are dropped
    /// with their content. Text is collapsed as a browser does, entities are decoded and the result is
    /// escaped. Unclosed tags are closed where the structure needs it (a new p or li, the end of a list or
    /// of the document). String in, string out: no WPF type is loaded.
    /// </summary>
    public static class HtmlToXamlConverter
    {
        const string PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// Font sizes of h1 to h6, in device-independent units (a browser's defaults).
        /// </summary>
        static readonly string[] HeadingSizes = { "32", "24", "18.72", "16", "13.28", "10.72" };

        static readonly Regex Whitespace = new Regex("[ \t\r\n\f]+");

        /// <summary>
        /// The XAML of a FlowDocument holding the HTML's content (the callers all ask for a document,
        /// asFlowDocument true). Null or empty HTML gives an empty one.
        /// </summary>
        public static string ConvertHtmlToXaml(string html, bool asFlowDocument)
        {
            html = html ?? string.Empty;
            var builder = new XamlBuilder("FlowDocument");
            int position = 0;
            while (position < html.Length)
            {
                int tagStart = html.IndexOf('<', position);
                if (tagStart < 0)
                    tagStart = html.Length;
                if (tagStart > position)
                    builder.Text(WebUtility.HtmlDecode(html.Substring(position, tagStart - position)));
                position = tagStart < html.Length ? ReadTag(html, tagStart, builder) : tagStart;
            }
            return builder.Finish();
        }

        /// <summary>
        /// Reads the markup that starts at '&lt;', hands a tag to the builder, and returns where the text goes on.
        /// </summary>
        static int ReadTag(string html, int start, XamlBuilder builder)
        {
            if (string.CompareOrdinal(html, start, "<!--", 0, 4) == 0)
            {
                int commentEnd = html.IndexOf("-->", start + 4, StringComparison.Ordinal);
                return commentEnd < 0 ? html.Length : commentEnd + 3;
            }

            int p = start + 1;
            bool closing = p < html.Length && html[p] == '/';
            if (closing)
                p++;
            int nameStart = p;
            while (p < html.Length && char.IsLetterOrDigit(html[p]))
                p++;
            bool declaration = !closing && p == nameStart && p < html.Length && (html[p] == '!' || html[p] == '?');
            if (p == nameStart && !declaration)
            {
                // A '<' that opens no tag is text.
                builder.Text("<");
                return start + 1;
            }

            int end = TagEnd(html, p);
            if (declaration)
                return end;

            string name = html.Substring(nameStart, p - nameStart).ToLowerInvariant();
            bool selfClosing = html[end - 1] == '>' && html[end - 2] == '/';
            if (!closing && !selfClosing && (name == "script" || name == "style"))
            {
                int contentEnd = html.IndexOf("</" + name, end, StringComparison.OrdinalIgnoreCase);
                return contentEnd < 0 ? html.Length : TagEnd(html, contentEnd + 2 + name.Length);
            }

            if (closing)
            {
                builder.Close(name);
            }
            else
            {
                builder.Open(name);
                if (selfClosing)
                    builder.Close(name);
            }
            return end;
        }

        /// <summary>
        /// The position after the '>' that ends a tag, skipping quoted attribute values; a quote left open
        /// falls back to the first '>'.
        /// </summary>
        static int TagEnd(string html, int from)
        {
            char quote = '\0';
            for (int i = from; i < html.Length; i++)
            {
                char c = html[i];
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == '>')
                {
                    return i + 1;
                }
            }
            int first = html.IndexOf('>', from);
            return first < 0 ? html.Length : first + 1;
        }

        /// <summary>
        /// Writes the XAML while keeping its nesting valid: blocks (Paragraph, List) sit in the root or in
        /// a ListItem, a List holds only ListItems, inlines (Run, LineBreak, Bold, Italic, Underline) only
        /// sit inside a Paragraph.
        /// </summary>
        sealed class XamlBuilder
        {
            readonly StringBuilder _xaml = new StringBuilder();
            readonly List<string> _open = new List<string>();
            bool _lineStart;
            bool _endsWithSpace;

            public XamlBuilder(string root)
            {
                _xaml.Append('<').Append(root).Append(" xmlns=\"").Append(PresentationNamespace).Append("\">");
                _open.Add(root);
            }

            string Top
            {
                get { return _open[_open.Count - 1]; }
            }

            /// <summary>
            /// Index of the innermost open element of that name, searched down to floor; -1 when there is none.
            /// </summary>
            int Find(string element, int floor = 0)
            {
                for (int i = _open.Count - 1; i >= floor; i--)
                {
                    if (_open[i] == element)
                        return i;
                }
                return -1;
            }

            void Push(string element, string attributes = "")
            {
                _xaml.Append('<').Append(element).Append(attributes).Append('>');
                _open.Add(element);
            }

            /// <summary>
            /// Closes the element at that index and everything opened inside it.
            /// </summary>
            void CloseFrom(int index)
            {
                while (index > 0 && _open.Count > index)
                {
                    _xaml.Append("</").Append(Top).Append('>');
                    _open.RemoveAt(_open.Count - 1);
                }
            }

            void OpenParagraph(string attributes = "")
            {
                // Content between list items ends the list (a later li opens a new one).
                if (Top == "List")
                    CloseFrom(_open.Count - 1);
                Push("Paragraph", attributes);
                _lineStart = true;
                _endsWithSpace = false;
            }

            void EnsureParagraph()
            {
                if (Find("Paragraph") < 0)
                    OpenParagraph();
            }

            void CloseParagraph()
            {
                CloseFrom(Find("Paragraph"));
            }

            public void Text(string text)
            {
                text = Whitespace.Replace(text, " ");
                if (text.Trim(' ').Length == 0 && Find("Paragraph") < 0)
                    return;

                EnsureParagraph();
                if (_lineStart || _endsWithSpace)
                    text = text.TrimStart(' ');
                if (text.Length == 0)
                    return;

                _xaml.Append("<Run Text=\"").Append(Escape(text)).Append("\"/>");
                _lineStart = false;
                _endsWithSpace = text[text.Length - 1] == ' ';
            }

            public void Open(string tag)
            {
                switch (tag)
                {
                    case "br":
                        EnsureParagraph();
                        _xaml.Append("<LineBreak/>");
                        _lineStart = true;
                        _endsWithSpace = false;
                        break;
                    case "b":
                    case "strong":
                    case "i":
                    case "em":
                    case "u":
                        EnsureParagraph();
                        Push(InlineName(tag));
                        break;
                    case "p":
                        CloseParagraph();
                        OpenParagraph();
                        break;
                    case "div":
                        CloseParagraph();
                        break;
                    case "ul":
                    case "ol":
                        CloseParagraph();
                        if (Top == "List")
                            Push("ListItem");
                        Push("List", tag == "ol" ? " MarkerStyle=\"Decimal\"" : " MarkerStyle=\"Disc\"");
                        break;
                    case "li":
                        CloseParagraph();
                        int list = Find("List");
                        if (list < 0)
                            Push("List", " MarkerStyle=\"Disc\"");
                        else
                            CloseFrom(list + 1);
                        Push("ListItem");
                        break;
                    default:
                        int level = HeadingLevel(tag);
                        if (level > 0)
                        {
                            CloseParagraph();
                            OpenParagraph(" FontSize=\"" + HeadingSizes[level - 1] + "\" FontWeight=\"Bold\"");
                        }
                        break;
                }
            }

            public void Close(string tag)
            {
                switch (tag)
                {
                    case "b":
                    case "strong":
                    case "i":
                    case "em":
                    case "u":
                        int paragraph = Find("Paragraph");
                        if (paragraph >= 0)
                            CloseFrom(Find(InlineName(tag), paragraph + 1));
                        break;
                    case "p":
                    case "div":
                        CloseParagraph();
                        break;
                    case "li":
                        int list = Find("List");
                        if (list >= 0)
                            CloseFrom(Find("ListItem", list + 1));
                        break;
                    case "ul":
                    case "ol":
                        CloseFrom(Find("List"));
                        break;
                    default:
                        if (HeadingLevel(tag) > 0)
                            CloseParagraph();
                        break;
                }
            }

            public string Finish()
            {
                CloseFrom(1);
                _xaml.Append("</").Append(_open[0]).Append('>');
                return _xaml.ToString();
            }

            static string InlineName(string tag)
            {
                switch (tag)
                {
                    case "b":
                    case "strong":
                        return "Bold";
                    case "i":
                    case "em":
                        return "Italic";
                    default:
                        return "Underline";
                }
            }

            /// <summary>
            /// 1 to 6 for h1 to h6, else 0.
            /// </summary>
            static int HeadingLevel(string tag)
            {
                return tag.Length == 2 && tag[0] == 'h' && tag[1] >= '1' && tag[1] <= '6' ? tag[1] - '0' : 0;
            }

            /// <summary>
            /// The text as a XAML attribute value: XML-escaped, without control characters, and with a
            /// leading '{' guarded so that it is not read as a markup extension.
            /// </summary>
            static string Escape(string text)
            {
                var escaped = new StringBuilder(text.Length + 8);
                if (text[0] == '{')
                    escaped.Append("{}");
                foreach (char c in text)
                {
                    switch (c)
                    {
                        case '&': escaped.Append("&amp;"); break;
                        case '<': escaped.Append("&lt;"); break;
                        case '>': escaped.Append("&gt;"); break;
                        case '"': escaped.Append("&quot;"); break;
                        default:
                            if (c >= ' ')
                                escaped.Append(c);
                            break;
                    }
                }
                return escaped.ToString();
            }
        }
    }
}
