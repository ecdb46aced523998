/*
 * Filter-options dialog for this driver. The base form does the work and gets its control from
 * NewFilterOptionControl, which returns the driver's own filter control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData.Control;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.Drivers.SIE_MPID.TagData.Controls;

namespace BradeVel.Drivers.SIE_MPID.TagData.Form
{
	/// <summary>
	/// SIE_MPID_FilterOptionForm ´ÓÈ¯²Ö°ÊÊÄÊáÞ¶FilterOptionControl¤ËËé¤Ù÷ÜôÜÂòÈòriÊÐ¤é¤ë¯ÜË¹·¤¢¤ë
	/// </summary>
	public class SIE_MPID_FilterOptionForm : FilterOptionForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// SIE_MPID_FilterOptionForm ΤαΡα¦{Ì¢ºäζ¨äÞ³Àü±áàªÑ÷öÅÊô
		/// </summary>
		public SIE_MPID_FilterOptionForm()
		{
			// Only the components container is created here; the hosted filter control comes from
			// the factory below.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Frees the container only when disposing is true, then lets the base form release its
			// own resources.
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// π§oæ§ÌTÜie§ëË»¤ÂþÜï^¨¨Þûd²¨¤ô§¿ô§ÔºÉ§¹§Ü²¦uÛþ²æ¨öåâÜÇ¬ã÷£
		/// </summary>
		/// <returns></returns>
		protected override FilterOptionControl NewFilterOptionControl()
		{
			// Every filter dialog hosts a new SIE_MPID_FilterOptionControl, so the filter fields
			// shown are the ones this driver defines.
			return new BradeVel.Drivers.SIE_MPID.TagData.Controls.SIE_MPID_FilterOptionControl();
		}
	}
}
