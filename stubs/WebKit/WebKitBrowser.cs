// Stand-in for WebKit.WebKitBrowser, the WebKit.NET control that shows WorkBench's help pages: not part of WorkBench.
// This machine has no WebKit engine, and Mono's own WebBrowser never completes a page, so this plain Control does the
// part of a browser's work the program relies on. Setting Url loads a local page (a file URL), keeps the page's
// elements that have an id (with their attributes and text) and the script functions the page and its script files
// define, and raises DocumentCompleted once the page is loaded, after the setter has returned, as WebKit does. It
// draws the page's title and the text of its elements, and keeps a scroll position that Element.ScrollIntoView moves.
// It runs no JavaScript: StringByEvaluatingJavaScriptFromString accepts a call of a function the page defines,
// "Name(arg, ...)", and keeps it in ScriptCalls; anything else gives null, as a script error does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WebKit
{
    public class WebKitBrowser : Control
    {
        private Uri url;
        private Document document = new Document("", "");
        private int scrollY = 0;
        private bool completePending = false;

        /// <summary>
        /// The script calls made on the page now loaded, in order.
        /// </summary>
        public readonly List<string> ScriptCalls = new List<string>();

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        public WebKitBrowser()
        {
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
        }

        public Uri Url
        {
            get { return url; }
            set
            {
                url = value;
                string html = "";
                string scripts = "";
                if (url != null && url.IsFile && File.Exists(url.LocalPath))
                {
                    html = File.ReadAllText(url.LocalPath);
                    foreach (Match src in Regex.Matches(html, @"<script[^>]*\ssrc\s*=\s*""([^""]+)""", RegexOptions.IgnoreCase))
                    {
                        string path = Path.Combine(Path.GetDirectoryName(url.LocalPath), src.Groups[1].Value);
                        if (File.Exists(path)) scripts += File.ReadAllText(path);
                    }
                }
                document = new Document(html, scripts);
                document.Changed += (s, e) => Invalidate();
                document.ScrollRequested += (s, index) => { scrollY = LineOffset(Font, index); Invalidate(); };
                scrollY = 0;
                ScriptCalls.Clear();
                Invalidate();

                // The page is complete once the caller has finished setting it up.
                if (IsHandleCreated) BeginInvoke((MethodInvoker)RaiseDocumentCompleted);
                else completePending = true;
            }
        }

        public Document Document
        {
            get { return document; }
        }

        public string DocumentTitle
        {
            get { return document.Title; }
        }

        public Point ScrollOffset
        {
            get { return new Point(0, scrollY); }
        }

        public string StringByEvaluatingJavaScriptFromString(string script)
        {
            Match call = Regex.Match(script, @"^\s*([A-Za-z_$][\w$]*)\s*\((.*)\)\s*;?\s*$", RegexOptions.Singleline);
            if (!call.Success || !document.DefinesFunction(call.Groups[1].Value))
            {
                return null;
            }
            ScriptCalls.Add(script.Trim());
            return "";
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (completePending)
            {
                completePending = false;
                BeginInvoke((MethodInvoker)RaiseDocumentCompleted);
            }
        }

        private void RaiseDocumentCompleted()
        {
            WebBrowserDocumentCompletedEventHandler handle = DocumentCompleted;
            if (handle != null)
            {
                handle(this, new WebBrowserDocumentCompletedEventArgs(url));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int lineHeight = Font.Height + 4;
            int y = 8 - scrollY;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(document.Title, bold, Brushes.Black, 8, y);
            }
            foreach (Element el in document.Elements)
            {
                y += lineHeight;
                e.Graphics.DrawString(el.TextContent, Font, Brushes.Black, 8, y);
            }
        }

        /// <summary>
        /// Each element takes one line below the title, so an element's offset is its line.
        /// </summary>
        internal static int LineOffset(Font font, int index)
        {
            return (index + 1) * (font.Height + 4);
        }
    }

    /// <summary>
    /// The loaded page: its title, its script functions and its elements with an id, in page order.
    /// </summary>
    public class Document
    {
        private static readonly HashSet<string> voidTags = new HashSet<string> { "img", "br", "meta", "link", "input", "hr" };
        private readonly HashSet<string> functions = new HashSet<string>();
        private readonly Dictionary<string, Element> byId = new Dictionary<string, Element>();

        public readonly List<Element> Elements = new List<Element>();
        public string Title = "";

        internal event EventHandler Changed;
        internal event EventHandler<int> ScrollRequested;

        /// <summary>
        /// scripts: the text of the script files the page includes.
        /// </summary>
        internal Document(string html, string scripts)
        {
            foreach (Match f in Regex.Matches(html + scripts, @"function\s+([A-Za-z_$][\w$]*)\s*\("))
            {
                functions.Add(f.Groups[1].Value);
            }
            Match title = Regex.Match(html, @"<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (title.Success) Title = title.Groups[1].Value.Trim();

            // Text goes to every open element, so an element's text holds its children's text as in the DOM.
            html = Regex.Replace(html, @"<(script|style|head)\b.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            List<Element> open = new List<Element>();
            foreach (Match m in Regex.Matches(html, @"<(/?)([A-Za-z][\w-]*)([^>]*)>|([^<]+)"))
            {
                if (m.Groups[4].Success)
                {
                    string text = Regex.Replace(System.Net.WebUtility.HtmlDecode(m.Groups[4].Value), @"\s+", " ");
                    foreach (Element el in open) if (el != null) el.text += text;
                    continue;
                }
                string tag = m.Groups[2].Value.ToLower();
                if (m.Groups[1].Value == "/")
                {
                    int i = open.FindLastIndex(el => el == null ? false : el.TagName == tag);
                    if (i < 0) i = open.Count - 1;
                    if (i >= 0) open.RemoveRange(i, open.Count - i);
                    continue;
                }
                Element element = null;
                Dictionary<string, string> attributes = new Dictionary<string, string>();
                foreach (Match a in Regex.Matches(m.Groups[3].Value, @"([\w-]+)\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)"))
                {
                    attributes[a.Groups[1].Value.ToLower()] = a.Groups[2].Value.Trim('"', '\'');
                }
                if (attributes.ContainsKey("id"))
                {
                    element = new Element(this, tag, attributes);
                    Elements.Add(element);
                    byId[attributes["id"]] = element;
                }
                if (!voidTags.Contains(tag) && !m.Groups[3].Value.EndsWith("/"))
                {
                    open.Add(element ?? new Element(this, tag, attributes));
                }
            }
            foreach (Element el in Elements) el.text = el.text.Trim();
        }

        /// <summary>
        /// null when the page has no element with that id.
        /// </summary>
        public Element GetElementById(string id)
        {
            Element el;
            return byId.TryGetValue(id, out el) ? el : null;
        }

        internal bool DefinesFunction(string name)
        {
            return functions.Contains(name);
        }

        internal void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        internal void ScrollTo(Element el)
        {
            if (ScrollRequested != null) ScrollRequested(this, Elements.IndexOf(el));
        }
    }

    public class Element
    {
        private readonly Document owner;
        private readonly Dictionary<string, string> attributes;
        internal string text = "";

        public readonly string TagName;

        internal Element(Document owner, string tagName, Dictionary<string, string> attributes)
        {
            this.owner = owner;
            this.TagName = tagName;
            this.attributes = attributes;
        }

        public string TextContent
        {
            get { return text; }
            set
            {
                text = value ?? "";
                owner.OnChanged();
            }
        }

        public string GetAttribute(string name)
        {
            string value;
            return attributes.TryGetValue(name.ToLower(), out value) ? value : "";
        }

        public void SetAttribute(string name, string value)
        {
            attributes[name.ToLower()] = value;
            owner.OnChanged();
        }

        public void ScrollIntoView()
        {
            owner.ScrollTo(this);
        }
    }
}
