using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Resources;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.Interface;

namespace BradeVel.Drivers.SIE_MPID
{
  /// <summary>
  /// Settings panel for the controller model and target station address, exchanged with the stored
  /// driver settings under the "[node]" keys.
  /// </summary>
  public class MachineSIOControl : DriverControl
  {
    public System.Windows.Forms.Button bnDefault;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.RadioButton rdS7_300;
    private System.Windows.Forms.Label lbPLCType;
    private System.Windows.Forms.RadioButton rdS7_200;
    public System.Windows.Forms.NumericUpDown udTargetNode;
    public System.Windows.Forms.Label lbTargetNode;
    private System.Windows.Forms.RadioButton rdS7_300_German;
    private System.Windows.Forms.RadioButton rdS7_200_German;
    private System.Windows.Forms.Label lbChangeSeriesWarning;
    private System.Windows.Forms.Label lbTargetNodeWarning;

    /// <summary>
    /// 필수 디자이너 변수입니다.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public MachineSIOControl()
    {
      // Windows Form 디자이너 지원에 필요합니다.
      InitializeComponent();

      Group = "guimachinesio";

      // These keys must match the ones passed to DDX_Radio and DDX_Text, so the labels are used as
      // titles for those settings.
      m_TitleTbl[string.Format("[node],{0}", "model")] = lbPLCType.Text;
      m_TitleTbl[string.Format("[node],{0}", "targetnode")] = lbTargetNode.Text;
    }

    /// <summary>
    /// 사용 중인 모든 리소스를 정리합니다.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
      // Raised after base disposal, so handlers see a control that is already disposed.
      PerformClosed(this, new EventArgs());
    }

