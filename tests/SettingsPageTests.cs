/*
 * The settings pages: the serial-port page and the plain machine page, loaded from and saved to
 * the property class's settings table as the editor does.
 */
using System.Collections;
using System.Windows.Forms;
using Xunit;

namespace BradeVel.Drivers.SIE_MPID.Tests
{
	/// <summary>
	/// Each test builds a fresh table through NewSettings and creates the page without passing it
	/// in, so the assertions rely on the page reading and writing that same table.
	/// </summary>
	public class SettingsPageTests
	{
		/// <summary>
		/// Searches all levels below page; a missing name throws at the [0] index and a control of
		/// another type throws at the cast.
		/// </summary>
		private static T Find<T>(Control page, string name) where T : Control
		{
			return (T)page.Controls.Find(name, true)[0];
		}

		private static Hashtable NewSettings(bool direct)
		{
			Hashtable settings = new SIE_MPID_DriverProperty(System.IO.Path.GetTempPath()).Settings;
			// "1" turns direct mode on, which the second test shows adds a third speed to cbSpeed.
			settings["@bool@enablempidirect"] = direct ? "1" : "0";
			return settings;
		}

		[Fact]
		public void PortPageLoadsAndSavesItsSettings()
		{
			Hashtable settings = NewSettings(false);
			settings["[sio],highestnode"] = "015";
			// Local node 20 lies above highest node 15, so loading is expected to clamp it to 15.
			settings["[sio],localnode"] = "20";
			settings["[sio],timemaster"] = "1";
			PortSIOControl page = new PortSIOControl();
			page.DoDataExchange(false);

			ComboBox speed = Find<ComboBox>(page, "cbSpeed");
			// With no speed written by the test, the page offers only these two speeds and selects
			// 19200.
			Assert.Equal(new[] { "9600", "19200" }, new ArrayList(speed.Items).ToArray());
			Assert.Equal(1, speed.SelectedIndex);
			Assert.True(Find<RadioButton>(page, "rdRS422_2").Checked);
			Assert.False(Find<RadioButton>(page, "rdRS232c").Enabled);
			Assert.False(Find<CheckBox>(page, "chOnlyMaster").Visible);
			Assert.True(Find<CheckBox>(page, "chTimeMaster").Checked);
			// highest node 15 limits the local node
			Assert.Equal(15m, Find<NumericUpDown>(page, "udLocalNode").Maximum);
			Assert.Equal(15m, Find<NumericUpDown>(page, "udLocalNode").Value);

			speed.SelectedIndex = 0;
			// The highest node is changed first because it lifts udLocalNode's maximum above 15,
			// and NumericUpDown rejects a value above its maximum.
			Find<ComboBox>(page, "cbHighestNode").SelectedIndex = 3;
			Find<NumericUpDown>(page, "udLocalNode").Value = 100;
			Find<NumericUpDown>(page, "udTimeout").Value = 200;	// out of range: not saved
			Find<NumericUpDown>(page, "udRetry").Value = 7;
			Find<CheckBox>(page, "chTimeMaster").Checked = false;
			page.DoDataExchange(true);

			// Speeds are stored as the bit rate divided by 100, zero-padded to six digits: 9600
			// becomes "000096", and 187500 in the next test "001875".
			Assert.Equal("000096", settings["[sio],speed"]);
			Assert.Equal("126", settings["[sio],highestnode"]);
			Assert.Equal("100", settings["[sio],localnode"]);
			Assert.Equal("3", settings["[sio],timeout"]);
			Assert.Equal("7", settings["[sio],retry"]);
			Assert.Equal("0", settings["[sio],timemaster"]);
			Assert.Equal("2", settings["[sio],siotype"]);
		}

		[Fact]
		public void DirectModeOffersItsSpeedAndCorrectsAnUnsupportedOneWithOneWarning()
		{
			Hashtable settings = NewSettings(true);
			settings["[sio],speed"] = "001875";
			PortSIOControl page = new PortSIOControl();
			page.DoDataExchange(false);
			ComboBox speed = Find<ComboBox>(page, "cbSpeed");
			Assert.Equal(3, speed.Items.Count);
			Assert.Equal(2, speed.SelectedIndex);

			// The unsupported 38400 goes straight into the table; switching the port type away and
			// back makes the page check the speed, and both switches together raise only one
			// warning, which names 187500 and restores "001875".
			settings["[sio],speed"] = "000384";
			var seen = Ui.Dismiss(() =>
			{
				Find<RadioButton>(page, "rdRS232c").Checked = true;
				Find<RadioButton>(page, "rdRS422_2").Checked = true;
			});
			Assert.Single(seen);
			Assert.Contains("187500", seen[0]);
			Assert.Equal("001875", settings["[sio],speed"]);
			Assert.Equal(2, speed.SelectedIndex);
		}

		[Fact]
		public void WithoutDirectModeAnUnsupportedSpeedFallsBackTo19200()
		{
			NewSettings(false);
			PortSIOControl page = new PortSIOControl();
			page.DoDataExchange(false);
			ComboBox speed = Find<ComboBox>(page, "cbSpeed");
			// With no speed selected, ChangeSioType picks index 1, which is 19200 in the two-speed
			// list.
			speed.SelectedIndex = -1;
			page.ChangeSioType();
			Assert.Equal(1, speed.SelectedIndex);
		}

		[Fact]
		public void MachinePageSavesModelCodesAndRevertsTheDefaults()
		{
			Hashtable settings = NewSettings(false);
			settings["[node],model"] = "2";
			settings["[node],targetnode"] = "9";
			settings["[sio],retry"] = "7";
			MachineSIOControl page = new MachineSIOControl();
			page.DoDataExchange(false);
			// Loading rewrites model code "2" as the three-digit "002" and checks rdS7_200 for it.
			Assert.Equal("002", settings["[node],model"]);
			Assert.True(Find<RadioButton>(page, "rdS7_200").Checked);
			Assert.Equal(9m, page.udTargetNode.Value);

			Find<RadioButton>(page, "rdS7_200_German").Checked = true;
			page.udTargetNode.Value = 30;
			page.DoDataExchange(true);
			Assert.Equal("003", settings["[node],model"]);
			Assert.Equal("30", settings["[node],targetnode"]);

			// The button sets the controls directly, with no further DoDataExchange call, back to
			// S7-300 and target node 2.
			page.bnDefault.PerformClick();
			Assert.True(Find<RadioButton>(page, "rdS7_300").Checked);
			Assert.Equal(2m, page.udTargetNode.Value);
			Assert.Equal("7", settings["[sio],retry"]);	// the port page's settings stay
		}
	}
}
