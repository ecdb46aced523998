/*
 * A short host that does the editor's part for the driver: it makes the driver's property class,
 * gives the pages the settings table (read from a key=value file named on the command line, else
 * the driver's defaults), shows the port page and the machine page in one window, and on OK saves
 * both pages, prints the table and closes; Cancel closes without printing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.SIE_MPID.Example
{
	public class HostForm : Form
	{
		private SIE_MPID_DriverProperty _Property;
		private DriverControl[] _Pages;

		public HostForm(SIE_MPID_DriverProperty property)
		{
			_Property = property;
			Text = "S7 MPI driver";
			_Pages = new DriverControl[] { property.NewPortControl(), property.NewMachineControl() };
			int x = 0;
			foreach (DriverControl page in _Pages)
			{
				page.Location = new Point(x, 0);
				Controls.Add(page);
				page.DoDataExchange(false);
				x += page.Width + 8;
			}
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(x - 170, 348, 75, 23);
			ok.Click += new EventHandler(OKClick);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Click += delegate { Close(); };
			cancel.SetBounds(x - 87, 348, 75, 23);
			Controls.Add(ok);
			Controls.Add(cancel);
			CancelButton = cancel;
			ClientSize = new Size(x, 380);
		}

		/// <summary>Saves both pages (a page that refuses keeps the window open), prints the table and closes the window.</summary>
		private void OKClick(object sender, EventArgs e)
		{
			foreach (DriverControl page in _Pages)
			{
				if (page.NeedObtainAddressName())
					page.NotifyUsingAddressName("PLC1", new AddressInformation[0]);
				if (page.DoDataExchange(true) != 0)
					return;
			}
			ArrayList keys = new ArrayList(_Property.Settings.Keys);
			keys.Sort();
			foreach (string key in keys)
				Console.WriteLine("{0}={1}", key, _Property.Settings[key]);
			DialogResult = DialogResult.OK;
			Close();
		}
	}

	public static class Program
	{
		/// <summary>Reads "key=value" lines into the settings table.</summary>
		public static void ReadSettings(string path, Hashtable settings)
		{
			foreach (string line in File.ReadAllLines(path))
			{
				int mark = line.IndexOf('=');
				if (mark > 0)
					settings[line.Substring(0, mark).Trim()] = line.Substring(mark + 1).Trim();
			}
		}

		[STAThread]
		public static void Main(string[] args)
		{
			SIE_MPID_DriverProperty property = new SIE_MPID_DriverProperty();
			if (args.Length > 0)
				ReadSettings(args[0], property.Settings);
			Application.EnableVisualStyles();
			Application.Run(new HostForm(property));
		}
	}
}
