/*
 * Edits one tag: the user picks a data type, a memory area, an optional data block number, an
 * address and, for text types, a length, and the control turns these into the address bytes the
 * tag file stores. Choosing a data type rebuilds the area list, which enables or clears the block
 * number box. GetDeviceAddress joins the fields into an address string, and GetDeviveItem has the
 * tag file parse it for both validation and saving. When editing, UpdateAdditionalInfo reverses
 * this path through _DevTable. Text types are named by length and registered in AddTag before the
 * base class adds the tag, and are removed again if that fails.
 */
namespace BradeVel.Drivers.SIE_MPID.TagData.Controls {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using BradeVel.BaseClasses.EditDriver;
    using BradeVel.BaseClasses.EditDriver.TagData.Control;
    using TagData = BradeVel.BaseClasses.EditDriver.TagData;

    /// <summary>
    /// Extends the shared tag editor with the area, block number, address, comment and text length
    /// fields, and hooks into the base class's validate, set, update and add steps.
    /// </summary>
    public class SIE_MPID_EditTagControl : EditTagControl {
        private Label _AddressTitle;
        private Label _CommentTitle;
        private TextBox _CommentTxt;
        private ComboBox _DevNameList;
        private TextBox _DBNo;
        private TextBox _AddressTxt;
        private Container components;
        private NumericUpDown _StringLength;
        /// <summary>
        /// Maps each area code, as stored in bytes 2 and 3 of the address info, to the area name
        /// currently shown in _DevNameList, so stored tags can be turned back into a list
        /// selection; DeviceNameInitialize rebuilds it together with the list.
        /// </summary>
        private System.Collections.Hashtable _DevTable;

        public SIE_MPID_EditTagControl() {
            this.InitializeComponent();
            this._DevTable = new System.Collections.Hashtable();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides creating this control's own fields, it applies localized resources to the
        /// inherited title, name, type and scope controls. The text length gets a minimum of 1 and
        /// a starting maximum and value of 254, built from the low word of a decimal bit array;
        /// Initialize replaces both. Each SetChildIndex call moves a control to the front, so the
        /// last one listed, _StringLength, ends up on top.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(SIE_MPID_EditTagControl));
            this._AddressTitle = new Label();
            this._CommentTxt = new TextBox();
            this._CommentTitle = new Label();
            this._DevNameList = new ComboBox();
            this._DBNo = new TextBox();
            this._AddressTxt = new TextBox();
            this._StringLength = new NumericUpDown();
            this._StringLength.BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this._TagNameTitle, "_TagNameTitle");
            manager.ApplyResources(this._DataTypeTitle, "_DataTypeTitle");
            manager.ApplyResources(this._TagNameTxt, "_TagNameTxt");
            manager.ApplyResources(this._DataTypeList, "_DataTypeList");
            this._DataTypeList.SelectedIndexChanged += new EventHandler(this.DataTypeListSelectedIndexChanged);
            manager.ApplyResources(this._ScopeNameTitle, "_ScopeNameTitle");
            manager.ApplyResources(this._ScopeList, "_ScopeList");
            manager.ApplyResources(this._AddressTitle, "_AddressTitle");
            this._AddressTitle.Name = "_AddressTitle";
            manager.ApplyResources(this._CommentTxt, "_CommentTxt");
            this._CommentTxt.Name = "_CommentTxt";
            manager.ApplyResources(this._CommentTitle, "_CommentTitle");
            this._CommentTitle.Name = "_CommentTitle";
            this._DevNameList.DropDownStyle = ComboBoxStyle.DropDownList;
            manager.ApplyResources(this._DevNameList, "_DevNameList");
            this._DevNameList.Name = "_DevNameList";
            this._DevNameList.SelectedIndexChanged += new EventHandler(this.DevNameListSelectedIndexChanged);
            manager.ApplyResources(this._DBNo, "_DBNo");
            this._DBNo.Name = "_DBNo";
            manager.ApplyResources(this._AddressTxt, "_AddressTxt");
            this._AddressTxt.Name = "_AddressTxt";
            manager.ApplyResources(this._StringLength, "_StringLength");
            this._StringLength.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this._StringLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._StringLength.Name = "_StringLength";
            this._StringLength.Value = new decimal(new int[] { 254, 0, 0, 0 });
            this._StringLength.Enter += new EventHandler(this.StringLengthEnter);
            base.Controls.Add(this._StringLength);
            base.Controls.Add(this._AddressTxt);
            base.Controls.Add(this._DBNo);
            base.Controls.Add(this._DevNameList);
            base.Controls.Add(this._CommentTitle);
            base.Controls.Add(this._CommentTxt);
            base.Controls.Add(this._AddressTitle);
            base.Name = "SIE_MPID_EditTagControl";
            manager.ApplyResources(this, "$this");
            base.Controls.SetChildIndex(this._ScopeNameTitle, 0);
            base.Controls.SetChildIndex(this._ScopeList, 0);
            base.Controls.SetChildIndex(this._AddressTitle, 0);
            base.Controls.SetChildIndex(this._CommentTxt, 0);
            base.Controls.SetChildIndex(this._TagNameTitle, 0);
            base.Controls.SetChildIndex(this._DataTypeTitle, 0);
            base.Controls.SetChildIndex(this._TagNameTxt, 0);
            base.Controls.SetChildIndex(this._DataTypeList, 0);
            base.Controls.SetChildIndex(this._CommentTitle, 0);
            base.Controls.SetChildIndex(this._DevNameList, 0);
            base.Controls.SetChildIndex(this._DBNo, 0);
            base.Controls.SetChildIndex(this._AddressTxt, 0);
            base.Controls.SetChildIndex(this._StringLength, 0);
            this._StringLength.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public override void Initialize(TagData.TagFile tagFile, TagData.TagInfo tagInfo, IDriverAPIs DrvAPIs, bool EditMode) {
            base.Initialize(tagFile, tagInfo, DrvAPIs, EditMode);
            this._StringLength.Minimum = 1M;
            // The string type's DataSize is length * 8 + 16 (see CreateStringDataType), so this
            // cap keeps it within the helper's limit: if the helper reports 2048, the maximum
            // becomes 254 and the largest DataSize is 254 * 8 + 16 = 2048.
            this._StringLength.Maximum = (this._TagFile.NewTagDataTypeHelper().GetMaxDataSize4String() / 8) - 2;
            this._StringLength.Value = this._StringLength.Maximum;
        }

