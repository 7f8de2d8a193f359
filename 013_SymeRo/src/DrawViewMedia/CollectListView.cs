/*
 * Builds a list-view card for one collected resource. The constructor copies fields from a
 * LoginWin.CollectOperation into plain stored properties, picks a thumbnail path and applies one
 * of two template resources. The thumbnail is the record's ThumbUrl when that is present;
 * otherwise it is a bundled icon path chosen from the url's extension. The display name is
 * shortened by GetSubString, which counts CJK characters as two width units, and the full name
 * goes into the tooltip. The properties raise no change notification, so values assigned after
 * construction are not announced to bindings.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using DrawView_CommonLib;
using System.Windows.Media;

namespace SymeRo.DrawViewMedia
{
    /// <summary>
    /// Each instance stands for one record, with AllowDrop enabled in the constructor.
    /// </summary>
    public class CollectListView : ListView
    {
        private string _id;
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _subjects; 
        public string Subjects
        {
            get { return _subjects; }
            set { _subjects = value; }
        }

        private string _isCollection;
        public string IsCollection
        {
            get { return _isCollection; }
            set { _isCollection = value; }
        }

        private string _publishingHouse; 
        public string PublishingHouse
        {
            get { return _publishingHouse; }
            set { _publishingHouse = value; }
        }

        private int _viewCount; 
        public int ViewCount
        {
            get { return _viewCount; }
            set { _viewCount = value; }
        }


        private string _saidName;
        public string SaidName
        {
            get { return _saidName; }
            set { _saidName = value; }
        }

        private string _author;
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }


        private string _coursewareIntroduce;
        public string CoursewareIntroduce
        {
            get { return _coursewareIntroduce; }
            set { _coursewareIntroduce = value; }


        }


        private string _contentSource;
        public string contentSource
        {
            get { return _contentSource; }
            set { _contentSource = value; }
        }

        private string _coursewareSlideImg; 
        public string CoursewareSlideImg
        {
            get { return _coursewareSlideImg; }
            set { _coursewareSlideImg = value; }
        }

        ImageBrush m_imageBrush;

        public CollectListView(LoginWin.CollectOperation Collect, bool IsBook)
        {

            this.AllowDrop = true;

            this.Id = Collect.Id;
            this.Subjects = Collect.gradeName;
            this.PublishingHouse = Collect.pressname;
            this.ViewCount = Collect.Clickcount;
            this.ToolTip = Collect.Rname;
            // The full name stays in ToolTip, while SaidName holds a version cut to 15 width
            // units. For example, a 20-letter Latin name becomes its first 15 letters followed by
            // "..".
            this.SaidName = GetSubString(Collect.Rname, 15);
            this.Author = Collect.pressname;
            this.CoursewareIntroduce = Collect.ReMark;
            string ext = null;
            // A non-empty ThumbUrl always wins, and the url's extension is inspected only when
            // ThumbUrl is null or empty.
            if (string.IsNullOrEmpty(Collect.ThumbUrl))
            {
                // Takes the text after the last dot, so "a/b.doc.pdf" gives "pdf". A url with no
                // dot yields the whole url, which matches no case. Matching is case-sensitive:
                // only the listed spellings hit, so "Jpg" falls through.
                string[] paths1 = Collect.url.Split('.');
                string isimg = paths1[paths1.Length - 1];
                switch (isimg)
                {
                    case "jpg": ext = "Image/M/图片.png"; break;
                    case "JPG": ext = "Image/M/图片.png"; break;
                    case "PNG": ext = "Image/M/图片.png"; break;
                    case "jpeg": ext = "Image/M/图片.png"; break;
                    case "png":ext="Image/M/图片.png";break;
                    case "gif": ext = "Image/M/图片.png"; break;
                    case "bmp": ext = "Image/M/图片.png"; break;
                    case "mp3": ext = "Image/M/音频.png"; break;
                    case "wav": ext = "Image/M/音频.png"; break;
                    case "mp4": ext = "Image/M/视频.png"; break;
                    case "avi": ext = "Image/M/视频.png"; break;
                    case "wmv": ext = "Image/M/视频.png"; break;
                    case "mpg": ext = "Image/M/视频.png"; break;
                    case "doc": ext = "Image/M/word.png"; break;
                    case "docx": ext = "Image/M/word.png"; break;
                    case "xls": ext = "Image/M/xls.png"; break;
                    case "xlsx": ext = "Image/M/xls.png"; break;
                    case "txt": ext = "Image/M/txt.png"; break;
                    case "TXT": ext = "Image/M/txt.png"; break;
                    case "lres": ext = "Image/M/lres文件.png"; break;
                    case "ppt": ext = "Image/M/ppt.png"; break;
                    case "pptx": ext = "Image/M/ppt.png"; break;
                    case "rar": ext = "Image/M/ppt.png"; break;
                    case "zip": ext = "Image/M/ppt.png"; break;
                    // "pdf" and every unlisted extension leave ext null, so contentSource ends up
                    // null.
                    case "pdf":
                    default:
                        break;
                }
            }
            else
                ext = Collect.ThumbUrl;
            this.contentSource = ext;
            // CoursewareSlideImg keeps the raw url, not the chosen icon path.
            this.CoursewareSlideImg = Collect.url;
            this.IsCollection =Collect.Collection;
            // IsBook selects a fixed 128x220 card using BookListStyle. Otherwise the card is 212
            // wide with a minimum height of 178 and uses MicorCrouseListViewItemStyle.
            if (IsBook == true)
            {
                this.Width = 128;
                this.Height = 220;
                
                this.Margin = new Thickness(5, 0, 2, 5);
                this.Background = Brushes.White;
                this.FontWeight = FontWeights.Normal;
                // FindResource searches up the element tree and then the application resources,
                // throwing if the key is absent. The cast also requires that the resource really
                // is a ControlTemplate.
                this.Template=(ControlTemplate)this.FindResource("BookListStyle");
            }
            else
            {
                this.Width = 212;
                this.MinHeight = 178;
                this.Margin = new Thickness(10, 0, 0, 0);
                this.Background = Brushes.White;
                this.FontWeight = FontWeights.Normal;
                this.Template=(ControlTemplate)this.FindResource("MicorCrouseListViewItemStyle");
            }

        }

        /// <summary>
        /// 截取字符长度
        /// </summary>
        /// <param name="str">待进行截取操作的字符串</param>
        /// <param name="length">要保留字符的长度</param>
        /// <returns></returns>
        private string GetSubString(string str, int length)
        {
            // Null or empty input returns an empty string rather than null.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            string resultStr = str;
            int charLength = 0;
            int subStringLength = 0;
            for (int i = 0; i < resultStr.Length; i++)
            {
                string s = resultStr.Substring(i, 1);
                // Each character is tested on its own against the CJK ideograph range U+4E00 to
                // U+9FA5. A match adds two units and anything else adds one.
                if (System.Text.RegularExpressions.Regex.IsMatch(s, @"^[\u4e00-\u9fa5]+$"))
                {
                    charLength += 2;
                }
                else
                {
                    charLength++;
                }
                // subStringLength counts only the characters that fit within the limit. For
                // example, "ab" followed by CJK characters reaches widths 2, 4, 6 … 14 after six
                // of them, so 8 characters fit.
                if (charLength <= length)
                {
                    subStringLength++;
                }
                // In that example the seventh CJK character pushes the width to 16, which is over
                // 15. The method then returns the first 8 characters plus "..". A double-width
                // character straddling the limit is dropped whole.
                if (charLength > length)
                {
                    return resultStr.Substring(0, subStringLength) + "..";
                }

            }
            // Reached only when the total width stays at or under the limit, in which case the
            // original string is returned unchanged.
            return resultStr;
        }





    }
}
