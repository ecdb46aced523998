/*
 * Tag-import dialog for this driver. The base form hosts the control made by NewTagImportControl.
 * OnClosing asks that control whether to stop a close that was confirmed with OK.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.Drivers.SIE_MPID.TagData.Controls;

namespace BradeVel.Drivers.SIE_MPID.TagData.Form
{
	/// <summary>
	/// SIE_MPID_TagImportForm n¥æ©ë´ ComSTagImportControl n¿àèÛÜ²ÉÌÓú¨t¤è¤©¤Ö¯ÛÔ¿
	/// </summary>
	public class SIE_MPID_TagImportForm : TagImportForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// SIE_MPID_TagImportForm 
		/// </summary>
		public SIE_MPID_TagImportForm()
		{
			// Only the components container is created; the import control comes from the factory
			// below.
			InitializeComponent();
		}

		/// <summary>
		/// ÖÜâç«ÎëU¹ƒû«îûλ²ØÚöÎ¹É¤¹§¤rï²³üÀÛ¤¢¤§¦
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Frees the container only on an explicit dispose.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Àò·ÀÃëìñÈ¦ðÔ¨§ëKÜ¦ÉÅûd§ßàúáÞêñÔºÉ§¹§¿üÀÛ¤¢¤§
		/// </summary>
		/// <returns></returns>
		protected override TagImportControl NewTagImportControl()
		{
			// Supplies the control that OnClosing later casts back to SIE_MPID_TagImpotControl;
			// both must keep using the same type.
			return new BradeVel.Drivers.SIE_MPID.TagData.Controls.SIE_MPID_TagImpotControl();
		}

		/// <summary>
		/// µ§à[§J§rº¶§ôå[slülShlü§ë·ü| _tagImportControl ñÉ CancelImport() üÀÛ¤ë§¹
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing(CancelEventArgs e)
		{
			//  òÜâç«ÎöÈó§àúáÞ?üÀÛùâç«Îömð¹ñÝèö¨¦
			// əáÞx«Î«ó«»«ëx«Î«ëü£üÀé¹ò£
			if ( System.Windows.Forms.DialogResult.OK == this.DialogResult )
			{
				// Closing with OK asks the control first; when CancelImport returns true the
				// dialog stays open. Closing with any other result skips this check and goes
				// straight to the base form's closing handling.
				if ( ((SIE_MPID_TagImpotControl)_tagImportControl).CancelImport() )
				{
					e.Cancel = true;
					return;
				}
				else
				{
					// When the control allows the close, the base form's closing handling runs.
					base.OnClosing(e);
					return;
				}
			}
			base.OnClosing(e);
		}
	}
}
