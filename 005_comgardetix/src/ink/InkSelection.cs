using System;

using com.gardetix.impl.engine;
using com.gardetix.impl.ink;

using com.gardetix.engine;
using com.gardetix.geometry;

namespace com.gardetix.ink
{
	/// <summary>
    /// 
    /// <para>
    /// A collection of sub-regions in an Ink.
    /// </para>
    /// <para>
    /// A selection is created with the static function Create where one specifies the Ink that the selection will refer to.
    /// </para>
    /// 
    /// @since   : API 7.1
    /// @status  : final
    /// @category: ink
    ///
	/// </summary>
    public sealed class InkSelection : InkIntervals, ISelection, IEngineObject, IDisposable, IInkSelection
    {
        // ----- IMPLEMENTATION

        private static readonly ISelectionInvoker    iSelectionInvoker    = new ISelectionInvoker();
        /// <summary>
        /// Generic selection operations go through ISelectionInvoker, and ink-specific ones through
        /// this invoker.
        /// </summary>
        private static readonly IInkSelectionInvoker iInkSelectionInvoker = new IInkSelectionInvoker();

        // ----- CONSTRUCTORS

        #region CONSTRUCTORS

        /// <summary>
        ///
        /// <para>
        /// Create a new selection describing an initially voided area ink.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: system
        /// 
        /// </summary>
		public static unsafe InkSelection Create(Ink ink)
        {
            // A null ink is not checked and throws at this line.
            Engine engine = ink.Engine;
            voInkSelectionInitializer voInit = new voInkSelectionInitializer();
            // The selection is bound to this ink's native reference for its whole lifetime.
            voInit.ink = ink.NativeReference;
            unsafe
            {
                // Type id 3107 selects the ink selection class; the new selection starts empty.
                return new InkSelection(engine, Library.CreateObject(engine.NativeReference, 3107, &voInit, (UInt32)sizeof(voInkSelectionInitializer)));
            }
        }

        #endregion

        // ----- METHODS

        #region METHODS

        /// <summary>
        ///
        /// <para>
        /// Find the ink this selection refers to
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
		public Ink Ink
        {
	        get {
		        // Returns the bound ink through the native layer.
		        return iInkSelectionInvoker.GetInk(this);
            }
        }

		/// <summary>
        /// 
        /// <para>
        /// Subscribe to selection change events.
        /// </para>
        /// <para>
        /// One you no longer need notifications, call removeChangeListener.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void AddChangeListener(SelectionChangeListener listener)
        {
            // Listeners must be removed explicitly; nothing in this class removes them on
            // disposal.
            iSelectionInvoker.AddChangeListener(this, listener);
        }

		/// <summary>
        /// 
        /// <para>
        /// Unsubscribe to selection change events.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void RemoveChangeListener(SelectionChangeListener listener)
        {
            iSelectionInvoker.RemoveChangeListener(this, listener);
        }

		/// <summary>
        /// 
        /// <para>
        /// Selects a rectangular area of the current ink data.
        /// </para>
        /// <para>
        /// After a call to this method, the rectangle's upper-bound will have replaced the
        /// selection's previous upper-bound, and the rectangle's lower-bound will have replaced the selection's
        /// previous lower-bound.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectRectangle(Rectangle rectangle, SelectionModifier modifier)
        {
            // The modifier sets how the area combines with the current selection.
            iSelectionInvoker.SelectRectangle(this, rectangle, modifier);
        }

		/// <summary>
        /// 
        /// <para>
        /// Select a polygon.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectPolygon(Point[] vertices, SelectionModifier modifier)
        {
            // The vertices are passed unchecked to the native layer.
            iSelectionInvoker.SelectPolygon(this, vertices, modifier);
        }

		/// <summary>
        /// 
        /// <para>
        /// Select a circular area of the ink.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectCircle(Circle circle, SelectionModifier modifier)
        {
            iSelectionInvoker.SelectCircle(this, circle, modifier);
        }

		/// <summary>
        /// 
        /// <para>
        /// Select all the regions in the ink.
        /// </para>
        /// <para>
        /// This method has the same effect as selectRectangle(undefined).
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectAll()
        {
            // Selects every region of the ink.
            iSelectionInvoker.SelectAll(this);
        }

		/// <summary>
        /// 
        /// <para>
        /// Void the current selection.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectNone()
        {
            // Leaves the selection empty.
            iSelectionInvoker.SelectNone(this);
        }