    #region Windows Form 디자이너에서 생성한 코드
    /// <summary>
    /// 디자이너 지원에 필요한 메서드입니다.
    /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineSIOControl));
      this.panel1 = new System.Windows.Forms.Panel();
      this.lbChangeSeriesWarning = new System.Windows.Forms.Label();
      this.rdS7_200_German = new System.Windows.Forms.RadioButton();
      this.rdS7_300_German = new System.Windows.Forms.RadioButton();
      this.rdS7_300 = new System.Windows.Forms.RadioButton();
      this.lbPLCType = new System.Windows.Forms.Label();
      this.rdS7_200 = new System.Windows.Forms.RadioButton();
      this.bnDefault = new System.Windows.Forms.Button();
      this.udTargetNode = new System.Windows.Forms.NumericUpDown();
      this.lbTargetNode = new System.Windows.Forms.Label();
      this.lbTargetNodeWarning = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.udTargetNode)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.AccessibleDescription = ((string)(resources.GetObject("panel1.AccessibleDescription")));
      this.panel1.AccessibleName = ((string)(resources.GetObject("panel1.AccessibleName")));
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
      this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
      this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
      this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
      this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
      this.panel1.Controls.Add(this.lbChangeSeriesWarning);
      this.panel1.Controls.Add(this.rdS7_200_German);
      this.panel1.Controls.Add(this.rdS7_300_German);
      this.panel1.Controls.Add(this.rdS7_300);
      this.panel1.Controls.Add(this.lbPLCType);
      this.panel1.Controls.Add(this.rdS7_200);
      this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
      this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
      this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
      this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
      this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
      this.panel1.Name = "panel1";
      this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
      this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
      this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
      this.panel1.Text = resources.GetString("panel1.Text");
      this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
      // 
      // lbChangeSeriesWarning
      // 
      this.lbChangeSeriesWarning.AccessibleDescription = ((string)(resources.GetObject("lbChangeSeriesWarning.AccessibleDescription")));
      this.lbChangeSeriesWarning.AccessibleName = ((string)(resources.GetObject("lbChangeSeriesWarning.AccessibleName")));
      this.lbChangeSeriesWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbChangeSeriesWarning.Anchor")));
      this.lbChangeSeriesWarning.AutoSize = ((bool)(resources.GetObject("lbChangeSeriesWarning.AutoSize")));
      this.lbChangeSeriesWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbChangeSeriesWarning.Dock")));
      this.lbChangeSeriesWarning.Enabled = ((bool)(resources.GetObject("lbChangeSeriesWarning.Enabled")));
      this.lbChangeSeriesWarning.Font = ((System.Drawing.Font)(resources.GetObject("lbChangeSeriesWarning.Font")));
      this.lbChangeSeriesWarning.Image = ((System.Drawing.Image)(resources.GetObject("lbChangeSeriesWarning.Image")));
      this.lbChangeSeriesWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbChangeSeriesWarning.ImageAlign")));
      this.lbChangeSeriesWarning.ImageIndex = ((int)(resources.GetObject("lbChangeSeriesWarning.ImageIndex")));
      this.lbChangeSeriesWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbChangeSeriesWarning.ImeMode")));
      this.lbChangeSeriesWarning.Location = ((System.Drawing.Point)(resources.GetObject("lbChangeSeriesWarning.Location")));
      this.lbChangeSeriesWarning.Name = "lbChangeSeriesWarning";
      this.lbChangeSeriesWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbChangeSeriesWarning.RightToLeft")));
      this.lbChangeSeriesWarning.Size = ((System.Drawing.Size)(resources.GetObject("lbChangeSeriesWarning.Size")));
      this.lbChangeSeriesWarning.TabIndex = ((int)(resources.GetObject("lbChangeSeriesWarning.TabIndex")));
      this.lbChangeSeriesWarning.Text = resources.GetString("lbChangeSeriesWarning.Text");
      this.lbChangeSeriesWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbChangeSeriesWarning.TextAlign")));
      this.lbChangeSeriesWarning.Visible = ((bool)(resources.GetObject("lbChangeSeriesWarning.Visible")));
      // 
      // rdS7_200_German
      // 
      this.rdS7_200_German.AccessibleDescription = ((string)(resources.GetObject("rdS7_200_German.AccessibleDescription")));
      this.rdS7_200_German.AccessibleName = ((string)(resources.GetObject("rdS7_200_German.AccessibleName")));
      this.rdS7_200_German.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdS7_200_German.Anchor")));
      this.rdS7_200_German.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdS7_200_German.Appearance")));
      this.rdS7_200_German.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdS7_200_German.BackgroundImage")));
      this.rdS7_200_German.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_200_German.CheckAlign")));
      this.rdS7_200_German.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdS7_200_German.Dock")));
      this.rdS7_200_German.Enabled = ((bool)(resources.GetObject("rdS7_200_German.Enabled")));
      this.rdS7_200_German.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdS7_200_German.FlatStyle")));
      this.rdS7_200_German.Font = ((System.Drawing.Font)(resources.GetObject("rdS7_200_German.Font")));
      this.rdS7_200_German.Image = ((System.Drawing.Image)(resources.GetObject("rdS7_200_German.Image")));
      this.rdS7_200_German.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_200_German.ImageAlign")));
      this.rdS7_200_German.ImageIndex = ((int)(resources.GetObject("rdS7_200_German.ImageIndex")));
      this.rdS7_200_German.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdS7_200_German.ImeMode")));
      this.rdS7_200_German.Location = ((System.Drawing.Point)(resources.GetObject("rdS7_200_German.Location")));
      this.rdS7_200_German.Name = "rdS7_200_German";
      this.rdS7_200_German.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdS7_200_German.RightToLeft")));
      this.rdS7_200_German.Size = ((System.Drawing.Size)(resources.GetObject("rdS7_200_German.Size")));
      this.rdS7_200_German.TabIndex = ((int)(resources.GetObject("rdS7_200_German.TabIndex")));
      this.rdS7_200_German.Text = resources.GetString("rdS7_200_German.Text");
      this.rdS7_200_German.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_200_German.TextAlign")));
      this.rdS7_200_German.Visible = ((bool)(resources.GetObject("rdS7_200_German.Visible")));
      // 
      // rdS7_300_German
      // 
      this.rdS7_300_German.AccessibleDescription = ((string)(resources.GetObject("rdS7_300_German.AccessibleDescription")));
      this.rdS7_300_German.AccessibleName = ((string)(resources.GetObject("rdS7_300_German.AccessibleName")));
      this.rdS7_300_German.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdS7_300_German.Anchor")));
      this.rdS7_300_German.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdS7_300_German.Appearance")));
      this.rdS7_300_German.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdS7_300_German.BackgroundImage")));
      this.rdS7_300_German.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_300_German.CheckAlign")));
      this.rdS7_300_German.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdS7_300_German.Dock")));
      this.rdS7_300_German.Enabled = ((bool)(resources.GetObject("rdS7_300_German.Enabled")));
      this.rdS7_300_German.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdS7_300_German.FlatStyle")));
      this.rdS7_300_German.Font = ((System.Drawing.Font)(resources.GetObject("rdS7_300_German.Font")));
      this.rdS7_300_German.Image = ((System.Drawing.Image)(resources.GetObject("rdS7_300_German.Image")));
      this.rdS7_300_German.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_300_German.ImageAlign")));
      this.rdS7_300_German.ImageIndex = ((int)(resources.GetObject("rdS7_300_German.ImageIndex")));
      this.rdS7_300_German.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdS7_300_German.ImeMode")));
      this.rdS7_300_German.Location = ((System.Drawing.Point)(resources.GetObject("rdS7_300_German.Location")));
      this.rdS7_300_German.Name = "rdS7_300_German";
      this.rdS7_300_German.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdS7_300_German.RightToLeft")));
      this.rdS7_300_German.Size = ((System.Drawing.Size)(resources.GetObject("rdS7_300_German.Size")));
      this.rdS7_300_German.TabIndex = ((int)(resources.GetObject("rdS7_300_German.TabIndex")));
      this.rdS7_300_German.Text = resources.GetString("rdS7_300_German.Text");
      this.rdS7_300_German.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_300_German.TextAlign")));
      this.rdS7_300_German.Visible = ((bool)(resources.GetObject("rdS7_300_German.Visible")));
      // 
      // rdS7_300
      // 
      this.rdS7_300.AccessibleDescription = ((string)(resources.GetObject("rdS7_300.AccessibleDescription")));
      this.rdS7_300.AccessibleName = ((string)(resources.GetObject("rdS7_300.AccessibleName")));
      this.rdS7_300.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdS7_300.Anchor")));
      this.rdS7_300.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdS7_300.Appearance")));
      this.rdS7_300.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdS7_300.BackgroundImage")));
      this.rdS7_300.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_300.CheckAlign")));
      this.rdS7_300.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdS7_300.Dock")));
      this.rdS7_300.Enabled = ((bool)(resources.GetObject("rdS7_300.Enabled")));
      this.rdS7_300.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdS7_300.FlatStyle")));
      this.rdS7_300.Font = ((System.Drawing.Font)(resources.GetObject("rdS7_300.Font")));
      this.rdS7_300.Image = ((System.Drawing.Image)(resources.GetObject("rdS7_300.Image")));
      this.rdS7_300.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_300.ImageAlign")));
      this.rdS7_300.ImageIndex = ((int)(resources.GetObject("rdS7_300.ImageIndex")));
      this.rdS7_300.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdS7_300.ImeMode")));
      this.rdS7_300.Location = ((System.Drawing.Point)(resources.GetObject("rdS7_300.Location")));
      this.rdS7_300.Name = "rdS7_300";
      this.rdS7_300.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdS7_300.RightToLeft")));
      this.rdS7_300.Size = ((System.Drawing.Size)(resources.GetObject("rdS7_300.Size")));
      this.rdS7_300.TabIndex = ((int)(resources.GetObject("rdS7_300.TabIndex")));
      this.rdS7_300.Text = resources.GetString("rdS7_300.Text");
      this.rdS7_300.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_300.TextAlign")));
      this.rdS7_300.Visible = ((bool)(resources.GetObject("rdS7_300.Visible")));
      // 
      // lbPLCType
      // 
      this.lbPLCType.AccessibleDescription = ((string)(resources.GetObject("lbPLCType.AccessibleDescription")));
      this.lbPLCType.AccessibleName = ((string)(resources.GetObject("lbPLCType.AccessibleName")));
      this.lbPLCType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbPLCType.Anchor")));
      this.lbPLCType.AutoSize = ((bool)(resources.GetObject("lbPLCType.AutoSize")));
      this.lbPLCType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbPLCType.Dock")));
      this.lbPLCType.Enabled = ((bool)(resources.GetObject("lbPLCType.Enabled")));
      this.lbPLCType.Font = ((System.Drawing.Font)(resources.GetObject("lbPLCType.Font")));
      this.lbPLCType.Image = ((System.Drawing.Image)(resources.GetObject("lbPLCType.Image")));
      this.lbPLCType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbPLCType.ImageAlign")));
      this.lbPLCType.ImageIndex = ((int)(resources.GetObject("lbPLCType.ImageIndex")));
      this.lbPLCType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbPLCType.ImeMode")));
      this.lbPLCType.Location = ((System.Drawing.Point)(resources.GetObject("lbPLCType.Location")));
      this.lbPLCType.Name = "lbPLCType";
      this.lbPLCType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbPLCType.RightToLeft")));
      this.lbPLCType.Size = ((System.Drawing.Size)(resources.GetObject("lbPLCType.Size")));
      this.lbPLCType.TabIndex = ((int)(resources.GetObject("lbPLCType.TabIndex")));
      this.lbPLCType.Text = resources.GetString("lbPLCType.Text");
      this.lbPLCType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbPLCType.TextAlign")));
      this.lbPLCType.Visible = ((bool)(resources.GetObject("lbPLCType.Visible")));
      // 
      // rdS7_200
      // 
      this.rdS7_200.AccessibleDescription = ((string)(resources.GetObject("rdS7_200.AccessibleDescription")));
      this.rdS7_200.AccessibleName = ((string)(resources.GetObject("rdS7_200.AccessibleName")));
      this.rdS7_200.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rdS7_200.Anchor")));
      this.rdS7_200.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rdS7_200.Appearance")));
      this.rdS7_200.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdS7_200.BackgroundImage")));
      this.rdS7_200.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_200.CheckAlign")));
      this.rdS7_200.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rdS7_200.Dock")));
      this.rdS7_200.Enabled = ((bool)(resources.GetObject("rdS7_200.Enabled")));
      this.rdS7_200.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rdS7_200.FlatStyle")));
      this.rdS7_200.Font = ((System.Drawing.Font)(resources.GetObject("rdS7_200.Font")));
      this.rdS7_200.Image = ((System.Drawing.Image)(resources.GetObject("rdS7_200.Image")));
      this.rdS7_200.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_200.ImageAlign")));
      this.rdS7_200.ImageIndex = ((int)(resources.GetObject("rdS7_200.ImageIndex")));
      this.rdS7_200.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rdS7_200.ImeMode")));
      this.rdS7_200.Location = ((System.Drawing.Point)(resources.GetObject("rdS7_200.Location")));
      this.rdS7_200.Name = "rdS7_200";
      this.rdS7_200.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rdS7_200.RightToLeft")));
      this.rdS7_200.Size = ((System.Drawing.Size)(resources.GetObject("rdS7_200.Size")));
      this.rdS7_200.TabIndex = ((int)(resources.GetObject("rdS7_200.TabIndex")));
      this.rdS7_200.Text = resources.GetString("rdS7_200.Text");
      this.rdS7_200.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rdS7_200.TextAlign")));
      this.rdS7_200.Visible = ((bool)(resources.GetObject("rdS7_200.Visible")));
      // 
      // bnDefault
      // 
      this.bnDefault.AccessibleDescription = ((string)(resources.GetObject("bnDefault.AccessibleDescription")));
      this.bnDefault.AccessibleName = ((string)(resources.GetObject("bnDefault.AccessibleName")));
      this.bnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDefault.Anchor")));
      this.bnDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDefault.BackgroundImage")));
      this.bnDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDefault.Dock")));
      this.bnDefault.Enabled = ((bool)(resources.GetObject("bnDefault.Enabled")));
      this.bnDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDefault.FlatStyle")));
      this.bnDefault.Font = ((System.Drawing.Font)(resources.GetObject("bnDefault.Font")));
      this.bnDefault.Image = ((System.Drawing.Image)(resources.GetObject("bnDefault.Image")));
      this.bnDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.ImageAlign")));
      this.bnDefault.ImageIndex = ((int)(resources.GetObject("bnDefault.ImageIndex")));
      this.bnDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDefault.ImeMode")));
      this.bnDefault.Location = ((System.Drawing.Point)(resources.GetObject("bnDefault.Location")));
      this.bnDefault.Name = "bnDefault";
      this.bnDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDefault.RightToLeft")));
      this.bnDefault.Size = ((System.Drawing.Size)(resources.GetObject("bnDefault.Size")));
      this.bnDefault.TabIndex = ((int)(resources.GetObject("bnDefault.TabIndex")));
      this.bnDefault.Text = resources.GetString("bnDefault.Text");
      this.bnDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.TextAlign")));
      this.bnDefault.Visible = ((bool)(resources.GetObject("bnDefault.Visible")));
      this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
      // 
      // udTargetNode
      // 
      this.udTargetNode.AccessibleDescription = ((string)(resources.GetObject("udTargetNode.AccessibleDescription")));
      this.udTargetNode.AccessibleName = ((string)(resources.GetObject("udTargetNode.AccessibleName")));
      this.udTargetNode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udTargetNode.Anchor")));
      this.udTargetNode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udTargetNode.Dock")));
      this.udTargetNode.Enabled = ((bool)(resources.GetObject("udTargetNode.Enabled")));
      this.udTargetNode.Font = ((System.Drawing.Font)(resources.GetObject("udTargetNode.Font")));
      this.udTargetNode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udTargetNode.ImeMode")));
      this.udTargetNode.Location = ((System.Drawing.Point)(resources.GetObject("udTargetNode.Location")));
      this.udTargetNode.Maximum = new decimal(new int[] {
                                                          126,
                                                          0,
                                                          0,
                                                          0});
      this.udTargetNode.Name = "udTargetNode";
      this.udTargetNode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udTargetNode.RightToLeft")));
      this.udTargetNode.Size = ((System.Drawing.Size)(resources.GetObject("udTargetNode.Size")));
      this.udTargetNode.TabIndex = ((int)(resources.GetObject("udTargetNode.TabIndex")));
      this.udTargetNode.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udTargetNode.TextAlign")));
      this.udTargetNode.ThousandsSeparator = ((bool)(resources.GetObject("udTargetNode.ThousandsSeparator")));
      this.udTargetNode.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udTargetNode.UpDownAlign")));
      this.udTargetNode.Visible = ((bool)(resources.GetObject("udTargetNode.Visible")));
      // 
      // lbTargetNode
      // 
      this.lbTargetNode.AccessibleDescription = ((string)(resources.GetObject("lbTargetNode.AccessibleDescription")));
      this.lbTargetNode.AccessibleName = ((string)(resources.GetObject("lbTargetNode.AccessibleName")));
      this.lbTargetNode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbTargetNode.Anchor")));
      this.lbTargetNode.AutoSize = ((bool)(resources.GetObject("lbTargetNode.AutoSize")));
      this.lbTargetNode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbTargetNode.Dock")));
      this.lbTargetNode.Enabled = ((bool)(resources.GetObject("lbTargetNode.Enabled")));
      this.lbTargetNode.Font = ((System.Drawing.Font)(resources.GetObject("lbTargetNode.Font")));
      this.lbTargetNode.Image = ((System.Drawing.Image)(resources.GetObject("lbTargetNode.Image")));
      this.lbTargetNode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbTargetNode.ImageAlign")));
      this.lbTargetNode.ImageIndex = ((int)(resources.GetObject("lbTargetNode.ImageIndex")));
      this.lbTargetNode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbTargetNode.ImeMode")));
      this.lbTargetNode.Location = ((System.Drawing.Point)(resources.GetObject("lbTargetNode.Location")));
      this.lbTargetNode.Name = "lbTargetNode";
      this.lbTargetNode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbTargetNode.RightToLeft")));
      this.lbTargetNode.Size = ((System.Drawing.Size)(resources.GetObject("lbTargetNode.Size")));
      this.lbTargetNode.TabIndex = ((int)(resources.GetObject("lbTargetNode.TabIndex")));
      this.lbTargetNode.Text = resources.GetString("lbTargetNode.Text");
      this.lbTargetNode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbTargetNode.TextAlign")));
      this.lbTargetNode.Visible = ((bool)(resources.GetObject("lbTargetNode.Visible")));
      // 
      // lbTargetNodeWarning
      // 
      this.lbTargetNodeWarning.AccessibleDescription = ((string)(resources.GetObject("lbTargetNodeWarning.AccessibleDescription")));
      this.lbTargetNodeWarning.AccessibleName = ((string)(resources.GetObject("lbTargetNodeWarning.AccessibleName")));
      this.lbTargetNodeWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbTargetNodeWarning.Anchor")));
      this.lbTargetNodeWarning.AutoSize = ((bool)(resources.GetObject("lbTargetNodeWarning.AutoSize")));
      this.lbTargetNodeWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbTargetNodeWarning.Dock")));
      this.lbTargetNodeWarning.Enabled = ((bool)(resources.GetObject("lbTargetNodeWarning.Enabled")));
      this.lbTargetNodeWarning.Font = ((System.Drawing.Font)(resources.GetObject("lbTargetNodeWarning.Font")));
      this.lbTargetNodeWarning.Image = ((System.Drawing.Image)(resources.GetObject("lbTargetNodeWarning.Image")));
      this.lbTargetNodeWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbTargetNodeWarning.ImageAlign")));
      this.lbTargetNodeWarning.ImageIndex = ((int)(resources.GetObject("lbTargetNodeWarning.ImageIndex")));
      this.lbTargetNodeWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbTargetNodeWarning.ImeMode")));
      this.lbTargetNodeWarning.Location = ((System.Drawing.Point)(resources.GetObject("lbTargetNodeWarning.Location")));
      this.lbTargetNodeWarning.Name = "lbTargetNodeWarning";
      this.lbTargetNodeWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbTargetNodeWarning.RightToLeft")));
      this.lbTargetNodeWarning.Size = ((System.Drawing.Size)(resources.GetObject("lbTargetNodeWarning.Size")));
      this.lbTargetNodeWarning.TabIndex = ((int)(resources.GetObject("lbTargetNodeWarning.TabIndex")));
      this.lbTargetNodeWarning.Text = resources.GetString("lbTargetNodeWarning.Text");
      this.lbTargetNodeWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbTargetNodeWarning.TextAlign")));
      this.lbTargetNodeWarning.Visible = ((bool)(resources.GetObject("lbTargetNodeWarning.Visible")));
      // 
      // MachineSIOControl
      // 
      this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
      this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.lbTargetNodeWarning);
      this.Controls.Add(this.udTargetNode);
      this.Controls.Add(this.lbTargetNode);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.bnDefault);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "MachineSIOControl";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.udTargetNode)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    // 저장될 값
    private decimal decTargetNodeOldVal = 2;

    public override uint DoDataExchange(bool bSave)
    {
      // Each radio maps to one stored model code, "0" to "3". DDX_Radio pads these to three
      // digits, e.g. "2" becomes "002".
      DDX_Radio(bSave, rdS7_300, string.Format("[node],{0}", "model"), "0");
      DDX_Radio(bSave, rdS7_300_German, string.Format("[node],{0}", "model"), "1");
      DDX_Radio(bSave, rdS7_200, string.Format("[node],{0}", "model"), "2");
      DDX_Radio(bSave, rdS7_200_German, string.Format("[node],{0}", "model"), "3");

      // A text that is not a whole number throws here, before anything is saved.
      uint cur = uint.Parse(udTargetNode.Text);
      if (bSave)
      {
        // When saving, a value above 126 is replaced by the last accepted value.
        if (cur < 0 || cur > 126)
        {
          udTargetNode.Text = decTargetNodeOldVal.ToString();
          udTargetNode.Value = decTargetNodeOldVal;
        }
      }
      DDX_Text(bSave, udTargetNode, string.Format("[node],{0}", "targetnode"));
      // Keeps the value just exchanged as the fallback for the next save. It starts at 2.
      decTargetNodeOldVal = udTargetNode.Value;

      return 0;
    }

    private void bnDefault_Click(object sender, System.EventArgs e)
    {
      SetDefaultValue(true);
    }

    public override void DDX_Radio(bool bSave, Control ctl, string strPropertyName, string strValue)
    {
      // Only the model setting gets three-digit padding. Other keys go straight to the base
      // method.
      if (strPropertyName != string.Format("[node],{0}", "model"))
      {
        base.DDX_Radio(bSave, ctl, strPropertyName, strValue);
        return;
      }

      ushort val;
      ushort curval;
      try
      {
        val = ushort.Parse(strValue);
        curval = ushort.Parse((string)m_api[strPropertyName]);
      }
      catch
      {
        // If either value fails to parse, both fall back to 0, and the stored model becomes "000".
        val = 0;
        curval = 0;
      }

      // Rewrites the stored value padded, so "2" and "002" compare equal in the base method.
      m_api[strPropertyName] = string.Format("{0:000}", curval);

      base.DDX_Radio(bSave, ctl, strPropertyName, string.Format("{0:000}", val));
    }
  }
}
