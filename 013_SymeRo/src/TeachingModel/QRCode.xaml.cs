/*
 * Shows a vote's QR code window and, when the vote is finished, posts a request for the vote's
 * results and draws them as a column chart in a new result window. The finish handler builds the
 * request body from QuickVote.tmpURL, reads the JSON reply into option counts, and maps options A
 * to D onto fixed chart slots, adding zero-valued columns for A to C when they are missing.
 * QuickVoteHelper.quickVoteWindows acts as shared state: slot 1 is cleared whenever this window
 * closes, and slot 2 is set to the result window it opens. The zoom handler hides this window
 * rather than closing it, so slot 1 stays set while the enlarged code is shown.
 */
namespace SymeRo.TeachingModel
{
    using DrawView_CommonLib;
    using DrawView_UIResource;
    using SymeRo.LoginWin;
    using Newtonsoft.Json;
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Visifire.Charts;

    public partial class QRCode : Window
    {
        /// <summary>
        /// Static, so it is shared by every instance and replaced with a new chart on each
        /// successful finish click.
        /// </summary>
        public static Chart myChart;

        public QRCode()
        {
            // Loads the XAML layout; the named elements and resources used below exist only after
            // this call.
            this.InitializeComponent();
        }

        private void btnFinishVote_Click(object sender, RoutedEventArgs e)
        {
            // Without a connection the window is closed and its slot cleared before the message
            // box appears, so no request is attempted.
            if (!NetCore.IsConnectedInternet())
            {
                base.Close();
                QuickVoteHelper.quickVoteWindows[1] = null;
                MessageBox.Show("请检查网络连接！");
            }
            else
            {
                // The request is a JSON POST; any failure from here on, whether network, encoding
                // or parsing, falls to the outer catch, which only logs and leaves this window
                // open.
                HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create(QuickVote.aquireResultUrl);
                request.Method = "POST";
                request.ContentType = "application/json";
                // The vote path is tmpURL with the QRCodeURL prefix removed; for example QRCodeURL
                // + "English/abc" gives "English/abc" for en-US and "abc" for any other language.
                string str = QuickVote.tmpURL.Replace(QuickVote.QRCodeURL, "");
                if (CommonVariable.s_languageId != "en-US")
                {
                    str = QuickVote.tmpURL.Replace(QuickVote.QRCodeURL, "");
                    str = str.Replace("English/", "");
                }
                // The path is wrapped in a fixed address prefix and a "/vote-result" suffix and
                // sent as the "address" field.
                string s = "{\"address\":\"https://vote.example" + str + "/vote-result\"}";
                string responseText = "";
                try
                {
                    using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                    {
                        writer.Write(s);
                        writer.Close();
                    }
                    HttpWebResponse response = (HttpWebResponse) request.GetResponse();
                    string contentEncoding = response.ContentEncoding;
                    // An empty or missing Content-Encoding header falls back to UTF-8; a name that
                    // Encoding.GetEncoding does not know throws and ends in the outer catch.
                    if ((contentEncoding == null) || (contentEncoding.Length < 1))
                    {
                        contentEncoding = "UTF-8";
                    }
                    StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(contentEncoding));
                    responseText = reader.ReadToEnd();
                    DrawView_CommonLib.VoteResult voteResult = JsonConvert.DeserializeObject<DrawView_CommonLib.VoteResult>(responseText);
                    myChart = new Chart();
                    myChart.Width = 370.0;
                    myChart.Height = 400.0;
                    myChart.Margin = new Thickness(2.0);
                    myChart.ToolBarEnabled = false;
                    myChart.ScrollingEnabled = false;
                    myChart.View3D = false;
                    myChart.LightingEnabled = false;
                    myChart.DataPointWidth = 7.0;
                    // Single Y axis starting at zero with a tick every 5 votes and a dotted grid.
                    Axis item = new Axis();
                    item.AxisMinimum = 0;
                    item.Interval = 5.0;
                    item.IntervalType = IntervalTypes.Number;
                    ChartGrid grid = new ChartGrid();
                    grid.LineColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xb0, 0xc4, 0xde));
                    grid.LineThickness = 1.0;
                    grid.LineStyle = LineStyles.Dotted;
                    grid.Enabled = true;
                    item.Grids.Add(grid);
                    myChart.AxesY.Add(item);
                    DataSeries series = new DataSeries();
                    series.RenderAs = RenderAs.StackedColumn;
                    // Slots 0 to 3 hold options A to D, so columns appear in that order whatever
                    // order the entries arrive in.
                    DataPoint[] pointArray = new DataPoint[4];
                    foreach (DrawView_CommonLib.Data data in voteResult.Entity)
                    {
                        DataPoint point = new DataPoint();
                        // A count that double.Parse rejects throws here, is logged, and leaves the
                        // option's slot empty; for A to C the zero fallback below then fills it.
                        try
                        {
                            point.YValue = double.Parse(data.number);
                            point.LabelEnabled = true;
                            // Each option has a fixed colour shared by its plain form, its form
                            // with a full-width stop, and the fallback column. A full-width-stop
                            // option takes a localized label from a resource instead of the bare
                            // letter. An unmatched option builds a point but never stores it. A
                            // repeated option overwrites its slot, though each match still adds
                            // another X axis.
                            switch (data.option)
                            {
                                case "A":
                                {
                                    Axis axis = new Axis {
                                        Enabled = true
                                    };
                                    myChart.AxesX.Add(axis);
                                    point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0x9d, 0));
                                    point.AxisXLabel = "A";
                                    pointArray[0] = point;
                                    break;
                                }
                                case "B":
                                {
                                    Axis axis = new Axis {
                                        Enabled = true
                                    };
                                    myChart.AxesX.Add(axis);
                                    point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(250, 0x54, 0x1c));
                                    point.AxisXLabel = "B";
                                    pointArray[1] = point;
                                    break;
                                }
                                case "C":
                                {
                                    Axis axis = new Axis {
                                        Enabled = true
                                    };
                                    myChart.AxesX.Add(axis);
                                    point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x41, 0x69, 0xe1));
                                    point.AxisXLabel = "C";
                                    pointArray[2] = point;
                                    break;
                                }
                                case "D":
                                {
                                    Axis axis = new Axis {
                                        Enabled = true
                                    };
                                    myChart.AxesX.Add(axis);
                                    point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x94, 0, 0xd3));
                                    point.AxisXLabel = "D";
                                    pointArray[3] = point;
                                    break;
                                }
                                // These full-width-stop variants cover only A to C; "D．" matches
                                // no case.
                                case "A．":
                                {
                                    Axis axis = new Axis {
                                        Enabled = true
                                    };
                                    myChart.AxesX.Add(axis);
                                    point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0x9d, 0));
                                    point.AxisXLabel = (string) base.FindResource("CVoteQa1");
                                    pointArray[0] = point;
                                    break;
                                }
                                case "B．":
                                {
                                    Axis axis = new Axis {
                                        Enabled = true
                                    };
                                    myChart.AxesX.Add(axis);
                                    point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(250, 0x54, 0x1c));
                                    point.AxisXLabel = (string) base.FindResource("CVoteQa2");
                                    pointArray[1] = point;
                                    break;
                                }
                                case "C．":
                                {
                                    Axis axis = new Axis {
                                        Enabled = true
                                    };
                                    myChart.AxesX.Add(axis);
                                    point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x41, 0x69, 0xe1));
                                    point.AxisXLabel = (string) base.FindResource("CVoteQa3");
                                    pointArray[2] = point;
                                    break;
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            DrawViewLog.WriteLog((exception.InnerException ?? exception).Source);
                        }
                    }
                    // Options A to C that are missing or failed to parse get a zero-height column
                    // with the localized label, so at least three columns are drawn; slot 3 is
                    // only filled when a "D" entry was parsed.
                    if (pointArray[0] == null)
                    {
                        Axis axis = new Axis {
                            Enabled = true
                        };
                        myChart.AxesX.Add(axis);
                        DataPoint point = new DataPoint();
                        point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0x9d, 0));
                        point.AxisXLabel = (string) base.FindResource("CVoteQa1");
                        point.YValue = 0.0;
                        point.LabelEnabled = true;
                        pointArray[0] = point;
                    }
                    if (pointArray[1] == null)
                    {
                        Axis axis = new Axis {
                            Enabled = true
                        };
                        myChart.AxesX.Add(axis);
                        DataPoint point = new DataPoint();
                        point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(250, 0x54, 0x1c));
                        point.AxisXLabel = (string) base.FindResource("CVoteQa2");
                        point.YValue = 0.0;
                        point.LabelEnabled = true;
                        pointArray[1] = point;
                    }
                    if (pointArray[2] == null)
                    {
                        Axis axis = new Axis {
                            Enabled = true
                        };
                        myChart.AxesX.Add(axis);
                        DataPoint point = new DataPoint();
                        point.Color = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0x41, 0x69, 0xe1));
                        point.AxisXLabel = (string) base.FindResource("CVoteQa3");
                        point.YValue = 0.0;
                        point.LabelEnabled = true;
                        pointArray[2] = point;
                    }
                    // Skips the empty slot 3 so only filled slots become data points, giving three
                    // or four columns.
                    foreach (DataPoint point in pointArray)
                    {
                        if (point != null)
                        {
                            series.DataPoints.Add(point);
                        }
                    }
                    myChart.Series.Add(series);
                    myChart.BorderThickness = new Thickness(0.0);
                    // The result window is registered in slot 2 before this window closes and
                    // clears slot 1.
                    VoteResult window = new VoteResult();
                    QuickVoteHelper.quickVoteWindows[2] = window;
                    // Centred vertically within the bounds, for example (1080 - 500) / 2 = 290,
                    // and placed 638 units left of the right edge, for example 1920 - 638 = 1282.
                    window.Top = (CommonVariable.s_boundHeight - window.Height) / 2.0;
                    window.Left = CommonVariable.s_boundWidth - 638.0;
                    // The chart is only added to the result window's panel after all series and
                    // axes are set up.
                    window.spnlColumn.Children.Add(myChart);
                    base.Close();
                    QuickVoteHelper.quickVoteWindows[1] = null;
                    window.Show();
                }
                catch (Exception exception2)
                {
                    DrawViewLog.WriteLog((exception2.InnerException ?? exception2).Source);
                }
            }
        }

        private void imageClose_Click(object sender, RoutedEventArgs e)
        {
            // Clears slot 1 after closing so the shared table no longer points at this window.
            base.Close();
            QuickVoteHelper.quickVoteWindows[1] = null;
        }

        private void imageZoomQrcodeClose_Click(object sender, RoutedEventArgs e)
        {
            // Renders the same tmpURL as a 500 by 500 QR image for the enlarged view.
            ImageSource imageSource = MenuToolCommand.GetInstance().createQRCode(QuickVote.tmpURL, 500, 500);
            // Hide keeps this window alive and its slot 1 entry in place, so it can be shown again
            // after the enlarged view.
            base.Hide();
            MagnifiedQRCode qRCode = new MagnifiedQRCode();
            qRCode.imageMagnified.Source = imageSource;
            // The enlarged window is placed at the origin and sized to the bounds stored in
            // CommonVariable, covering that whole area.
            qRCode.Left = 0.0;
            qRCode.Top = 0.0;
            qRCode.Width = CommonVariable.s_boundWidth;
            qRCode.Height = CommonVariable.s_boundHeight;
            qRCode.Show();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws an InvalidOperationException when the left button is not down, so
            // the check guards the call.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                base.DragMove();
            }
        }
    }
}
