/*
 * Splits one full-screen window into two or six drawing areas that share one live ink canvas
 * (inkcanvas) and one cache canvas (inkcanvasCache). On touch down, each touch is given an area
 * from its position against the primary-screen size, and TransPoint then clamps its later points
 * into that area. The touch either draws a pencil stroke through DrawingData or drags that area's
 * eraser square over the cached ink, depending on the area's SplitScreenSetPen menu. When the last
 * drawing touch lifts, every live stroke is moved to the cache canvas; AddStrokeToCache moves only
 * the strokes of one menu's area. The constructor must build the layout and fill splitScreenMenu
 * before any touch arrives, because every handler indexes that dictionary by area number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// SplitScreen.xaml 的交互逻辑
    /// </summary>
    public partial class SplitScreen : Window
    {
        /// <summary>
        /// Strokes in progress, keyed by touch device id; an entry lives from a drawing touch's
        /// down to its up, and DrawingStroke moves ink to the cache only once this is empty.
        /// </summary>
        private Dictionary<int, DrawingData> drawingDatas;
        private DrawingAttributes attributes;
        /// <summary>
        /// One 50x50 eraser square per area number 1 to 6; the same instance is reused each time
        /// that area erases, which is why TouchDown adds it to inkcanvasCache only when it is not
        /// already a child.
        /// </summary>
        private Dictionary<int, Rectangle> eraseRect;
        /// <summary>
        /// True gives two areas split at half the screen width; false gives six areas laid out
        /// according to isUpDown.
        /// </summary>
        private bool isTwoScreen;
        /// <summary>
        /// Area number (1 to 6) assigned to each touch device id on touch down; TransPoint and all
        /// three handlers find the touch's area through this, and a touch with no entry is left
        /// unclamped.
        /// </summary>
        private Dictionary<int, int> splitPoint;
        /// <summary>
        /// Pen menu per area number; 1 and 2 come from the XAML, 3 to 6 are created by the layout
        /// builders, and every lookup assumes the key exists.
        /// </summary>
        private Dictionary<int, SplitScreenSetPen> splitScreenMenu;
        /// <summary>
        /// Touch positions measured relative to inkcanvas are compared against these primary-screen
        /// sizes, so the area boundaries match the visible areas only while the canvas spans that
        /// screen.
        /// </summary>
        private double screenWidth;
        private double screenHeight;
        /// <summary>
        /// Area number mapped to the touch device id that owns that area's eraser; only one touch
        /// per area erases, and further touches in the same erase-mode area do nothing until it
        /// lifts.
        /// </summary>
        private Dictionary<int, int> isErasing;
        private bool isUpDown = true;//拆分三个屏幕的排布方式，true为上下排

        /// <summary>
        /// The istwo flag picks the layout; the dictionaries that handlers use are created below,
        /// while splitScreenMenu is created first because the layout builders fill entries 3 to 6.
        /// </summary>
        public SplitScreen(bool istwo)
        {
            drawingDatas = null;
            InitializeComponent();
            splitScreenMenu = new Dictionary<int, SplitScreenSetPen>();
            // In two-screen mode the XAML layout is used unchanged; only the three-screen layouts
            // add grid rows, columns and menus.
            if (!istwo)
            {
                if (isUpDown)
                    ThreeSplitScreenUpDown();
                else
                    ThreeSplitScreen();
            }

            drawingDatas = new Dictionary<int, DrawingData>();
            isErasing = new Dictionary<int, int>();
            isTwoScreen = istwo;
            screenWidth = SystemParameters.PrimaryScreenWidth;
            screenHeight = SystemParameters.PrimaryScreenHeight;
            splitPoint = new Dictionary<int, int>();
            // White pen, 4 units wide and high; DrawingStroke takes its colour from the area menu
            // instead.
            attributes = new DrawingAttributes() { Color = Colors.White, Width = 4, Height = 4 };
            eraseRect = new Dictionary<int, Rectangle>();
            // Squares for all six areas are made even in two-screen mode, so lookups by any area
            // number succeed.
            eraseRect[1] = new Rectangle() { Width = 50, Height = 50 };
            eraseRect[2] = new Rectangle() { Width = 50, Height = 50 };
            eraseRect[3] = new Rectangle() { Width = 50, Height = 50 };
            eraseRect[4] = new Rectangle() { Width = 50, Height = 50 };
            eraseRect[5] = new Rectangle() { Width = 50, Height = 50 };
            eraseRect[6] = new Rectangle() { Width = 50, Height = 50 };

            // The XAML menus get the same back-reference to this window that the layout builders
            // give the menus they create.
            splitmenu1.parentScreen = this;
            splitmenu2.parentScreen = this;

            splitScreenMenu[1] = splitmenu1;
            splitScreenMenu[2] = splitmenu2;


            // Input is taken from raw touch events, and every handler marks them handled.
            this.inkcanvas.TouchDown += Inkcanvas_TouchDown;
            this.inkcanvas.TouchMove += Inkcanvas_TouchMove;
            this.inkcanvas.TouchUp += Inkcanvas_TouchUp;
        }

        /// <summary>
        /// Ends a touch: if it owned its area's eraser, the eraser is freed after one last erase at
        /// the lift point; otherwise the stroke, if any, is finished.
        /// </summary>
        private void Inkcanvas_TouchUp(object sender, TouchEventArgs e)
        {
            // Position relative to inkcanvas, then pulled back inside the touch's area by
            // TransPoint.
            Point point = new Point(e.GetTouchPoint(inkcanvas).Position.X, e.GetTouchPoint(inkcanvas).Position.Y);
            TransPoint(ref point, e.TouchDevice.Id);
            // The area must still be in erase mode or this touch must own its eraser; otherwise
            // the lift is sent to DrawingStroke, which does nothing when no stroke was started for
            // this id.
            if (splitPoint.Keys.Contains(e.TouchDevice.Id) && isErasing.ContainsKey(splitPoint[e.TouchDevice.Id]) && (splitScreenMenu[splitPoint[e.TouchDevice.Id]].isEraseMode || isErasing[splitPoint[e.TouchDevice.Id]] == e.TouchDevice.Id))
            {
                // Only the owning touch frees the eraser; any other touch lifting in an erase-mode
                // area changes nothing.
                if (isErasing[splitPoint[e.TouchDevice.Id]] == e.TouchDevice.Id)
                {
                    isErasing.Remove(splitPoint[e.TouchDevice.Id]);
                    inkcanvasCache.Children.Remove(eraseRect[splitPoint[e.TouchDevice.Id]]);
                    // A 50x50 rectangle centred on the point, matching eraseRect; a lift at (300,
                    // 200) erases from (275, 175) to (325, 225).
                    inkcanvasCache.Strokes.Erase(new Rect(point.X - 25, point.Y - 25, 50, 50));
                }
            }
            else
            {
                DrawingStroke(EnumState.Up, point, e.TouchDevice.Id);
            }
            e.Handled = true;
            // Releases the capture taken in TouchDown.
            inkcanvas.ReleaseTouchCapture(e.TouchDevice);
        }

        /// <summary>
        /// Moves the eraser square and erases under it for the owning touch, or extends the touch's
        /// stroke; the erase-mode flag is read fresh on each move.
        /// </summary>
        private void Inkcanvas_TouchMove(object sender, TouchEventArgs e)
        {
            Point point = new Point(e.GetTouchPoint(inkcanvas).Position.X, e.GetTouchPoint(inkcanvas).Position.Y);
            TransPoint(ref point, e.TouchDevice.Id);
            // If erase mode is switched off mid-erase, moves fall through to DrawingStroke, which
            // ignores them because the eraser touch has no drawingDatas entry.
            if (splitPoint.Keys.Contains(e.TouchDevice.Id) && splitScreenMenu[splitPoint[e.TouchDevice.Id]].isEraseMode)
            {
                // Other touches in an erase-mode area are ignored here, so only the owner drags
                // the square.
                if (isErasing.ContainsKey(splitPoint[e.TouchDevice.Id]) && isErasing[splitPoint[e.TouchDevice.Id]] == e.TouchDevice.Id)
                {
                    // The square's top-left is offset by 25 so its centre sits under the clamped
                    // point, matching the erased rectangle below.
                    InkCanvas.SetLeft(eraseRect[splitPoint[e.TouchDevice.Id]], point.X - 25);
                    InkCanvas.SetTop(eraseRect[splitPoint[e.TouchDevice.Id]], point.Y - 25);
                    inkcanvasCache.Strokes.Erase(new Rect(point.X - 25, point.Y - 25, 50, 50));
                }
            }
            else
            {
                DrawingStroke(EnumState.Move, point, e.TouchDevice.Id);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Assigns the touch to an area, then claims that area's eraser or starts a stroke, and
        /// finally captures the device so its moves and lift still reach inkcanvas.
        /// </summary>
        private void Inkcanvas_TouchDown(object sender, TouchEventArgs e)
        {
            // Two areas split at half width; the test is strict, so a touch exactly on the midline
            // goes to area 1.
            if (isTwoScreen)
            {
                if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth) / 2)
                {
                    splitPoint[e.TouchDevice.Id] = 2;
                }
                else
                {
                    splitPoint[e.TouchDevice.Id] = 1;
                }
            }
            else
            {
                // Up-down layout: the top row is areas 1 to 3 and the bottom row 4 to 6, each a
                // third of the width. On a 1920x1080 screen, a touch at (1000, 700) has Y > 540
                // and 640 < X ≤ 1280, giving area 5.
                if (isUpDown)
                {
                    if (e.GetTouchPoint(inkcanvas).Position.Y > screenHeight / 2)
                    {
                        if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth * 2 / 3))
                        {
                            splitPoint[e.TouchDevice.Id] = 6;
                        }
                        else if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth / 3))
                        {
                            splitPoint[e.TouchDevice.Id] = 5;
                        }
                        else
                        {
                            splitPoint[e.TouchDevice.Id] = 4;
                        }

                    }
                    else
                    {
                        if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth * 2 / 3))
                        {
                            splitPoint[e.TouchDevice.Id] = 3;
                        }
                        else if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth / 3))
                        {
                            splitPoint[e.TouchDevice.Id] = 2;
                        }
                        else
                        {
                            splitPoint[e.TouchDevice.Id] = 1;
                        }
                    }
                }
                else
                {
                    // Side-by-side layout: six equal columns, each a sixth of the width. With
                    // width 1920 the boundaries are 320, 640, 960, 1280 and 1600, so X = 700 gives
                    // area 3.
                    if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth * 5 / 6))
                    {
                        splitPoint[e.TouchDevice.Id] = 6;
                    }
                    else if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth * 4 / 6))
                    {
                        splitPoint[e.TouchDevice.Id] = 5;
                    }
                    else if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth * 3 / 6))
                    {
                        splitPoint[e.TouchDevice.Id] = 4;
                    }
                    else if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth * 2 / 6))
                    {
                        splitPoint[e.TouchDevice.Id] = 3;
                    }
                    else if (e.GetTouchPoint(inkcanvas).Position.X > (screenWidth / 6))
                    {
                        splitPoint[e.TouchDevice.Id] = 2;
                    }
                    else
                    {
                        splitPoint[e.TouchDevice.Id] = 1;
                    }
                }
                
            }
            // The area's menu decides whether this touch erases or draws.
            if (splitScreenMenu[splitPoint[e.TouchDevice.Id]].isEraseMode)
            {
                // The first touch claims the eraser; a later touch in the same area neither erases
                // nor draws, though it is still captured.
                if (!isErasing.ContainsKey(splitPoint[e.TouchDevice.Id]))
                {
                    isErasing[splitPoint[e.TouchDevice.Id]] = e.TouchDevice.Id;
                    // The image is looked up as the resource "erase" from inkcanvasCache and cast
                    // to BitmapImage, so a resource of any other type throws here.
                    ImageBrush imageBrush = new ImageBrush((BitmapImage)inkcanvasCache.FindResource("erase"));
                    eraseRect[splitPoint[e.TouchDevice.Id]].Fill = imageBrush;
                    if (!inkcanvasCache.Children.Contains(eraseRect[splitPoint[e.TouchDevice.Id]]))
                        inkcanvasCache.Children.Add(eraseRect[splitPoint[e.TouchDevice.Id]]);
                    // The square is positioned from the raw position relative to inkcanvasCache,
                    // without TransPoint.
                    InkCanvas.SetLeft(eraseRect[splitPoint[e.TouchDevice.Id]], e.GetTouchPoint(inkcanvasCache).Position.X - 25);
                    InkCanvas.SetTop(eraseRect[splitPoint[e.TouchDevice.Id]], e.GetTouchPoint(inkcanvasCache).Position.Y - 25);
                }
            }
            else
            {
                DrawingStroke(EnumState.Down, e.GetTouchPoint(inkcanvas).Position, e.TouchDevice.Id);
            }
            e.Handled = true;
            // Capturing keeps this device's move and up events on inkcanvas even if the finger
            // leaves it.
            inkcanvas.CaptureTouch(e.TouchDevice);
        }

        /// <summary>
        /// Builds six side-by-side areas: for column indices 2 to 5 it adds a column, shows that
        /// column's screen and text box, and creates a pen menu registered as areas 3 to 6.
        /// </summary>
        private void ThreeSplitScreen()
        {
            ColumnDefinition columnDefinition = new ColumnDefinition();
            splitScreen.ColumnDefinitions.Add(columnDefinition);

            Grid.SetColumn(threeScreen, 2);
            threeScreen.Visibility = Visibility.Visible;
            Grid.SetColumn(textBox, 2);
            textBox.Visibility = Visibility.Visible;

            SplitScreenSetPen splitScreenSetPen = new SplitScreenSetPen();
            splitScreenSetPen.parentScreen = this;
            // These names are what AddStrokeToCache switches on.
            splitScreenSetPen.Name = "splitmenu3";
            splitScreen.Children.Add(splitScreenSetPen);
            Grid.SetColumn(splitScreenSetPen, 2);
            splitScreenMenu[3] = splitScreenSetPen;

            columnDefinition = new ColumnDefinition();
            splitScreen.ColumnDefinitions.Add(columnDefinition);

            Grid.SetColumn(threeScreen1, 3);
            threeScreen1.Visibility = Visibility.Visible;
            Grid.SetColumn(textBox1, 3);
            textBox1.Visibility = Visibility.Visible;

            splitScreenSetPen = new SplitScreenSetPen();
            splitScreenSetPen.parentScreen = this;
            splitScreenSetPen.Name = "splitmenu4";
            splitScreen.Children.Add(splitScreenSetPen);
            Grid.SetColumn(splitScreenSetPen, 3);
            splitScreenMenu[4] = splitScreenSetPen;

            columnDefinition = new ColumnDefinition();
            splitScreen.ColumnDefinitions.Add(columnDefinition);

            Grid.SetColumn(threeScreen2, 4);
            threeScreen2.Visibility = Visibility.Visible;
            Grid.SetColumn(textBox2, 4);
            textBox2.Visibility = Visibility.Visible;

            splitScreenSetPen = new SplitScreenSetPen();
            splitScreenSetPen.parentScreen = this;
            splitScreenSetPen.Name = "splitmenu5";
            splitScreen.Children.Add(splitScreenSetPen);
            Grid.SetColumn(splitScreenSetPen, 4);
            splitScreenMenu[5] = splitScreenSetPen;

            columnDefinition= new ColumnDefinition();
            splitScreen.ColumnDefinitions.Add(columnDefinition);

            Grid.SetColumn(threeScreen3, 5);
            threeScreen3.Visibility = Visibility.Visible;
            Grid.SetColumn(textBox3, 5);
            textBox3.Visibility = Visibility.Visible;

            // Both canvases span all six columns, so one canvas covers every area and touch
            // positions stay in full-screen coordinates.
            inkcanvasCache.SetValue(Grid.ColumnSpanProperty, 6);
            inkcanvas.SetValue(Grid.ColumnSpanProperty, 6);

            // The exit button moves to the last column.
            Grid.SetColumn(this.btnExit, 5);

            splitScreenSetPen = new SplitScreenSetPen();
            splitScreenSetPen.parentScreen = this;
            splitScreenSetPen.Name = "splitmenu6";
            splitScreen.Children.Add(splitScreenSetPen);
            Grid.SetColumn(splitScreenSetPen, 5);
            splitScreenMenu[6] = splitScreenSetPen;
        }

        /// <summary>
        /// Builds a 3x2 grid: it adds column 2 for area 3, then two rows, and places areas 4 to 6
        /// in columns 0 to 2 of row 1, each with its own pen menu.
        /// </summary>
        private void ThreeSplitScreenUpDown()
        {
            ColumnDefinition columnDefinition = new ColumnDefinition();
            splitScreen.ColumnDefinitions.Add(columnDefinition);

            Grid.SetColumn(threeScreen, 2);
            threeScreen.Visibility = Visibility.Visible;
            Grid.SetColumn(textBox, 2);
            textBox.Visibility = Visibility.Visible;

            // The span is set again below, together with a row span, once the rows exist.
            inkcanvasCache.SetValue(Grid.ColumnSpanProperty, 3);
            inkcanvas.SetValue(Grid.ColumnSpanProperty, 3);

            SplitScreenSetPen splitScreenSetPen = new SplitScreenSetPen();
            splitScreenSetPen.parentScreen = this;
            splitScreenSetPen.Name = "splitmenu3";
            splitScreen.Children.Add(splitScreenSetPen);
            Grid.SetColumn(splitScreenSetPen, 2);
            splitScreenMenu[3] = splitScreenSetPen;


            // Two rows are added so that row index 1 exists for the bottom areas.
            RowDefinition rowDefinition = new RowDefinition();
            splitScreen.RowDefinitions.Add(rowDefinition);
            rowDefinition = new RowDefinition();
            splitScreen.RowDefinitions.Add(rowDefinition);


            Grid.SetColumn(threeScreen1, 0);
            Grid.SetRow(threeScreen1, 1);
            threeScreen1.Visibility = Visibility.Visible;
            Grid.SetColumn(textBox1, 0);
            Grid.SetRow(textBox1, 1);
            textBox1.Visibility = Visibility.Visible;

            splitScreenSetPen = new SplitScreenSetPen();
            splitScreenSetPen.parentScreen = this;
            splitScreenSetPen.Name = "splitmenu4";
            splitScreen.Children.Add(splitScreenSetPen);
            Grid.SetColumn(splitScreenSetPen, 0);
            Grid.SetRow(splitScreenSetPen, 1);
            splitScreenMenu[4] = splitScreenSetPen;

            Grid.SetColumn(threeScreen2, 1);
            Grid.SetRow(threeScreen2, 1);
            threeScreen2.Visibility = Visibility.Visible;
            Grid.SetColumn(textBox2, 1);
            Grid.SetRow(textBox2, 1);
            textBox2.Visibility = Visibility.Visible;

            splitScreenSetPen = new SplitScreenSetPen();
            splitScreenSetPen.parentScreen = this;
            splitScreenSetPen.Name = "splitmenu5";
            splitScreen.Children.Add(splitScreenSetPen);
            Grid.SetColumn(splitScreenSetPen, 1);
            Grid.SetRow(splitScreenSetPen, 1);
            splitScreenMenu[5] = splitScreenSetPen;

            Grid.SetColumn(threeScreen3, 2);
            Grid.SetRow(threeScreen3, 1);
            threeScreen3.Visibility = Visibility.Visible;
            Grid.SetColumn(textBox3, 2);
            Grid.SetRow(textBox3, 1);
            textBox3.Visibility = Visibility.Visible;

            // Both canvases must cover all three columns and both rows, because touch areas are
            // computed in whole-screen coordinates.
            inkcanvasCache.SetValue(Grid.ColumnSpanProperty, 3);
            inkcanvasCache.SetValue(Grid.RowSpanProperty, 2);
            inkcanvas.SetValue(Grid.ColumnSpanProperty, 3);
            inkcanvas.SetValue(Grid.RowSpanProperty, 2);

            // The exit button moves to the bottom-right cell.
            Grid.SetColumn(this.btnExit, 2);
            Grid.SetRow(this.btnExit, 1);

            splitScreenSetPen = new SplitScreenSetPen();
            splitScreenSetPen.parentScreen = this;
            splitScreenSetPen.Name = "splitmenu6";
            splitScreen.Children.Add(splitScreenSetPen);
            Grid.SetColumn(splitScreenSetPen, 2);
            Grid.SetRow(splitScreenSetPen, 1);
            splitScreenMenu[6] = splitScreenSetPen;

            // Every screen element gets the same fixed height of 530.
            firstScreen.Height = 530;
            twoScreen.Height = 530;
            threeScreen.Height = 530;
            threeScreen1.Height = 530;
            threeScreen2.Height = 530;
            threeScreen3.Height = 530;
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Routes one touch phase to a DrawingData keyed by touch id: Down creates it, Move extends
        /// it, and Up finishes it and may move all live ink to the cache.
        /// </summary>
        private void DrawingStroke(EnumState state, Point point, int id)
        {
            switch (state)
            {
                case EnumState.Down:
                    // Each stroke is drawn on the live inkcanvas with a pencil pen in the area
                    // menu's current colour, read once here, so changing the colour mid-stroke
                    // does not affect it.
                    DrawingData drawingData = new DrawingData(inkcanvas);
                    drawingData.penType = EnumTeachingType.PencilPen;
                    drawingData._defaultAttribuate.Color = splitScreenMenu[splitPoint[id]].curColor;
                    // Any earlier entry for the same id is replaced.
                    drawingDatas[id] = drawingData;
                    drawingData.AddPoint(point);
                    break;
                case EnumState.Move:
                    // Moves from touches that never started a stroke (erasing or ignored touches)
                    // are dropped.
                    if (drawingDatas.ContainsKey(id))
                    {
                        DrawingData drawing = drawingDatas[id];
                        drawing.DrawLine(point, false);
                    }
                    break;
                case EnumState.Up:
                    if (drawingDatas.ContainsKey(id))
                    {
                        DrawingData drawing = drawingDatas[id];
                        drawing.DrawLine(point, false);
                        drawing.RefreshStroke();
                        // The touch's area entry is removed only on this path, where the touch had
                        // a stroke.
                        drawingDatas.Remove(id);
                        splitPoint.Remove(id);

                    }

                    // The check runs even when this touch had no stroke, and the live strokes are
                    // moved only once no other finger is still drawing.
                    if (drawingDatas.Count == 0)
                    {
                        AddStrokesToCache();
                    }
                    break;
            }
        }

        /// <summary>
        /// Clones all live strokes onto inkcanvasCache and clears inkcanvas; since erasing works
        /// only on inkcanvasCache, ink becomes erasable only after this runs.
        /// </summary>
        private void AddStrokesToCache()
        {
            if (inkcanvas.Strokes.Count > 0)
            {
                StrokeCollection strokes = inkcanvas.Strokes.Clone();
                inkcanvasCache.Strokes.Add(strokes);
                inkcanvas.Strokes.Clear();
            }
        }

        /// <summary>
        /// 更新坐标点
        /// </summary>
        /// <param name="point"></param>
        /// <param name="id"></param>
        private void TransPoint(ref Point point, int id)
        {
            // Returns with the point unchanged when the touch has no area; any exception from the
            // check is swallowed, and the lookup below then proceeds.
            try
            {
                if (splitPoint.Count == 0 || !splitPoint.Keys.Contains(id)) return;
            }
            catch
            { }
            // Each case pulls a point that crossed its area's border back to 6 units inside that
            // border. In two-screen mode on a 1920-wide screen, area 1 with X = 1000 becomes X =
            // 954.
            switch (splitPoint[id])
            {
                // Two-screen area 1 limits only X, since both halves span the full height.
                case 1:
                    if (isTwoScreen)
                    {
                        if (point.X > screenWidth / 2)
                        {
                            point.X = screenWidth / 2 - 6;
                        }
                    }
                    else
                    {
                        // Up-down area 1 is the top-left third, so X is capped at a third of the
                        // width and Y at half the height.
                        if (isUpDown)
                        {
                            if (point.X > screenWidth / 3)
                            {
                                point.X = screenWidth / 3 - 6;
                            }
                            if (point.Y > screenHeight / 2)
                            {
                                point.Y = screenHeight / 2 - 6;
                            }
                        }
                        else
                        {

                            // In the side-by-side layout every area spans the full height, so only
                            // X is limited.
                            if (point.X > screenWidth / 6)
                            {
                                point.X = screenWidth / 6 - 6;
                            }
                        }
                    }
                    break;
                case 2:
                    if (isTwoScreen)
                    {
                        if (point.X < screenWidth / 2)
                        {
                            point.X = screenWidth / 2 + 6;
                        }
                    }
                    else
                    {
                        // Up-down area 2 is the top-middle third. On a 1920x1080 screen, X = 1300
                        // becomes 1274 and Y = 600 becomes 534.
                        if (isUpDown)
                        {
                            if (point.X < screenWidth / 3)
                            {
                                point.X = screenWidth / 3 + 6;
                            }
                            else if (point.X > screenWidth * 2 / 3)
                            {
                                point.X = screenWidth * 2 / 3 - 6;
                            }
                            if (point.Y > screenHeight / 2)
                            {
                                point.Y = screenHeight / 2 - 6;
                            }
                        }
                        else
                        {
                            if (point.X < screenWidth / 6)
                            {
                                point.X = screenWidth / 6 + 6;
                            }
                            else if (point.X > screenWidth * 2 / 6)
                            {
                                point.X = screenWidth * 2 / 6 - 6;
                            }
                        }
                    }
                    break;
                // Area 3 exists only in three-screen mode, so isTwoScreen is not checked.
                case 3:
                    if (isUpDown)
                    {
                        if (point.X < screenWidth * 2 / 3)
                        {
                            point.X = screenWidth * 2 / 3 + 6;
                        }
                        if (point.Y > screenHeight / 2)
                        {
                            point.Y = screenHeight / 2 - 6;
                        }
                    }
                    else
                    {
                        if (point.X < screenWidth * 2 / 6)
                        {
                            point.X = screenWidth * 2 / 6 + 6;
                        }
                        else if (point.X > screenWidth * 3 / 6)
                        {
                            point.X = screenWidth * 3 / 6 - 6;
                        }
                    }
                    break;
                // Areas 4 to 6 limit X in the same way as areas 1 to 3.
                case 4:
                    if (isUpDown)
                    {
                        if (point.X > screenWidth / 3)
                        {
                            point.X = screenWidth / 3 - 6;
                        }
                        if (point.Y < screenHeight / 2)
                        {
                            point.Y = screenHeight / 2 - 6;
                        }
                    }
                    else
                    {
                        if (point.X < screenWidth * 3 / 6)
                        {
                            point.X = screenWidth * 3 / 6 + 6;
                        }
                        else if (point.X > screenWidth * 4 / 6)
                        {
                            point.X = screenWidth * 4 / 6 - 6;
                        }
                    }
                    break;
                case 5:
                    if (isUpDown)
                    {
                        if (point.X < screenWidth / 3)
                        {
                            point.X = screenWidth / 3 + 6;
                        }
                        else if (point.X > screenWidth * 2 / 3)
                        {
                            point.X = screenWidth * 2 / 3 - 6;
                        }
                        if (point.Y < screenHeight / 2)
                        {
                            point.Y = screenHeight / 2 - 6;
                        }
                    }
                    else
                    {
                        if (point.X < screenWidth * 4 / 6)
                        {
                            point.X = screenWidth * 4 / 6 + 6;
                        }
                        else if (point.X > screenWidth * 5 / 6)
                        {
                            point.X = screenWidth * 5 / 6 - 6;
                        }
                    }
                    break;
                case 6:
                    if (isUpDown)
                    {
                        if (point.X < screenWidth * 2 / 3)
                        {
                            point.X = screenWidth * 2 / 3 + 6;
                        }
                        if (point.Y < screenHeight / 2)
                        {
                            point.Y = screenHeight / 2 - 6;
                        }
                    }
                    else
                    {
                        // The last column has only a left edge to limit.
                        if (point.X < screenWidth * 5 / 6)
                        {
                            point.X = screenWidth * 5 / 6 + 6;
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Moves to the cache only the live strokes whose first stylus point lies in the area of
        /// the menu whose Name is given; names other than splitmenu1 to splitmenu3 do nothing.
        /// </summary>
        public void AddStrokeToCache(string name)
        {
            if (inkcanvas.Strokes.Count > 0)
            {
                // The count is fixed before the loop and strokes are removed only after it through
                // delStrokes, so indexing stays valid while the loop runs.
                int num=inkcanvas.Strokes.Count();
                StrokeCollection delStrokes = new StrokeCollection();
                switch (name)
                {
                    case "splitmenu1":
                        if (isTwoScreen)
                        {
                            for (int i = 0; i < num; i++)
                            {
                                // The comparisons are strict, so a stroke starting exactly on a
                                // boundary is not moved.
                                if (inkcanvas.Strokes[i].StylusPoints.First().X < screenWidth / 2)
                                {
                                    inkcanvasCache.Strokes.Add(inkcanvas.Strokes[i].Clone());
                                    delStrokes.Add(inkcanvas.Strokes[i]);
                                }
                            }
                        }
                        else
                        {
                            // In three-screen mode only X is tested, so strokes starting in the
                            // left third of the width match from either row.
                            for (int i = 0; i < num; i++)
                            {
                                if (inkcanvas.Strokes[i].StylusPoints.First().X < screenWidth / 3)
                                {
                                    inkcanvasCache.Strokes.Add(inkcanvas.Strokes[i].Clone());
                                    delStrokes.Add(inkcanvas.Strokes[i]);
                                }
                            }
                        }
                        inkcanvas.Strokes.Remove(delStrokes);
                        break;
                    case "splitmenu2":
                        if (isTwoScreen)
                        {
                            for (int i = 0; i < num; i++)
                            {
                                if (inkcanvas.Strokes[i].StylusPoints.First().X > screenWidth / 2)
                                {
                                    inkcanvasCache.Strokes.Add(inkcanvas.Strokes[i].Clone());
                                    delStrokes.Add(inkcanvas.Strokes[i]);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < num; i++)
                            {
                                // Middle third of the width, with both bounds exclusive.
                                if (inkcanvas.Strokes[i].StylusPoints.First().X > screenWidth / 3 && inkcanvas.Strokes[i].StylusPoints.First().X < screenWidth * 2 / 3)
                                {
                                    inkcanvasCache.Strokes.Add(inkcanvas.Strokes[i].Clone());
                                    delStrokes.Add(inkcanvas.Strokes[i]);
                                }
                            }
                        }
                        inkcanvas.Strokes.Remove(delStrokes);
                        break;
                    // Only X is tested, against two thirds of the width, so in every layout any
                    // stroke starting in the right third qualifies.
                    case "splitmenu3":
                        for (int i = 0; i < num; i++)
                        {
                            if (inkcanvas.Strokes[i].StylusPoints.First().X > screenWidth * 2 / 3)
                            {
                                inkcanvasCache.Strokes.Add(inkcanvas.Strokes[i].Clone());
                                delStrokes.Add(inkcanvas.Strokes[i]);
                            }
                        }
                        inkcanvas.Strokes.Remove(delStrokes);
                        break;
                    default:
                        break;
                }

            }
        }

    }
}
