/*
 * Extension method that searches the WPF visual tree below an element depth-first and returns the
 * first descendant of type T whose Name equals the given name, or the first T of any name when the
 * name is empty.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SymeRo.LoginWin
{
    public static class ChildObject
    {
        /// <summary>
        /// 获取指定对象的指定名称的子对象<br></br>
        /// 如果（string.IsNullOrEmpty(name))==true) 则返回指定类型的元素<br></br>
        /// 如果(string.IsNullOrEmpty(name))==false)  则返回指定类型，且指定名称的元素
        /// </summary>
        /// <typeparam name="T">指定元素类型</typeparam>
        /// <param name="obj">开始查找的对象</param>
        /// <param name="name">指定查找的元素名称,传入""则不区分名称查找</param>
        /// <returns>返回查找到的第一个元素匹配的结果</returns>
        public static T GetChildObject<T>(this DependencyObject obj, string name) where T : FrameworkElement
        {
           try { 
            // 元素名不能全为数字（隐藏字符串替身返回的编号），这样的名称按 "" 查找
            if (!string.IsNullOrEmpty(name) && name.All(char.IsDigit))
                name = "";
            DependencyObject child = null;
            T grandChild = null;

            // Children are visited in index order, and each child is tested before its own subtree
            // is searched, so a match in an earlier branch wins even if it lies deeper. The
            // starting obj itself is never tested.
            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);
                if (child is T && (((T)child).Name == name | string.IsNullOrEmpty(name)))
                {
                    return (T)child;
                }
                else
                {
                    grandChild = GetChildObject<T>(child, name);
                    if (grandChild != null)
                        return grandChild;
                }
            }
            // Null means no descendant matched, which includes an obj with no children.
            return null;
           }
            catch (Exception)
           {
               throw;

           }
        }
    }
}
