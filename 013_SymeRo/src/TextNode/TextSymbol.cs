/*
 * TextSymbol pairs a symbol's name with the string written out for it and a flag for whether it is
 * a superscript or subscript, all set by the constructor.
 */
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

namespace SymeRo.TextNode
{
    public class TextSymbol
    {
        public string symbolName { get; set; }                  //标识名称
        public string symbol       { get; set; }                //用于输出的标识
        public bool   isIndex      { get; set; }                //是否上下标
        public TextSymbol(string symbolName, string symbol, bool isIndex)
        {
            this.symbolName = symbolName;
            this.symbol = symbol;
            this.isIndex = isIndex;
        }
    }
}