        /// <summary>
        /// A nonzero result tells the base class that validation failed; the offending text box is
        /// selected and focused first, so the user lands on the field to correct.
        /// </summary>
        protected override uint IsValidateAdditionalItem(TagData.TagInfo tagInfo, object addressInfo) {
            if (this._DevNameList.Text == "DB") {
                uint dbNo = 0;
                try {
                    // ToUInt16 throws on empty, non-numeric or out-of-range text, and the catch
                    // turns all of these into 0, which the range check below rejects; only 1 to
                    // 65535 passes.
                    dbNo = Convert.ToUInt16(this._DBNo.Text);
                }
                catch {
                    dbNo = 0;
                }
                if ((dbNo < 1) || (0xffff < dbNo)) {
                    this._DBNo.SelectAll();
                    this._DBNo.Focus();
                    return 10;
                }
            }
            // Runs for every area: a null result means the tag file could not parse the address
            // string built from the current fields.
            if (this.GetDeviveItem() == null) {
                this._AddressTxt.SelectAll();
                this._AddressTxt.Focus();
                return 10;
            }
            return 0;
        }

        protected override bool SetAdditionalInfo(TagData.TagInfo Info) {
            Info.Comment = this._CommentTxt.Text;
            Info.SetCommentFlag();
            // For a text type, the tag takes the length-specific type built from the current
            // length, e.g. its base name with "_20" appended. Its Type is the code
            // CreateStringDataType sets, which AddTag later recognizes and replaces with the
            // registered type number.
            if (this._DataTypeList.Text.ToUpper() == TagData.TagDataType.GetTypeName(TagData.TagDataType.TypeID.STRING)) {
                TagData.TagDataType type = this.CreateStringDataType();
                Info.TypeName = type.Name;
                Info.Type = type.Type;
            }
            return true;
        }

        public override object GetAddressInfo(TagData.TagInfo Info) {
            return this.GetDeviveItem();
        }