		/// <summary>
        /// 
        /// <para>
        /// Combine this selection with another using a modifier.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void Combine(ISelection other, SelectionModifier modifier)
        {
            // Null is rejected here before the type check, so it gives its own exception.
            if (other == null)
            {
                throw new NullReferenceException("invalid other: null is not allowed");
            }
            // Only another InkSelection can be combined; other ISelection types throw
            // ArgumentException.
            InkSelection thatInkSelection = other as InkSelection;
            if (thatInkSelection == null)
            {
                throw new ArgumentException("invalid other: don't have the same class");
            }
            // Both selections should refer to the same ink; that rule is enforced natively, if at
            // all.
            iSelectionInvoker.Combine(this, thatInkSelection, modifier);
        }

		/// <summary>
        /// 
        /// <para>
        /// Test whether this selection holds any area or not.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public bool IsEmpty()
        {
            // Empty means the selection covers no area.
            return iSelectionInvoker.IsEmpty(this);
        }

		/// <summary>
        /// 
        /// <para>
        /// Parses a string encoding a selection.
        /// </para>
        /// 
        /// <para>
        /// <blockquote> <pre>
        /// selection                 ::= interval-list
        /// interval-list             ::= interval (',' interval)*
        /// interval                  ::= cursor
        ///                               | (cursor-side cursor-point)?
        ///                                 ('/'|'['|']') cursor-stroke?
        ///                                 (cursor-point cursor-side)?
        /// cursor-point              ::= double
        /// cursor-side               ::= '+' | '-'
        /// cursor-stroke             ::= ('.' integer)+
        /// </pre> </blockquote>
        /// </para>
        /// <para>
        /// For instance :
        /// </para>
        /// <para>
        /// <blockquote> <pre>
        /// "[3.2.1"                  selects part of a stroke : from the beginning of the stroke to the 1st cursor.
        /// "-3.2.1/"                 selects part of a stroke : from the beginning of the stroke to the 1st cursor.
        /// "[+3.2.1"                 selects part of a stroke : from the beginning of the stroke up to and including the 1st cursor.
        /// "3.2.1"                   selects the cursor located at position 1 on stroke 2 of stroke 3.
        /// "1-1e-6/2"                selects 4 left most pixels of stroke 1
        /// "3.2.1/"                  selects part of a stroke : from the 1st cursor to the end of the stroke.
        /// "3.2.1]"                  selects part of a stroke : from the 1st cursor to the end of the stroke.
        /// "3.2.1]+"                 selects part of a stroke : from the 1st cursor to the end of the stroke and includes the last cursor.
        /// "3.2.1/4.3.2"             selects part of the ink : from the 1st cursor to the 2nd cursor.
        /// "-3.2.1/4.3.2"            selects part of the ink : from the beginning of the ink to the 2nd cursor.
        /// "+3.2.1/4.3.2"            selects part of the ink : from the beginning of the ink to and including the 2nd cursor.
        /// "3.2.1/4.3.2/"            selects part of the ink : from the 1st cursor to the end of the ink.
        /// "3.2.1/4.3.2/+"           selects part of the ink : from the 1st cursor to the end of the ink and include the 2nd cursor.
        /// "3.2.1/4.3.2+"            selects part of the ink : from the 1st cursor to the end of the ink and include the 2nd cursor.
        /// "3.2.1]4.3.2"             selects part of the ink : from the 1st cursor to the 2nd cursor ; excludes both cursors.
        /// "3.2.1]4.3.2]"            selects part of the ink : from the 1st cursor to the 2nd cursor ; excludes the 1st cursor ; includes the 2nd one.
        /// "3.2.1/4.3.2]"            selects part of the ink : from the 1st cursor to the 2nd cursor ; includes the 1st cursor ; excludes the 2nd one.
        /// "3.2.1/4.3.2/"            selects part of the ink : from the beginning of the ink to the 1st cursor and from the 2nd cursor to the end of the ink.
        /// "3.2.1]4.3.2/"            selects part of the ink : from the beginning of the ink to the 1st cursor (excluded),
        ///                           from the 1st cursor to the end of the ink and from the 2nd cursor to the end of the ink.
        /// "+3.2.1]4.3.2/"           selects part of the ink : from the beginning of the ink to the 1st cursor. from the 1st cursor to the end of the ink and from the 2nd cursor to the end of the ink.
        /// </pre> </blockquote>
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void Parse(string s, SelectionModifier modifier)
        {
            // Syntax errors are reported by the native parser; the modifier combines the parsed
            // result with the current selection.
            iInkSelectionInvoker.Parse(this, s, modifier);
        }

