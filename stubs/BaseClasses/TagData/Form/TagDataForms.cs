/*
 * Stand-in of the editor's tag data dialogs (not the real editor). Each hosts the content control
 * that its factory method makes, which a driver overrides, above OK and Cancel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.PlcList;
using BradeVel.BaseClasses.EditDriver.TagData.Control;

namespace BradeVel.BaseClasses.EditDriver.TagData.Form
{
	/// <summary>A dialog with a content control and OK/Cancel below it.</summary>
	public class TagDataDialog : System.Windows.Forms.Form
	{
		protected Button _OKButton = new Button();
		protected Button _CancelButton = new Button();

		public TagDataDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			_OKButton.Text = "OK";
			_CancelButton.Text = "Cancel";
			_CancelButton.DialogResult = DialogResult.Cancel;
			_OKButton.Click += new EventHandler(OKClick);
			CancelButton = _CancelButton;
			Controls.Add(_OKButton);
			Controls.Add(_CancelButton);
		}

		protected void SetContent(UserControl content)
		{
			content.Location = new Point(0, 0);
			Controls.Add(content);
			ClientSize = new Size(content.Width, content.Height + 40);
			_OKButton.SetBounds(content.Width - 170, content.Height + 8, 75, 23);
			_CancelButton.SetBounds(content.Width - 87, content.Height + 8, 75, 23);
		}

		/// <summary>Closes with OK when the content accepts what it shows.</summary>
		protected virtual bool Accept()
		{
			return true;
		}

		private void OKClick(object sender, EventArgs e)
		{
			if (!Accept())
				return;
			DialogResult = DialogResult.OK;
		}
	}

	public class TagMainInfoForm : TagDataDialog
	{
		protected TagMainInfoControl _TagMainInfoControl;

		public TagMainInfoForm()
		{
			Text = "Tag data";
		}

		public void Initialize(IDriverProperty dp, DriverTagData tagData, TagFile file)
		{
			tagData.UpdateMaxSize();
			_TagMainInfoControl = NewTagMainInfoControl();
			_TagMainInfoControl.Initialize(dp, tagData, file);
			SetContent(_TagMainInfoControl);
		}

		protected virtual TagMainInfoControl NewTagMainInfoControl()
		{
			return new TagMainInfoControl();
		}

		protected override bool Accept()
		{
			_TagMainInfoControl.Apply();
			return true;
		}

		/// <summary>Closed without OK: the file keeps the content it had.</summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogResult != DialogResult.OK && _TagMainInfoControl != null)
				_TagMainInfoControl.Discard();
			base.OnFormClosed(e);
		}
	}

	public class EditTagForm : TagDataDialog
	{
		protected EditTagControl _EditTagControl;

		public EditTagForm()
		{
			Text = "Tag";
		}

		public void Initialize(TagFile tagFile, TagInfo tagInfo, IDriverAPIs DrvAPIs, bool EditMode)
		{
			_EditTagControl = NewEditTagControl();
			SetContent(_EditTagControl);
			_EditTagControl.Initialize(tagFile, tagInfo, DrvAPIs, EditMode);
		}

		protected virtual EditTagControl NewEditTagControl()
		{
			return new EditTagControl();
		}

		/// <summary>The editor explains its own refusals; a driver's control points at its field.</summary>
		protected override bool Accept()
		{
			uint error = _EditTagControl.Apply();
			if (error == TagDef.ERR_NO_NAME)
				MessageBox.Show(this, TagDef.GetString("MSG_ERROR_NO_NAME"), Text);
			else if (error == TagDef.ERR_TAG_EXISTS)
				MessageBox.Show(this, TagDef.GetString("MSG_ERROR_TAG_EXISTS"), Text);
			return error == 0;
		}
	}

	public class FilterOptionForm : TagDataDialog
	{
		protected FilterOptionControl _FilterOptionControl;

		public FilterOptionForm()
		{
			Text = "Filter";
		}

		public void Initialize(TagFile file, ArrayList shownTypes)
		{
			_FilterOptionControl = NewFilterOptionControl();
			SetContent(_FilterOptionControl);
			_FilterOptionControl.Initialize(file, shownTypes);
		}

		protected virtual FilterOptionControl NewFilterOptionControl()
		{
			return new FilterOptionControl();
		}

		public ArrayList ShownTypes
		{
			get { return _FilterOptionControl.ShownTypes; }
		}
	}

	public class TagImportForm : TagDataDialog
	{
		protected TagImportControl _tagImportControl;

		public TagImportForm()
		{
			Text = "Import";
		}

		public void Initialize(TagFile tagFile, ArrayList DataTypeList, ArrayList TagList, ArrayList ScopeList, ArrayList AddrInfoList)
		{
			_tagImportControl = NewTagImportControl();
			SetContent(_tagImportControl);
			_tagImportControl.Initialize(tagFile, DataTypeList, TagList, ScopeList, AddrInfoList);
		}

		protected virtual TagImportControl NewTagImportControl()
		{
			return new TagImportControl();
		}
	}

	/// <summary>Shows how far its counter owner has come.</summary>
	public class TagDataProgressForm : System.Windows.Forms.Form
	{
		private ProgressBar _Bar = new ProgressBar();
		private ICounterOwner _Owner;

		public TagDataProgressForm()
		{
			Text = "Reading";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 40);
			_Bar.SetBounds(10, 10, 280, 20);
			Controls.Add(_Bar);
		}

		public void SetCounterOwner(ICounterOwner owner)
		{
			_Owner = owner;
			owner.CountChanged += new EventHandler(CountChanged);
		}

		private void CountChanged(object sender, EventArgs e)
		{
			_Bar.Maximum = Math.Max(1, _Owner.MaxCount);
			_Bar.Value = Math.Min(_Bar.Maximum, _Owner.Count);
			_Bar.Refresh();
		}
	}
}
