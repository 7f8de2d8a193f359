/*
 * Turns clicks on ImageRadioButtons inside border into ArrangeObject commands. Any opened popup is
 * closed first. The command is then executed through the ExcuteAttribuateCommand singleton. Clicks
 * from other buttons are only marked handled.
 */
using DrawView_UIResource;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SymeRo.TeachingModel
{
    /// <summary>
    /// 对齐、排序
    /// </summary>
    public partial class SortingObject : UserControl
    {
        #region 初始化

        public SortingObject()
        {
            InitializeComponent();
            this.border.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Button_Click));
        }

        #endregion

        #region Button_Click

        public void Button_Click(object sender, RoutedEventArgs e)
        {
            if (e.Source is ImageRadioButton)
            {
                ExcuteCommonCommand.GetInstance().CloseOpenedPopup();
                ImageRadioButton imgRdbtn = e.Source as ImageRadioButton;


                // The button name minus "btn" must equal an ArrangeObject member name. Replace
                // removes every occurrence, not just the prefix. Enum.Parse throws for names that
                // do not match.
                ArrangeObject arrangeObject = (ArrangeObject)Enum.Parse(typeof(ArrangeObject), imgRdbtn.Name.Replace("btn", ""));
                ExcuteAttribuateCommand.GetInstance().ExcuteCommand(arrangeObject);
            }
            e.Handled = true;
        }

        #endregion
    }
}
