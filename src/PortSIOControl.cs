/*
 * A serial-port settings panel for a driver, built on a base edit-driver panel that supplies named
 * controls, the m_api settings table and the DDX exchange helpers. The constructor narrows the
 * base panel: it fills the speed list with two or three rates depending on the
 * "@bool@enablempidirect" flag, disables or hides the fixed serial fields, and registers label
 * titles for the network settings. DoDataExchange moves the settings between controls and "[sio]"
 * keys, loading or saving according to bSave. Picking a highest node caps the local-node spinner,
 * and ChangeSioType rebuilds the speed list, using CheckSpeed to force an unrecognised stored
 * speed to the third rate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.Drivers.SIE_MPID
{	
	public class PortSIOControl : BradeVel.BaseClasses.EditDriver.PortSIOControl
	{
	    private System.Windows.Forms.GroupBox groupMPINetwork;
		private System.Windows.Forms.ComboBox cbHighestNode;
		private System.Windows.Forms.Label lbHighestNode;
		private System.Windows.Forms.Label lbLocalNode;
		private System.Windows.Forms.NumericUpDown udLocalNode;
		private System.Windows.Forms.CheckBox chOnlyMaster;
		private System.Windows.Forms.CheckBox chTimeMaster;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Cleared after the first speed warning, so CheckSpeed shows that message at most once per
        /// panel instance.
        /// </summary>
        private bool bShowSpeedWarningMessage = true;
		
		public PortSIOControl()
        {
            //--------------------------------
            // 初期化
            //--------------------------------
            InitializeComponent();

			// The items are listed in the same order as the speed codes DoDataExchange passes to
			// DDX_Combo under the same flag, so index 0, 1 and 2 line up with "000096", "000192"
			// and "001875".
			ComboBox Speed = (ComboBox)ControlGet("cbSpeed");
			Speed.Items.Clear();
			if(GetBool("@bool@enablempidirect") == false)
			{
				Speed.Items.AddRange(new object[] {
														 "9600",
														 "19200"});
			}
			else
			{
				Speed.Items.AddRange(new object[] {
														 "9600",
														 "19200",
														 "187500"});
			}
            ControlEnable("rdRS422_4" , false );
			ControlEnable("rdRS232c" , false );
            ControlEnable("panel2", false ) ;
            ControlEnable("lbLength" , false ) ;
			ControlEnable("panel3" , false );
            ControlEnable("lbParity" , false ) ;
            ControlEnable("panel4" , false );
            ControlEnable("lbStop" , false ) ;
            ControlEnable("panel5" , false );
            ControlEnable("lbFlow" , false ) ;
			ControlShow("lbStation" , false );
			ControlShow("udStation" , false );
			ControlShow("chOnlyMaster" , false);
            //-------------------------------------------------
            // ｷｬﾝｾﾙﾎﾞﾀﾝ,Ｏｋボタンの配置
            //-------------------------------------------------
            Button button = (Button)ControlGet("bnDefault") ; 
            // Puts the default button in the panel's bottom-right corner; for a 400x300 panel and
            // a 75x23 button the location is (325, 277).
            Point pt = new Point(this.Size.Width  - button.Size.Width , this.Size.Height - button.Size.Height ) ; 
			button.Location = pt;


			// The keys match those DoDataExchange uses, pairing each network setting with its
			// label text.
			m_TitleTbl[ String.Format("[sio],{0}" , "localnode") ] = lbLocalNode.Text;
			m_TitleTbl[ String.Format("[sio],{0}" , "highestnode") ] = lbHighestNode.Text;
			m_TitleTbl[ String.Format("[sio],{0}" , "onlymaster") ] = this.chOnlyMaster.Text;
			m_TitleTbl[ String.Format("[sio],{0}" , "timemaster") ] = this.chTimeMaster.Text;

			bDispVcc = false ;
		}
	
		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PortSIOControl));
			this.groupMPINetwork = new System.Windows.Forms.GroupBox();
			this.chTimeMaster = new System.Windows.Forms.CheckBox();
			this.chOnlyMaster = new System.Windows.Forms.CheckBox();
			this.udLocalNode = new System.Windows.Forms.NumericUpDown();
			this.lbLocalNode = new System.Windows.Forms.Label();
			this.lbHighestNode = new System.Windows.Forms.Label();
			this.cbHighestNode = new System.Windows.Forms.ComboBox();
			this.groupMPINetwork.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udLocalNode)).BeginInit();
			this.SuspendLayout();
			// 
			// groupMPINetwork
			// 
			this.groupMPINetwork.AccessibleDescription = resources.GetString("groupMPINetwork.AccessibleDescription");
			this.groupMPINetwork.AccessibleName = resources.GetString("groupMPINetwork.AccessibleName");
			this.groupMPINetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupMPINetwork.Anchor")));
			this.groupMPINetwork.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupMPINetwork.BackgroundImage")));
			this.groupMPINetwork.Controls.Add(this.chTimeMaster);
			this.groupMPINetwork.Controls.Add(this.chOnlyMaster);
			this.groupMPINetwork.Controls.Add(this.udLocalNode);
			this.groupMPINetwork.Controls.Add(this.lbLocalNode);
			this.groupMPINetwork.Controls.Add(this.lbHighestNode);
			this.groupMPINetwork.Controls.Add(this.cbHighestNode);
			this.groupMPINetwork.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupMPINetwork.Dock")));
			this.groupMPINetwork.Enabled = ((bool)(resources.GetObject("groupMPINetwork.Enabled")));
			this.groupMPINetwork.Font = ((System.Drawing.Font)(resources.GetObject("groupMPINetwork.Font")));
			this.groupMPINetwork.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupMPINetwork.ImeMode")));
			this.groupMPINetwork.Location = ((System.Drawing.Point)(resources.GetObject("groupMPINetwork.Location")));
			this.groupMPINetwork.Name = "groupMPINetwork";
			this.groupMPINetwork.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupMPINetwork.RightToLeft")));
			this.groupMPINetwork.Size = ((System.Drawing.Size)(resources.GetObject("groupMPINetwork.Size")));
			this.groupMPINetwork.TabIndex = ((int)(resources.GetObject("groupMPINetwork.TabIndex")));
			this.groupMPINetwork.TabStop = false;
			this.groupMPINetwork.Text = resources.GetString("groupMPINetwork.Text");
			this.groupMPINetwork.Visible = ((bool)(resources.GetObject("groupMPINetwork.Visible")));
			// 
			// chTimeMaster
			// 
			this.chTimeMaster.AccessibleDescription = resources.GetString("chTimeMaster.AccessibleDescription");
			this.chTimeMaster.AccessibleName = resources.GetString("chTimeMaster.AccessibleName");
			this.chTimeMaster.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chTimeMaster.Anchor")));
			this.chTimeMaster.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chTimeMaster.Appearance")));
			this.chTimeMaster.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chTimeMaster.BackgroundImage")));
			this.chTimeMaster.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chTimeMaster.CheckAlign")));
			this.chTimeMaster.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chTimeMaster.Dock")));
			this.chTimeMaster.Enabled = ((bool)(resources.GetObject("chTimeMaster.Enabled")));
			this.chTimeMaster.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chTimeMaster.FlatStyle")));
			this.chTimeMaster.Font = ((System.Drawing.Font)(resources.GetObject("chTimeMaster.Font")));
			this.chTimeMaster.Image = ((System.Drawing.Image)(resources.GetObject("chTimeMaster.Image")));
			this.chTimeMaster.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chTimeMaster.ImageAlign")));
			this.chTimeMaster.ImageIndex = ((int)(resources.GetObject("chTimeMaster.ImageIndex")));
			this.chTimeMaster.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chTimeMaster.ImeMode")));
			this.chTimeMaster.Location = ((System.Drawing.Point)(resources.GetObject("chTimeMaster.Location")));
			this.chTimeMaster.Name = "chTimeMaster";
			this.chTimeMaster.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chTimeMaster.RightToLeft")));
			this.chTimeMaster.Size = ((System.Drawing.Size)(resources.GetObject("chTimeMaster.Size")));
			this.chTimeMaster.TabIndex = ((int)(resources.GetObject("chTimeMaster.TabIndex")));
			this.chTimeMaster.Text = resources.GetString("chTimeMaster.Text");
			this.chTimeMaster.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chTimeMaster.TextAlign")));
			this.chTimeMaster.Visible = ((bool)(resources.GetObject("chTimeMaster.Visible")));
			// 
			// chOnlyMaster
			// 
			this.chOnlyMaster.AccessibleDescription = resources.GetString("chOnlyMaster.AccessibleDescription");
			this.chOnlyMaster.AccessibleName = resources.GetString("chOnlyMaster.AccessibleName");
			this.chOnlyMaster.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chOnlyMaster.Anchor")));
			this.chOnlyMaster.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chOnlyMaster.Appearance")));
			this.chOnlyMaster.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chOnlyMaster.BackgroundImage")));
			this.chOnlyMaster.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chOnlyMaster.CheckAlign")));
			this.chOnlyMaster.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chOnlyMaster.Dock")));
			this.chOnlyMaster.Enabled = ((bool)(resources.GetObject("chOnlyMaster.Enabled")));
			this.chOnlyMaster.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chOnlyMaster.FlatStyle")));
			this.chOnlyMaster.Font = ((System.Drawing.Font)(resources.GetObject("chOnlyMaster.Font")));
			this.chOnlyMaster.Image = ((System.Drawing.Image)(resources.GetObject("chOnlyMaster.Image")));
			this.chOnlyMaster.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chOnlyMaster.ImageAlign")));
			this.chOnlyMaster.ImageIndex = ((int)(resources.GetObject("chOnlyMaster.ImageIndex")));
			this.chOnlyMaster.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chOnlyMaster.ImeMode")));
			this.chOnlyMaster.Location = ((System.Drawing.Point)(resources.GetObject("chOnlyMaster.Location")));
			this.chOnlyMaster.Name = "chOnlyMaster";
			this.chOnlyMaster.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chOnlyMaster.RightToLeft")));
			this.chOnlyMaster.Size = ((System.Drawing.Size)(resources.GetObject("chOnlyMaster.Size")));
			this.chOnlyMaster.TabIndex = ((int)(resources.GetObject("chOnlyMaster.TabIndex")));
			this.chOnlyMaster.Text = resources.GetString("chOnlyMaster.Text");
			this.chOnlyMaster.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chOnlyMaster.TextAlign")));
			this.chOnlyMaster.Visible = ((bool)(resources.GetObject("chOnlyMaster.Visible")));
			// 
			// udLocalNode
			// 
			this.udLocalNode.AccessibleDescription = resources.GetString("udLocalNode.AccessibleDescription");
			this.udLocalNode.AccessibleName = resources.GetString("udLocalNode.AccessibleName");
			this.udLocalNode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udLocalNode.Anchor")));
			this.udLocalNode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udLocalNode.Dock")));
			this.udLocalNode.Enabled = ((bool)(resources.GetObject("udLocalNode.Enabled")));
			this.udLocalNode.Font = ((System.Drawing.Font)(resources.GetObject("udLocalNode.Font")));
			this.udLocalNode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udLocalNode.ImeMode")));
			this.udLocalNode.Location = ((System.Drawing.Point)(resources.GetObject("udLocalNode.Location")));
			this.udLocalNode.Maximum = new System.Decimal(new int[] {
																		126,
																		0,
																		0,
																		0});
			this.udLocalNode.Name = "udLocalNode";
			this.udLocalNode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udLocalNode.RightToLeft")));
			this.udLocalNode.Size = ((System.Drawing.Size)(resources.GetObject("udLocalNode.Size")));
			this.udLocalNode.TabIndex = ((int)(resources.GetObject("udLocalNode.TabIndex")));
			this.udLocalNode.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udLocalNode.TextAlign")));
			this.udLocalNode.ThousandsSeparator = ((bool)(resources.GetObject("udLocalNode.ThousandsSeparator")));
			this.udLocalNode.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udLocalNode.UpDownAlign")));
			this.udLocalNode.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.udLocalNode.Visible = ((bool)(resources.GetObject("udLocalNode.Visible")));
			// 
			// lbLocalNode
			// 
			this.lbLocalNode.AccessibleDescription = resources.GetString("lbLocalNode.AccessibleDescription");
			this.lbLocalNode.AccessibleName = resources.GetString("lbLocalNode.AccessibleName");
			this.lbLocalNode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbLocalNode.Anchor")));
			this.lbLocalNode.AutoSize = ((bool)(resources.GetObject("lbLocalNode.AutoSize")));
			this.lbLocalNode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbLocalNode.Dock")));
			this.lbLocalNode.Enabled = ((bool)(resources.GetObject("lbLocalNode.Enabled")));
			this.lbLocalNode.Font = ((System.Drawing.Font)(resources.GetObject("lbLocalNode.Font")));
			this.lbLocalNode.Image = ((System.Drawing.Image)(resources.GetObject("lbLocalNode.Image")));
			this.lbLocalNode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbLocalNode.ImageAlign")));
			this.lbLocalNode.ImageIndex = ((int)(resources.GetObject("lbLocalNode.ImageIndex")));
			this.lbLocalNode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbLocalNode.ImeMode")));
			this.lbLocalNode.Location = ((System.Drawing.Point)(resources.GetObject("lbLocalNode.Location")));
			this.lbLocalNode.Name = "lbLocalNode";
			this.lbLocalNode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbLocalNode.RightToLeft")));
			this.lbLocalNode.Size = ((System.Drawing.Size)(resources.GetObject("lbLocalNode.Size")));
			this.lbLocalNode.TabIndex = ((int)(resources.GetObject("lbLocalNode.TabIndex")));
			this.lbLocalNode.Text = resources.GetString("lbLocalNode.Text");
			this.lbLocalNode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbLocalNode.TextAlign")));
			this.lbLocalNode.Visible = ((bool)(resources.GetObject("lbLocalNode.Visible")));
			// 
			// lbHighestNode
			// 
			this.lbHighestNode.AccessibleDescription = resources.GetString("lbHighestNode.AccessibleDescription");
			this.lbHighestNode.AccessibleName = resources.GetString("lbHighestNode.AccessibleName");
			this.lbHighestNode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbHighestNode.Anchor")));
			this.lbHighestNode.AutoSize = ((bool)(resources.GetObject("lbHighestNode.AutoSize")));
			this.lbHighestNode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbHighestNode.Dock")));
			this.lbHighestNode.Enabled = ((bool)(resources.GetObject("lbHighestNode.Enabled")));
			this.lbHighestNode.Font = ((System.Drawing.Font)(resources.GetObject("lbHighestNode.Font")));
			this.lbHighestNode.Image = ((System.Drawing.Image)(resources.GetObject("lbHighestNode.Image")));
			this.lbHighestNode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbHighestNode.ImageAlign")));
			this.lbHighestNode.ImageIndex = ((int)(resources.GetObject("lbHighestNode.ImageIndex")));
			this.lbHighestNode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbHighestNode.ImeMode")));
			this.lbHighestNode.Location = ((System.Drawing.Point)(resources.GetObject("lbHighestNode.Location")));
			this.lbHighestNode.Name = "lbHighestNode";
			this.lbHighestNode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbHighestNode.RightToLeft")));
			this.lbHighestNode.Size = ((System.Drawing.Size)(resources.GetObject("lbHighestNode.Size")));
			this.lbHighestNode.TabIndex = ((int)(resources.GetObject("lbHighestNode.TabIndex")));
			this.lbHighestNode.Text = resources.GetString("lbHighestNode.Text");
			this.lbHighestNode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbHighestNode.TextAlign")));
			this.lbHighestNode.Visible = ((bool)(resources.GetObject("lbHighestNode.Visible")));
			// 
			// cbHighestNode
			// 
			this.cbHighestNode.AccessibleDescription = resources.GetString("cbHighestNode.AccessibleDescription");
			this.cbHighestNode.AccessibleName = resources.GetString("cbHighestNode.AccessibleName");
			this.cbHighestNode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbHighestNode.Anchor")));
			this.cbHighestNode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbHighestNode.BackgroundImage")));
			this.cbHighestNode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbHighestNode.Dock")));
			this.cbHighestNode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHighestNode.Enabled = ((bool)(resources.GetObject("cbHighestNode.Enabled")));
			this.cbHighestNode.Font = ((System.Drawing.Font)(resources.GetObject("cbHighestNode.Font")));
			this.cbHighestNode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbHighestNode.ImeMode")));
			this.cbHighestNode.IntegralHeight = ((bool)(resources.GetObject("cbHighestNode.IntegralHeight")));
			this.cbHighestNode.ItemHeight = ((int)(resources.GetObject("cbHighestNode.ItemHeight")));
			this.cbHighestNode.Items.AddRange(new object[] {
															   resources.GetString("cbHighestNode.Items"),
															   resources.GetString("cbHighestNode.Items1"),
															   resources.GetString("cbHighestNode.Items2"),
															   resources.GetString("cbHighestNode.Items3")});
			this.cbHighestNode.Location = ((System.Drawing.Point)(resources.GetObject("cbHighestNode.Location")));
			this.cbHighestNode.MaxDropDownItems = ((int)(resources.GetObject("cbHighestNode.MaxDropDownItems")));
			this.cbHighestNode.MaxLength = ((int)(resources.GetObject("cbHighestNode.MaxLength")));
			this.cbHighestNode.Name = "cbHighestNode";
			this.cbHighestNode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbHighestNode.RightToLeft")));
			this.cbHighestNode.Size = ((System.Drawing.Size)(resources.GetObject("cbHighestNode.Size")));
			this.cbHighestNode.TabIndex = ((int)(resources.GetObject("cbHighestNode.TabIndex")));
			this.cbHighestNode.Text = resources.GetString("cbHighestNode.Text");
			this.cbHighestNode.Visible = ((bool)(resources.GetObject("cbHighestNode.Visible")));
			this.cbHighestNode.SelectedIndexChanged += new System.EventHandler(this.HighestNodeChanged);
			// 
			// PortSIOControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.groupMPINetwork);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "PortSIOControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.groupMPINetwork, 0);
			this.groupMPINetwork.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udLocalNode)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		
		// データデータ交換
		public override uint DoDataExchange( bool bSave ) 
		{ 

			// All three radios share the "siotype" key, and each stands for its own code: 1, 2 or
			// 4.
			DDX_Radio( bSave, "rdRS232c", String.Format("[sio],{0}", "siotype"), "1");
			DDX_Radio(bSave, "rdRS422_2", String.Format("[sio],{0}", "siotype"), "2");
			DDX_Radio(bSave, "rdRS422_4", String.Format("[sio],{0}", "siotype"), "4");

			// Repeats the constructor's flag check so the number of codes matches the number of
			// items in the speed list.
			if(GetBool("@bool@enablempidirect") == false)
			{
				DDX_Combo( bSave , "cbSpeed", String.Format("[sio],{0}", "speed") , "000096" , "000192" ) ;
			}
			else
			{
				DDX_Combo( bSave , "cbSpeed", String.Format("[sio],{0}", "speed") , "000096" , "000192" , "001875" ) ;
			}
			DDX_Radio( bSave,"rdLength7"      , String.Format("[sio],{0}","length"), "1");
            DDX_Radio( bSave,"rdLength8"      , String.Format("[sio],{0}","length"), "2");
			DDX_Radio( bSave,"rdParityNone"   , String.Format("[sio],{0}","parity"), "1");
			DDX_Radio( bSave,"rdParityEven"   , String.Format("[sio],{0}","parity"), "2");
			DDX_Radio( bSave,"rdParityOdd"    , String.Format("[sio],{0}","parity"), "4");
			DDX_Radio( bSave,"rdStop1"        , String.Format("[sio],{0}","stop")  , "1");
			DDX_Radio( bSave,"rdStop2"        , String.Format("[sio],{0}","stop")  , "2");
			DDX_Radio( bSave,"rdFlowNone"     , String.Format("[sio],{0}","flow")  , "1");
            DDX_Radio( bSave,"rdFlowXONXOFF"  , String.Format("[sio],{0}","flow")  , "2");
            DDX_Radio( bSave,"rdFlowEr"       , String.Format("[sio],{0}","flow")  , "4");

			NumericUpDown  d;

			d = (NumericUpDown)ControlGet("udTimeout");
			// On save, a value outside 1..127 is not written and the key keeps its previous value;
			// on load the key is always read.
			if ( !bSave || ((d.Value >= 1 ) && (d.Value <= 127)) )
				DDX_Text( bSave, "udTimeout", String.Format("[sio],{0}","timeout") );
												
			d = (NumericUpDown)ControlGet("udRetry");
			if ( !bSave || ((d.Value >= 0 ) && (d.Value <= 255)) )
				DDX_Text( bSave, "udRetry"  , String.Format("[sio],{0}","retry") );
			
			d = (NumericUpDown)ControlGet("udTxWait");
			if ( !bSave || ((d.Value >= 0 ) && (d.Value <= 255)) )
				DDX_Text( bSave, "udTxWait" , String.Format("[sio],{0}","txwait") );

			// The four codes follow the order of the four cbHighestNode items, which
			// HighestNodeChanged maps to 15, 31, 63 and 126.
			DDX_Combo( bSave , cbHighestNode , String.Format("[sio],{0}","highestnode") , "015" , "031" , "063" , "126" ) ;

			d = (NumericUpDown)ControlGet("udLocalNode");
			if( !bSave || ((d.Value >= 0 ) && (d.Value <= 126)) )
			{
				// Widens the spinner to 126 for the transfer so a stored local node above the
				// current highest-node cap, such as 100 while the cap is 31, is not limited during
				// loading; the previous maximum is then restored.
				decimal max = udLocalNode.Maximum;
				udLocalNode.Maximum = 126;
				DDX_Text( bSave , udLocalNode , String.Format("[sio],{0}","localnode") ) ;
				udLocalNode.Maximum = max;
			}
			DDX_Check( bSave , chOnlyMaster , String.Format("[sio],{0}","onlymaster") ) ;
			DDX_Check( bSave , chTimeMaster , String.Format("[sio],{0}","timemaster") ) ;
			return 0;
		}


		private void HighestNodeChanged(object sender, System.EventArgs e)
		{
			// A selection of -1 (nothing chosen) falls through to the default and allows up to
			// 126.
			switch(cbHighestNode.SelectedIndex)
			{
				case 0:
					udLocalNode.Maximum = 15;
					break;
				case 1:
					udLocalNode.Maximum = 31;
					break;
				case 2:
					udLocalNode.Maximum = 63;
					break;
				default:
					udLocalNode.Maximum = 126;
					break;
			}
		}
		public override void ChangeSioType()
        {
            base.ChangeSioType();
			ComboBox Speed = (ComboBox)ControlGet("cbSpeed");
			// The selection is captured before Clear, because clearing the items drops it.
			int SelectedSpeed = Speed.SelectedIndex;
			Speed.Items.Clear();
			if(GetBool("@bool@enablempidirect") == false)
			{
				Speed.Items.AddRange(new object[] {
														 "9600",
														 "19200"});
				// Without the flag only indexes 0 and 1 exist, so -1 or 2 becomes 1 (19200).
				if(SelectedSpeed != 0 && SelectedSpeed != 1)
				{
					SelectedSpeed = 1;
				}
			}
			else
			{
				Speed.Items.AddRange(new object[] {
														 "9600",
														 "19200",
														 "187500"});
				SelectedSpeed = CheckSpeed(SelectedSpeed);
			}
			Speed.SelectedIndex = SelectedSpeed;
		}
		/// <summary>
		/// Returns the caller's index unchanged when m_api or the speed key is null, or when the
		/// upper-cased stored code matches one of the three codes. Otherwise it writes "001875" to
		/// the key and returns 2. For example, a stored "000192" with index 1 gives 1, while a
		/// stored "000300" gives 2.
		/// </summary>
		private int CheckSpeed(int SelectedSpeed)
		{
			int index = SelectedSpeed;
			string Section = String.Format("[sio],{0}", "speed");
			if((m_api != null) && (m_api[Section] != null))
			{
				string sSpeed = m_api[Section].ToString().ToUpper();
				string[] Speed = {"000096" , "000192" , "001875"};
				for(int i = 0 ; i < Speed.Length ; i++)
				{
					if( sSpeed.CompareTo( Speed[i] ) == 0 )
					{
						return(index);
					}
				}
				m_api[Section] = Speed[2];
				index = 2;
				if(bShowSpeedWarningMessage == true)
				{
					// メッセージを表示
					string Namespace	= String.Format("{0}.String", GetType().Namespace);
					// The warning text comes from the "String" resources in this type's namespace,
					// built from two lines and shown with a "Title" caption over the owning form.
					System.Resources.ResourceManager	r = 
						new System.Resources.ResourceManager(Namespace,System.Reflection.Assembly.GetExecutingAssembly());
					string MsgTxt;
					MsgTxt =  r.GetString("SpeedWarning1") + "\n" + r.GetString("SpeedWarning2");

					MessageBox.Show(FindForm() , MsgTxt , r.GetString("Title") , MessageBoxButtons.OK , MessageBoxIcon.Warning);
					bShowSpeedWarningMessage = false;
				}
			}
			return(index);
		}
	}
}
