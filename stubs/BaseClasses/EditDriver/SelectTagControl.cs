/*
 * Stand-in of the editor's tag data selection (not the real editor): a group box with "use tag
 * data", the node's tag files, New and Edit. Initialize loads the node's tag files; Edit opens the
 * selected one in the dialog that NewTagMainInfoForm makes, a double-click shows its tags read-only
 * in the control that NewTagMainListContol makes. Choosing a tag file uses it. Changes are noted
 * and written by SaveTagFile.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.PlcList;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.BaseClasses.EditDriver.TagData.Note;

namespace BradeVel.BaseClasses.EditDriver
{
	/// <summary>Which tag files the editor's screens use, found from the tags they name.</summary>
	public class UsingTagInfomation
	{
		public string PlcName;
		/// <summary>Models of the tag files that hold a used tag.</summary>
		public ArrayList UsedModels = new ArrayList();

		public UsingTagInfomation(DriverTagData helper, string plcName, AddressInformation[] informations)
		{
			PlcName = plcName;
			helper.Load();
			foreach (AddressInformation info in informations)
			{
				foreach (TagFile file in helper.TagFiles)
				{
					if (file.Name == info.TagDataName && file.FindTag(info.TagName) >= 0 && !UsedModels.Contains(file.Model))
						UsedModels.Add(file.Model);
				}
			}
		}
	}

	public class SelectTagControl : UserControl
	{
		public delegate bool DelegateCanEditTagData();

		protected GroupBox _TagDataGroupBox;
		protected CheckBox _UseTagData;
		protected ListBox _SelectedTagDataList;
		protected Button _NewButton;
		protected Button _EditButton;

		protected IDriverProperty _DrvProp;
		protected DriverTagData _DrvTagData;
		protected ushort _MaxTagCount;
		protected ushort _InitModel;
		protected ushort _NewModel;
		protected EventHandler _NewClicked;
		private EventHandler _EditClicked;
		private EventHandler _SelectedIndexChange;
		private EventHandler _UseTagDataChange;
		private DelegateCanEditTagData _CanEditTagData;
		private UsingTagInfomation _UsingTagInfo;
		private bool _SkipChangeStatusInitialize;
		protected TagDataChangeNote TagDataChageStatus = new TagDataChangeNote();

		public SelectTagControl()
		{
			_TagDataGroupBox = new GroupBox();
			_UseTagData = new CheckBox();
			_SelectedTagDataList = new ListBox();
			_NewButton = new Button();
			_EditButton = new Button();
			_TagDataGroupBox.Text = "Tag data";
			_TagDataGroupBox.Dock = DockStyle.Fill;
			_UseTagData.Text = "Use tag data";
			_UseTagData.SetBounds(10, 16, 200, 20);
			_SelectedTagDataList.SetBounds(10, 38, 210, 38);
			_SelectedTagDataList.HorizontalScrollbar = true;
			_NewButton.Text = "New...";
			_NewButton.SetBounds(232, 42, 75, 23);
			_EditButton.Text = "Edit...";
			_EditButton.SetBounds(314, 42, 75, 23);
			_TagDataGroupBox.Controls.AddRange(new Control[] { _UseTagData, _SelectedTagDataList, _NewButton, _EditButton });
			Controls.Add(_TagDataGroupBox);
			Size = new Size(400, 84);
			_NewButton.Click += new EventHandler(NewClick);
			_EditButton.Click += new EventHandler(EditClick);
			_SelectedTagDataList.DoubleClick += new EventHandler(ViewClick);
			_SelectedTagDataList.SelectedIndexChanged += new EventHandler(SelectedIndexChanged);
			_UseTagData.CheckedChanged += new EventHandler(UseTagDataChanged);
		}

		public ushort InitModel
		{
			get { return _InitModel; }
			set { _InitModel = value; }
		}

		public ushort NewModel
		{
			get { return _NewModel; }
			set { _NewModel = value; }
		}

		public EventHandler NewClicked
		{
			get { return _NewClicked; }
			set { _NewClicked = value; }
		}

		public EventHandler EditClicked
		{
			get { return _EditClicked; }
			set { _EditClicked = value; }
		}

		public EventHandler SelectedTagDataListSelectedIndexChange
		{
			get { return _SelectedIndexChange; }
			set { _SelectedIndexChange = value; }
		}

		public EventHandler UseTagDataCheckedChange
		{
			get { return _UseTagDataChange; }
			set { _UseTagDataChange = value; }
		}

		/// <summary>Asked before the selected tag file is opened for editing.</summary>
		public DelegateCanEditTagData CanEditTagData
		{
			get { return _CanEditTagData; }
			set { _CanEditTagData = value; }
		}

		/// <summary>The next Initialize keeps the record of changes (the Default button reloads the page).</summary>
		public bool SkipChageStatusInfoInitializeForDefaultButton
		{
			get { return _SkipChangeStatusInitialize; }
			set { _SkipChangeStatusInitialize = value; }
		}

		public bool UseTagData
		{
			get { return _UseTagData.Checked; }
		}

		public string TagDataTitleName
		{
			get { return _TagDataGroupBox.Text; }
		}

		public string SelectTagName
		{
			get { return (UseTagData && SelectedFile != null) ? SelectedFile.Name : string.Empty; }
		}

		private TagFile SelectedFile
		{
			get
			{
				int index = _SelectedTagDataList.SelectedIndex;
				return (_DrvTagData == null || index < 0) ? null : (TagFile)_DrvTagData.TagFiles[index];
			}
		}

		/// <summary>Loads the node's tag files and selects the one that InitModel names.</summary>
		public void Initialize(uint plcCode, ushort maxCount, IDriverProperty dp)
		{
			_DrvProp = dp;
			_MaxTagCount = maxCount;
			_DrvTagData = dp.NewDriverTagDataHelper();
			_DrvTagData.Load();
			if (_SkipChangeStatusInitialize)
				_SkipChangeStatusInitialize = false;
			else
				TagDataChageStatus.Clear();
			_SelectedTagDataList.Items.Clear();
			int selected = -1;
			foreach (TagFile file in _DrvTagData.TagFiles)
			{
				InitTagFile(file);
				if ((_InitModel >> 4) != 0 && _DrvTagData.IsSameModel(file.Model, _InitModel))
					selected = _SelectedTagDataList.Items.Count;
				_SelectedTagDataList.Items.Add(file.Name);
			}
			_SelectedTagDataList.SelectedIndex = selected;
			_UseTagData.Checked = selected >= 0;
			_SelectedTagDataList.Enabled = _SelectedTagDataList.Items.Count != 0;
			_EditButton.Enabled = _SelectedTagDataList.Items.Count != 0;
			_NewButton.Enabled = _DrvTagData.TagFiles.Count < _MaxTagCount;
		}

		/// <summary>Gives a loaded tag file the driver's settings.</summary>
		protected virtual void InitTagFile(TagFile File)
		{
		}

		protected virtual void NewClick(object sender, EventArgs e)
		{
		}

		protected virtual TagMainInfoForm NewTagMainInfoForm()
		{
			return new TagMainInfoForm();
		}

		protected virtual TagMainInfoControl NewTagMainListContol()
		{
			return new TagMainInfoControl();
		}

		private void EditClick(object sender, EventArgs e)
		{
			if (_EditClicked != null)
				_EditClicked(sender, e);
			TagFile file = SelectedFile;
			if (file == null || (_CanEditTagData != null && !_CanEditTagData()))
				return;
			using (TagMainInfoForm dialog = NewTagMainInfoForm())
			{
				dialog.Initialize(_DrvProp, _DrvTagData, file);
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
				{
					TagDataChageStatus.AddEditedData(file.Model);
					_SelectedTagDataList.Items[_SelectedTagDataList.SelectedIndex] = file.Name;
				}
			}
		}

		private void ViewClick(object sender, EventArgs e)
		{
			TagFile file = SelectedFile;
			if (file == null)
				return;
			using (System.Windows.Forms.Form view = new System.Windows.Forms.Form())
			{
				TagMainInfoControl list = NewTagMainListContol();
				list.Initialize(_DrvProp, _DrvTagData, file);
				list.ReadOnly = true;
				list.Dock = DockStyle.Fill;
				view.Text = file.Name;
				view.ClientSize = list.Size;
				view.Controls.Add(list);
				view.ShowDialog(FindForm());
			}
		}

		private void SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_SelectedTagDataList.SelectedIndex >= 0)
				_UseTagData.Checked = true;
			if (_SelectedIndexChange != null)
				_SelectedIndexChange(sender, e);
		}

		private void UseTagDataChanged(object sender, EventArgs e)
		{
			if (_UseTagDataChange != null)
				_UseTagDataChange(sender, e);
		}

		public bool ContainsModel(ushort model)
		{
			return _DrvTagData != null && _DrvTagData.FindTagFile(model) != null;
		}

		public ushort GetSelectedTagModel()
		{
			TagFile file = SelectedFile;
			return file == null ? (ushort)0 : file.Model;
		}

		/// <summary>"TagData" and the first number that no tag file name has.</summary>
		public string CreateNewTagDataName()
		{
			for (int i = 1; ; i++)
			{
				string name = "TagData" + i;
				if (!_SelectedTagDataList.Items.Contains(name))
					return name;
			}
		}

		/// <summary>Widens the list's scroll range to its longest name.</summary>
		public void ExpandWidth()
		{
			int width = 0;
			using (Graphics g = _SelectedTagDataList.CreateGraphics())
			{
				foreach (object item in _SelectedTagDataList.Items)
					width = Math.Max(width, (int)g.MeasureString(item.ToString(), _SelectedTagDataList.Font).Width);
			}
			_SelectedTagDataList.HorizontalExtent = width;
		}

		/// <summary>Nonzero (TagDataChangeNote flags) when tag files were added, edited or removed.</summary>
		public int GetChangeStatus()
		{
			return TagDataChageStatus.Status;
		}

		public void SetUsingTagInfo(UsingTagInfomation info)
		{
			_UsingTagInfo = info;
		}

		/// <summary>Removes the tag files that are neither selected nor used by a screen.</summary>
		public void RemoveUnuseTagData()
		{
			TagFile selected = UseTagData ? SelectedFile : null;
			foreach (TagFile file in (ArrayList)_DrvTagData.TagFiles.Clone())
			{
				if (file == selected || IsUsed(file))
					continue;
				_SelectedTagDataList.Items.RemoveAt(_DrvTagData.TagFiles.IndexOf(file));
				_DrvTagData.RemoveTagFile(file);
				TagDataChageStatus.AddRemovedData(file.Model);
			}
		}

		/// <summary>Whether a screen uses a tag of the file; models compare as the tag data compares them
		/// (a loaded file's model may have bits that InitTagFile set).</summary>
		private bool IsUsed(TagFile file)
		{
			if (_UsingTagInfo == null)
				return false;
			foreach (ushort model in _UsingTagInfo.UsedModels)
			{
				if (_DrvTagData.IsSameModel(model, file.Model))
					return true;
			}
			return false;
		}

		public void SaveTagFile()
		{
			_DrvTagData.Save();
		}
	}
}
