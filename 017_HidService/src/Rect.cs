/*
 * Stores a rectangle as four integer edge coordinates, not as position and size.
 */
using Linearstar.Windows.RawInput;
using log4net;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Forms;

namespace HidService
{
	public struct Rect
	{
		public int Left;

		public int Top;

		public int Right;

		public int Bottom;
	}
}
