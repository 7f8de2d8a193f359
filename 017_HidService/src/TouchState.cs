/*
 * Names three touch phases: down, move and up.
 */
using Linearstar.Windows.RawInput;
using log4net;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Forms;

namespace HidService
{
	public enum TouchState
	{
		Down,
		Move,
		Up
	}
}
