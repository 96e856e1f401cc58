// Stand-in for the Visual Basic runtime (Microsoft.VisualBasic.dll), which Debian's Mono lacks:
// only the members that GSM_Interface_Boost calls, handing on to Windows Forms and System.Diagnostics.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace Microsoft.VisualBasic
{
	[Flags]
	public enum MsgBoxStyle { OkOnly = 0, YesNo = 4, Critical = 16, Question = 32, Information = 64, SystemModal = 4096 }

	public enum MsgBoxResult { Ok = 1, Yes = 6, No = 7 }

	public enum AppWinStyle { NormalFocus = 1 }

	public static class Interaction
	{
		public static MsgBoxResult MsgBox(string Prompt, MsgBoxStyle Buttons = MsgBoxStyle.OkOnly, string Title = null)
		{
			MessageBoxIcon icon = (Buttons & MsgBoxStyle.Critical) != 0 ? MessageBoxIcon.Error
				: (Buttons & MsgBoxStyle.Question) != 0 ? MessageBoxIcon.Question
				: (Buttons & MsgBoxStyle.Information) != 0 ? MessageBoxIcon.Information : MessageBoxIcon.None;
			return (MsgBoxResult)MessageBox.Show(Prompt, Title ?? Assembly.GetEntryAssembly().GetName().Name,
				(Buttons & MsgBoxStyle.YesNo) != 0 ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, icon);
		}

		/// <summary>
		/// Style is ignored here; Visual Basic's Shell applies it as the new window's style.
		/// </summary>
		public static int Shell(string PathName, AppWinStyle Style)
		{
			return Process.Start(new ProcessStartInfo(PathName) { UseShellExecute = false }).Id;
		}
	}

	public static class Strings
	{
		/// <summary>
		/// A null Expression throws here; Visual Basic's Split returns one empty string.
		/// </summary>
		public static string[] Split(string Expression, string Delimiter)
		{
			return Expression.Split(new[] { Delimiter }, StringSplitOptions.None);
		}
	}

	namespace CompilerServices
	{
		[AttributeUsage(AttributeTargets.Class)]
		public sealed class StandardModuleAttribute : Attribute { }
	}

	namespace ApplicationServices
	{
		public class ConsoleApplicationBase { }
	}
}
