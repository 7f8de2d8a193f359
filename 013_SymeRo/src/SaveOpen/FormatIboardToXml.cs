using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SymeRo
{
    /// <summary>
    /// Turns the courseware XML that SaveIwbFile writes (MediaElement_imwb.xml: one svg per page,
    /// svg-named elements) into the document.xml that OpenIwbFile reads (one "pages" element per
    /// page holding its pageSet, a "bg" entry and the elements under the opener's names), so a
    /// saved courseware opens again. Only names change; the values are carried over as written.
    /// </summary>
    public static class FormatIboardToXml
    {
        public const string SavedName = "MediaElement_imwb.xml";
        public const string DocumentName = "document.xml";

        private static readonly XNamespace iwb = "http://www.imwb.net";
        private static readonly XNamespace svg = "http://www.w3.org/2000/svg";
        private static readonly XNamespace xlink = "http://www.w3.org/1999/xlink";

        private static readonly string[] effect = { "effect-color>shadowColor", "effect-shadowDepth>shadowDepth",
            "effect-blurRadius>shadowBlur", "effect-opacity>shadowOpacity", "effect-direction>shadowDirection" };
        private static readonly string[] shape = { "stroke", "stroke-opacity", "fill", "fill-opacity", "stroke-Width>width",
            "stroke-dasharray>dashArray", "stroke-startlinecap>linecap", "stroke-linejoin>linejoin",
            "fill-start>gradientStartColor", "fill-end>gradientEndColor", "endtopstyle>endTopType" };
        private static readonly string[] media = { "xlink:href", "x", "y", "width", "height" };
        private static readonly string[] line = { "startpointx>x", "startpointy>y", "endpointx>x_2", "endpointy>y_2" };
        private static readonly string[] textAlignments = { "Left", "Center", "Right", "Justify" };
        private static readonly string[] verticalAlignments = { "Top", "Center", "Bottom", "Stretch" };

        /// <summary>
        /// In an unpacked courseware folder that holds the saved XML and no document.xml, writes
        /// document.xml from it; a folder that already has document.xml is left as it is.
        /// </summary>
        public static void Convert(string folder)
        {
            string saved = Path.Combine(folder, SavedName);
            string document = Path.Combine(folder, DocumentName);
            if (!File.Exists(document) && File.Exists(saved))
                ToDocument(XDocument.Load(saved)).Save(document);
        }

        /// <summary>The opener's document for a saved one.</summary>
        public static XDocument ToDocument(XDocument saved)
        {
            // The page backgrounds' image names stand on the root's items, keyed by the page's defs id.
            Dictionary<string, string> hrefs = new Dictionary<string, string>();
            foreach (XElement item in saved.Root.Elements(iwb + "item"))
                if (item.Attribute("href") != null)
                    hrefs[(string)item.Attribute("source")] = (string)item.Attribute("href");

            XElement root = new XElement("document", new XAttribute(XNamespace.Xmlns + "xlink", xlink.NamespaceName));
            int number = 0;
            foreach (XElement page in saved.Root.Elements(svg + "svg"))
            {
                string id = "page" + (++number);
                XElement defs = page.Elements(svg + "g").Elements(svg + "g").Elements(svg + "defs").First();
                string[] viewBox = ((string)page.Attribute("viewBox")).Split(' ');
                XElement set = new XElement("set", new XAttribute("id", id), new XAttribute("width", viewBox[2]),
                    new XAttribute("height", viewBox[3]), new XAttribute("background", (string)defs.Attribute("fill")));
                // A page without bgType is read as a colour; any other type as its background image.
                if ((string)defs.Attribute("type") != "PureColorBg")
                    set.Add(new XAttribute("bgType", (string)defs.Attribute("type")));
                string href;
                hrefs.TryGetValue((string)defs.Attribute("id"), out href);
                XElement pages = new XElement("pages", new XElement("pageSet", new XElement("page", set)),
                    new XElement("bg", new XAttribute("page", id), new XAttribute("visible", "1"), new XAttribute("imageref", href ?? "")));
                foreach (XElement element in page.Elements())
                {
                    XElement read = ToElement(element);
                    if (read != null)
                        pages.Add(read);
                }
                root.Add(pages);
            }
            return new XDocument(root);
        }

        private static XElement ToElement(XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "stroke":
                    string href = (string)e.Attribute("href");
                    XElement stroke = Copy(e, "stroke", new[] { "class>type", "width", "stroke>color" });
                    stroke.Add(new XAttribute("imagehref", string.IsNullOrEmpty(href) ? "" : "Images\\" + href));
                    string points = (string)e.Element(svg + "desc").Element(svg + "path_data").Attribute("d");
                    stroke.Add(new XElement("desc", new XElement("path_data", new XAttribute("points", points.Replace(' ', ',')))));
                    return stroke;
                case "shape-line":
                    return e.Attribute("angle") != null
                        ? Copy(e, "arrow", shape, effect, line, new[] { "angle>edge_1_Angle", "length>edge_1_Length" })
                        : Copy(e, "line", shape, effect, line);
                case "shape-ellipse":
                    return Copy(e, "ellipse", shape, effect, new[] { "cx", "cy", "rx", "ry" });
                case "defs":
                    // A rectangle's size stands in "width", so its line width keeps its saved name.
                    return Copy(e, "rect", new[] { "x", "y", "width", "height", "stroke-Width" }, shape, effect);
                case "shape-path":
                    // The path's points go over in their order, as the opener picks them by index.
                    string pathClass = (string)e.Attribute("pathclass");
                    string data = string.Join("#", ((string)e.Attribute("d")).Split(new[] { 'M', 'L', 'Z', ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
                    XElement path = Copy(e, pathClass == "ConeNode" ? "cone" : pathClass == "CylinderNode" ? "cylinder" : "path",
                        shape, effect, new[] { "id", "id>page", "pathclass" });
                    path.Add(new XAttribute("pathdata", data));
                    return path;
                case "image":
                    return Copy(e, "image", media, new[] { "borderType>codeingType", "borderWidth>codeingWidth", "borderColor>codeingColor", "opacity" });
                case "document":
                    return Copy(e, "officefile", media);
                case "video":
                case "audio":
                case "flash":
                    return Copy(e, e.Name.LocalName, media);
                case "text":
                    XElement text = Copy(e, "textNode", effect, new[] { "x", "y", "width", "height", "font-family>fontFamily",
                        "font-size>fontSize", "line-height>lineRate", "isModel", "template", "TextIndex>cx", "textmarginleft>offX", "textindent>offY", "fill>foreground" });
                    // A box with no background is read with none.
                    if ((string)text.Attribute("foreground") == "transparent")
                        text.Attribute("foreground").Remove();
                    text.Add(new XAttribute("textAlignment", System.Array.IndexOf(textAlignments, (string)e.Attribute("horizontal-alignment"))));
                    text.Add(new XAttribute("vAlignment", System.Array.IndexOf(verticalAlignments, (string)e.Attribute("vertical-alignment"))));
                    foreach (XElement span in e.Elements(svg + "tspan"))
                        text.Add(Copy(span, "AllText", new[] { "Text>text", "fill>foreground", "fill-start>gradientStartColor",
                            "fill-end>gradientEndColor", "fill-image>imageRef", "font-family>fontFamily", "font-size>fontSize",
                            "font-stretch>fontStretch", "font-style>fontStyle", "font-weight>fontWeight",
                            "vertical-align>baselineAlignment", "text-decoration>underline", "highlighter>color" }));
                    return text;
                case "text-table":
                    XElement table = Copy(e, "Text", new[] { "x", "y", "width", "height", "row>rows", "col>cols", "background>strbg",
                        "headcolor>strstyle", "linecolor>strline", "innerClolor1>strendbg", "innerClolor2>strenbg2" });
                    foreach (XElement cell in e.Elements(svg + "tspan"))
                        table.Add(Copy(cell, "trz", new[] { "id>pos", "Text>strings", "alignment>spalign" }));
                    return table;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A new element of the given name with the named attributes of the saved one that are
        /// there: "saved>read" renames, a single name keeps it; of two that land on one name the first
        /// is kept.
        /// </summary>
        private static XElement Copy(XElement from, string name, params string[][] names)
        {
            XElement to = new XElement(name);
            foreach (string pair in names.SelectMany(n => n))
            {
                string[] n = pair.Split('>');
                XAttribute a = from.Attribute(Name(n[0]));
                if (a != null && to.Attribute(Name(n[n.Length - 1])) == null)
                    to.Add(new XAttribute(Name(n[n.Length - 1]), a.Value));
            }
            return to;
        }

        private static XName Name(string name)
        {
            return name.StartsWith("xlink:") ? xlink + name.Substring(6) : (XName)name;
        }
    }
}
