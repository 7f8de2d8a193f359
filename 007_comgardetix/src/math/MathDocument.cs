using System;
using com.gardetix.engine;
using com.gardetix.impl.engine;
using com.gardetix.impl.math;

namespace com.gardetix.math
{
	/// <summary>
	/// The input side of math recognition: strokes and typed characters go in; after a
	/// MathRecognizer has processed it, the parse tree and the scratch-outs come out.
	/// </summary>
	public class MathDocument : EngineObject
	{
		private static readonly IMathInvoker iMathInvoker;

		public static unsafe MathDocument Create(Engine engine)
		{
			if (engine == null)
				throw new NullReferenceException("invalid parent engine: null is not allowed");
			return new MathDocument(engine, Library.CreateObject(engine.NativeReference, (int)VO_MATH_T.VO_MathDocument));
		}

		public void Clear()
		{
			iMathInvoker.Clear(this);
		}

		public void AddStroke(IFloatStroke stroke)
		{
			iMathInvoker.AddStroke(this, stroke);
		}

		public void AddStroke(GetPointCount getPointCount, GetFloatX getFloatX, GetFloatY getFloatY)
		{
			iMathInvoker.AddStroke(this, getPointCount, getFloatX, getFloatY);
		}

		public void AddStroke(float[] x, float[] y)
		{
			iMathInvoker.AddStroke(this, x, y);
		}

		public void AddStroke(float[] x, uint xOffset, float[] y, uint yOffset, uint count)
		{
			iMathInvoker.AddStroke(this, x, xOffset, y, yOffset, count);
		}

		public void AddStroke(float[] x, uint xOffset, uint xStride, float[] y, uint yOffset, uint yStride, uint count)
		{
			iMathInvoker.AddStroke(this, x, xOffset, xStride, y, yOffset, yStride, count);
		}

		/// <summary>
		/// Places a character the caller has already identified in the given box.
		/// </summary>
		public void AddCharacter(InputCharacter character, float x, float y, float width, float height)
		{
			iMathInvoker.AddCharacter(this, character, x, y, width, height);
		}

		public void DeleteComponentAt(uint index)
		{
			iMathInvoker.DeleteComponentAt(this, index);
		}

		public void UndeleteComponentAt(uint index)
		{
			iMathInvoker.UndeleteComponentAt(this, index);
		}

		public bool HasParseTree()
		{
			return iMathInvoker.HasParseTree(this);
		}

		/// <summary>
		/// The root of the recognized expression, to hand to ParseTreeToLaTeX or ParseTreeToMathML.
		/// </summary>
		public MathNode GetParseTree()
		{
			return iMathInvoker.GetParseTree(this);
		}

		public uint ScratchOutCount
		{
			get { return iMathInvoker.GetScratchOutCount(this); }
		}

		public MathScratchOut GetScratchOutAt(uint index)
		{
			return iMathInvoker.GetScratchOutAt(this, index);
		}

		public new MathDocument Acquire()
		{
			return (MathDocument)base.Acquire();
		}

		internal unsafe MathDocument(Engine engine, void* reference) : base(engine, reference)
		{
		}

		/// <summary>
		/// Runs before the first use of the type, Create included, so the math types are
		/// registered before the engine hands out any of them.
		/// </summary>
		static MathDocument()
		{
			iMathInvoker = new IMathInvoker();
			com.gardetix.impl.math.ServiceInitializer.Initialize();
		}
	}
}
