/*
 * Gives a word iterator access to its current word, as a string or as bytes in a charset, through
 * one IWordIteratorInvoker shared by all instances.
 */
using com.gardetix.engine;
using com.gardetix.impl.text;
using System;

namespace com.gardetix.text {
	public sealed class WordIterator : Iterator {
		private static readonly IWordIteratorInvoker iWordIteratorInvoker = new IWordIteratorInvoker();

		public System.String Get() {
			return iWordIteratorInvoker.Get(this);
		}

		public System.Byte[] Get(Charset charset) {
			return iWordIteratorInvoker.Get(this, charset);
		}

		/// <summary>
		/// Hides the base Acquire so it returns WordIterator; the object from base.Acquire is only
		/// cast.
		/// </summary>
		public new WordIterator Acquire() {
			return (WordIterator)base.Acquire();
		}

		internal unsafe WordIterator(com.gardetix.engine.Engine engine, void* reference) : base(engine, reference) {}
	}
} // namespace com.gardetix.text
