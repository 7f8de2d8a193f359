/*
 * Checks that the readers in Chemistry.Class load the data files from the test run's base
 * directory into the shapes the window code expects. The periodic table must have 120 tiles, each
 * in its own cell: 118 numbered elements plus two series tiles, with the lanthanides and actinides
 * at fixed positions in the list. The tag file must hold 25 tags, and the legend must have 8 rows
 * with colours. Each test reads its file fresh, and no state is shared between them.
 */
using System;
using System.IO;
using System.Linq;
using Chemistry.Class;
using Xunit;

namespace DrawView.Tests.ChemistryData
{
    /// <summary>
    /// The readers on the data files Chemistry ships beside Chemistry.exe.
    /// </summary>
    public class ChemistryDataTests
    {
        /// <summary>
        /// Names resolve against the test's base directory, so each data file must be copied into
        /// the test output folder beside the test assembly.
        /// </summary>
        private static string Shipped(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        [Fact]
        public void Elements_OneTilePerCell_AndTheSeriesWhereWinDetailsTakesThem()
        {
            var list = Element.GetNodes(Shipped("XMLFile1.xml"));
            Assert.Equal(Enumerable.Range(1, 120).Select(i => i.ToString()), list.Select(e => e.Id));
            // The cell key is built from parsed numbers, so "01" and "1" count as the same cell;
            // 120 distinct keys means no two tiles share a row and column.
            Assert.Equal(120, list.Select(e => int.Parse(e.Row) + "," + int.Parse(e.Column)).Distinct().Count());
            // Tiles of Type "1" are the series tiles. All the others, once sorted, must number
            // exactly 1 to 118, so a gap or a duplicate fails.
            Assert.Equal(Enumerable.Range(1, 118), list.Where(e => e.Type != "1").Select(e => int.Parse(e.Content.Number)).OrderBy(n => n));
            // There must be exactly two series tiles, in this order in the file.
            Assert.Equal(new[] { "镧系", "锕系" }, list.Where(e => e.Type == "1").Select(e => e.Content.ChineseName));
            // WinDetails.Special builds 镧系 from Ids 91-105 and 锕系 from Ids 106-120.
            Assert.Equal("La Ce Pr Nd Pm Sm Eu Gd Tb Dy Ho Er Tm Yb Lu", string.Join(" ", list.Skip(90).Take(15).Select(e => e.Content.Sign)));
            // Skip(105) leaves Ids 106-120, which is exactly 15 tiles because the first assert
            // fixed the list at 120.
            Assert.Equal("Ac Th Pa U Np Pu Am Cm Bk Cf Es Fm Md No Lr", string.Join(" ", list.Skip(105).Select(e => e.Content.Sign)));
            // By the Id check above, list[0] is the tile with Id "1".
            var h = list[0];
            Assert.Equal(new[] { "1", "1", "1", "1.008", "H", "Hydrogen", "氢", "#A8F0A8" },
                new[] { h.Row, h.Column, h.Content.Number, h.Content.Mess, h.Content.Sign, h.Content.Name, h.Content.ChineseName, h.BackgroundColor });
            // What CPeriodicTable hands WinDetails for its pinyin, melting, boiling and density lines
            // and for the description / equation panes.
            Assert.Equal(new[] { "qīng", "-259.16 ℃", "-252.87 ℃", "0.0899 g/L", "2H₂ + O₂ = 2H₂O" },
                new[] { h.Content.PY, h.Content.Melting, h.Content.Boiling, h.Content.Density, h.Content.Formula });
            // Only the opening is pinned, so the rest of the description text can change freely.
            Assert.StartsWith("The lightest element", h.Content.Description);
            Assert.StartsWith("最轻的元素", h.Content.ChineseDescription);
        }

        [Fact]
        public void TagsAndLegend_ReadWithTheirCells()
        {
            var tags = Tag.GetTags(Shipped("Tag.xml"));
            Assert.Equal(25, tags.Count);
            // These two sample tags pin that Value, Potision, Row and Column are each read from
            // their own attribute and not swapped.
            Assert.Contains(tags, t => t.Value == "18" && t.Potision == "bottom" && t.Row == "0" && t.Column == "18");
            Assert.Contains(tags, t => t.Value == "7" && t.Potision == "middle" && t.Row == "7" && t.Column == "0");

            var legend = Abstract.GetTags(Shipped("Abstract.xml"));
            // The legend rows must come back in file order, "0" to "7", so legend[6] is row 6.
            Assert.Equal(Enumerable.Range(0, 8).Select(i => i.ToString()), legend.Select(a => a.Row));
            Assert.Equal("Noble Gas", legend[6].String);
            // Colours must be six uppercase hex digits after '#'; lowercase digits or an
            // eight-digit colour with alpha would fail.
            Assert.All(legend, a => Assert.Matches("^#[0-9A-F]{6}$", a.color));
        }
    }
}
