/*
 * The one helper that the tests share for paths that show a message box or a modal dialog: a
 * WinForms timer, ticking in the dialog's own message loop, hands the last open form to a check
 * and closes it.
 */
using System;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BradeVel.Drivers.SIE_MPID.Tests
{
	public static class Ui
	{
		/// <summary>
		/// Runs action; when it opens a dialog, onDialog gets the dialog (it may fill it in, and its
		/// result says how the dialog closes). Returns the texts of the dialogs seen, in order.
		/// </summary>
		public static System.Collections.Generic.List<string> Answer(Action action, Func<Form, DialogResult> onDialog)
		{
			var seen = new System.Collections.Generic.List<string>();
			var timer = new Timer { Interval = 100 };
			int opened = Application.OpenForms.Count;
			timer.Tick += (s, e) =>
			{
				if (Application.OpenForms.Count <= opened)
					return;
				Form form = Application.OpenForms[Application.OpenForms.Count - 1];
				if (!form.Visible)
					return;
				seen.Add(form.GetType().Name + ": " + form.Text + ": " + TextOf(form));
				DialogResult result = onDialog(form);
				if (result != DialogResult.None)
				{
					form.DialogResult = result;
					form.Close();
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return seen;
		}

		/// <summary>Closes every dialog that action opens with Cancel (a message box with its only button).</summary>
		public static System.Collections.Generic.List<string> Dismiss(Action action)
		{
			return Answer(action, form => DialogResult.Cancel);
		}

		private static string TextOf(Control control)
		{
			// Mono's message box draws its text itself and keeps it in a field.
			var message = control.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			string text = message == null ? string.Empty : message.GetValue(control) + " ";
			foreach (Control child in control.Controls)
				text += child.Text + " " + TextOf(child);
			return text;
		}
	}
}
