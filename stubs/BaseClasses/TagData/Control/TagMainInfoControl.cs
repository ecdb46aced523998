/*
 * Stand-in of the editor's tag file content (not the real editor): the file's name and its tags,
 * with add, edit, delete, filter and import. The tag editor, the filter dialog and the import come
 * from the factories and the hook that a driver overrides. Tags change in the file at once; Discard
 * puts back the content that Initialize found (the dialog's Cancel).
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.PlcList;
using BradeVel.BaseClasses.EditDriver.TagData.Form;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control
{
	public class TagMainInfoControl : UserControl
	{
		protected IDriverProperty _DrvProp;
		protected DriverTagData _DrvTagData;
		protected TagFile _TagFile;
		protected TextBox _NameTxt = new TextBox();
		protected ListView _TagList = new ListView();
		private Button[] _Buttons;
		/// <summary>Names of the data types whose tags are shown; null shows all.</summary>
		private ArrayList _ShownTypes;
		/// <summary>The file's data types, tags and address bytes as Initialize found them.</summary>
		private ArrayList _SavedTypes;
		private ArrayList _SavedTags;
		private ArrayList _SavedAddresses;

		public TagMainInfoControl()
		{
			Label title = new Label();
			title.Text = "Name";
			title.SetBounds(8, 11, 60, 18);
			_NameTxt.SetBounds(70, 8, 200, 20);
			_TagList.SetBounds(8, 36, 430, 220);
			_TagList.View = View.Details;
			_TagList.FullRowSelect = true;
			_TagList.HideSelection = false;
			_TagList.Columns.Add("Tag", 100);
			_TagList.Columns.Add("Data type", 80);
			_TagList.Columns.Add("Address", 140);
			_TagList.Columns.Add("Comment", 100);
			Controls.AddRange(new System.Windows.Forms.Control[] { title, _NameTxt, _TagList });
			string[] texts = { "Add...", "Edit...", "Delete", "Filter...", "Import..." };
			EventHandler[] clicks = { new EventHandler(AddClick), new EventHandler(EditClick), new EventHandler(DeleteClick), new EventHandler(FilterClick), new EventHandler(ImportClick) };
			_Buttons = new Button[texts.Length];
			for (int i = 0; i < texts.Length; i++)
			{
				_Buttons[i] = new Button();
				_Buttons[i].Text = texts[i];
				_Buttons[i].SetBounds(8 + i * 86, 264, 80, 23);
				_Buttons[i].Click += clicks[i];
				Controls.Add(_Buttons[i]);
			}
			Size = new Size(446, 295);
		}

		public bool ReadOnly
		{
			set
			{
				_NameTxt.ReadOnly = value;
				foreach (Button button in _Buttons)
					button.Enabled = !value;
			}
		}

		public void Initialize(IDriverProperty dp, DriverTagData tagData, TagFile file)
		{
			_DrvProp = dp;
			_DrvTagData = tagData;
			_TagFile = file;
			_NameTxt.Text = file.Name;
			_SavedTypes = new ArrayList(file.DataTypes);
			_SavedTags = new ArrayList(file.Tags);
			_SavedAddresses = new ArrayList(file.AddressInfo);
			FillList();
		}

		/// <summary>Takes the name from the name box into the file.</summary>
		public void Apply()
		{
			_TagFile.Name = _NameTxt.Text;
		}

		/// <summary>Puts the file's data types, tags and address bytes back as Initialize found them.</summary>
		public void Discard()
		{
			_TagFile.DataTypes.Clear();
			_TagFile.DataTypes.AddRange(_SavedTypes);
			_TagFile.Tags.Clear();
			_TagFile.Tags.AddRange(_SavedTags);
			_TagFile.AddressInfo.Clear();
			_TagFile.AddressInfo.AddRange(_SavedAddresses);
		}

		protected virtual EditTagForm NewEditTagForm()
		{
			return new EditTagForm();
		}

		protected virtual FilterOptionForm NewFilterOptionForm()
		{
			return new FilterOptionForm();
		}

		/// <summary>Imports tags into the file; the editor itself has no import for a driver.</summary>
		protected virtual ImportLog ImportTagData()
		{
			return null;
		}

		protected void FillList()
		{
			_TagList.Items.Clear();
			foreach (TagInfo tag in _TagFile.Tags)
			{
				if (_ShownTypes != null && !_ShownTypes.Contains(tag.TypeName))
					continue;
				ListViewItem item = new ListViewItem(new string[] { tag.Name, tag.TypeName, _TagFile.GetAddressText(tag), tag.Comment });
				item.Tag = tag;
				_TagList.Items.Add(item);
			}
		}

		private TagInfo SelectedTag
		{
			get { return _TagList.SelectedItems.Count == 0 ? null : (TagInfo)_TagList.SelectedItems[0].Tag; }
		}

		private void EditTag(TagInfo tag)
		{
			using (EditTagForm dialog = NewEditTagForm())
			{
				dialog.Initialize(_TagFile, tag, _DrvProp as IDriverAPIs, tag != null);
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
					FillList();
			}
		}

		private void AddClick(object sender, EventArgs e)
		{
			EditTag(null);
		}

		private void EditClick(object sender, EventArgs e)
		{
			if (SelectedTag != null)
				EditTag(SelectedTag);
		}

		private void DeleteClick(object sender, EventArgs e)
		{
			foreach (ListViewItem item in _TagList.SelectedItems)
				_TagFile.RemoveTag((TagInfo)item.Tag);
			FillList();
		}

		private void FilterClick(object sender, EventArgs e)
		{
			using (FilterOptionForm dialog = NewFilterOptionForm())
			{
				dialog.Initialize(_TagFile, _ShownTypes);
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
				{
					_ShownTypes = dialog.ShownTypes;
					FillList();
				}
			}
		}

		private void ImportClick(object sender, EventArgs e)
		{
			if (ImportTagData() != null)
				FillList();
		}
	}
}
