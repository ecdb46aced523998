/*
 * Edit-tag dialog for this driver. It keeps the base form's behaviour and supplies the driver's
 * own edit control through NewEditTagControl.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.Drivers.SIE_MPID.TagData.Controls;

namespace BradeVel.Drivers.SIE_MPID.TagData.Form
{
	public class SIE_MPID_EditTagForm : EditTagForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		// üùí®àóÊ×óÉ¤ÕÇ¤ö²µÊÓ±ö¤©àôÖúϤåÔó²à¯ÀËÞ¶
		/// </summary>
		public SIE_MPID_EditTagForm()
		{
			// Creates only the components container, which Dispose frees later.
			InitializeComponent();
		}

		/// <summary>
		///ˤæ¤¿êñô¤¦¤ÊÞý¤¶Ò³á¹ÊÎòú¤Ë¤¿î¤ó¤óúô·ÏûáÞ©êñ¤ò·ÀÃëú¤¿¤ó¤êËò·ÀÃëìñ¤Í¤ƒò¤ƒú¤°²µÊÓ²³üϤåÔó²à¯ï¶îø¶
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is freed only on an explicit dispose, not during finalization.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//  Àò·ÀÃëìñÈÀÄ¡ËÐ¨¤ÉòÜàúÚÎúѤü೨¤ÉáÞ·ÀÃëìñ
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// SIE_MPID_EditTagControl ŸÐÝÀÃëÔ¿¤¨¤òèô¤¤öóÖÛ¤·Öì¤¦¯ÛÔ¿
		/// </summary>
		/// <returns></returns>
		protected override EditTagControl NewEditTagControl()
		{
			// Factory the base form calls to get its hosted control; returning the driver type
			// makes the dialog edit this driver's tag fields.
			return new SIE_MPID_EditTagControl();
		}
	}
}
