/*
 * Holds the settings of one animation entry as properties that can be bound. Each public property
 * reads and writes its backing field, and its setter then calls RaisePropertyChanged with the
 * property's own name. The backing fields are public as well, so code that writes them directly
 * skips that call. AnimationMode is the only setter that writes a second field: it keeps
 * _strAnimationMode equal to the text of the enum value.
 */
using System.Web;
using System.Windows;

namespace SymeRo
{
    /// <summary>
    /// 动画列表
    /// </summary>
    public class AnimationList : NotificationObject
    {
        /// <summary>
        /// 动画序列号
        /// </summary>
        public int _AnimationNo;
        /// <summary>
        /// 动画名称
        /// </summary>
        public string _AnimationName;
        /// <summary>
        /// 动画索引
        /// </summary>
        public FrameworkElement _AnimationKey;
        /// <summary>
        /// 动画类型
        /// </summary>
        public EnumAnimationType _AnimationType;
        /// <summary>
        /// 动画进入模式
        /// </summary>
        public EnumAnimationMode _AnimationMode;
        /// <summary>
        /// 进入退出字符
        /// </summary>
        public string _strAnimationMode;
        /// <summary>
        /// 播放模式
        /// </summary>
        public EnumPlayMode _AnimationPlayMode;
        /// <summary>
        /// 触发类型
        /// </summary>
        public string _AnimationTriggerType;
        /// <summary>
        /// 动画时长
        /// </summary>
        public double _animationTime;
        /// <summary>
        /// 动画延迟
        /// </summary>
        public double _animationDelay;
        /// <summary>
        /// 动画方向
        /// </summary>
        public EnumDirection _AnimationDirection;

        /// <summary>
        /// 动画序列号
        /// </summary>
        public int AnimationNo
        {
            get
            {
                // The getter only returns the stored number and computes nothing, so ordering or
                // renumbering entries is up to the code that sets it.
                return this._AnimationNo;
            }
            set
            {
                // The field is written before the notification, so anything that reads AnimationNo
                // in response to the change already sees the new value.
                this._AnimationNo = value;
                // The string must match the property name exactly, because a misspelt name would
                // announce a property that does not exist.
                this.RaisePropertyChanged("AnimationNo");
            }
        }
        /// <summary>
        /// 动画名称
        /// </summary>
        public string AnimationName
        {
            get
            {
                return this._AnimationName;
            }
            set
            {
                this._AnimationName = value;
                this.RaisePropertyChanged("AnimationName");
            }
        }
        /// <summary>
        /// 动画索引
        /// </summary>
        public System.Windows.FrameworkElement AnimationKey
        {
            get
            {
                return this._AnimationKey;
            }
            set
            {
                // The value is a FrameworkElement reference, not a number, and the setter stores
                // the same reference it is given.
                this._AnimationKey = value;
                this.RaisePropertyChanged("AnimationKey");
            }
        }
        /// <summary>
        /// 动画类型
        /// </summary>
        public EnumAnimationType AnimationType
        {
            get
            {
                return this._AnimationType;
            }
            set
            {
                // Like the other setters, this one raises the notification even when the new value
                // equals the old one.
                this._AnimationType = value;
                this.RaisePropertyChanged("AnimationType");
            }
        }
        /// <summary>
        /// 动画进入模式
        /// </summary>
        public EnumAnimationMode AnimationMode
        {
            get
            {
                return this._AnimationMode;
            }
            set
            {
                this._AnimationMode = value;
                // The enum is turned into its member name, so a member named X is stored as the
                // text "X". Writing AnimationMode overwrites any text that was set earlier through
                // strAnimationMode.
                this._strAnimationMode = value.ToString();
                this.RaisePropertyChanged("AnimationMode");
            }
        }
        /// <summary>
        /// 动画进入模式
        /// </summary>
        public string strAnimationMode
        {
            get
            {
                return this._strAnimationMode;
            }
            set
            {
                // Only the text is written here and the AnimationMode enum is left alone, so the
                // two can differ until AnimationMode is set again.
                this._strAnimationMode = value;
                this.RaisePropertyChanged("strAnimationMode");
            }
        }
        /// <summary>
        /// 播放模式
        /// </summary>
        public EnumPlayMode AnimationPlayMode
        {
            get
            {
                return this._AnimationPlayMode;
            }
            set
            {
                this._AnimationPlayMode = value;
                this.RaisePropertyChanged("AnimationPlayMode");
            }
        }
        /// <summary>
        /// 触发类型
        /// </summary>
        public string AnimationTriggerType
        {
            get
            {
                return this._AnimationTriggerType;
            }
            set
            {
                // The trigger type is a free string, not an enum, so any text, including null or
                // empty, is stored as it is.
                this._AnimationTriggerType = value;
                this.RaisePropertyChanged("AnimationTriggerType");
            }
        }
        /// <summary>
        /// 动画时长
        /// </summary>
        public double AnimationTime
        {
            get
            {
                return this._animationTime;
            }
            set
            {
                // The duration is stored without a range check, so zero or negative values pass
                // through to whatever reads AnimationTime.
                this._animationTime = value;
                this.RaisePropertyChanged("AnimationTime");
            }
        }
        /// <summary>
        /// 动画延迟
        /// </summary>
        public double AnimationDelay
        {
            get
            {
                return this._animationDelay;
            }
            set
            {
                // The delay is stored as given, with no clamping, in the same unit that the
                // readers of AnimationDelay expect.
                this._animationDelay = value;
                this.RaisePropertyChanged("AnimationDelay");
            }
        }
        /// <summary>
        /// 动画方向
        /// </summary>
        public EnumDirection AnimationDirection
        {
            get
            {
                return this._AnimationDirection;
            }
            set
            {
                // The direction is an EnumDirection value, and the setter does not check it
                // against the animation type or mode.
                this._AnimationDirection = value;
                this.RaisePropertyChanged("AnimationDirection");
            }
        }
    }
}
