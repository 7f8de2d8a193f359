/*
 * Plain holder for a page's width and height, with two integer ratio values.
 */
namespace SymeRo.DrawViewPage
{
   public class PageSizeParameter
   {
      public double width {get;set;}
      public double height {get;set;}
      public int ratioWidth {get;set;}  
      public int ratioHeight {get;set;}
   }
}
