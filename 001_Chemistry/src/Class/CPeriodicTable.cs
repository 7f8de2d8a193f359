using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Chemistry.Win;

namespace Chemistry.Class
{
    /// <summary>
    /// The periodic table shown in MainWindow: EPeriodicTable's grid at the 1024x768 size its tiles
    /// are drawn for, scaled to the window. A click on a tile opens WinDetails for that entry.
    /// </summary>
    public class CPeriodicTable : Viewbox
    {
        public CPeriodicTable()
        {
            Grid grid = new EPeriodicTable().EpTableGrid;
            grid.Width = 1024;
            grid.Height = 768;
            foreach (UIElement child in grid.Children)
            {
                Canvas tile = child as Canvas;
                if (tile != null && tile.Tag is Element)
                    tile.MouseLeftButtonUp += Tile_MouseLeftButtonUp;
            }
            Child = grid;
        }

        private void Tile_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Element element = (Element)((Canvas)sender).Tag;
            // Type 1 (the 镧系/锕系 tiles) opens the series panel, any other type the element's
            // own page; its picture is named after the atomic number.
            WinDetails win = new WinDetails(int.Parse(element.Type), element.Content.ChineseName,
                element.Content.Name, element.Content.Number, Program.index);
            win.DataContext = new ChemicalElement
            {
                Id = element.Id,
                ElementName = Program.index == 0 ? element.Content.ChineseName : element.Content.Name,
                ChineseName = element.Content.ChineseName,
                English = element.Content.Name,
                Symbol = element.Content.Sign,
                Ordinal = element.Content.Number,
                Quality = element.Content.Mess,
                PY = element.Content.PY,
                Melting = element.Content.Melting,
                Boiling = element.Content.Boiling,
                Density = element.Content.Density,
                Particulars = Program.index == 0 ? element.Content.ChineseDescription : element.Content.Description,
                Formula = element.Content.Formula,
                Image = element.Content.Number
            };
            win.Show();
        }
    }
}
