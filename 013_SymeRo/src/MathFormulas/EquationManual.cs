/*
 * Holds serializable data for equation symbols: an entry with a type, text, an optional composite
 * symbol and a list of child items, plus the item type that list holds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Effects;
using Newtonsoft;
using Newtonsoft.Json;
using System.Windows.Media.Animation;
using Microsoft.Web.WebView2.Wpf;
using Microsoft.Web.WebView2.Core;

namespace SymeRo.MathFormulas
{
    /// <summary>
    /// Json.NET writes the fields behind these auto-properties, not the properties, so JSON names
    /// follow those fields; Datalist stays null unless set.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.Fields)]
    public class EquationData
    {
        /// <summary>
        /// 符号类型
        /// </summary>
        public CommandType type { get; set; }
        /// <summary>
        /// 符号内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 复合符号
        /// </summary>
        public SignCompositeSymbol Symbol { get; set; }

        /// <summary>
        /// 列表行为项
        /// 如按钮列表数据
        /// </summary>
        public List<EquationDataItem> Datalist { get; set; }
    }

    /// <summary>
    /// Same field-based JSON naming as EquationData, with no nested symbol or list.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.Fields)]
    public class EquationDataItem
    {
        /// <summary>
        /// 符号类型
        /// </summary>
        public CommandType type { get; set; }
        /// <summary>
        /// 符号内容
        /// </summary>
        public string Content { get; set; }
    }
}
