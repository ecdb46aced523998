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
            int[] bits = new int[4];
            bits[0] = 0xfe;
            this._StringLength.Maximum = new decimal(bits);
            int[] numArray2 = new int[4];
            numArray2[0] = 1;
            this._StringLength.Minimum = new decimal(numArray2);
            this._StringLength.Name = "_StringLength";
            int[] numArray3 = new int[4];
            numArray3[0] = 0xfe;
            this._StringLength.Value = new decimal(numArray3);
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
            this._StringLength.Maximum = (decimal)((this._TagFile.NewTagDataTypeHelper().GetMaxDataSize4String() / 8) - 2);
            this._StringLength.Value = this._StringLength.Maximum;
        }

        /// <summary>
        /// A nonzero result tells the base class that validation failed; the offending text box is
        /// selected and focused first, so the user lands on the field to correct.
        /// </summary>
        protected override uint IsValidateAdditionalItem(TagData.TagInfo tagInfo, object addressInfo) {
            if (this._DevNameList.Text == "DB") {
                uint num = 0;
                try {
                    // ToUInt16 throws on empty, non-numeric or out-of-range text, and the catch
                    // turns all of these into 0, which the range check below rejects; only 1 to
                    // 65535 passes.
                    num = Convert.ToUInt16(this._DBNo.Text);
                }
                catch {
                    num = 0;
                }
                if ((num < 1) || (0xffff < num)) {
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
                ushort num = (ushort)((buffer[3] << 8) + buffer[2]);
                // Setting the area text raises DevNameListSelectedIndexChanged, which defaults or
                // clears the block number box, so the block number must be filled in after this
                // line.
                this._DevNameList.Text = (string)this._DevTable[(int)num];
                string str = string.Empty;
                uint key = 0;
                SIE_MPID_TagFile file = (SIE_MPID_TagFile)this._TagFile;
                bool forBit = file.GetBaseTypeID(this._OldTagInfo.TypeName, file.DataTypes) == 1;
                if (file.TAGAddressInfoToString(this._TagFile.Model, buffer, out str, forBit) != 0) {
                    return;
                }
                if (this._DevNameList.Text == "DB") {
                    // Bytes 6 and 7 hold the block number low byte first, shown with five digits,
                    // e.g. 3 becomes "00003".
                    key = (uint)((buffer[7] << 8) + buffer[6]);
                    this._DBNo.Text = string.Format("{0:00000}", key);
                    int num4 = str.LastIndexOf(".DB");
                    // Takes everything after the last ".DB" marker and its type letter; for a
                    // string shaped like GetDeviceAddress output, such as "DB00003.DBW00010", this
                    // leaves "00010".
                    this._AddressTxt.Text = str.Substring(num4 + 4, (str.Length - num4) - 4);
                }
                else {
                    str.LastIndexOf(this._DevNameList.Text);
                    // Strips the leading area name and keeps the rest as the address.
                    this._AddressTxt.Text = str.Substring(this._DevNameList.Text.Length, str.Length - this._DevNameList.Text.Length);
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
                    uint type2 = type.Type;
                    if (type2 == 0x1b) {
                        this._DataTypeList.Items.Add(type.Name);
                    }
                }
                this._DataTypeList.EndUpdate();
            }
        }

        protected override uint AddTag(TagData.TagInfo tagInfo, object addressInfo) {
            uint num = 0;
            // Tells whether the text type below is registered by this add or was there already.
            int typeCount = this._TagFile.DataTypes.Count;
            // A text tag needs its length-specific type registered first; if that fails, its error
            // code is returned and the base class never adds the tag.
            if (tagInfo.Type == 0x1b) {
                num = this.AddStringDataType(tagInfo);
            }
            if (num != 0) {
                return num;
            }
            uint num2 = base.AddTag(tagInfo, addressInfo);
            if (this._EditMode) {
                SIE_MPID_TagFile file = this._TagFile as SIE_MPID_TagFile;
                if (file != null) {
                    // When editing, the tag file is asked to remove the old tag's type together
                    // with its followers, once the base add has run.
                    file.RemoveTagDataTypeIncludingFollowers(this._OldTagInfo.TypeName);
                }
            }
            if ((num2 != 0) && (typeCount < this._TagFile.DataTypes.Count)) {
                // If the base add failed, the text type that this add registered is removed again;
                // a type that was there before stays.
                ((SIE_MPID_TagFile)this._TagFile).RemoveTagDataTypeIncludingFollowers(tagInfo.TypeName);
            }
            return num2;
        }

        private uint AddStringDataType(TagData.TagInfo tagInfo) {
            TagData.TagDataType dataType = this.CreateStringDataType();
            uint num = 0;
            // Types are looked up by HashKey, so tags with the same text length share one
            // registered type instead of adding a duplicate.
            if (!((System.Collections.ArrayList)this._TagFile.DataTypes).Contains(dataType.HashKey)) {
                num = this._TagFile.AddTagDataType(dataType, false);
                if (num != 0) {
                    return num;
                }
            }
            // Whether the type was just added or already existed, the tag's Type becomes the type
            // number the tag file assigned to that name.
            tagInfo.Type = this._TagFile.GetDataTypeNo(dataType.Name);
            return num;
        }

        private TagData.TagDataType CreateStringDataType() {
            TagData.TagDataType type = this._TagFile.NewTagDataTypeHelper();
            type.Type = 0x1b;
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
            bool forBit = file.GetBaseTypeID(this._DataTypeList.Text, file.DataTypes) == 1;
            string tag = this.GetDeviceAddress();
            return ((file.TagStringToAddressInfo(this._TagFile.Model, tag, out buffer, forBit) == 0) ? buffer : null);
        }

        private void DeviceNameInitialize(ushort model, TagData.TagDataType.TypeGroup Group) {
            this._DevNameList.Items.Clear();
            this._DevTable.Clear();
            bool flag = ((model & 1) == 0) ? true : false;
            bool flag2 = ((model & 2) == 2) ? true : false;
            switch (Group) {
                case TagData.TagDataType.TypeGroup.Binary: {
                        if (!flag2) {
                            if (flag) {
                                this._DevNameList.Items.AddRange(new object[] { "DB", "I", "Q", "M" });
                                this._DevTable[0] = "DB";
                                this._DevTable[0x80] = "I";
                                this._DevTable[0x81] = "Q";
                                this._DevTable[130] = "M";
                                break;
                            }
                            this._DevNameList.Items.AddRange(new object[] { "DB", "E", "A", "M" });
                            this._DevTable[0] = "DB";
                            this._DevTable[0x80] = "E";
                            this._DevTable[0x81] = "A";
                            this._DevTable[130] = "M";
                            break;
                        }
                        if (flag) {
                            this._DevNameList.Items.AddRange(new object[] { "V", "I", "Q", "M" });
                            this._DevTable[1] = "V";
                            this._DevTable[0x80] = "I";
                            this._DevTable[0x81] = "Q";
                            this._DevTable[130] = "M";
                            break;
                        }
                        this._DevNameList.Items.AddRange(new object[] { "V", "E", "A", "M" });
                        this._DevTable[1] = "V";
                        this._DevTable[0x80] = "E";
                        this._DevTable[0x81] = "A";
                        this._DevTable[130] = "M";
                        break;
                    }
                case TagData.TagDataType.TypeGroup.Integer: {
                        if (!flag2) {
                            if (flag) {
                                this._DevNameList.Items.AddRange(new object[] { "DB", "IB", "QB", "MB" });
                                this._DevTable[0] = "DB";
                                this._DevTable[0x80] = "IB";
                                this._DevTable[0x81] = "QB";
                                this._DevTable[130] = "MB";
                                break;
                            }
                            this._DevNameList.Items.AddRange(new object[] { "DB", "EB", "AB", "MB" });
                            this._DevTable[0] = "DB";
                            this._DevTable[0x80] = "EB";
                            this._DevTable[0x81] = "AB";
                            this._DevTable[130] = "MB";
                            break;
                        }
                        if (flag) {
                            this._DevNameList.Items.AddRange(new object[] { "VB", "IB", "QB", "MB" });
                            this._DevTable[1] = "VB";
                            this._DevTable[0x80] = "IB";
                            this._DevTable[0x81] = "QB";
                            this._DevTable[130] = "MB";
                            break;
                        }
                        this._DevNameList.Items.AddRange(new object[] { "VB", "EB", "AB", "MB" });
                        this._DevTable[1] = "VB";
                        this._DevTable[0x80] = "EB";
                        this._DevTable[0x81] = "AB";
                        this._DevTable[130] = "MB";
                        break;
                    }
                case TagData.TagDataType.TypeGroup.DoubleWord:
                case TagData.TagDataType.TypeGroup.Float: {
                        if (!flag2) {
                            if (flag) {
                                this._DevNameList.Items.AddRange(new object[] { "DB", "ID", "QD", "MD" });
                                this._DevTable[0] = "DB";
                                this._DevTable[0x80] = "ID";
                                this._DevTable[0x81] = "QD";
                                this._DevTable[130] = "MD";
                                break;
                            }
                            this._DevNameList.Items.AddRange(new object[] { "DB", "ED", "AD", "MD" });
                            this._DevTable[0] = "DB";
                            this._DevTable[0x80] = "ED";
                            this._DevTable[0x81] = "AD";
                            this._DevTable[130] = "MD";
                            break;
                        }
                        if (flag) {
                            this._DevNameList.Items.AddRange(new object[] { "VD", "ID", "QD", "MD" });
                            this._DevTable[1] = "VD";
                            this._DevTable[0x80] = "ID";
                            this._DevTable[0x81] = "QD";
                            this._DevTable[130] = "MD";
                            break;
                        }
                        this._DevNameList.Items.AddRange(new object[] { "VD", "ED", "AD", "MD" });
                        this._DevTable[1] = "VD";
                        this._DevTable[0x80] = "ED";
                        this._DevTable[0x81] = "AD";
                        this._DevTable[130] = "MD";
                        break;
                    }
                default: {
                        if (!flag2) {
                            if (flag) {
                                this._DevNameList.Items.AddRange(new object[] { "DB", "IW", "QW", "MW", "T", "C" });
                                this._DevTable[0] = "DB";
                                this._DevTable[0x80] = "IW";
                                this._DevTable[0x81] = "QW";
                                this._DevTable[130] = "MW";
                                this._DevTable[0x60] = "T";
                                this._DevTable[0x61] = "C";
                                break;
                            }
                            this._DevNameList.Items.AddRange(new object[] { "DB", "EW", "AW", "MW", "T", "Z" });
                            this._DevTable[0] = "DB";
                            this._DevTable[0x80] = "EW";
                            this._DevTable[0x81] = "AW";
                            this._DevTable[130] = "MW";
                            this._DevTable[0x60] = "T";
                            this._DevTable[0x61] = "Z";
                            break;
                        }
                        if (flag) {
                            this._DevNameList.Items.AddRange(new object[] { "VW", "IW", "QW", "MW", "T", "C" });
                            this._DevTable[1] = "VW";
                            this._DevTable[0x80] = "IW";
                            this._DevTable[0x81] = "QW";
                            this._DevTable[130] = "MW";
                            this._DevTable[0x60] = "T";
                            this._DevTable[0x61] = "C";
                            break;
                        }
                        this._DevNameList.Items.AddRange(new object[] { "VW", "EW", "AW", "MW", "T", "Z" });
                        this._DevTable[1] = "VW";
                        this._DevTable[0x80] = "EW";
                        this._DevTable[0x81] = "AW";
                        this._DevTable[130] = "MW";
                        this._DevTable[0x60] = "T";
                        this._DevTable[0x61] = "Z";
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
            string text = this._DevNameList.Text;
            // The block number applies only to the DB area; it defaults to "00001" when empty and
            // is cleared otherwise, so GetDeviceAddress adds nothing for other areas.
            this._DBNo.Enabled = text == "DB" ? true : false;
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
            this._StringLength.Enabled = this._DataTypeList.Text.ToUpper() == TagData.TagDataType.GetTypeName(TagData.TagDataType.TypeID.STRING) ? true : false;
            TagData.TagDataType.TypeGroup dataTypeGroup = this.GetGroupType(this._DataTypeList.Text.ToUpper());
            this.DeviceNameInitialize(this._TagFile.Model, dataTypeGroup);
            SIE_MPID_TagFile file = this._TagFile as SIE_MPID_TagFile;
            bool isBit = false;
            if (file != null) {
                isBit = file.GetBaseTypeID(this._DataTypeList.Text, file.DataTypes) == 1;
            }
            this.AddressInitialize(isBit);
        }

        private TagData.TagDataType.TypeGroup GetGroupType(string dataTypeName) {
            // Integer is the fallback when the tag file is not this driver's type or the base type
            // is not a library base type.
            TagData.TagDataType.TypeGroup integer = TagData.TagDataType.TypeGroup.Integer;
            SIE_MPID_TagFile file = this._TagFile as SIE_MPID_TagFile;
            if (file != null) {
                uint num = file.GetBaseTypeID(dataTypeName, file.DataTypes);
                switch (num) {
                    // Two base type IDs are grouped by hand, one as Word and two as Integer, so
                    // text types use byte addressing; every other base type uses the library's own
                    // group.
                    case 0x12: {
                            integer = TagData.TagDataType.TypeGroup.Word;
                            break;
                        }
                    case 20:
                    case 0x1b: {
                            integer = TagData.TagDataType.TypeGroup.Integer;
                            break;
                        }
                    default: {
                            if (this._TagFile.IsBaseDataType(num)) {
                                integer = TagData.TagDataType.GetDataTypeGroup((TagData.TagDataType.TypeID)((int)num));
                            }
                            break;
                        }
                }
            }
            return integer;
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