		/// <summary>
        /// 
        /// <para>
        /// Selects or deselects the given interval of the ink.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectInterval(InkInterval interval, SelectionModifier modifier)
        {
            // The interval cursors are passed by value to the native layer.
            iInkSelectionInvoker.SelectInterval(this, interval, modifier);
        }

		/// <summary>
        /// 
        /// <para>
        /// Select the segment of ink assigned with the given tag id.
        /// If no tag assigned with the given tag id could be found, an exception is thrown.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectTag(long tagId, SelectionModifier modifier)
        {
            // A missing tag id throws, per the documented contract.
            iInkSelectionInvoker.SelectTag(this, tagId, modifier);
        }

		/// <summary>
        /// 
        /// <para>
        /// Select a given stroke.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectStroke(InkStroke stroke, SelectionModifier modifier)
        {
            // Selects one whole stroke, combined according to the modifier.
            iInkSelectionInvoker.SelectStroke(this, stroke, modifier);
        }

		/// <summary>
        /// 
        /// <para>
        /// Selects multiple intervals in ink.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void SelectIntervals(InkIntervals intervals, SelectionModifier modifier)
        {
            // The intervals may come from any InkIntervals, such as a segment or another
            // selection.
            iInkSelectionInvoker.SelectIntervals(this, intervals, modifier);
        }

        /// <summary>
        /// 
        /// <para>
        /// Extend selection boundaries to stroke boundaries.
        /// A cursor is moved to a stroke boundary if there is more than or exactly n pixels between the cursor and the stroke boundary.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void AdjustToStrokeBoundaries(float lengthRatio)
        {
            // The ratio goes to the native layer unchecked.
            iInkSelectionInvoker.AdjustToStrokeBoundaries(this, lengthRatio);
        }

        /// <summary>
        /// 
        /// <para>
        /// Extend selection boundaries to tag boundaries.
        /// A cursor is moved to a tag boundary if there is more than or exactly n pixels between the cursor and the tag boundary.
        /// Tag boundaries are defined as the first cursor inside the tag and the last cursor.
        /// </para>
        /// 
        /// @since   : API 7.1
        /// @status  : final
        /// @category: ink
        /// 
        /// </summary>
        public void AdjustToTagBoundaries(string name, float overlapRatio)
        {
            // Tag boundaries are looked up by name.
            iInkSelectionInvoker.AdjustToTagBoundaries(this, name, overlapRatio);
        }

        /// <summary>
        /// 
        /// <para>
        /// Selects strokes hit by a circle or bounding box intersecting ink offset by a circle of radius circleRadius.
        /// Warning : This function fully overrides selection and the state of the selection is unspecified if a exception is raised.
        /// </para>
        /// 
        /// @since   : API 9.1
        /// @status  : beta
        /// @category: ink
        /// 
        /// </summary>
        public void HitStroke(Circle circle, SelectionModifier modifier)
        {
            // Replaces the whole selection; if it throws, the selection state is unspecified.
            iInkSelectionInvoker.HitStroke(this, circle, modifier);
        }

        /// <summary>
        /// 
        /// <para>
        /// Selects tags named 'name' hit by a circle or bounding box intersecting ink offset by a circle of radius circleRadius.
        /// Warning : This function fully overrides selection and the state of the selection is unspecified if a exception is raised.
        /// </para>
        /// 
        /// @since   : API 9.1
        /// @status  : beta
        /// @category: ink
        /// 
        /// </summary>
        public long HitTag(string name, Circle circle, SelectionModifier modifier)
        {
            // Returns the value from the native hit test; the same override and exception warning
            // applies.
            return iInkSelectionInvoker.HitTag(this, name, circle, modifier);
        }

		public new InkSelection Acquire()
        {
            // Returns the typed reference.
            return (InkSelection) base.Acquire();
        }

        #endregion

    	/// <summary>
    	/// Wraps an existing native reference.
    	/// </summary>
    	internal unsafe InkSelection(Engine engine, void *reference) : base(engine, reference)
        {
        }
    }
}
