/*
 * Builds the display pieces for a score list. Score holds one entry's values as bindable
 * properties. ScoreList is a ListView created from a single Score: its constructor copies that
 * entry's values into plain properties, loads a thumbnail from the image path, and sizes and
 * styles itself from the first screen's working area. Its font sizes and the three margins switch
 * between a compact and a larger set depending on whether that screen is at most 1366 wide.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SymeRo.DrawViewMedia
{
    /// <summary>
    /// Each setter stores the value first and then calls RaisePropertyChanged with the property's
    /// own name, so a change is announced even when the new value equals the old one.
    /// </summary>
    public class Score: NotificationObject
    {
      private  string _SourceImage;
      private string _SourceName;
      /// <summary>
      /// Kept as an int here; ScoreList converts it to text when copying.
      /// </summary>
      private int _SourceScore;
      private string _Sourceaccuracy;

      private string _Sourceanswer;

      private string _Sourceresponder;

      private string _SourceLike;

      public string SourceImage
      {
          get { return _SourceImage; }
          set
          {
              _SourceImage =value;
              RaisePropertyChanged("SourceImage");
          }
      }
       
        public string SourceName
        {
            get
            {
                return _SourceName;
            }
            set
            {
                  _SourceName= value;
              RaisePropertyChanged("SourceName");
            }
        }
        public int SourceScore
        {
            get
            {
                return _SourceScore;
            }
            set
            {
                  _SourceScore= value;
              RaisePropertyChanged("SourceScore");
            }
        }

        public string Sourceaccuracy
        {
            get
            {
                return _Sourceaccuracy;
            }
            set
            {
                  _Sourceaccuracy= value;
               RaisePropertyChanged("Sourceaccuracy");
            }
        }
        public string Sourceanswer
        {
            get
            {
                return _Sourceanswer;
            }
            set
            {
                  _Sourceanswer= value;
               RaisePropertyChanged("Sourceanswer");
            }
        }
        
        public string Sourceresponder
        {
            get
            {
                return _Sourceresponder;
            }
            set
            {
              _Sourceresponder= value;
              RaisePropertyChanged("Sourceresponder");
            }
        }

        public string SourceLike
        {
            get
            {
                return _SourceLike;
            }
            set
            {
                  _SourceLike= value;
               RaisePropertyChanged("SourceLike");
            }
        }
    }

    /// <summary>
    /// None of these properties raise change notifications, so only the values assigned during
    /// construction are announced to anything reading them.
    /// </summary>
    public class ScoreList : ListView
    {
        /// <summary>
        /// Margin1 to Margin3 are always assigned by the constructor, from one of its two
        /// screen-width sets.
        /// </summary>
        private Thickness _margin1;

        public Thickness Margin1
        {
            get { return _margin1; }
            set { _margin1 = value; }
        }

        private Thickness _margin2;

        public Thickness Margin2
        {
            get { return _margin2; }
            set { _margin2 = value; }
        }

        private Thickness _margin3;

        public Thickness Margin3
        {
            get { return _margin3; }
            set { _margin3 = value; }
        }
        /// <summary>
        /// Filled once in the constructor from SourceImage; a later change to SourceImage does not
        /// refresh it.
        /// </summary>
        private ImageSource _contentSource;

        public ImageSource contentSource
        {
            get { return _contentSource; }
            set { _contentSource = value; }
        }

        private double _contentFontSize;

        public double ContentFontSize
        {
            get { return _contentFontSize; }
            set { _contentFontSize = value; }
        }

        private string _SourceImage;

        public string SourceImage
        {
            get { return _SourceImage; }
            set { _SourceImage = value; }
        }

        private int _SourceID;

        public int SourceID
        {
            get { return _SourceID; }
            set { _SourceID = value; }
        }

            private string _SourceName;

        public string SourceName
        {
            get { return _SourceName; }
            set { _SourceName = value; }
        }
            private string _SourceScore;

        public string SourceScore
        {
            get { return _SourceScore; }
            set { _SourceScore = value; }
        }

        private string _Sourceaccuracy;

        public string Sourceaccuracy
        {
            get { return _Sourceaccuracy; }
            set { _Sourceaccuracy = value; }
        }
        private string _Sourceanswer;

        public string Sourceanswer
        {
            get { return _Sourceanswer; }
            set { _Sourceanswer = value; }
        }

        private string _Sourceresponder;

        public string Sourceresponder
        {
            get { return _Sourceresponder; }
            set { _Sourceresponder = value; }
        }

        private string _SourceLike;

        public string SourceLike
        {
            get { return _SourceLike; }
            set { _SourceLike = value; }
        }
        /// <summary>
        /// Copies the entry, then sizes, loads the thumbnail and picks the style, so the control is
        /// fully set up before it is added anywhere.
        /// </summary>
        public ScoreList(Score List)
        {
            // Only the first entry of this array is used, for every size and for the width
            // threshold below.
            System.Windows.Forms.Screen[] sc = System.Windows.Forms.Screen.AllScreens;

            SourceName = List.SourceName;
            // The int becomes text with ToString, so a score of 85 is shown as "85".
            SourceScore = List.SourceScore.ToString();
            Sourceaccuracy = List.Sourceaccuracy;
            Sourceanswer = List.Sourceanswer;
            Sourceresponder = List.Sourceresponder;
            SourceLike = List.SourceLike;
            SourceImage = List.SourceImage;

            this.BorderThickness = new Thickness(0);
           
            this.Background = Brushes.White;
          
            // With a 1920 by 1040 working area this gives a width of 451.2, a height of 108.16,
            // and a left and top margin of 19.2 and 22.88.
            this.Width = sc[0].WorkingArea.Width * 0.235;
            this.Height = sc[0].WorkingArea.Height * 0.104;
           this.Margin = new Thickness(sc[0].WorkingArea.Width * 0.01, sc[0].WorkingArea.Height * 0.022, 0, 0);


           // Must run after SourceImage is copied from the entry, since it reads that path.
           contentSource = DrawView_CommonLib.CommonMethod.GetOriImageThumb(SourceImage);
            this.FontWeight = FontWeights.Normal;

            this.BorderThickness = new Thickness(0);
            // FindResource throws when no resource named BtnStyle3 can be found from this control.
            this.Template = (ControlTemplate)this.FindResource("BtnStyle3");
            // A working area exactly 1366 wide takes the compact set: font size 8, content font 12
            // and the smaller margins.
            if (sc[0].WorkingArea.Width <= 1366)
            {
                this.FontSize = 8;
                this.ContentFontSize = 12;

                Margin1 = new Thickness(25, 0, 0, 0);
                Margin2 = new Thickness(10, 0, 0, 0);
                Margin3 = new Thickness(5, 0, 5, 0);
            }
            else
            {
                this.FontSize = 14;
                this.ContentFontSize = 18;

                Margin1 = new Thickness(35, 0, 0, 0);
                Margin2 = new Thickness(21, 0, 0, 0);
                Margin3 = new Thickness(10, 0, 10, 0);
            }

        }
        

    }
   
}