        protected override void UpdateAdditionalInfo() {
            // Runs only when an existing tag is being edited; a new tag keeps the defaults set by
            // the type selection handlers.
            if ((this._OldTagInfo != null) && this._EditMode) {
                // Info1 of the old tag indexes its stored address bytes in the tag file.
                byte[] buffer = (byte[])this._TagFile.AddressInfo[(int)this._OldTagInfo.Info1];
                TagData.TagDataType.TypeGroup dataTypeGroup = this.GetGroupType(this._OldTagInfo.TypeName.ToUpper());
                // The area list must be rebuilt for the old tag's type group before the stored
                // area code can be looked up in _DevTable.
                this.DeviceNameInitialize(this._TagFile.Model, dataTypeGroup);
                // Bytes 2 and 3 hold the area code low byte first, e.g. 0x80 and 0x00 give 0x80.
                int area = (buffer[3] << 8) + buffer[2];
                // Setting the area text raises DevNameListSelectedIndexChanged, which defaults or
                // clears the block number box, so the block number must be filled in after this
                // line.
                this._DevNameList.Text = (string)this._DevTable[area];
                string address = string.Empty;
                uint dbNo = 0;
                SIE_MPID_TagFile file = (SIE_MPID_TagFile)this._TagFile;
                bool forBit = file.GetBaseTypeID(this._OldTagInfo.TypeName, file.DataTypes) == (uint)TagData.TagDataType.TypeID.BOOL;
                if (file.TAGAddressInfoToString(this._TagFile.Model, buffer, out address, forBit) != 0) {
                    return;
                }
                if (this._DevNameList.Text == "DB") {
                    // Bytes 6 and 7 hold the block number low byte first, shown with five digits,
                    // e.g. 3 becomes "00003".
                    dbNo = (uint)((buffer[7] << 8) + buffer[6]);
                    this._DBNo.Text = string.Format("{0:00000}", dbNo);
                    int mark = address.LastIndexOf(".DB");
                    // Takes everything after the last ".DB" marker and its type letter; for a
                    // string shaped like GetDeviceAddress output, such as "DB00003.DBW00010", this
                    // leaves "00010".
                    this._AddressTxt.Text = address.Substring(mark + 4, (address.Length - mark) - 4);
                }
                else {
                    address.LastIndexOf(this._DevNameList.Text);
                    // Strips the leading area name and keeps the rest as the address.
                    this._AddressTxt.Text = address.Substring(this._DevNameList.Text.Length, address.Length - this._DevNameList.Text.Length);
                }
                this._CommentTxt.Text = this._OldTagInfo.Comment;
                // A type the list does not offer is added so the tag can still show it, and the
                // type and address fields are locked so that type cannot be changed here.
                if (!this._DataTypeList.Items.Contains(this._OldTagInfo.TypeName)) {
                    this._DataTypeList.Items.Add(this._OldTagInfo.TypeName);
                    this._DataTypeList.SelectedItem = this._OldTagInfo.TypeName;
                    this._DataTypeList.Enabled = false;
                    this._DevNameList.Enabled = false;
                    this._DBNo.Enabled = false;
                    this._AddressTxt.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Offers the generic text entry once, then every text type already registered in the tag
        /// file, matched by the same type code CreateStringDataType assigns; BeginUpdate and
        /// EndUpdate keep the list from repainting after each item.
        /// </summary>
        protected override void UpdateDataTypeList4UserDefined() {
            if (!this._DataTypeList.Items.Contains(TagData.TagDataType.GetTypeName(TagData.TagDataType.TypeID.STRING))) {
                this._DataTypeList.Items.Add(TagData.TagDataType.GetTypeName(TagData.TagDataType.TypeID.STRING));
            }
            if (this._TagFile.DataTypes != null) {
                this._DataTypeList.BeginUpdate();
                foreach (TagData.TagDataType type in this._TagFile.DataTypes) {
                    if (type.Type == (uint)TagData.TagDataType.TypeID.STRING) {
                        this._DataTypeList.Items.Add(type.Name);
                    }
                }
                this._DataTypeList.EndUpdate();
            }
        }

        protected override uint AddTag(TagData.TagInfo tagInfo, object addressInfo) {
            uint error = 0;
            // Tells whether the text type below is registered by this add or was there already.
            int typeCount = this._TagFile.DataTypes.Count;
            // A text tag needs its length-specific type registered first; if that fails, its error
            // code is returned and the base class never adds the tag.
            if (tagInfo.Type == (uint)TagData.TagDataType.TypeID.STRING) {
                error = this.AddStringDataType(tagInfo);
            }
            if (error != 0) {
                return error;
            }
            uint result = base.AddTag(tagInfo, addressInfo);
            if (this._EditMode) {
                SIE_MPID_TagFile file = this._TagFile as SIE_MPID_TagFile;
                if (file != null) {
                    // When editing, the tag file is asked to remove the old tag's type together
                    // with its followers, once the base add has run.
                    file.RemoveTagDataTypeIncludingFollowers(this._OldTagInfo.TypeName);
                }
            }
            if ((result != 0) && (typeCount < this._TagFile.DataTypes.Count)) {
                // If the base add failed, the text type that this add registered is removed again;
                // a type that was there before stays.
                ((SIE_MPID_TagFile)this._TagFile).RemoveTagDataTypeIncludingFollowers(tagInfo.TypeName);
            }
            return result;
        }

        private uint AddStringDataType(TagData.TagInfo tagInfo) {
            TagData.TagDataType dataType = this.CreateStringDataType();
            uint error = 0;
            // Types are looked up by HashKey, so tags with the same text length share one
            // registered type instead of adding a duplicate.
            if (!this._TagFile.DataTypes.Contains(dataType.HashKey)) {
                error = this._TagFile.AddTagDataType(dataType, false);
                if (error != 0) {
                    return error;
                }
            }
            // Whether the type was just added or already existed, the tag's Type becomes the type
            // number the tag file assigned to that name.
            tagInfo.Type = this._TagFile.GetDataTypeNo(dataType.Name);
            return error;
        }

        private TagData.TagDataType CreateStringDataType() {
            TagData.TagDataType type = this._TagFile.NewTagDataTypeHelper();
            type.Type = (uint)TagData.TagDataType.TypeID.STRING;
            // Each character takes 8 and the type adds a fixed 16, e.g. a length of 20 gives 20 *
            // 8 + 16 = 176.
            type.DataSize = (uint)((this._StringLength.Value * 8M) + 16M);
            type.Name = string.Format("{0}_{1}", type.GetTypeName(), this._StringLength.Value);
            return type;
        }

        private byte[] GetDeviveItem() {
            SIE_MPID_TagFile file = this._TagFile as SIE_MPID_TagFile;
            if (file == null) {
                return null;
            }
            // TagStringToAddressInfo returns the buffer through an out parameter, so this
            // allocation is replaced by whatever the parse produces.
            byte[] buffer = new byte[this._TagFile.GetAddressInfoSize()];
            // A base type ID of 1 makes the parser expect a bit address such as "00000.0".
            bool forBit = file.GetBaseTypeID(this._DataTypeList.Text, file.DataTypes) == (uint)TagData.TagDataType.TypeID.BOOL;
            string tag = this.GetDeviceAddress();
            return ((file.TagStringToAddressInfo(this._TagFile.Model, tag, out buffer, forBit) == 0) ? buffer : null);
        }

        private void DeviceNameInitialize(ushort model, TagData.TagDataType.TypeGroup Group) {
            this._DevNameList.Items.Clear();
            this._DevTable.Clear();
            bool english = (model & (ushort)SIE_MPID_TagFile.ModelMask.Germany) == 0;
            bool s7_200 = (model & (ushort)SIE_MPID_TagFile.ModelMask.S7_200) != 0;
            switch (Group) {
                case TagData.TagDataType.TypeGroup.Binary: {
                        if (!s7_200) {
                            if (english) {
                                this._DevNameList.Items.AddRange(new object[] { "DB", "I", "Q", "M" });
                                this._DevTable[SIE_MPID_TagFile.AREA_DB] = "DB";
                                this._DevTable[SIE_MPID_TagFile.AREA_I] = "I";
                                this._DevTable[SIE_MPID_TagFile.AREA_Q] = "Q";
                                this._DevTable[SIE_MPID_TagFile.AREA_M] = "M";
                                break;
                            }
                            this._DevNameList.Items.AddRange(new object[] { "DB", "E", "A", "M" });
                            this._DevTable[SIE_MPID_TagFile.AREA_DB] = "DB";
                            this._DevTable[SIE_MPID_TagFile.AREA_I] = "E";
                            this._DevTable[SIE_MPID_TagFile.AREA_Q] = "A";
                            this._DevTable[SIE_MPID_TagFile.AREA_M] = "M";
                            break;
                        }
                        if (english) {
                            this._DevNameList.Items.AddRange(new object[] { "V", "I", "Q", "M" });
                            this._DevTable[SIE_MPID_TagFile.AREA_V] = "V";
                            this._DevTable[SIE_MPID_TagFile.AREA_I] = "I";
                            this._DevTable[SIE_MPID_TagFile.AREA_Q] = "Q";
                            this._DevTable[SIE_MPID_TagFile.AREA_M] = "M";
                            break;
                        }
                        this._DevNameList.Items.AddRange(new object[] { "V", "E", "A", "M" });
                        this._DevTable[SIE_MPID_TagFile.AREA_V] = "V";
                        this._DevTable[SIE_MPID_TagFile.AREA_I] = "E";
                        this._DevTable[SIE_MPID_TagFile.AREA_Q] = "A";
                        this._DevTable[SIE_MPID_TagFile.AREA_M] = "M";
                        break;
                    }
                case TagData.TagDataType.TypeGroup.Integer: {
                        if (!s7_200) {
                            if (english) {
                                this._DevNameList.Items.AddRange(new object[] { "DB", "IB", "QB", "MB" });
                                this._DevTable[SIE_MPID_TagFile.AREA_DB] = "DB";
                                this._DevTable[SIE_MPID_TagFile.AREA_I] = "IB";
                                this._DevTable[SIE_MPID_TagFile.AREA_Q] = "QB";
                                this._DevTable[SIE_MPID_TagFile.AREA_M] = "MB";
                                break;
                            }
                            this._DevNameList.Items.AddRange(new object[] { "DB", "EB", "AB", "MB" });
                            this._DevTable[SIE_MPID_TagFile.AREA_DB] = "DB";
                            this._DevTable[SIE_MPID_TagFile.AREA_I] = "EB";
                            this._DevTable[SIE_MPID_TagFile.AREA_Q] = "AB";
                            this._DevTable[SIE_MPID_TagFile.AREA_M] = "MB";
                            break;
                        }
                        if (english) {
                            this._DevNameList.Items.AddRange(new object[] { "VB", "IB", "QB", "MB" });
                            this._DevTable[SIE_MPID_TagFile.AREA_V] = "VB";
                            this._DevTable[SIE_MPID_TagFile.AREA_I] = "IB";
                            this._DevTable[SIE_MPID_TagFile.AREA_Q] = "QB";
                            this._DevTable[SIE_MPID_TagFile.AREA_M] = "MB";
                            break;
                        }
                        this._DevNameList.Items.AddRange(new object[] { "VB", "EB", "AB", "MB" });
                        this._DevTable[SIE_MPID_TagFile.AREA_V] = "VB";
                        this._DevTable[SIE_MPID_TagFile.AREA_I] = "EB";
                        this._DevTable[SIE_MPID_TagFile.AREA_Q] = "AB";
                        this._DevTable[SIE_MPID_TagFile.AREA_M] = "MB";
                        break;
                    }
                case TagData.TagDataType.TypeGroup.DoubleWord:
                case TagData.TagDataType.TypeGroup.Float: {
                        if (!s7_200) {
                            if (english) {
                                this._DevNameList.Items.AddRange(new object[] { "DB", "ID", "QD", "MD" });
                                this._DevTable[SIE_MPID_TagFile.AREA_DB] = "DB";
                                this._DevTable[SIE_MPID_TagFile.AREA_I] = "ID";
                                this._DevTable[SIE_MPID_TagFile.AREA_Q] = "QD";
                                this._DevTable[SIE_MPID_TagFile.AREA_M] = "MD";
                                break;
                            }
                            this._DevNameList.Items.AddRange(new object[] { "DB", "ED", "AD", "MD" });
                            this._DevTable[SIE_MPID_TagFile.AREA_DB] = "DB";
                            this._DevTable[SIE_MPID_TagFile.AREA_I] = "ED";
                            this._DevTable[SIE_MPID_TagFile.AREA_Q] = "AD";
                            this._DevTable[SIE_MPID_TagFile.AREA_M] = "MD";
                            break;
                        }
                        if (english) {
                            this._DevNameList.Items.AddRange(new object[] { "VD", "ID", "QD", "MD" });
                            this._DevTable[SIE_MPID_TagFile.AREA_V] = "VD";
                            this._DevTable[SIE_MPID_TagFile.AREA_I] = "ID";
                            this._DevTable[SIE_MPID_TagFile.AREA_Q] = "QD";
                            this._DevTable[SIE_MPID_TagFile.AREA_M] = "MD";
                            break;
                        }
                        this._DevNameList.Items.AddRange(new object[] { "VD", "ED", "AD", "MD" });
                        this._DevTable[SIE_MPID_TagFile.AREA_V] = "VD";
                        this._DevTable[SIE_MPID_TagFile.AREA_I] = "ED";
                        this._DevTable[SIE_MPID_TagFile.AREA_Q] = "AD";
                        this._DevTable[SIE_MPID_TagFile.AREA_M] = "MD";
                        break;
                    }
                default: {
                        if (!s7_200) {
                            if (english) {
                                this._DevNameList.Items.AddRange(new object[] { "DB", "IW", "QW", "MW", "T", "C" });
                                this._DevTable[SIE_MPID_TagFile.AREA_DB] = "DB";
                                this._DevTable[SIE_MPID_TagFile.AREA_I] = "IW";
                                this._DevTable[SIE_MPID_TagFile.AREA_Q] = "QW";
                                this._DevTable[SIE_MPID_TagFile.AREA_M] = "MW";
                                this._DevTable[SIE_MPID_TagFile.AREA_T] = "T";
                                this._DevTable[SIE_MPID_TagFile.AREA_C] = "C";
                                break;
                            }
                            this._DevNameList.Items.AddRange(new object[] { "DB", "EW", "AW", "MW", "T", "Z" });
                            this._DevTable[SIE_MPID_TagFile.AREA_DB] = "DB";
                            this._DevTable[SIE_MPID_TagFile.AREA_I] = "EW";
                            this._DevTable[SIE_MPID_TagFile.AREA_Q] = "AW";
                            this._DevTable[SIE_MPID_TagFile.AREA_M] = "MW";
                            this._DevTable[SIE_MPID_TagFile.AREA_T] = "T";
                            this._DevTable[SIE_MPID_TagFile.AREA_C] = "Z";
                            break;
                        }
                        if (english) {
                            this._DevNameList.Items.AddRange(new object[] { "VW", "IW", "QW", "MW", "T", "C" });
                            this._DevTable[SIE_MPID_TagFile.AREA_V] = "VW";
                            this._DevTable[SIE_MPID_TagFile.AREA_I] = "IW";
                            this._DevTable[SIE_MPID_TagFile.AREA_Q] = "QW";
                            this._DevTable[SIE_MPID_TagFile.AREA_M] = "MW";
                            this._DevTable[SIE_MPID_TagFile.AREA_T] = "T";
                            this._DevTable[SIE_MPID_TagFile.AREA_C] = "C";
                            break;
                        }
                        this._DevNameList.Items.AddRange(new object[] { "VW", "EW", "AW", "MW", "T", "Z" });
                        this._DevTable[SIE_MPID_TagFile.AREA_V] = "VW";
                        this._DevTable[SIE_MPID_TagFile.AREA_I] = "EW";
                        this._DevTable[SIE_MPID_TagFile.AREA_Q] = "AW";
                        this._DevTable[SIE_MPID_TagFile.AREA_M] = "MW";
                        this._DevTable[SIE_MPID_TagFile.AREA_T] = "T";
                        this._DevTable[SIE_MPID_TagFile.AREA_C] = "Z";
                        break;
                    }
            }
            // Selecting the first entry raises DevNameListSelectedIndexChanged, so the block
            // number box always matches the new list.
            this._DevNameList.SelectedIndex = 0;
        }

        private string GetDeviceAddress() {
            // For areas other than DB the block number box has been cleared, so only the area name
            // is prefixed.
            string str = this._DevNameList.Text + this._DBNo.Text;
            if (this._DevNameList.Text == "DB") {
                // The letter after ".DB" follows the type group, e.g. area DB, block "00003", a
                // Word type and address "00010" give "DB00003.DBW00010"; Integer and Reserved both
                // use DBB.
                switch (this.GetGroupType(this._DataTypeList.Text)) {
                    case TagData.TagDataType.TypeGroup.Binary: {
                            str = str + string.Format(".DBX{0}", this._AddressTxt.Text);
                            break;
                        }
                    case TagData.TagDataType.TypeGroup.Float:
                    case TagData.TagDataType.TypeGroup.DoubleWord: {
                            str = str + string.Format(".DBD{0}", this._AddressTxt.Text);
                            break;
                        }
                    case TagData.TagDataType.TypeGroup.Integer:
                    case TagData.TagDataType.TypeGroup.Reserved: {
                            str = str + string.Format(".DBB{0}", this._AddressTxt.Text);
                            break;
                        }
                    default: {
                            str = str + string.Format(".DBW{0}", this._AddressTxt.Text);
                            break;
                        }
                }
            }
            else {
                str = str + this._AddressTxt.Text;
            }
            return str;
        }

        private void DevNameListSelectedIndexChanged(object sender, EventArgs e) {
            // The block number applies only to the DB area; it defaults to "00001" when empty and
            // is cleared otherwise, so GetDeviceAddress adds nothing for other areas.
            this._DBNo.Enabled = this._DevNameList.Text == "DB";
            if (this._DBNo.Enabled) {
                if (this._DBNo.Text.Length == 0) {
                    this._DBNo.Text = string.Format("{0:00000}", 1);
                }
            }
            else {
                this._DBNo.Clear();
            }
        }

        private void AddressInitialize(bool IsBit) {
            // A bit type starts at "00000.0", any other type at "00000".
            this._AddressTxt.Text = IsBit ? string.Format("{0:00000}.{1}", 0, 0) : string.Format("{0:00000}", 0);
        }

        private void DataTypeListSelectedIndexChanged(object sender, EventArgs e) {
            // The text length is editable only while the generic text type is selected; changing
            // the type also rebuilds the area list and resets the address.
            this._StringLength.Enabled = this._DataTypeList.Text.ToUpper() == TagData.TagDataType.GetTypeName(TagData.TagDataType.TypeID.STRING);
            TagData.TagDataType.TypeGroup dataTypeGroup = this.GetGroupType(this._DataTypeList.Text.ToUpper());
            this.DeviceNameInitialize(this._TagFile.Model, dataTypeGroup);
            SIE_MPID_TagFile file = this._TagFile as SIE_MPID_TagFile;
            bool isBit = false;
            if (file != null) {
                isBit = file.GetBaseTypeID(this._DataTypeList.Text, file.DataTypes) == (uint)TagData.TagDataType.TypeID.BOOL;
            }
            this.AddressInitialize(isBit);
        }

        private TagData.TagDataType.TypeGroup GetGroupType(string dataTypeName) {
            // Integer is the fallback when the tag file is not this driver's type or the base type
            // is not a library base type.
            TagData.TagDataType.TypeGroup group = TagData.TagDataType.TypeGroup.Integer;
            SIE_MPID_TagFile file = this._TagFile as SIE_MPID_TagFile;
            if (file != null) {
                uint baseTypeID = file.GetBaseTypeID(dataTypeName, file.DataTypes);
                switch (baseTypeID) {
                    // Two base type IDs are grouped by hand, one as Word and two as Integer, so
                    // text types use byte addressing; every other base type uses the library's own
                    // group.
                    case (uint)TagData.TagDataType.TypeID.TIMER: {
                            group = TagData.TagDataType.TypeGroup.Word;
                            break;
                        }
                    case (uint)TagData.TagDataType.TypeID.CHAR:
                    case (uint)TagData.TagDataType.TypeID.STRING: {
                            group = TagData.TagDataType.TypeGroup.Integer;
                            break;
                        }
                    default: {
                            if (this._TagFile.IsBaseDataType(baseTypeID)) {
                                group = TagData.TagDataType.GetDataTypeGroup((TagData.TagDataType.TypeID)baseTypeID);
                            }
                            break;
                        }
                }
            }
            return group;
        }

        private void StringLengthEnter(object sender, EventArgs e) {
            // Selects the whole text of the spinner's second child when it is a TextBox, so typing
            // replaces the current length instead of adding to it.
            if (2 <= this._StringLength.Controls.Count) {
                TextBox box = this._StringLength.Controls[1] as TextBox;
                if (box != null) {
                    box.SelectAll();
                }
            }
        }
    }
}
