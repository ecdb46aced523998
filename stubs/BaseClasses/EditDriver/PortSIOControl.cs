/*
 * Stand-in of the editor's serial-port settings page (not the real editor): SIO type, speed, frame
 * format, timeout, retry, transmit wait and station, in a column on the left; a driver's page adds
 * its own controls beside them and exchanges the values in DoDataExchange. ChangeSioType runs
 * whenever another SIO type is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class PortSIOControl : DriverControl
	{
		private CheckBox chVcc;
		private int _Row = 8;

		public PortSIOControl()
		{
			Size = new Size(470, 340);
			AddLabel("lbSioType", "SIO type");
			Panel panel1 = AddPanel("panel1", 16, _Row + 20, 215, 66);
			AddRadio(panel1, "rdRS232c", "RS232C", 0, 0, 200);
			AddRadio(panel1, "rdRS422_2", "RS422/485 (2 wire)", 0, 22, 200);
			AddRadio(panel1, "rdRS422_4", "RS422/485 (4 wire)", 0, 44, 200);
			foreach (Control radio in panel1.Controls)
				((RadioButton)radio).CheckedChanged += new EventHandler(SioTypeChanged);
			_Row += 92;
			AddLabel("lbSpeed", "Speed");
			ComboBox cbSpeed = new ComboBox();
			cbSpeed.Name = "cbSpeed";
			cbSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
			cbSpeed.SetBounds(88, _Row - 3, 110, 21);
			Controls.Add(cbSpeed);
			_Row += 28;
			AddRadioRow("lbLength", "Length", "panel2", new string[] { "rdLength7", "7", "rdLength8", "8" });
			AddRadioRow("lbParity", "Parity", "panel3", new string[] { "rdParityNone", "None", "rdParityEven", "Even", "rdParityOdd", "Odd" });
			AddRadioRow("lbStop", "Stop", "panel4", new string[] { "rdStop1", "1", "rdStop2", "2" });
			AddRadioRow("lbFlow", "Flow", "panel5", new string[] { "rdFlowNone", "None", "rdFlowXONXOFF", "XON/XOFF", "rdFlowEr", "ER" });
			AddSpin("lbTimeout", "Timeout (s)", "udTimeout");
			AddSpin("lbRetry", "Retry", "udRetry");
			AddSpin("lbTxWait", "Tx wait (ms)", "udTxWait");
			AddSpin("lbStation", "Station", "udStation");
			chVcc = new CheckBox();
			chVcc.Name = "chVcc";
			chVcc.Text = "Vcc";
			chVcc.SetBounds(160, _Row - 26, 60, 20);
			Controls.Add(chVcc);
			Button bnDefault = new Button();
			bnDefault.Name = "bnDefault";
			bnDefault.Text = "Default";
			bnDefault.SetBounds(8, _Row, 75, 23);
			bnDefault.Click += new EventHandler(DefaultClick);
			Controls.Add(bnDefault);
		}

		/// <summary>Whether the page offers the Vcc output of the RS422 port.</summary>
		public bool bDispVcc
		{
			get { return chVcc.Visible; }
			set { chVcc.Visible = value; }
		}

		public void ControlEnable(string name, bool enable)
		{
			ControlGet(name).Enabled = enable;
		}

		public void ControlShow(string name, bool show)
		{
			ControlGet(name).Visible = show;
		}

		/// <summary>Runs when another SIO type is chosen: Vcc is an RS422 output.</summary>
		public virtual void ChangeSioType()
		{
			chVcc.Enabled = !((RadioButton)ControlGet("rdRS232c")).Checked;
		}

		private void SioTypeChanged(object sender, EventArgs e)
		{
			if (((RadioButton)sender).Checked)
				ChangeSioType();
		}

		private void DefaultClick(object sender, EventArgs e)
		{
			SetDefaultValue(true);
		}

		private void AddLabel(string name, string text)
		{
			Label label = new Label();
			label.Name = name;
			label.Text = text;
			label.Location = new Point(8, _Row);
			label.AutoSize = true;
			Controls.Add(label);
		}

		private Panel AddPanel(string name, int x, int y, int width, int height)
		{
			Panel panel = new Panel();
			panel.Name = name;
			panel.SetBounds(x, y, width, height);
			Controls.Add(panel);
			return panel;
		}

		private void AddRadio(Panel panel, string name, string text, int x, int y, int width)
		{
			RadioButton radio = new RadioButton();
			radio.Name = name;
			radio.Text = text;
			radio.SetBounds(x, y, width, 20);
			panel.Controls.Add(radio);
		}

		private void AddRadioRow(string labelName, string title, string panelName, string[] radios)
		{
			AddLabel(labelName, title);
			Panel panel = AddPanel(panelName, 64, _Row - 3, 176, 22);
			int x = 0;
			for (int i = 0; i < radios.Length; i += 2)
			{
				int width = TextRenderer.MeasureText(radios[i + 1], Font).Width + 20;
				AddRadio(panel, radios[i], radios[i + 1], x, 0, width);
				x += width;
			}
			_Row += 26;
		}

		private void AddSpin(string labelName, string title, string name)
		{
			AddLabel(labelName, title);
			NumericUpDown spin = new NumericUpDown();
			spin.Name = name;
			spin.Maximum = 255;
			spin.SetBounds(88, _Row - 3, 60, 20);
			Controls.Add(spin);
			_Row += 26;
		}
	}
}
