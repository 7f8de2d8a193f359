/*
 * Extends Button with four string properties, Text1 to Text4. They are plain fields behind CLR
 * properties, not dependency properties, so setting them raises no change notification and nothing
 * in this class draws or binds them.
 */
using System.Windows.Controls;

namespace Chemistry.Class
{
    /// <summary>
    /// 自定义的控件
    /// </summary>
   public class ButtonClass:Button
   {

       /// <summary>
       /// 自定义控件内的文本信息
       /// </summary>
       private string _Text1;
       private string _Text2;
       private string _Text3;
       private string _Text4;
       /// <summary>
       /// 第一个文本框内的信息
       /// </summary>
       public string Text1
       {
           get { return _Text1; }
           set { _Text1 = value; }
       }
       /// <summary>
       /// 第二个文本信息
       /// </summary>
       public string Text2
       {
           get { return _Text2; }
           set { _Text2 = value; }
       }
       /// <summary>
       /// 第三个文本信息
       /// </summary>
       public string Text3
       {
           get { return _Text3; }
           set { _Text3 = value; }
       }
       /// <summary>
       /// 第四个文本信息
       /// </summary>
       public string Text4
       {
           get { return _Text4; }
           set { _Text4 = value; }
       }
    }
}
