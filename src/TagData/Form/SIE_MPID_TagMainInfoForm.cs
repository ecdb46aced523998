/*
 * Main-info dialog for a tag in this driver. Everything except the hosted control comes from the
 * base form, and NewTagMainInfoControl supplies the driver's own control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.Drivers.SIE_MPID.TagData.Controls;

namespace BradeVel.Drivers.SIE_MPID.TagData.Form
{
	/// <summary>
	/// SIE_MPID_TagMainInfoForm ADOÆÜ·©±¢óÀó¹öô¤Ï¤ï¤¦ô¨²­ÖÆ¤ò¤È¨é»ùð¦§ê¯ÛÔ¿¤¯¤Ú¤é¤¡¼¼£¼¤Ü§¤»¤¤È
	/// ÓñöÅÊô¤ª´·ÓñöÅÊô¤â¤Ú¤ëòÜÛÎàüË¹·¤Ä°×¥Ã».
	/// </summary>
	public class SIE_MPID_TagMainInfoForm : TagMainInfoForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// SIE_MPID_TagMainInfoForm ÅÊô¤¦£¤Ê¨é¦TËÐÔºåÄà²¸nóÀìÛ¨ìÜ¨ù²¦¤ÏÖÒúØöÎô
		/// </summary>
		public SIE_MPID_TagMainInfoForm()
		{
			// Only the components container is created; the main-info control comes from the
			// factory below.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Frees the container only when disposing is true, then passes the call on to the base
			// form.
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
		/// Àò·ÀÃëìñÈ¦ðÏðÛÞð¦ÉÅûd§ßàúáÞêñÔºÉ§¹§¿üÀÛ¤¢¤§SIE_MPID_TagMainInfoControl
		/// </summary>
		/// <returns></returns>
		protected override TagMainInfoControl NewTagMainInfoControl()
		{
			// Each dialog gets a new SIE_MPID_TagMainInfoControl, so the main tag fields follow
			// this driver's layout.
			return new BradeVel.Drivers.SIE_MPID.TagData.Controls.SIE_MPID_TagMainInfoControl();
		}
	}
}
