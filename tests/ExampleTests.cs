/*
 * The start: the example host makes the property class's pages from a settings file, and OK saves
 * both pages, prints the table and closes the window.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BradeVel.Drivers.SIE_MPID.Example;
using Xunit;

namespace BradeVel.Drivers.SIE_MPID.Tests
{
	public class ExampleTests
	{
		[Fact]
		public void HostLoadsThePagesFromASettingsFileAndPrintsTheSavedTable()
		{
			string folder = Path.Combine(Path.GetTempPath(), "sie_mpid_" + Guid.NewGuid().ToString("N"));
			string path = Path.Combine(folder, "settings.txt");
			Directory.CreateDirectory(folder);
			File.WriteAllLines(path, new[] { "[node],model=003", "[node],targetnode=5", "[sio],speed=000096", "[sio],retry=4" });
			SIE_MPID_DriverProperty property = new SIE_MPID_DriverProperty(folder);
			Program.ReadSettings(path, property.Settings);
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			using (HostForm host = new HostForm(property))
			{
				((NumericUpDown)host.Controls.Find("udRetry", true)[0]).Value = 6;
				Assert.Equal("S7-200", host.Controls.Find("_PLCTypeList", true)[0].Text);
				host.Show();
				Console.SetOut(output);
				try
				{
					FindButton(host, "OK").PerformClick();
					Assert.False(host.Visible);
				}
				finally
				{
					Console.SetOut(console);
				}
			}
			string table = output.ToString();
			Assert.Contains("[node],model=003", table);
			Assert.Contains("[node],targetnode=5", table);
			Assert.Contains("[sio],speed=000096", table);
			Assert.Contains("[sio],retry=6", table);
			Assert.Contains("[sio],siotype=2", table);
		}

		private static Button FindButton(Control parent, string text)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button && control.Text == text)
					return (Button)control;
			}
			return null;
		}
	}
}
