/*
 * Builds a palette of formula-insertion buttons in three wrap panels and passes each of their
 * clicks on through a single ButtonClick event. Each InitUsual method keeps five parallel arrays:
 * tip text, normal images, highlight images, command types and command parameters. Index i in
 * every array describes the same button. The method zips these into CommandDetails objects, wraps
 * each one in an EditorToolBarButton with a shared template and a fixed size, and appends it to
 * the given panel. The constructor fills sp1, sp2 and sp3 in that order after the XAML has loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace SymeRo.MathFormulas
{
    /// <summary>
    /// Function.xaml 的交互逻辑
    /// </summary>
    public partial class Function : UserControl
    {
        /// <summary>
        /// Starts with an empty delegate, so raising it from panelButton_Click never hits a null
        /// event when nothing is subscribed.
        /// </summary>
        public event EventHandler ButtonClick = delegate { };
        public Function()
        {
            // This must run first. It assigns sp1, sp2 and sp3 and loads the XAML resources that
            // every FindResource call below looks up.
            InitializeComponent();
            // The three panels end up with 12, 16 and 7 buttons respectively.
            InitUsual1(this.sp1);
            InitUsual2(this.sp2);
            InitUsual3(this.sp3);

        }
        /// <summary>
        /// Fills the given panel with twelve buttons. Every loop is bounded by the length of
        /// images1, so a shorter tips, types or obj array throws IndexOutOfRangeException, and
        /// extra entries in any array are silently ignored.
        /// </summary>
        public void InitUsual1(WrapPanel _sp)
        {
            InitializeComponent();
            string[] tips = { "右上标", "右下标", "右上下标", "根式", "n次方根", "Sin", "Cos", "Tan", "Log", "Ln", "Max", "Min" };
            // Normal-state pictures. Each key must resolve from this control's resources to a
            // BitmapImage, otherwise FindResource throws or the cast fails.
            BitmapImage[] images1 = new BitmapImage[] {
                (BitmapImage)this.FindResource("pSuper"),  (BitmapImage)this.FindResource("pSub"), (BitmapImage)this.FindResource("pSubAndSuper"),
                (BitmapImage)this.FindResource("pSquareRoot"), (BitmapImage)this.FindResource("pnRoot"),
                (BitmapImage)this.FindResource("pSin"),  (BitmapImage)this.FindResource("pCos"),(BitmapImage)this.FindResource("pTan"),
                (BitmapImage)this.FindResource("pLog"),(BitmapImage)this.FindResource("pLn"),  (BitmapImage)this.FindResource("pMax"),
                (BitmapImage)this.FindResource("pMin") };

            // Hover and pressed pictures, in the same order as images1. Each key is the matching
            // images1 key with a trailing P.
            BitmapImage[] images2 = new BitmapImage[] {
                (BitmapImage)this.FindResource("pSuperP"),  (BitmapImage)this.FindResource("pSubP"), (BitmapImage)this.FindResource("pSubAndSuperP"),
                (BitmapImage)this.FindResource("pSquareRootP"), (BitmapImage)this.FindResource("pnRootP"),
                (BitmapImage)this.FindResource("pSinP"),  (BitmapImage)this.FindResource("pCosP"),(BitmapImage)this.FindResource("pTanP"),
                (BitmapImage)this.FindResource("pLogP"),(BitmapImage)this.FindResource("pLnP"),  (BitmapImage)this.FindResource("pMaxP"),
                (BitmapImage)this.FindResource("pMinP") };

            // Only the first five buttons get distinct command types. The remaining seven all use
            // CommandType.Text and differ only in tip text and image.
            CommandType[] types = new CommandType[] {
                CommandType.Super, CommandType.Sub, CommandType.SubAndSuper,
                CommandType.SquareRoot, CommandType.nRoot,
                CommandType.Text,  CommandType.Text, CommandType.Text,
                CommandType.Text, CommandType.Text,  CommandType.Text,
                CommandType.Text};


            // CommandParam ends up holding a Position for the three script buttons and a boxed int
            // 0 for the other nine.
            object[] obj = new object[] { Position.Right, Position.Right, Position.Right,
                0, 0,
                0,  0, 0,
                0, 0,  0,
                0 };

            // These Image elements are carried in CommandDetails.Image. The button's own visuals
            // come separately from normalSource, overSource and pressedSource, which are set
            // further down.
            Image[] image = new Image[images1.Count()];
            for (int i = 0; i < images1.Count(); i++)
            {
                image[i] = new Image();
                image[i].Source = images1[i];
            }

            // Zips the arrays by index. For example, i = 3 yields a SquareRoot command with
            // parameter 0, the pSquareRoot image and the fourth tip string.
            List<CommandDetails> cmdList = new List<CommandDetails>();
            for (int i = 0; i < image.Count(); i++)
            {
                cmdList.Add(new CommandDetails()
                {
                    Image = image[i],
                    CommandType = types[i],
                    CommandParam = obj[i],
                    UnicodeString = tips[i]
                });
            }

            for (int i = 0; i < cmdList.Count; i++)
            {
                // Every button routes Click to panelButton_Click. Hover and pressed both show the
                // images2 picture, so the two states look the same. A 64×40 size plus a 2-unit
                // margin on every side makes each button occupy 68×44 in the wrap panel.
                EditorToolBarButton button = new EditorToolBarButton(cmdList[i]);
                button.Margin = new System.Windows.Thickness(2);
                button.Click += new RoutedEventHandler(panelButton_Click);

                button.Template = (ControlTemplate)this.FindResource("MathAreaButtonTemplate");
                button.normalSource = images1[i];
                button.overSource = images2[i];
                button.pressedSource = images2[i];
                button.Width = 64;
                button.Height = 40;

                _sp.Children.Add(button);
            }
        }

        /// <summary>
        /// Same construction as InitUsual1, here with sixteen buttons. The index alignment across
        /// the five arrays matters just as much.
        /// </summary>
        public void InitUsual2(WrapPanel _sp)
        {
            InitializeComponent();
            // Several entries share the same tip text, so only the image, command type and
            // parameter tell those buttons apart.
            string[] tips = { "√( )", "/", "分式", "/", "/", "/", "/", "误差计算", "积分", "双重积分", "双重积分", "积分", "求和", "求和", "求和", "求积" };


            BitmapImage[] images1 = new BitmapImage[] {
                (BitmapImage)this.FindResource("pBracket3"), (BitmapImage)this.FindResource("pDivTopBottom1"), (BitmapImage)this.FindResource("pDivTopBottom2"),
                (BitmapImage)this.FindResource("pSub1"),(BitmapImage)this.FindResource("pSub2"),(BitmapImage)this.FindResource("pSub3"),(BitmapImage)this.FindResource("pSub4"),
                (BitmapImage)this.FindResource("pAE"),
                (BitmapImage)this.FindResource("pIntegral1"),(BitmapImage)this.FindResource("pDoubleIntegral1"),
                (BitmapImage)this.FindResource("pDoubleIntegral2"),(BitmapImage)this.FindResource("pIntegral2"), (BitmapImage)this.FindResource("pSum1"),
                (BitmapImage)this.FindResource("pSum2"),(BitmapImage)this.FindResource("pSum3"), (BitmapImage)this.FindResource("pProduct") };

            BitmapImage[] images2 = new BitmapImage[] {
                (BitmapImage)this.FindResource("pBracket3P"), (BitmapImage)this.FindResource("pDivTopBottom1P"), (BitmapImage)this.FindResource("pDivTopBottom2P"),
                (BitmapImage)this.FindResource("pSub1P"),(BitmapImage)this.FindResource("pSub2P"),(BitmapImage)this.FindResource("pSub3P"),(BitmapImage)this.FindResource("pSub4P"),
                (BitmapImage)this.FindResource("pAEP"),
                (BitmapImage)this.FindResource("pIntegral1P"),(BitmapImage)this.FindResource("pDoubleIntegral1P"),
                (BitmapImage)this.FindResource("pDoubleIntegral2P"),(BitmapImage)this.FindResource("pIntegral2P"), (BitmapImage)this.FindResource("pSum1P"),
                (BitmapImage)this.FindResource("pSum2P"),(BitmapImage)this.FindResource("pSum3P"), (BitmapImage)this.FindResource("pProductP") };

            // The first eight buttons mix Text, DivTopBottom and Sub commands. The last eight are
            // all SignComposite.
            CommandType[] types = new CommandType[] {
                CommandType.Text, CommandType.DivTopBottom, CommandType.DivTopBottom,
                CommandType.Sub, CommandType.Sub,CommandType.Sub, CommandType.Sub,
                CommandType.Text, CommandType.SignComposite,
                CommandType.SignComposite, CommandType.SignComposite,
                CommandType.SignComposite, CommandType.SignComposite,
                CommandType.SignComposite, CommandType.SignComposite,
                CommandType.SignComposite};


            // SignComposite parameters are a two-element object[] holding a Position followed by a
            // SignCompositeSymbol. For example, index 10 pairs Position.SubSuper with
            // DoubleIntegral for the pDoubleIntegral2 button, while index 9 uses Position.None
            // with the same symbol. Indices 0 and 7 get the int 0.
            object[] obj = new object[] { 0, Position.Right, Position.Right,
                Position.Right, Position.Right,Position.Right, Position.Right,
                0,new object[]{Position.None,SignCompositeSymbol.Integral},
                new object[]{Position.None,SignCompositeSymbol.DoubleIntegral},
                new object[]{Position.SubSuper,SignCompositeSymbol.DoubleIntegral},
                new object[]{Position.SubSuper,SignCompositeSymbol.Integral},
                new object[]{Position.None,SignCompositeSymbol.Sum},
                new object[]{Position.SubSuper,SignCompositeSymbol.Sum},
                new object[]{Position.BottomTop,SignCompositeSymbol.Sum},
                new object[]{Position.BottomTop,SignCompositeSymbol.Product},


            };

            // Builds one Image per normal picture, as in InitUsual1, for the CommandDetails.Image
            // property.
            Image[] image = new Image[images1.Count()];
            for (int i = 0; i < images1.Count(); i++)
            {
                image[i] = new Image();
                image[i].Source = images1[i];
            }

            List<CommandDetails> cmdList = new List<CommandDetails>();
            for (int i = 0; i < image.Count(); i++)
            {
                cmdList.Add(new CommandDetails()
                {
                    Image = image[i],
                    CommandType = types[i],
                    CommandParam = obj[i],
                    UnicodeString = tips[i]
                });
            }

            // Per-button setup identical to InitUsual1: shared template, click handler, 64×40
            // size, with images2 used for both hover and pressed.
            for (int i = 0; i < cmdList.Count; i++)
            {
                EditorToolBarButton button = new EditorToolBarButton(cmdList[i]);
                button.Margin = new System.Windows.Thickness(2);
                button.Click += new RoutedEventHandler(panelButton_Click);

                button.Template = (ControlTemplate)this.FindResource("MathAreaButtonTemplate");

                button.normalSource = images1[i];
                button.overSource = images2[i];
                button.pressedSource = images2[i];
                button.Width = 64;
                button.Height = 40;

                _sp.Children.Add(button);
            }
        }

        /// <summary>
        /// Seven buttons: five bracket pairs followed by the del and enter commands.
        /// </summary>
        public void InitUsual3(WrapPanel _sp)
        {
            InitializeComponent();
            // Several tip strings are empty, so those buttons carry an empty UnicodeString.
            string[] tips = { "", "", "{}", "", "", "。", "回车" };


            // The pBracket3 key is also used by InitUsual2, so the same picture appears in two
            // panels.
            BitmapImage[] images1 = new BitmapImage[] {

                (BitmapImage)this.FindResource("pBracket1"),(BitmapImage)this.FindResource("pBracket5"), (BitmapImage)this.FindResource("pBracket2"),
                (BitmapImage)this.FindResource("pBracket3"),(BitmapImage)this.FindResource("pBracket4"),
                (BitmapImage)this.FindResource("DelPallete"), (BitmapImage)this.FindResource("pEnter")
             };

            BitmapImage[] images2 = new BitmapImage[] {
                (BitmapImage)this.FindResource("pBracket1P"), (BitmapImage)this.FindResource("pBracket5P"), (BitmapImage)this.FindResource("pBracket2P"),
                (BitmapImage)this.FindResource("pBracket3P"),(BitmapImage)this.FindResource("pBracket4P"),
                (BitmapImage)this.FindResource("delPalleteP"),(BitmapImage)this.FindResource("pEnterP") };

            // Each bracket variant has its own command type. The last two entries map to del and
            // enter.
            CommandType[] types = new CommandType[] {
                CommandType.LeftRightBracket1, CommandType.LeftRightBracket3, CommandType.LeftRightBracket,
                CommandType.LeftRightBracket2, CommandType.LeftRightBracket4, CommandType.del,CommandType.enter

            };


            // Bracket parameters are a two-element BracketSignType array, left sign then right
            // sign. Indices 1 and 4 both carry the curly pair but under different command types.
            // The del and enter entries get the int 0.
            object[] obj = new object[] { new BracketSignType[]{BracketSignType.LeftRound,BracketSignType.RightRound},
                new BracketSignType[]{BracketSignType.LeftCurly,BracketSignType.RightCurly},
                new BracketSignType[]{BracketSignType.LeftBar,BracketSignType.RightBar},
                new BracketSignType[]{BracketSignType.LeftSquare,BracketSignType.RightSquare},
                new BracketSignType[]{BracketSignType.LeftCurly,BracketSignType.RightCurly},
                0,0
            };

            // Builds one Image per normal picture for CommandDetails.Image, as in the other two
            // methods.
            Image[] image = new Image[images1.Count()];
            for (int i = 0; i < images1.Count(); i++)
            {
                image[i] = new Image();
                image[i].Source = images1[i];
            }

            // Pairs each image with its command type, parameter and tip by shared index.
            List<CommandDetails> cmdList = new List<CommandDetails>();
            for (int i = 0; i < image.Count(); i++)
            {
                cmdList.Add(new CommandDetails()
                {
                    Image = image[i],
                    CommandType = types[i],
                    CommandParam = obj[i],
                    UnicodeString = tips[i]
                });
            }

            for (int i = 0; i < cmdList.Count; i++)
            {
                EditorToolBarButton button = new EditorToolBarButton(cmdList[i]);
                button.Margin = new System.Windows.Thickness(2);
                button.Click += new RoutedEventHandler(panelButton_Click);

                button.Template = (ControlTemplate)this.FindResource("MathAreaButtonTemplate");
                button.normalSource = images1[i];
                button.overSource = images2[i];
                button.pressedSource = images2[i];
                button.Width = 64;
                button.Height = 40;

                // Widens only the final button. With seven entries, i == 6 is the pEnter button,
                // which becomes 96 wide instead of 64 while keeping a height of 40.
                if (i == cmdList.Count - 1)
                {
                    button.Width = 96;
                }

                _sp.Children.Add(button);
            }
        }

        /// <summary>
        /// Raises ButtonClick with this control as the sender and EventArgs.Empty. Subscribers
        /// therefore learn only that some palette button was clicked, not which one or its
        /// CommandDetails.
        /// </summary>
        private void panelButton_Click(Object sender, RoutedEventArgs e)
        {
            ButtonClick(this, EventArgs.Empty);
        }
    }

}
