/*
 * Imports user32's FindWindow, which returns a window handle, or zero when no window matches.
 */
using System.Runtime.InteropServices;

namespace Evveto.Formativ.Win32API
{
	internal static class NativeMethods
	{
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int FindWindow(string lpClassName, string lpWindowName);
	}
}
