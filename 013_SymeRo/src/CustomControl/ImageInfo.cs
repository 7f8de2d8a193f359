/*
 * Pairs a type string with an image source to describe one image entry.
 */
using System.Windows.Media;

namespace SymeRo.CustomControl
{
    public class ImageInfo
    {
        public string StringType { get; set; }
        public ImageSource ImageAddress { get; set; }
    }
}
