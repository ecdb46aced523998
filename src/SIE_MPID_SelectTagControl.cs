/*
 * Hosts the tag-file selection panel for this driver, extending the shared selection control with
 * its own dialog types and creation rules. Pressing New builds a tag file from the driver tag
 * data, names it and prepares the main-info dialog. If the driver tag data reports too little room
 * for another file, it stops with an error message instead. An accepted file is registered, added
 * to the list and selected, and the New button is disabled once the file count reaches the
 * maximum. When a tag file is initialised, the lowest bit of the device type, read through a
 * delegate the host must set, is merged into its model.
 */
namespace BradeVel.Drivers.SIE_MPID
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using BradeVel.BaseClasses.EditDriver;
	using BradeVel.BaseClasses.EditDriver.TagData;
	using BradeVel.BaseClasses.EditDriver.TagData.Form;
	using BradeVel.BaseClasses.EditDriver.TagData.Control;
	using BradeVel.Drivers.SIE_MPID.TagData;
	using BradeVel.Drivers.SIE_MPID.TagData.Controls;
	using BradeVel.Drivers.SIE_MPID.TagData.Form;

	/// <summary>
	/// SIE_MPID_SelectTagControl の概要の説明です。
	/// </summary>
	public class SIE_MPID_SelectTagControl : SelectTagControl
	{
		/// <summary>
		/// Supplies the device type value to InitTagFile, which uses only its lowest bit.
		/// </summary>
		public delegate ushort DelegateGetPlcTypeLangModel();

		/// <summary>
		/// 機器設定情報を取得する処理のデリゲード。
		/// </summary>
		private DelegateGetPlcTypeLangModel		_GetPlcTypeLangModel;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public SIE_MPID_SelectTagControl()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose; when disposing is
			// false, only the base cleanup runs.
			if( disposing )
			{
				if( this.components != null )
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SIE_MPID_SelectTagControl));
			this._TagDataGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _SelectedTagDataList
			// 
			this._SelectedTagDataList.Name = "_SelectedTagDataList";
			// 
			// _NewButton
			// 
			this._NewButton.Name = "_NewButton";
			// 
			// _EditButton
			// 
			this._EditButton.Name = "_EditButton";
			// 
			// _TagDataGroupBox
			// 
			this._TagDataGroupBox.Name = "_TagDataGroupBox";
			// 
			// _UseTagData
			// 
			this._UseTagData.Name = "_UseTagData";
			// 
			// SIE_MPID_SelectTagControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SIE_MPID_SelectTagControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this._TagDataGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		//===========================================================================
		//
		//		新規ボタンが押された
		//
		//		引　数：	sender				イベントソース
		//					e					イベント
		//
		//		戻り値：	なし
		//
		//		備　考：
		//------------------------------------------------------------
		protected override void NewClick(Object sender, EventArgs e)
		{
			// Listeners are notified before the new file is built, so they run even when creation
			// later stops for lack of room or a cancelled dialog.
			if (_NewClicked != null) {
				_NewClicked( sender, e );
			}

			TagFile		File	= _DrvTagData.NewTagFileHelper();
			File.Model			= _NewModel;
			File.Name			= CreateNewTagDataName();
			// The using block disposes the dialog on every exit, including the early returns
			// below.
			using (TagMainInfoForm Dialog = NewTagMainInfoForm()) {
				Dialog.Initialize( _DrvProp, _DrvTagData, File );

				//サイズの関係で登録出来ない場合はエラーメッセージを表示して終了する。
				if (((SIE_MPID_DriverTagData)_DrvTagData).SufficientRoomForNewFile == false) {
					// The flag checked here is the one computed by the last UpdateMaxSize call,
					// and on this path File is dropped without being registered.
					MessageBox.Show(FindForm(),
									TagDef.GetString("MSG_ERROR_TAGFILESIZE_OVER"),
									ParentForm.Text, 
									MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
					
				if( Dialog.ShowDialog( FindForm() ) == DialogResult.OK ) {
					// When the driver tag data refuses the file, the list and buttons are left as
					// they were.
					if( !_DrvTagData.SetTagFile( File ) ) {
						return;
					}
					_SelectedTagDataList.Items.Add( File.Name );
					_SelectedTagDataList.Enabled		= true;
					_EditButton.Enabled					= true;
					_SelectedTagDataList.SelectedItem	= File.Name;

					TagDataChageStatus.AddNewAddedData( File.Model );
					// For example, with _MaxTagCount 4, registering the fourth file makes the
					// count 4 and disables New.
					if( _MaxTagCount <= _DrvTagData.TagFiles.Count ) {
						_NewButton.Enabled				= false;
					}


						// タグファイルリスト幅拡大処理
					ExpandWidth();
				}
			}
		}

		protected override TagMainInfoControl NewTagMainListContol()
		{
			return new SIE_MPID_TagMainInfoControl();
		}

		protected override TagMainInfoForm NewTagMainInfoForm()
		{
			return new SIE_MPID_TagMainInfoForm();
		}

		public virtual DelegateGetPlcTypeLangModel GetPlcTypeLangModel
		{
			set{
				_GetPlcTypeLangModel		= value;
			}
			get{
				return _GetPlcTypeLangModel;
			}
		}

		//------------------------------------------------------------

		/// <summary>
		/// TagFile構造体を初期化する際の固有処理を実装。
		/// 機器種別の最下位ビットをモデルに設定する。
		/// </summary>
		/// <param name="File">初期化するTagFile構造体。</param>
		override protected void		InitTagFile(TagFile File)
		{
			// The delegate must be set through GetPlcTypeLangModel beforehand, because invoking it
			// while it is null throws NullReferenceException.
			ushort	plc_type	= _GetPlcTypeLangModel();
			// Only bit 0 is ORed in and the other model bits are kept; a device type of 0x0003
			// sets bit 0 of the model, while 0x0002 leaves it as it was.
			File.Model			|= (ushort)(plc_type & (ushort)SIE_MPID_TagFile.ModelMask.Germany);
		}

		//------------------------------------------------------------
	}
}
