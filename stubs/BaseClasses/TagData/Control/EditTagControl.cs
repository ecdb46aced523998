/*
 * Stand-in of the editor's tag editor content (not the real editor): tag name, data type and scope.
 * A driver adds its address fields and takes part through the hooks: on OK Apply validates
 * (IsValidateAdditionalItem), completes the tag (SetAdditionalInfo), gets its address bytes
 * (GetAddressInfo) and stores it (AddTag); for an existing tag UpdateAdditionalInfo fills the
 * driver's fields.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control
{
	public class EditTagControl : UserControl
	{
		protected Label _TagNameTitle = new Label();
		protected TextBox _TagNameTxt = new TextBox();
		protected Label _DataTypeTitle = new Label();
		protected ComboBox _DataTypeList = new ComboBox();
		protected Label _ScopeNameTitle = new Label();
		protected ComboBox _ScopeList = new ComboBox();

		protected TagFile _TagFile;
		protected TagInfo _OldTagInfo;
		protected bool _EditMode;
		protected IDriverAPIs _DrvAPIs;

		public EditTagControl()
		{
			_TagNameTitle.Text = "Tag name";
			_DataTypeTitle.Text = "Data type";
			_ScopeNameTitle.Text = "Scope";
			_DataTypeList.DropDownStyle = ComboBoxStyle.DropDownList;
			_ScopeList.DropDownStyle = ComboBoxStyle.DropDownList;
			_ScopeList.Items.Add("Global");
			_ScopeList.SelectedIndex = 0;
			Label[] titles = { _TagNameTitle, _DataTypeTitle, _ScopeNameTitle };
			System.Windows.Forms.Control[] fields = { _TagNameTxt, _DataTypeList, _ScopeList };
			for (int i = 0; i < titles.Length; i++)
			{
				titles[i].SetBounds(8, 11 + i * 28, 100, 18);
				fields[i].SetBounds(110, 8 + i * 28, 160, 21);
				Controls.Add(titles[i]);
				Controls.Add(fields[i]);
			}
			Size = new Size(440, 250);
		}

		/// <summary>Shows tagInfo (EditMode) or an empty tag of tagFile.</summary>
		public virtual void Initialize(TagFile tagFile, TagInfo tagInfo, IDriverAPIs DrvAPIs, bool EditMode)
		{
			_TagFile = tagFile;
			_OldTagInfo = tagInfo;
			_DrvAPIs = DrvAPIs;
			_EditMode = EditMode;
			_DataTypeList.Items.Clear();
			_DataTypeList.Items.AddRange(TagDataType.GetPlainTypeNames().ToArray());
			UpdateDataTypeList4UserDefined();
			if (_EditMode && _OldTagInfo != null)
			{
				_TagNameTxt.Text = _OldTagInfo.Name;
				_DataTypeList.SelectedItem = _OldTagInfo.TypeName;
				UpdateAdditionalInfo();
			}
			else
				_DataTypeList.SelectedIndex = 0;
		}

		/// <summary>Nonzero when the driver's fields are not valid; the tag is not stored.</summary>
		protected virtual uint IsValidateAdditionalItem(TagInfo tagInfo, object addressInfo)
		{
			return 0;
		}

		protected virtual bool SetAdditionalInfo(TagInfo Info)
		{
			return true;
		}

		public virtual object GetAddressInfo(TagInfo Info)
		{
			return new byte[_TagFile.GetAddressInfoSize()];
		}

		protected virtual void UpdateAdditionalInfo()
		{
		}

		protected virtual void UpdateDataTypeList4UserDefined()
		{
		}

		/// <summary>Stores the tag and its address bytes in the tag file; 0 on success.</summary>
		protected virtual uint AddTag(TagInfo tagInfo, object addressInfo)
		{
			return _TagFile.AddTag(tagInfo, (byte[])addressInfo, _EditMode ? _OldTagInfo : null);
		}

		/// <summary>Stores what the dialog shows; 0 on success, else an error code.</summary>
		public uint Apply()
		{
			TagInfo info = _TagFile.NewTagInfoHelper();
			info.Name = _TagNameTxt.Text.Trim();
			info.TypeName = _DataTypeList.Text;
			info.Type = _TagFile.GetDataTypeNo(info.TypeName);
			if (info.Name.Length == 0)
				return TagDef.ERR_NO_NAME;
			object address = GetAddressInfo(info);
			uint error = IsValidateAdditionalItem(info, address);
			if (error != 0)
				return error;
			if (!SetAdditionalInfo(info))
				return TagDef.ERR_UNKNOWN;
			return AddTag(info, address);
		}
	}
}
