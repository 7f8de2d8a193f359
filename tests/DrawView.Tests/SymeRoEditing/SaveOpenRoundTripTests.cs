/*
 * Builds a saved courseware folder on disk, packs it with SymeRo's ZipFolder and unpacks it with
 * the standard zip reader, so the archive must be a plain zip. FormatIboardToXml.Convert then
 * turns the unpacked folder into document.xml, and the test walks that file page by page and node
 * by node. Each assertion pairs an attribute of the Saved text with the name and value the
 * converted node must carry. All files live under one temporary root that the finally block
 * removes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml;
using SymeRo;
using Xunit;

namespace DrawView.Tests.SymeRoEditing
{
    /// <summary>
    /// A courseware folder as SaveIwbFile leaves it, packed by ZipFolder, unpacked as
    /// OpenIwbFile.OpenFile does and read with the names OpenIwbFile asks for.
    /// </summary>
    public class SaveOpenRoundTripTests
    {
        // Two pages as SaveIwbFile writes them: a preset-image page with a stroke, a diamond, a
        // table, a rectangle and an image, and a colour page with a text box.
        private const string Saved =
@"<?xml version='1.0' encoding='utf-8' standalone='yes'?>
<iwb_series xmlns='http://www.imwb.net' xmlns:svg='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' version='1.0'>
  <svg:svg viewBox='0 0 1920 1080'>
    <svg:g><svg:g id='g0'><svg:defs id='defs1' width='1920' height='1080' fill='#FFFFFF' type='PreImageBg' /></svg:g></svg:g>
    <svg:stroke id='' class='PencilPen' width='3' stroke='#FFFF0000' href=''>
      <svg:linearGradient x1='' y1='' x2='' /><svg:style /><svg:desc><svg:path_data d='1 2 3 4' /></svg:desc>
    </svg:stroke>
    <svg:shape-path d='M60 10L110 35L60 60L10 35Z' fill='#00FF00' id='shape-path-color2' pathclass='DiamondNode' stroke='#000000' stroke-opacity='1' stroke-Width='2' stroke-dasharray='' stroke-startlinecap='Flat' stroke-linejoin='Miter' />
    <svg:text-table id='text-table3' x='5' y='6' width='300' height='63' row='2' col='3' background='#FFFFFFFF' borderbrush='#FF000000' headcolor='' linecolor='' innerClolor1='' innerClolor2='' TextIndex=''>
      <svg:tspan id='1,2' Text='x' alignment='Center'>x</svg:tspan>
    </svg:text-table>
    <svg:defs id='defs8' x='1' y='2' width='300' height='200' fill='#FFFFFF' stroke='#000000' stroke-opacity='1' stroke-Width='4' />
    <svg:image id='image4' xlink:href='Images\a.png' x='7' y='8' width='9' height='10' borderType='None' borderColor='' borderWidth='0' opacity='1' />
  </svg:svg>
  <item source='defs1' document_identify='' href='Pages\Page_0.png' />
  <item source='stroke2' />
  <svg:svg viewBox='0 0 1920 1080'>
    <svg:g><svg:g id='g1'><svg:defs id='defs5' width='1920' height='1080' fill='#336699' type='PureColorBg' /></svg:g></svg:g>
    <svg:text id='text6' x='1' y='2' width='3' height='4' fill='transparent' font-family='Arial' font-size='25' horizontal-alignment='Right' vertical-alignment='Bottom' line-height='NaN' isModel='False' template='' TextIndex='0,1,' textmarginleft='0,' textindent='0,'>
      <svg:tspan id='tspan7' fill='#FF000000' Text='ab' font-family='Arial' font-size='25' font-stretch='Normal' font-style='Normal' font-weight='Bold' vertical-align='Baseline' text-decoration=''>ab</svg:tspan>
    </svg:text>
  </svg:svg>
  <item source='defs5' document_identify='' href='' />
</iwb_series>";

        /// <summary>
        /// Single is used for each element lookup, so a page holding none or two of a kind fails as
        /// well as a wrong value.
        /// </summary>
        [Fact]
        public void SavedCourseware_OpensWithItsPagesAndElements()
        {
            // The Guid in "N" form makes the root unique, so runs sharing the temp folder do not
            // meet.
            string root = Path.Combine(Path.GetTempPath(), "symero-roundtrip-" + Guid.NewGuid().ToString("N"));
            // The trailing separator lets file names be appended by plain concatenation, here and
            // for the image path further down.
            string folder = root + Path.DirectorySeparatorChar;
            // Placing the unpacked copy under root lets the single recursive delete in finally
            // clear it too.
            string opened = Path.Combine(root, "opened") + Path.DirectorySeparatorChar;
            // Creating Pages also creates root, so both folders exist before any file is written.
            Directory.CreateDirectory(Path.Combine(root, "Pages"));
            try
            {
                File.WriteAllText(folder + FormatIboardToXml.SavedName, Saved);
                // The page image named by the first item's href is written so that the bg check
                // further down can find it after the round trip.
                File.WriteAllBytes(Path.Combine(root, "Pages", "Page_0.png"), new byte[] { 1 });
                // The archive sits beside root, not inside it, so it is not among the packed files
                // and is deleted on its own.
                string iwb = Path.Combine(Path.GetTempPath(), Path.GetFileName(root) + ".iwb");
                // ZipFolder is reached by name and invoked by reflection.
                Type zip = typeof(FormatIboardToXml).Assembly.GetType("SymeRo.SaveOpen.ZipFolder");
                zip.GetMethod("CompressDirectory", BindingFlags.Public | BindingFlags.Static)
                    .Invoke(null, new object[] { folder, iwb, 9, 1024 });
                ZipFile.ExtractToDirectory(iwb, opened);
                File.Delete(iwb);

                // Convert reads the unpacked folder and leaves document.xml in it, which is loaded
                // next.
                FormatIboardToXml.Convert(opened);
                // A null resolver keeps the load from fetching any external reference.
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.Load(Path.Combine(opened, "document.xml"));

                // Saved holds two svg:svg elements, so two pages are expected, in that order.
                XmlNodeList pages = doc.GetElementsByTagName("pages");
                Assert.Equal(2, pages.Count);
                XmlNode first = pages[0], second = pages[1];
                Assert.Equal("pageSet", first.FirstChild.Name);
                // The attributes of the first page's background come from defs1: its width, height
                // and type.
                XmlAttributeCollection set = first.FirstChild.FirstChild.FirstChild.Attributes;
                Assert.Equal(new[] { "1920", "1080", "PreImageBg" }, new[] { set["width"].Value, set["height"].Value, set["bgType"].Value });
                // The bg entry of the page names its background image, and that image was packed.
                XmlAttributeCollection bg = doc.GetElementsByTagName("bg").Cast<XmlNode>().Single(b => b.Attributes["page"].Value == set["id"].Value).Attributes;
                Assert.Equal("1", bg["visible"].Value);
                // imageref keeps the backslash of the saved href; swapping it for the platform
                // separator lets the check run anywhere.
                Assert.True(File.Exists(opened + bg["imageref"].Value.Replace('\\', Path.DirectorySeparatorChar)));
                // A colour page has no bgType, so the opener reads its background as a colour.
                XmlAttributeCollection colour = second.FirstChild.FirstChild.FirstChild.Attributes;
                // The second page's defs5 has type PureColorBg, and no bgType is written for it.
                Assert.Null(colour["bgType"]);
                Assert.Equal("#336699", colour["background"].Value);

                XmlNode stroke = first.ChildNodes.Cast<XmlNode>().Single(n => n.Name == "stroke");
                Assert.Equal(new[] { "PencilPen", "3", "#FFFF0000" }, new[] { stroke.Attributes["type"].Value, stroke.Attributes["width"].Value, stroke.Attributes["color"].Value });
                // The space-separated d of path_data, "1 2 3 4", comes back comma-separated.
                Assert.Equal("1,2,3,4", stroke.LastChild.LastChild.Attributes["points"].Value);

                // ReadElement finds a path's class on the path whose id is the node's page, and
                // CreateShapeParameter splits its data into the points it picks by index.
                XmlNode path = first.ChildNodes.Cast<XmlNode>().Single(n => n.Name == "path");
                Assert.Equal("DiamondNode", path.Attributes["pathclass"].Value);
                Assert.Equal(path.Attributes["id"].Value, path.Attributes["page"].Value);
                // Splitting on the fixed pieces written between coordinates leaves only the
                // numbers, e.g. "M60 10" yields "60" and "10", so all four corners of the diamond
                // reappear in order.
                string[] points = path.Attributes["pathdata"].Value.Split(new[] { "100.0,", "#", ",0.0", "#00", ",8.3333336", "#00", ",33.333336" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "60", "10", "110", "35", "60", "60", "10", "35" }, points);
                // width comes from stroke-Width and linecap from stroke-startlinecap.
                Assert.Equal(new[] { "2", "#00FF00", "Flat" }, new[] { path.Attributes["width"].Value, path.Attributes["fill"].Value, path.Attributes["linecap"].Value });

                XmlNode table = first.ChildNodes.Cast<XmlNode>().Single(n => n.Name == "Text");
                // A text-table becomes a node named Text, with row and col kept as rows and cols.
                Assert.Equal(new[] { "2", "3", "" }, new[] { table.Attributes["rows"].Value, table.Attributes["cols"].Value, table.Attributes["strstyle"].Value });
                XmlAttributeCollection cell = table.FirstChild.Attributes;
                // The cell's id "1,2" becomes its position.
                Assert.Equal(new[] { "1,2", "x", "Center" }, new[] { cell["pos"].Value, cell["strings"].Value, cell["spalign"].Value });

                // ReadRectNode takes the size from width and the line width from stroke-Width.
                XmlNode rect = first.ChildNodes.Cast<XmlNode>().Single(n => n.Name == "rect");
                Assert.Equal(new[] { "300", "4" }, new[] { rect.Attributes["width"].Value, rect.Attributes["stroke-Width"].Value });

                XmlNode image = first.ChildNodes.Cast<XmlNode>().Single(n => n.Name == "image");
                Assert.Equal(@"Images\a.png", image.Attributes["xlink:href"].Value);
                // borderType None becomes codeingType.
                Assert.Equal("None", image.Attributes["codeingType"].Value);

                XmlNode text = second.ChildNodes.Cast<XmlNode>().Single(n => n.Name == "textNode");
                // The text box's fill is transparent, and no foreground is written.
                Assert.Null(text.Attributes["foreground"]);
                // Right and Bottom both map to "2"; line-height NaN is kept as text, and
                // TextIndex, textmarginleft and textindent pass through as cx, offX and offY.
                Assert.Equal(new[] { "2", "2", "NaN", "0,1,", "0,", "0," }, new[] { text.Attributes["textAlignment"].Value, text.Attributes["vAlignment"].Value,
                    text.Attributes["lineRate"].Value, text.Attributes["cx"].Value, text.Attributes["offX"].Value, text.Attributes["offY"].Value });
                XmlAttributeCollection run = text.FirstChild.Attributes;
                // The tspan becomes an AllText run, and an empty text-decoration gives an empty
                // underline.
                Assert.Equal(new[] { "AllText", "ab", "Bold", "Baseline", "" }, new[] { text.FirstChild.Name, run["text"].Value, run["fontWeight"].Value,
                    run["baselineAlignment"].Value, run["underline"].Value });
            }
            finally
            {
                // Recursive delete clears Pages, the saved file and the opened copy in one call.
                Directory.Delete(root, true);
            }
        }
    }
}
