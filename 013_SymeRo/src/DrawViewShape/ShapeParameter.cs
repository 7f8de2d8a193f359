/*
 * Holds the values handed to the shape classes' constructors: start and end points, stroke width,
 * stroke and fill brushes, and an InkCanvas. Each property reads or writes its private field
 * directly, with no checks or change notification. The fields are hidden from the debugger, and
 * every accessor is kept from being inlined.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SymeRo.DrawViewShape
{
    /// <summary>
    /// No constructor is declared, so a new instance has zero points and zero stroke width, and
    /// null brushes and container, until its properties are set.
    /// </summary>
    public class ShapeParameter
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field in the debugger's variable views, so
        /// only the properties appear there.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Point _startPoint;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Point _endPoint;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _strokeWidth;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Media.Brush _strokeColor;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Media.Brush _fillColor;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Windows.Controls.InkCanvas _container;
        /// <summary>
        /// Any value is stored as given; nothing compares it with endPoint or checks its range.
        /// </summary>
        public System.Windows.Point startPoint
        {
            // NoInlining makes the JIT keep this accessor a real call. The same applies to every
            // getter and setter in this class.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._startPoint;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._startPoint = value;
            }
        }

        public System.Windows.Point endPoint
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._endPoint;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._endPoint = value;
            }
        }

        /// <summary>
        /// A double that defaults to 0 when never set. Negative values are not rejected.
        /// </summary>
        public double strokeWidth
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._strokeWidth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._strokeWidth = value;
            }
        }

        /// <summary>
        /// Brushes are reference types, so the property holds the same brush object that was
        /// assigned.
        /// </summary>
        public System.Windows.Media.Brush strokeColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._strokeColor;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._strokeColor = value;
            }
        }

        public System.Windows.Media.Brush fillColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._fillColor;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._fillColor = value;
            }
        }

        /// <summary>
        /// The InkCanvas is a WPF control. It is stored by reference and is null until set.
        /// </summary>
        public System.Windows.Controls.InkCanvas container
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._container;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._container = value;
            }
        }

    }
}
