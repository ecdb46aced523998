/*
 * Hosts the settings editor for one driver node and keeps a single numeric model word in the node
 * settings in step with the series list, the language radio buttons and the tag data selection.
 * Bit 0 of the word marks German device names and bit 1 marks the S7-200 series, and the bits from
 * 4 up hold a tag data slot number. DoDataExchange is the entry point in both directions: it
 * handles series and language first, then the target node, then the tag data. Loading stores the
 * parsed word in _InitModel, and saving compares the new word against that baseline.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.SIE_MPID.TagData;

namespace BradeVel.Drivers.SIE_MPID
{
    public class MachineSIOControl4Tag : DriverControl
    {
        #region private member variable list

        private System.Windows.Forms.Panel _pnlLanguage;
        private System.Windows.Forms.RadioButton _DevNameEng;
        private System.Windows.Forms.RadioButton _DevNameGrm;
        private ComboBox _PLCTypeList;
        private Label _PLCTypeTitle;
        private Label _TargetNodeWarning;
        private Label _TargetNodeTitle;
        private Label _WarningChangeSerise;
        private Label _DeviceNameTitle;
        private Button _DefaultButton;
        private NumericUpDown _TargetNodeNo;
        private GroupBox _PlcSeriseGroup;
        private GroupBox _TargetNodeGroup;
        private SIE_MPID_SelectTagControl _SelectTagControl;
        /// <summary>
        /// 必要なデザイナ変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Key suffix under "[node]" used both for the title table and for the data exchange of the
        /// target node number.
        /// </summary>
        private const string SIE_MPID_EDIT_KEY_TARGETNODE = "targetnode";

        /// <summary>
        /// Upper bound of the slot search in GetNewTagModel, and the limit handed to the tag
        /// control's Initialize.
        /// </summary>
        private const ushort SIE_MPID_MAX_COUNT_TAG_DATA = 32;
        /// <summary>
        /// Model word parsed when the settings were loaded; DDX_SelectedTag compares the saved word
        /// against it to decide what to write back.
        /// </summary>
        private ushort _InitModel = 0;
        private ushort _CurrentModel = 0;
        private IDriverProperty _DrvProp = null;
        private uint _MyPlcCode = 0;
        #endregion // private member variable list

        #region public constructor

        /// <summary>
        /// Driver Setting Editer constructor
        /// </summary>
        public MachineSIOControl4Tag(IDriverProperty DrvProp, uint MyPlcCode)
        {
            InitializeComponent();

            // グループ名称を設定する
            // （本設定を行うことにより、TreeView上で同一ドライバが存在する場合に、1つのドライバのにまとめられて表示される）
            // （本設定はまとめ表示させる個数の制限はない。1シリースで登録させることを推奨する）
            Group = "guimachinesio";

            // === GUI情報の設定 ===
            // InitializeComponent()の後で実施すること！
            m_TitleTbl[string.Format("[node],{0}",SIE_MPID_EDIT_KEY_TARGETNODE)] = _TargetNodeTitle.Text;

            // The tag control calls back into this panel for new slot numbers, for edit permission
            // and for the current series and language bits.
            _SelectTagControl.NewClicked += new EventHandler(this.NewClicked);
            _SelectTagControl.CanEditTagData = new SelectTagControl.DelegateCanEditTagData(CanEditTagData);
            _SelectTagControl.GetPlcTypeLangModel 
                = new SIE_MPID_SelectTagControl.DelegateGetPlcTypeLangModel(GetPlcTypeLangModel);


            _DrvProp = DrvProp;
            _MyPlcCode = MyPlcCode;
            // Every series except UNKNOWN becomes a list entry, and S7_300_400 is then preselected
            // by its display text.
            foreach (S7Series.PLC_SERIES ser in Enum.GetValues(typeof(S7Series.PLC_SERIES)))
            {
                if (ser != S7Series.PLC_SERIES.UNKNOWN)
                {
                    _PLCTypeList.Items.Add(new S7Series(ser));
                }
            }
            _PLCTypeList.Text = (new S7Series(S7Series.PLC_SERIES.S7_300_400)).ToString();
        }
        #endregion // public constructor
        #region component dispose method
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region component initializer
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineSIOControl4Tag));
			this._PLCTypeTitle = new System.Windows.Forms.Label();
			this._PLCTypeList = new System.Windows.Forms.ComboBox();
			this._DeviceNameTitle = new System.Windows.Forms.Label();
			this._DevNameEng = new System.Windows.Forms.RadioButton();
			this._DevNameGrm = new System.Windows.Forms.RadioButton();
			this._TargetNodeWarning = new System.Windows.Forms.Label();
			this._TargetNodeNo = new System.Windows.Forms.NumericUpDown();
			this._TargetNodeTitle = new System.Windows.Forms.Label();
			this._WarningChangeSerise = new System.Windows.Forms.Label();
			this._PlcSeriseGroup = new System.Windows.Forms.GroupBox();
			this._pnlLanguage = new System.Windows.Forms.Panel();
			this._TargetNodeGroup = new System.Windows.Forms.GroupBox();
			this._DefaultButton = new System.Windows.Forms.Button();
			this._SelectTagControl = new SIE_MPID_SelectTagControl();
			((System.ComponentModel.ISupportInitialize)(this._TargetNodeNo)).BeginInit();
			this._PlcSeriseGroup.SuspendLayout();
			this._pnlLanguage.SuspendLayout();
			this._TargetNodeGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _PLCTypeTitle
			// 
			this._PLCTypeTitle.AccessibleDescription = resources.GetString("_PLCTypeTitle.AccessibleDescription");
			this._PLCTypeTitle.AccessibleName = resources.GetString("_PLCTypeTitle.AccessibleName");
			this._PLCTypeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_PLCTypeTitle.Anchor")));
			this._PLCTypeTitle.AutoSize = ((bool)(resources.GetObject("_PLCTypeTitle.AutoSize")));
			this._PLCTypeTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_PLCTypeTitle.Dock")));
			this._PLCTypeTitle.Enabled = ((bool)(resources.GetObject("_PLCTypeTitle.Enabled")));
			this._PLCTypeTitle.Font = ((System.Drawing.Font)(resources.GetObject("_PLCTypeTitle.Font")));
			this._PLCTypeTitle.Image = ((System.Drawing.Image)(resources.GetObject("_PLCTypeTitle.Image")));
			this._PLCTypeTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_PLCTypeTitle.ImageAlign")));
			this._PLCTypeTitle.ImageIndex = ((int)(resources.GetObject("_PLCTypeTitle.ImageIndex")));
			this._PLCTypeTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_PLCTypeTitle.ImeMode")));
			this._PLCTypeTitle.Location = ((System.Drawing.Point)(resources.GetObject("_PLCTypeTitle.Location")));
			this._PLCTypeTitle.Name = "_PLCTypeTitle";
			this._PLCTypeTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PLCTypeTitle.RightToLeft")));
			this._PLCTypeTitle.Size = ((System.Drawing.Size)(resources.GetObject("_PLCTypeTitle.Size")));
			this._PLCTypeTitle.TabIndex = ((int)(resources.GetObject("_PLCTypeTitle.TabIndex")));
			this._PLCTypeTitle.Text = resources.GetString("_PLCTypeTitle.Text");
			this._PLCTypeTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_PLCTypeTitle.TextAlign")));
			this._PLCTypeTitle.Visible = ((bool)(resources.GetObject("_PLCTypeTitle.Visible")));
			// 
			// _PLCTypeList
			// 
			this._PLCTypeList.AccessibleDescription = resources.GetString("_PLCTypeList.AccessibleDescription");
			this._PLCTypeList.AccessibleName = resources.GetString("_PLCTypeList.AccessibleName");
			this._PLCTypeList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_PLCTypeList.Anchor")));
			this._PLCTypeList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_PLCTypeList.BackgroundImage")));
			this._PLCTypeList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_PLCTypeList.Dock")));
			this._PLCTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._PLCTypeList.Enabled = ((bool)(resources.GetObject("_PLCTypeList.Enabled")));
			this._PLCTypeList.Font = ((System.Drawing.Font)(resources.GetObject("_PLCTypeList.Font")));
			this._PLCTypeList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_PLCTypeList.ImeMode")));
			this._PLCTypeList.IntegralHeight = ((bool)(resources.GetObject("_PLCTypeList.IntegralHeight")));
			this._PLCTypeList.ItemHeight = ((int)(resources.GetObject("_PLCTypeList.ItemHeight")));
			this._PLCTypeList.Location = ((System.Drawing.Point)(resources.GetObject("_PLCTypeList.Location")));
			this._PLCTypeList.MaxDropDownItems = ((int)(resources.GetObject("_PLCTypeList.MaxDropDownItems")));
			this._PLCTypeList.MaxLength = ((int)(resources.GetObject("_PLCTypeList.MaxLength")));
			this._PLCTypeList.Name = "_PLCTypeList";
			this._PLCTypeList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PLCTypeList.RightToLeft")));
			this._PLCTypeList.Size = ((System.Drawing.Size)(resources.GetObject("_PLCTypeList.Size")));
			this._PLCTypeList.TabIndex = ((int)(resources.GetObject("_PLCTypeList.TabIndex")));
			this._PLCTypeList.Text = resources.GetString("_PLCTypeList.Text");
			this._PLCTypeList.Visible = ((bool)(resources.GetObject("_PLCTypeList.Visible")));
			// 
			// _DeviceNameTitle
			// 
			this._DeviceNameTitle.AccessibleDescription = resources.GetString("_DeviceNameTitle.AccessibleDescription");
			this._DeviceNameTitle.AccessibleName = resources.GetString("_DeviceNameTitle.AccessibleName");
			this._DeviceNameTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_DeviceNameTitle.Anchor")));
			this._DeviceNameTitle.AutoSize = ((bool)(resources.GetObject("_DeviceNameTitle.AutoSize")));
			this._DeviceNameTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_DeviceNameTitle.Dock")));
			this._DeviceNameTitle.Enabled = ((bool)(resources.GetObject("_DeviceNameTitle.Enabled")));
			this._DeviceNameTitle.Font = ((System.Drawing.Font)(resources.GetObject("_DeviceNameTitle.Font")));
			this._DeviceNameTitle.Image = ((System.Drawing.Image)(resources.GetObject("_DeviceNameTitle.Image")));
			this._DeviceNameTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DeviceNameTitle.ImageAlign")));
			this._DeviceNameTitle.ImageIndex = ((int)(resources.GetObject("_DeviceNameTitle.ImageIndex")));
			this._DeviceNameTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_DeviceNameTitle.ImeMode")));
			this._DeviceNameTitle.Location = ((System.Drawing.Point)(resources.GetObject("_DeviceNameTitle.Location")));
			this._DeviceNameTitle.Name = "_DeviceNameTitle";
			this._DeviceNameTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_DeviceNameTitle.RightToLeft")));
			this._DeviceNameTitle.Size = ((System.Drawing.Size)(resources.GetObject("_DeviceNameTitle.Size")));
			this._DeviceNameTitle.TabIndex = ((int)(resources.GetObject("_DeviceNameTitle.TabIndex")));
			this._DeviceNameTitle.Text = resources.GetString("_DeviceNameTitle.Text");
			this._DeviceNameTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DeviceNameTitle.TextAlign")));
			this._DeviceNameTitle.Visible = ((bool)(resources.GetObject("_DeviceNameTitle.Visible")));
			// 
			// _DevNameEng
			// 
			this._DevNameEng.AccessibleDescription = resources.GetString("_DevNameEng.AccessibleDescription");
			this._DevNameEng.AccessibleName = resources.GetString("_DevNameEng.AccessibleName");
			this._DevNameEng.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_DevNameEng.Anchor")));
			this._DevNameEng.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_DevNameEng.Appearance")));
			this._DevNameEng.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_DevNameEng.BackgroundImage")));
			this._DevNameEng.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DevNameEng.CheckAlign")));
			this._DevNameEng.Checked = true;
			this._DevNameEng.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_DevNameEng.Dock")));
			this._DevNameEng.Enabled = ((bool)(resources.GetObject("_DevNameEng.Enabled")));
			this._DevNameEng.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_DevNameEng.FlatStyle")));
			this._DevNameEng.Font = ((System.Drawing.Font)(resources.GetObject("_DevNameEng.Font")));
			this._DevNameEng.Image = ((System.Drawing.Image)(resources.GetObject("_DevNameEng.Image")));
			this._DevNameEng.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DevNameEng.ImageAlign")));
			this._DevNameEng.ImageIndex = ((int)(resources.GetObject("_DevNameEng.ImageIndex")));
			this._DevNameEng.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_DevNameEng.ImeMode")));
			this._DevNameEng.Location = ((System.Drawing.Point)(resources.GetObject("_DevNameEng.Location")));
			this._DevNameEng.Name = "_DevNameEng";
			this._DevNameEng.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_DevNameEng.RightToLeft")));
			this._DevNameEng.Size = ((System.Drawing.Size)(resources.GetObject("_DevNameEng.Size")));
			this._DevNameEng.TabIndex = ((int)(resources.GetObject("_DevNameEng.TabIndex")));
			this._DevNameEng.TabStop = true;
			this._DevNameEng.Text = resources.GetString("_DevNameEng.Text");
			this._DevNameEng.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DevNameEng.TextAlign")));
			this._DevNameEng.Visible = ((bool)(resources.GetObject("_DevNameEng.Visible")));
			// 
			// _DevNameGrm
			// 
			this._DevNameGrm.AccessibleDescription = resources.GetString("_DevNameGrm.AccessibleDescription");
			this._DevNameGrm.AccessibleName = resources.GetString("_DevNameGrm.AccessibleName");
			this._DevNameGrm.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_DevNameGrm.Anchor")));
			this._DevNameGrm.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("_DevNameGrm.Appearance")));
			this._DevNameGrm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_DevNameGrm.BackgroundImage")));
			this._DevNameGrm.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DevNameGrm.CheckAlign")));
			this._DevNameGrm.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_DevNameGrm.Dock")));
			this._DevNameGrm.Enabled = ((bool)(resources.GetObject("_DevNameGrm.Enabled")));
			this._DevNameGrm.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_DevNameGrm.FlatStyle")));
			this._DevNameGrm.Font = ((System.Drawing.Font)(resources.GetObject("_DevNameGrm.Font")));
			this._DevNameGrm.Image = ((System.Drawing.Image)(resources.GetObject("_DevNameGrm.Image")));
			this._DevNameGrm.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DevNameGrm.ImageAlign")));
			this._DevNameGrm.ImageIndex = ((int)(resources.GetObject("_DevNameGrm.ImageIndex")));
			this._DevNameGrm.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_DevNameGrm.ImeMode")));
			this._DevNameGrm.Location = ((System.Drawing.Point)(resources.GetObject("_DevNameGrm.Location")));
			this._DevNameGrm.Name = "_DevNameGrm";
			this._DevNameGrm.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_DevNameGrm.RightToLeft")));
			this._DevNameGrm.Size = ((System.Drawing.Size)(resources.GetObject("_DevNameGrm.Size")));
			this._DevNameGrm.TabIndex = ((int)(resources.GetObject("_DevNameGrm.TabIndex")));
			this._DevNameGrm.Text = resources.GetString("_DevNameGrm.Text");
			this._DevNameGrm.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DevNameGrm.TextAlign")));
			this._DevNameGrm.Visible = ((bool)(resources.GetObject("_DevNameGrm.Visible")));
			// 
			// _TargetNodeWarning
			// 
			this._TargetNodeWarning.AccessibleDescription = resources.GetString("_TargetNodeWarning.AccessibleDescription");
			this._TargetNodeWarning.AccessibleName = resources.GetString("_TargetNodeWarning.AccessibleName");
			this._TargetNodeWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_TargetNodeWarning.Anchor")));
			this._TargetNodeWarning.AutoSize = ((bool)(resources.GetObject("_TargetNodeWarning.AutoSize")));
			this._TargetNodeWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_TargetNodeWarning.Dock")));
			this._TargetNodeWarning.Enabled = ((bool)(resources.GetObject("_TargetNodeWarning.Enabled")));
			this._TargetNodeWarning.Font = ((System.Drawing.Font)(resources.GetObject("_TargetNodeWarning.Font")));
			this._TargetNodeWarning.Image = ((System.Drawing.Image)(resources.GetObject("_TargetNodeWarning.Image")));
			this._TargetNodeWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_TargetNodeWarning.ImageAlign")));
			this._TargetNodeWarning.ImageIndex = ((int)(resources.GetObject("_TargetNodeWarning.ImageIndex")));
			this._TargetNodeWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_TargetNodeWarning.ImeMode")));
			this._TargetNodeWarning.Location = ((System.Drawing.Point)(resources.GetObject("_TargetNodeWarning.Location")));
			this._TargetNodeWarning.Name = "_TargetNodeWarning";
			this._TargetNodeWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_TargetNodeWarning.RightToLeft")));
			this._TargetNodeWarning.Size = ((System.Drawing.Size)(resources.GetObject("_TargetNodeWarning.Size")));
			this._TargetNodeWarning.TabIndex = ((int)(resources.GetObject("_TargetNodeWarning.TabIndex")));
			this._TargetNodeWarning.Text = resources.GetString("_TargetNodeWarning.Text");
			this._TargetNodeWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_TargetNodeWarning.TextAlign")));
			this._TargetNodeWarning.Visible = ((bool)(resources.GetObject("_TargetNodeWarning.Visible")));
			// 
			// _TargetNodeNo
			// 
			this._TargetNodeNo.AccessibleDescription = resources.GetString("_TargetNodeNo.AccessibleDescription");
			this._TargetNodeNo.AccessibleName = resources.GetString("_TargetNodeNo.AccessibleName");
			this._TargetNodeNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_TargetNodeNo.Anchor")));
			this._TargetNodeNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_TargetNodeNo.Dock")));
			this._TargetNodeNo.Enabled = ((bool)(resources.GetObject("_TargetNodeNo.Enabled")));
			this._TargetNodeNo.Font = ((System.Drawing.Font)(resources.GetObject("_TargetNodeNo.Font")));
			this._TargetNodeNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_TargetNodeNo.ImeMode")));
			this._TargetNodeNo.Location = ((System.Drawing.Point)(resources.GetObject("_TargetNodeNo.Location")));
			this._TargetNodeNo.Maximum = new decimal(new int[] {
            126,
            0,
            0,
            0});
			this._TargetNodeNo.Name = "_TargetNodeNo";
			this._TargetNodeNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_TargetNodeNo.RightToLeft")));
			this._TargetNodeNo.Size = ((System.Drawing.Size)(resources.GetObject("_TargetNodeNo.Size")));
			this._TargetNodeNo.TabIndex = ((int)(resources.GetObject("_TargetNodeNo.TabIndex")));
			this._TargetNodeNo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("_TargetNodeNo.TextAlign")));
			this._TargetNodeNo.ThousandsSeparator = ((bool)(resources.GetObject("_TargetNodeNo.ThousandsSeparator")));
			this._TargetNodeNo.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("_TargetNodeNo.UpDownAlign")));
			this._TargetNodeNo.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this._TargetNodeNo.Visible = ((bool)(resources.GetObject("_TargetNodeNo.Visible")));
			// 
			// _TargetNodeTitle
			// 
			this._TargetNodeTitle.AccessibleDescription = resources.GetString("_TargetNodeTitle.AccessibleDescription");
			this._TargetNodeTitle.AccessibleName = resources.GetString("_TargetNodeTitle.AccessibleName");
			this._TargetNodeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_TargetNodeTitle.Anchor")));
			this._TargetNodeTitle.AutoSize = ((bool)(resources.GetObject("_TargetNodeTitle.AutoSize")));
			this._TargetNodeTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_TargetNodeTitle.Dock")));
			this._TargetNodeTitle.Enabled = ((bool)(resources.GetObject("_TargetNodeTitle.Enabled")));
			this._TargetNodeTitle.Font = ((System.Drawing.Font)(resources.GetObject("_TargetNodeTitle.Font")));
			this._TargetNodeTitle.Image = ((System.Drawing.Image)(resources.GetObject("_TargetNodeTitle.Image")));
			this._TargetNodeTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_TargetNodeTitle.ImageAlign")));
			this._TargetNodeTitle.ImageIndex = ((int)(resources.GetObject("_TargetNodeTitle.ImageIndex")));
			this._TargetNodeTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_TargetNodeTitle.ImeMode")));
			this._TargetNodeTitle.Location = ((System.Drawing.Point)(resources.GetObject("_TargetNodeTitle.Location")));
			this._TargetNodeTitle.Name = "_TargetNodeTitle";
			this._TargetNodeTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_TargetNodeTitle.RightToLeft")));
			this._TargetNodeTitle.Size = ((System.Drawing.Size)(resources.GetObject("_TargetNodeTitle.Size")));
			this._TargetNodeTitle.TabIndex = ((int)(resources.GetObject("_TargetNodeTitle.TabIndex")));
			this._TargetNodeTitle.Text = resources.GetString("_TargetNodeTitle.Text");
			this._TargetNodeTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_TargetNodeTitle.TextAlign")));
			this._TargetNodeTitle.Visible = ((bool)(resources.GetObject("_TargetNodeTitle.Visible")));
			// 
			// _WarningChangeSerise
			// 
			this._WarningChangeSerise.AccessibleDescription = resources.GetString("_WarningChangeSerise.AccessibleDescription");
			this._WarningChangeSerise.AccessibleName = resources.GetString("_WarningChangeSerise.AccessibleName");
			this._WarningChangeSerise.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_WarningChangeSerise.Anchor")));
			this._WarningChangeSerise.AutoSize = ((bool)(resources.GetObject("_WarningChangeSerise.AutoSize")));
			this._WarningChangeSerise.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_WarningChangeSerise.Dock")));
			this._WarningChangeSerise.Enabled = ((bool)(resources.GetObject("_WarningChangeSerise.Enabled")));
			this._WarningChangeSerise.Font = ((System.Drawing.Font)(resources.GetObject("_WarningChangeSerise.Font")));
			this._WarningChangeSerise.Image = ((System.Drawing.Image)(resources.GetObject("_WarningChangeSerise.Image")));
			this._WarningChangeSerise.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_WarningChangeSerise.ImageAlign")));
			this._WarningChangeSerise.ImageIndex = ((int)(resources.GetObject("_WarningChangeSerise.ImageIndex")));
			this._WarningChangeSerise.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_WarningChangeSerise.ImeMode")));
			this._WarningChangeSerise.Location = ((System.Drawing.Point)(resources.GetObject("_WarningChangeSerise.Location")));
			this._WarningChangeSerise.Name = "_WarningChangeSerise";
			this._WarningChangeSerise.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_WarningChangeSerise.RightToLeft")));
			this._WarningChangeSerise.Size = ((System.Drawing.Size)(resources.GetObject("_WarningChangeSerise.Size")));
			this._WarningChangeSerise.TabIndex = ((int)(resources.GetObject("_WarningChangeSerise.TabIndex")));
			this._WarningChangeSerise.Text = resources.GetString("_WarningChangeSerise.Text");
			this._WarningChangeSerise.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_WarningChangeSerise.TextAlign")));
			this._WarningChangeSerise.Visible = ((bool)(resources.GetObject("_WarningChangeSerise.Visible")));
			// 
			// _PlcSeriseGroup
			// 
			this._PlcSeriseGroup.AccessibleDescription = resources.GetString("_PlcSeriseGroup.AccessibleDescription");
			this._PlcSeriseGroup.AccessibleName = resources.GetString("_PlcSeriseGroup.AccessibleName");
			this._PlcSeriseGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_PlcSeriseGroup.Anchor")));
			this._PlcSeriseGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_PlcSeriseGroup.BackgroundImage")));
			this._PlcSeriseGroup.Controls.Add(this._WarningChangeSerise);
			this._PlcSeriseGroup.Controls.Add(this._PLCTypeTitle);
			this._PlcSeriseGroup.Controls.Add(this._PLCTypeList);
			this._PlcSeriseGroup.Controls.Add(this._DeviceNameTitle);
			this._PlcSeriseGroup.Controls.Add(this._pnlLanguage);
			this._PlcSeriseGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_PlcSeriseGroup.Dock")));
			this._PlcSeriseGroup.Enabled = ((bool)(resources.GetObject("_PlcSeriseGroup.Enabled")));
			this._PlcSeriseGroup.Font = ((System.Drawing.Font)(resources.GetObject("_PlcSeriseGroup.Font")));
			this._PlcSeriseGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_PlcSeriseGroup.ImeMode")));
			this._PlcSeriseGroup.Location = ((System.Drawing.Point)(resources.GetObject("_PlcSeriseGroup.Location")));
			this._PlcSeriseGroup.Name = "_PlcSeriseGroup";
			this._PlcSeriseGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_PlcSeriseGroup.RightToLeft")));
			this._PlcSeriseGroup.Size = ((System.Drawing.Size)(resources.GetObject("_PlcSeriseGroup.Size")));
			this._PlcSeriseGroup.TabIndex = ((int)(resources.GetObject("_PlcSeriseGroup.TabIndex")));
			this._PlcSeriseGroup.TabStop = false;
			this._PlcSeriseGroup.Text = resources.GetString("_PlcSeriseGroup.Text");
			this._PlcSeriseGroup.Visible = ((bool)(resources.GetObject("_PlcSeriseGroup.Visible")));
			// 
			// _pnlLanguage
			// 
			this._pnlLanguage.AccessibleDescription = resources.GetString("_pnlLanguage.AccessibleDescription");
			this._pnlLanguage.AccessibleName = resources.GetString("_pnlLanguage.AccessibleName");
			this._pnlLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_pnlLanguage.Anchor")));
			this._pnlLanguage.AutoScroll = ((bool)(resources.GetObject("_pnlLanguage.AutoScroll")));
			this._pnlLanguage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("_pnlLanguage.AutoScrollMargin")));
			this._pnlLanguage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("_pnlLanguage.AutoScrollMinSize")));
			this._pnlLanguage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_pnlLanguage.BackgroundImage")));
			this._pnlLanguage.Controls.Add(this._DevNameGrm);
			this._pnlLanguage.Controls.Add(this._DevNameEng);
			this._pnlLanguage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_pnlLanguage.Dock")));
			this._pnlLanguage.Enabled = ((bool)(resources.GetObject("_pnlLanguage.Enabled")));
			this._pnlLanguage.Font = ((System.Drawing.Font)(resources.GetObject("_pnlLanguage.Font")));
			this._pnlLanguage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_pnlLanguage.ImeMode")));
			this._pnlLanguage.Location = ((System.Drawing.Point)(resources.GetObject("_pnlLanguage.Location")));
			this._pnlLanguage.Name = "_pnlLanguage";
			this._pnlLanguage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_pnlLanguage.RightToLeft")));
			this._pnlLanguage.Size = ((System.Drawing.Size)(resources.GetObject("_pnlLanguage.Size")));
			this._pnlLanguage.TabIndex = ((int)(resources.GetObject("_pnlLanguage.TabIndex")));
			this._pnlLanguage.Text = resources.GetString("_pnlLanguage.Text");
			this._pnlLanguage.Visible = ((bool)(resources.GetObject("_pnlLanguage.Visible")));
			// 
			// _TargetNodeGroup
			// 
			this._TargetNodeGroup.AccessibleDescription = resources.GetString("_TargetNodeGroup.AccessibleDescription");
			this._TargetNodeGroup.AccessibleName = resources.GetString("_TargetNodeGroup.AccessibleName");
			this._TargetNodeGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_TargetNodeGroup.Anchor")));
			this._TargetNodeGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_TargetNodeGroup.BackgroundImage")));
			this._TargetNodeGroup.Controls.Add(this._TargetNodeWarning);
			this._TargetNodeGroup.Controls.Add(this._TargetNodeTitle);
			this._TargetNodeGroup.Controls.Add(this._TargetNodeNo);
			this._TargetNodeGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_TargetNodeGroup.Dock")));
			this._TargetNodeGroup.Enabled = ((bool)(resources.GetObject("_TargetNodeGroup.Enabled")));
			this._TargetNodeGroup.Font = ((System.Drawing.Font)(resources.GetObject("_TargetNodeGroup.Font")));
			this._TargetNodeGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_TargetNodeGroup.ImeMode")));
			this._TargetNodeGroup.Location = ((System.Drawing.Point)(resources.GetObject("_TargetNodeGroup.Location")));
			this._TargetNodeGroup.Name = "_TargetNodeGroup";
			this._TargetNodeGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_TargetNodeGroup.RightToLeft")));
			this._TargetNodeGroup.Size = ((System.Drawing.Size)(resources.GetObject("_TargetNodeGroup.Size")));
			this._TargetNodeGroup.TabIndex = ((int)(resources.GetObject("_TargetNodeGroup.TabIndex")));
			this._TargetNodeGroup.TabStop = false;
			this._TargetNodeGroup.Text = resources.GetString("_TargetNodeGroup.Text");
			this._TargetNodeGroup.Visible = ((bool)(resources.GetObject("_TargetNodeGroup.Visible")));
			// 
			// _DefaultButton
			// 
			this._DefaultButton.AccessibleDescription = resources.GetString("_DefaultButton.AccessibleDescription");
			this._DefaultButton.AccessibleName = resources.GetString("_DefaultButton.AccessibleName");
			this._DefaultButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_DefaultButton.Anchor")));
			this._DefaultButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_DefaultButton.BackgroundImage")));
			this._DefaultButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_DefaultButton.Dock")));
			this._DefaultButton.Enabled = ((bool)(resources.GetObject("_DefaultButton.Enabled")));
			this._DefaultButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_DefaultButton.FlatStyle")));
			this._DefaultButton.Font = ((System.Drawing.Font)(resources.GetObject("_DefaultButton.Font")));
			this._DefaultButton.Image = ((System.Drawing.Image)(resources.GetObject("_DefaultButton.Image")));
			this._DefaultButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DefaultButton.ImageAlign")));
			this._DefaultButton.ImageIndex = ((int)(resources.GetObject("_DefaultButton.ImageIndex")));
			this._DefaultButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_DefaultButton.ImeMode")));
			this._DefaultButton.Location = ((System.Drawing.Point)(resources.GetObject("_DefaultButton.Location")));
			this._DefaultButton.Name = "_DefaultButton";
			this._DefaultButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_DefaultButton.RightToLeft")));
			this._DefaultButton.Size = ((System.Drawing.Size)(resources.GetObject("_DefaultButton.Size")));
			this._DefaultButton.TabIndex = ((int)(resources.GetObject("_DefaultButton.TabIndex")));
			this._DefaultButton.Text = resources.GetString("_DefaultButton.Text");
			this._DefaultButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_DefaultButton.TextAlign")));
			this._DefaultButton.Visible = ((bool)(resources.GetObject("_DefaultButton.Visible")));
			this._DefaultButton.Click += new System.EventHandler(this.DefaultButtonClick);
			// 
			// _SelectTagControl
			// 
			this._SelectTagControl.AccessibleDescription = resources.GetString("_SelectTagControl.AccessibleDescription");
			this._SelectTagControl.AccessibleName = resources.GetString("_SelectTagControl.AccessibleName");
			this._SelectTagControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_SelectTagControl.Anchor")));
			this._SelectTagControl.AutoScroll = ((bool)(resources.GetObject("_SelectTagControl.AutoScroll")));
			this._SelectTagControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("_SelectTagControl.AutoScrollMargin")));
			this._SelectTagControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("_SelectTagControl.AutoScrollMinSize")));
			this._SelectTagControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_SelectTagControl.BackgroundImage")));
			this._SelectTagControl.CanEditTagData = null;
			this._SelectTagControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_SelectTagControl.Dock")));
			this._SelectTagControl.EditClicked = null;
			this._SelectTagControl.Enabled = ((bool)(resources.GetObject("_SelectTagControl.Enabled")));
			this._SelectTagControl.Font = ((System.Drawing.Font)(resources.GetObject("_SelectTagControl.Font")));
			this._SelectTagControl.GetPlcTypeLangModel = null;
			this._SelectTagControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_SelectTagControl.ImeMode")));
			this._SelectTagControl.Location = ((System.Drawing.Point)(resources.GetObject("_SelectTagControl.Location")));
			this._SelectTagControl.Name = "_SelectTagControl";
			this._SelectTagControl.NewClicked = null;
			this._SelectTagControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_SelectTagControl.RightToLeft")));
			this._SelectTagControl.SelectedTagDataListSelectedIndexChange = null;
			this._SelectTagControl.Size = ((System.Drawing.Size)(resources.GetObject("_SelectTagControl.Size")));
			this._SelectTagControl.TabIndex = ((int)(resources.GetObject("_SelectTagControl.TabIndex")));
			this._SelectTagControl.UseTagDataCheckedChange = null;
			this._SelectTagControl.Visible = ((bool)(resources.GetObject("_SelectTagControl.Visible")));
			// 
			// MachineSIOControl4Tag
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this._SelectTagControl);
			this.Controls.Add(this._DefaultButton);
			this.Controls.Add(this._TargetNodeGroup);
			this.Controls.Add(this._PlcSeriseGroup);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MachineSIOControl4Tag";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			((System.ComponentModel.ISupportInitialize)(this._TargetNodeNo)).EndInit();
			this._PlcSeriseGroup.ResumeLayout(false);
			this._pnlLanguage.ResumeLayout(false);
			this._TargetNodeGroup.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion // component initializer
        #region component event handler
        private void DefaultButtonClick(object sender, EventArgs e)
        {
            // SetDefaultValue may reload the settings and overwrite the baseline model, so it is
            // kept here first.
            ushort InitModel_bak = _InitModel;
            _SelectTagControl.SkipChageStatusInfoInitializeForDefaultButton = true;
            // On a zero result the old baseline is restored in both this panel and the tag
            // control. This lets the next save still compare against the model that was originally
            // loaded.
            if(this.SetDefaultValue(true) == 0)
            {
                _InitModel = InitModel_bak;
                _SelectTagControl.InitModel = InitModel_bak;
            }
        }

        private void NewClicked(object sender, EventArgs e)
        {
            _SelectTagControl.NewModel = GetNewTagModel();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Finds the first free slot from 1 to 32 as (slot &lt;&lt; 4) + series/language bits. For
        /// example, with German and S7-200 the bits are 3, so it tries 19, then 35, and so on. If
        /// all 32 slots are taken, the slot-32 value is returned.
        /// </summary>
        private ushort GetNewTagModel()
        {
            ushort model = 0;
            ushort PlcTypeModel = GetPlcTypeLangModel();

            for (ushort i = 1; i <= SIE_MPID_MAX_COUNT_TAG_DATA; i++)
            {
               model = (ushort)((i<<4)+PlcTypeModel);
               if (!(_SelectTagControl.ContainsModel(model)))
               {
                   return model;
               }
            }

            return model;
        }
        /// <summary>
        /// data excange
        /// </summary>
        /// <param name="bSave">If true information is transfered from dialog controls it member variable </param>
        /// <returns></returns>
        public override uint DoDataExchange(bool bSave)
        {
            // Series and language must be restored on load before DDX_SelectedTag, because the tag
            // control's initialization reads them back through GetPlcTypeLangModel.
            UpdatePlcTypeLang(bSave);

            DDX_Text(bSave, _TargetNodeNo, string.Format("[node],{0}", SIE_MPID_EDIT_KEY_TARGETNODE));

            // uint.MaxValue reports a series mismatch between the selected tag data and the chosen
            // series. In that case nothing from the tag part is saved.
            if (!DDX_SelectedTag(bSave))
            {
                return uint.MaxValue;
            }

            return 0;
        }

        private void UpdatePlcTypeLang(bool IsSave)
        {
            if (IsSave)
            {
                // Stored as three digits, so 3 becomes "003". DDX_SelectedTag writes the same key
                // later in the same save and may overwrite it.
                m_api[string.Format("[node],{0}", "model")] 
                    = string.Format("{0:000}", GetPlcTypeLangModel());
                return;
            }
            ushort model = 0;
            try
            {
                // A missing or non-numeric entry falls back to 0, which selects S7-300/400 with
                // English names.
                model = ushort.Parse((string)m_api[string.Format("[node],{0}", "model")]);
            }
            catch
            {
                model = 0;
            }
            SetPlcTypeLangModel(model);

            if (m_IsSummary)
            {
                if (_PLCTypeList.Visible && _DevNameGrm.Visible)
                {
                    string strDevName = _DevNameGrm.Checked ? _DevNameGrm.Text : _DevNameEng.Text;
                    // The summary shows the series text followed by the chosen language and the
                    // device name title in parentheses.
                    string strSummary = string.Format("{0} ({1} {2})", 
                        _PLCTypeList.Text,
                        strDevName,
                        _DeviceNameTitle.Text
                        );
                    AddSummary(_PLCTypeTitle.Text, strSummary);
                }
            }
        }

        private ushort GetPlcTypeLangModel()
        {
            // English gives 0 and German gives 1. S7-200 then adds bit 1, so German with S7-200
            // yields 3. With nothing selected in the list, only the language bit is returned.
            ushort model = (ushort)(_DevNameGrm.Checked ? SIE_MPID_TagFile.ModelMask.Germany : 0);
            S7Series type = _PLCTypeList.SelectedItem as S7Series;
            if (type == null)
            {
                return model;
            }
            S7Series.PLC_SERIES series = type.Series;
            if (series != S7Series.PLC_SERIES.UNKNOWN)
            {
                if (series == S7Series.PLC_SERIES.S7_200)
                {
                    model |= (ushort)SIE_MPID_TagFile.ModelMask.S7_200;
                }
            }
            return model;
        }

        private void SetPlcTypeLangModel(ushort model)
        {
            // Only bits 0 and 1 are read, so 19 (0x13) selects S7-200 and German. The slot bits
            // are ignored.
            if ((model & (ushort)SIE_MPID_TagFile.ModelMask.S7_200) != 0)
            {
                _PLCTypeList.Text = (new S7Series(S7Series.PLC_SERIES.S7_200)).ToString();
            }
            else
            {
                _PLCTypeList.Text = (new S7Series(S7Series.PLC_SERIES.S7_300_400)).ToString();
            }
            if ((model & (ushort)SIE_MPID_TagFile.ModelMask.Germany) != 0)
            {
                _DevNameGrm.Checked = true;
                _DevNameEng.Checked = false;
            }
            else
            {
                _DevNameGrm.Checked = false;
                _DevNameEng.Checked = true;
            }
        }

        private bool DDX_SelectedTag(bool bSave)
        {
            if (bSave)
            {
                ushort plcTypeModel = GetPlcTypeLangModel();
                ushort model = plcTypeModel;
                if (_SelectTagControl.UseTagData)
                {
                    // 選択されているタグデータの機器種別（機器種別とエンディアン情報が入っている下4bit）と
                    // 選択されている機器種別は同一でないといけない。
                    model = _SelectTagControl.GetSelectedTagModel();
                    // On a mismatch this shows a warning and the save is refused.
                    if (!IsSamePLCType(model, plcTypeModel))
                    {
                        return false;
                    }
                    // The selected tag's slot bits are kept and its low nibble is replaced by the
                    // current type. For example, tag 0x12 under German S7-200 becomes 0x10 + 3 =
                    // 0x13.
                    model = (ushort)(model & 0xFFF0);
                    model = (ushort)(model + plcTypeModel);
                }
                _SelectTagControl.RemoveUnuseTagData();
                int ret = _SelectTagControl.GetChangeStatus();
                // If the model is unchanged and the tag control reports a nonzero change status,
                // the formatted model is stored again. Without tag data, the value written by
                // UpdatePlcTypeLang is left as it is.
                if (_InitModel == model && ret != 0)
                {
                    m_api[string.Format("[node],{0}", "model")] = string.Format("{0:000}", model);
                }
                else
                {
                    if (_SelectTagControl.UseTagData)
                    {
                        m_api[string.Format("[node],{0}", "model")] = string.Format("{0:000}", model);
                    }
                }
                // Runs after unused tag data has been removed and the model written, so the file
                // matches what was saved.
                _SelectTagControl.SaveTagFile();
            }
            else
            {
                ushort model = 0;
                try
                {
                    model = ushort.Parse((string)m_api[string.Format("[node],{0}", "model")]);
                }
                catch
                {
                    model = 0;
                }
                // Both the baseline and the current model start as the loaded word. They must be
                // set on the tag control before Initialize, which receives the PLC code, the
                // 32-slot limit and the driver properties.
                _InitModel = model;
                _CurrentModel = model;

                _SelectTagControl.InitModel = _InitModel;
                _SelectTagControl.NewModel = _CurrentModel;
                _SelectTagControl.Initialize(_MyPlcCode, SIE_MPID_MAX_COUNT_TAG_DATA, _DrvProp);

                if (m_IsSummary && _SelectTagControl.Visible)
                {
                    AddSummary(_SelectTagControl.TagDataTitleName, _SelectTagControl.SelectTagName);
                }
            }

            return true;
        }

        /// <summary>
        /// Editing is allowed only when tag data is in use and the selected tag has the same series
        /// bits as the current selection. A mismatch also shows the warning dialog.
        /// </summary>
        private bool CanEditTagData()
        {
            if (_SelectTagControl.UseTagData)
            {
                ushort selModel = _SelectTagControl.GetSelectedTagModel();
                ushort plcTypeModel = GetPlcTypeLangModel();

                return IsSamePLCType(selModel, plcTypeModel);

            }
            else
            {
                return false;
            }

        }
        private bool IsSamePLCType(ushort TagDataModel, ushort SelectedTypeModel)
        {
            // Compares bits 1 to 3 and ignores the language bit and the slot bits. For example,
            // 0x13 gives 1 and 0x01 gives 0, so they differ; 0x12 and 0x03 both give 1, so they
            // match.
            if (((TagDataModel >> 1) & 0x07) != ((SelectedTypeModel >> 1) & 0x07))
            {
                // Message and caption are read from the "String" resource set in this control's
                // namespace within the executing assembly.
                ResourceManager rm = new ResourceManager(
                        string.Format("{0}.String", GetType().Namespace),
                        Assembly.GetExecutingAssembly());
                string message = rm.GetString("PLCTypeCollisionWarning");
                MessageBox.Show(FindForm(), message, rm.GetString("Title"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        #endregion // private methods

        #region obtain address name
        /// <summary>
        /// if this return true,driver editer call NotifyUsingAddressName method before save
        /// </summary>
        public override bool NeedObtainAddressName()
        {
            return true;
        }

        /// <summary>
        ///  notify name list which is using address information
        /// </summary>
        /// <param name="plcName">plc name</param>
        /// <param name="informations">address information</param>
        /// <returns>ret ==  0? Abrot save
        ///          ret != 0? Continue</returns> 
        public override uint NotifyUsingAddressName(string plcName, AddressInformation[] informations)
        {
            // Passes the address usage for this PLC to the tag control through a helper created by
            // the driver properties. Returning 1 always lets the save go on.
            _SelectTagControl.SetUsingTagInfo(
                    new UsingTagInfomation(_DrvProp.NewDriverTagDataHelper(), plcName, informations));
            return 1;
        }
        #endregion //obtain address name
    }
}
