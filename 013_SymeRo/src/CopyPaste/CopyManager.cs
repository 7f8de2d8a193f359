/*
 * Provides one shared CopyManager for copy, cut and paste requests. GetInstance creates it on
 * first use and returns the same object on every later call, and the private constructor leaves
 * callers no other way to get one.
 */
using System.Windows;

namespace SymeRo.CopyPaste
{
    public class CopyManager
    {
        /// <summary>
        /// 全局单例
        /// </summary>
        private static CopyManager instance = null;
        /// <summary>
        /// Lock object held only while the first instance is being created.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// 实际拷贝的Element
        /// </summary>
        private FrameworkElement m_CopyElement;

        /// <summary>
        /// 构造函数
        /// </summary>
        private CopyManager()
        {
            m_CopyElement = null;
        }

        /// <summary>
        /// 单例初始化
        /// </summary>
        /// <returns></returns>
        public static CopyManager GetInstance()
        {
            // Once the instance exists, this outer check returns it without taking the lock.
            if (instance == null)
            {
                lock (_lock)
                {
                    // Checked again inside the lock because another caller may have created the
                    // instance between the outer check and acquiring the lock.
                    if (instance == null)
                    {
                        instance = new CopyManager();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// 复制
        /// </summary>
        public void Copy()
        {

        }

        /// <summary>
        /// 剪切
        /// </summary>
        public void Cut()
        {


        }

        /// <summary>
        /// 粘贴
        /// </summary>
        public void Paste()
        {


        }

    }
}
