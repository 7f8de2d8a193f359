// Stand-in for Visifire's WPF chart control (Visifire.Charts.Chart and its parts), which no
// registry here serves. The chart renderer is not rebuilt: this one draws each series as plain
// columns side by side, each column's height in proportion to its YValue against the largest,
// its AxisXLabel under it and, where LabelEnabled, its value above. Axes, grids, 3D, lighting,
// toolbar and scrolling are kept as settings and not drawn.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Visifire.Charts
{
    public enum RenderAs { StackedColumn }

    public enum IntervalTypes { Number }

    public enum LineStyles { Dotted }

    public class Chart : Border
    {
        private readonly Grid columns = new Grid();

        public Chart()
        {
            Series = new ObservableCollection<DataSeries>();
            AxesX = new ObservableCollection<Axis>();
            AxesY = new ObservableCollection<Axis>();
            Series.CollectionChanged += Series_CollectionChanged;
            Child = columns;
        }

        public ObservableCollection<DataSeries> Series { get; private set; }

        public ObservableCollection<Axis> AxesX { get; private set; }

        public ObservableCollection<Axis> AxesY { get; private set; }

        public bool ToolBarEnabled { get; set; }

        public bool ScrollingEnabled { get; set; }

        public bool View3D { get; set; }

        public bool LightingEnabled { get; set; }

        /// <summary>Width of a column, in percent of its slot; 0 leaves the default.</summary>
        public double DataPointWidth { get; set; }

        private void Series_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (DataSeries s in e.OldItems) s.Changed -= Redraw;
            if (e.NewItems != null)
                foreach (DataSeries s in e.NewItems) s.Changed += Redraw;
            Redraw();
        }

        private void Redraw()
        {
            // The points are this chart's own elements: take them out of the old slots first.
            foreach (Grid slot in columns.Children.OfType<Grid>())
                slot.Children.Clear();
            columns.Children.Clear();
            columns.ColumnDefinitions.Clear();

            DataPoint[] points = Series.SelectMany(s => s.DataPoints).ToArray();
            double max = points.Length == 0 ? 0 : points.Max(p => p.YValue);
            for (int i = 0; i < points.Length; i++)
            {
                DataPoint point = points[i];
                // A YValue at or below zero gets an empty column here, and every column is empty
                // when no value is above zero. Visifire instead draws negative columns below its
                // zero line.
                double share = max > 0 ? Math.Max(0, point.YValue) / max : 0;
                Grid slot = new Grid { Margin = new Thickness(4, 0, 4, 0) };
                slot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                slot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1 - share, GridUnitType.Star) });
                slot.RowDefinitions.Add(new RowDefinition { Height = new GridLength(share, GridUnitType.Star) });
                slot.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                if (point.LabelEnabled == true)
                {
                    TextBlock value = new TextBlock
                    {
                        Text = point.YValue.ToString(CultureInfo.CurrentCulture),
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Bottom
                    };
                    Grid.SetRow(value, 1);
                    slot.Children.Add(value);
                }
                if (DataPointWidth > 0)
                    point.Width = Math.Max(1, (ActualWidth > 0 ? ActualWidth : Width) / Math.Max(1, points.Length) * DataPointWidth / 100);
                Grid.SetRow(point, 2);
                slot.Children.Add(point);
                TextBlock label = new TextBlock { Text = point.AxisXLabel, HorizontalAlignment = HorizontalAlignment.Center };
                Grid.SetRow(label, 3);
                slot.Children.Add(label);

                columns.ColumnDefinitions.Add(new ColumnDefinition());
                Grid.SetColumn(slot, i);
                columns.Children.Add(slot);
            }
        }
    }

    public class DataSeries
    {
        public DataSeries()
        {
            DataPoints = new ObservableCollection<DataPoint>();
            DataPoints.CollectionChanged += DataPoints_CollectionChanged;
        }

        public ObservableCollection<DataPoint> DataPoints { get; private set; }

        /// <summary>
        /// Only StackedColumn exists here, and the setting changes nothing in the drawing.
        /// Visifire's RenderAs offers many chart kinds and stacks StackedColumn series on one
        /// another.
        /// </summary>
        public RenderAs RenderAs { get; set; }

        internal event Action Changed;

        private void DataPoints_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (DataPoint p in e.OldItems) p.Changed -= OnChanged;
            if (e.NewItems != null)
                foreach (DataPoint p in e.NewItems) p.Changed += OnChanged;
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed();
        }
    }

    /// <summary>One column; a click on it raises its MouseLeftButtonUp.</summary>
    public class DataPoint : Border
    {
        private double yValue;
        private string axisXLabel;
        private bool? labelEnabled;

        public DataPoint()
        {
            Background = Brushes.SteelBlue;
        }

        public double YValue
        {
            get { return yValue; }
            set { yValue = value; OnChanged(); }
        }

        public string AxisXLabel
        {
            get { return axisXLabel; }
            set { axisXLabel = value; OnChanged(); }
        }

        /// <summary>
        /// Only stored, since this chart draws no legend. In Visifire it is the text the legend
        /// shows for the point.
        /// </summary>
        public string LegendText { get; set; }

        public bool? LabelEnabled
        {
            get { return labelEnabled; }
            set { labelEnabled = value; OnChanged(); }
        }

        /// <summary>The column's fill.</summary>
        public Brush Color
        {
            get { return Background; }
            set { Background = value; }
        }

        internal event Action Changed;

        private void OnChanged()
        {
            if (Changed != null)
                Changed();
        }
    }

    public class Axis
    {
        public Axis()
        {
            Grids = new ObservableCollection<ChartGrid>();
        }

        public double? AxisMinimum { get; set; }

        public double? Interval { get; set; }

        public IntervalTypes IntervalType { get; set; }

        public bool? Enabled { get; set; }

        public ObservableCollection<ChartGrid> Grids { get; private set; }
    }

    public class ChartGrid
    {
        public Brush LineColor { get; set; }

        public double? LineThickness { get; set; }

        public LineStyles LineStyle { get; set; }

        public bool? Enabled { get; set; }
    }
}
