/*
 * Stand-in of the editor's settings page base (not the real editor). A page moves values between
 * its controls and the node's settings table m_api with the DDX_* calls (bSave true: controls to
 * table); SetDefaultValue puts back the defaults of the sections whose keys the page loads. In
 * summary mode (m_IsSummary) loading also collects title/text lines: for each exchanged key that
 * has a title in m_TitleTbl, and for what the page adds with AddSummary.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>A tag that the editor's screens use: its tag file and its name.</summary>
	public class AddressInformation
	{
		public string TagDataName;
		public string TagName;

		public AddressInformation(string TagDataName, string TagName)
		{
			this.TagDataName = TagDataName;
			this.TagName = TagName;
		}
	}

	public class DriverControl : UserControl
	{
		/// <summary>Pages of one group are shown together under one driver.</summary>
		public string Group = string.Empty;
		/// <summary>Titles of the settings keys, for the summary.</summary>
		public Hashtable m_TitleTbl = new Hashtable();
		/// <summary>The settings table ("[section],key" -> value).</summary>
		public Hashtable m_api;
		public bool m_IsSummary;
		/// <summary>Summary lines: string[] { title, text }.</summary>
		public ArrayList Summary = new ArrayList();

		public event EventHandler Closed;
		/// <summary>Sections ("[sio]", "[node]") of the keys that the page loads.</summary>
		private Hashtable _Sections = new Hashtable();

		public DriverControl()
		{
			if (DriverProperty.Current != null)
				m_api = DriverProperty.Current.Settings;
		}

		public virtual uint DoDataExchange(bool bSave)
		{
			return 0;
		}

		public void AddSummary(string title, string text)
		{
			Summary.Add(new string[] { title, text });
		}

		public void PerformClosed(object sender, EventArgs e)
		{
			if (Closed != null)
				Closed(sender, e);
		}

		/// <summary>If true, the editor calls NotifyUsingAddressName before it saves.</summary>
		public virtual bool NeedObtainAddressName()
		{
			return false;
		}

		/// <summary>Tells the page which tags the screens use; 0 aborts the save.</summary>
		public virtual uint NotifyUsingAddressName(string plcName, AddressInformation[] informations)
		{
			return 1;
		}

		/// <summary>Puts the driver's defaults of the page's sections into the table and reloads the page; 0 on success.</summary>
		public uint SetDefaultValue(bool bReload)
		{
			if (DriverProperty.Current == null || m_api == null)
				return 1;
			foreach (DictionaryEntry entry in DriverProperty.Current.GetDefaultSettings())
			{
				if (_Sections.Contains(Section((string)entry.Key)))
					m_api[entry.Key] = entry.Value;
			}
			if (bReload)
				DoDataExchange(false);
			return 0;
		}

		/// <summary>The control of that name, searched among all children; null if none.</summary>
		public Control ControlGet(string name)
		{
			Control[] found = Controls.Find(name, true);
			return found.Length == 0 ? null : found[0];
		}

		/// <summary>A "@bool@..." flag of the settings table.</summary>
		public bool GetBool(string key)
		{
			return m_api != null && IsTrue(m_api[key]);
		}

		private static bool IsTrue(object value)
		{
			string text = value == null ? string.Empty : value.ToString().ToLower();
			return text == "1" || text == "true";
		}

		private static string Section(string key)
		{
			return key.Substring(0, Math.Max(0, key.IndexOf(',')));
		}

		/// <summary>The stored value of a key that the page loads.</summary>
		private object Stored(string key)
		{
			_Sections[Section(key)] = true;
			return m_api[key];
		}

		private void Summarize(string key, string text)
		{
			if (m_IsSummary && m_TitleTbl[key] != null)
				AddSummary((string)m_TitleTbl[key], text);
		}

		/// <summary>Load: checks the radio when the stored value is strValue. Save: stores strValue when checked.</summary>
		public virtual void DDX_Radio(bool bSave, Control ctl, string strPropertyName, string strValue)
		{
			RadioButton radio = (RadioButton)ctl;
			if (bSave)
			{
				if (radio.Checked)
					m_api[strPropertyName] = strValue;
				return;
			}
			object stored = Stored(strPropertyName);
			if (stored != null && stored.ToString() == strValue)
			{
				radio.Checked = true;
				Summarize(strPropertyName, radio.Text);
			}
		}

		public void DDX_Radio(bool bSave, string ctlName, string strPropertyName, string strValue)
		{
			DDX_Radio(bSave, ControlGet(ctlName), strPropertyName, strValue);
		}

		/// <summary>Text boxes by their text; spinners by their value, kept within their range.</summary>
		public void DDX_Text(bool bSave, Control ctl, string strPropertyName)
		{
			NumericUpDown spin = ctl as NumericUpDown;
			if (bSave)
			{
				m_api[strPropertyName] = (spin != null) ? spin.Value.ToString() : ctl.Text;
				return;
			}
			object stored = Stored(strPropertyName);
			string text = stored == null ? string.Empty : stored.ToString();
			decimal value;
			if (spin != null)
			{
				if (decimal.TryParse(text, out value))
					spin.Value = Math.Min(spin.Maximum, Math.Max(spin.Minimum, value));
				text = spin.Value.ToString();
			}
			else
				ctl.Text = text;
			Summarize(strPropertyName, text);
		}

		public void DDX_Text(bool bSave, string ctlName, string strPropertyName)
		{
			DDX_Text(bSave, ControlGet(ctlName), strPropertyName);
		}

		/// <summary>Check boxes as "1" and "0".</summary>
		public void DDX_Check(bool bSave, Control ctl, string strPropertyName)
		{
			CheckBox check = (CheckBox)ctl;
			if (bSave)
			{
				m_api[strPropertyName] = check.Checked ? "1" : "0";
				return;
			}
			check.Checked = IsTrue(Stored(strPropertyName));
			Summarize(strPropertyName, check.Checked ? check.Text : "-");
		}

		/// <summary>The item at position i stands for Codes[i].</summary>
		public void DDX_Combo(bool bSave, Control ctl, string strPropertyName, params string[] Codes)
		{
			ComboBox combo = (ComboBox)ctl;
			if (bSave)
			{
				if (0 <= combo.SelectedIndex && combo.SelectedIndex < Codes.Length)
					m_api[strPropertyName] = Codes[combo.SelectedIndex];
				return;
			}
			object stored = Stored(strPropertyName);
			int index = stored == null ? -1 : Array.IndexOf(Codes, stored.ToString());
			combo.SelectedIndex = index < combo.Items.Count ? index : -1;
			Summarize(strPropertyName, combo.Text);
		}

		public void DDX_Combo(bool bSave, string ctlName, string strPropertyName, params string[] Codes)
		{
			DDX_Combo(bSave, ControlGet(ctlName), strPropertyName, Codes);
		}
	}
}
