/*
 * The import dialog's content for a STEP7 project: the project's path, typed or browsed. When the
 * dialog closes with OK, CancelImport reads the project through S7Project into the lists that the
 * dialog was given, or keeps the dialog open with a message from the String resources.
 */
namespace BradeVel.Drivers.SIE_MPID.TagData.Controls {
    using System;
    using System.Collections;
    using System.Resources;
    using System.Windows.Forms;
    using BradeVel.BaseClasses.EditDriver.TagData;
    using BradeVel.BaseClasses.EditDriver.TagData.Control;
    using BradeVel.BaseClasses.EditDriver.TagData.Form;

    public class SIE_MPID_TagImpotControl : TagImportControl {
        private Label _PathTitle = new Label();
        private TextBox _PathText = new TextBox();
        private Button _BrowseButton = new Button();
        private ImportLog _Log;

        public SIE_MPID_TagImpotControl() {
            this._PathTitle.Text = "STEP 7 project:";
            this._PathTitle.SetBounds(8, 12, 320, 16);
            this._PathText.Name = "_PathText";
            this._PathText.SetBounds(8, 32, 320, 20);
            this._BrowseButton.Text = "Browse...";
            this._BrowseButton.SetBounds(336, 31, 75, 23);
            this._BrowseButton.Click += new EventHandler(this.BrowseClick);
            this.Controls.AddRange(new Control[] { this._PathTitle, this._PathText, this._BrowseButton });
        }

        /// <summary>
        /// What the last analysis left out for a reason the user should know; null before one.
        /// </summary>
        public ImportLog Log {
            get { return this._Log; }
        }

        private void BrowseClick(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = "STEP 7 project (*.s7p)|*.s7p|All files (*.*)|*.*";
                dialog.FileName = this._PathText.Text;
                if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK) {
                    this._PathText.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Reads the project into the lists; true (the dialog stays open) after a message when
        /// there is no path, no library, no licence, a project that does not open, no program
        /// chosen or an analysis that fails.
        /// </summary>
        public bool CancelImport() {
            string path = this._PathText.Text.Trim();
            if (path.Length == 0) {
                return this.Warn("ImportPathEmpty");
            }
            this._Log = new ImportLog(ImportLog.WorkKind.Tag, path);
            using (TagDataProgressForm progress = new TagDataProgressForm()) {
                progress.Owner = this.FindForm();
                S7Project project = new S7Project(progress, (SIE_MPID_TagFile)this._TagFile, this._Log);
                int status = project.Open(path);
                if (status == RETURN_CODE.DLL_NOT_FOUND) {
                    return this.Warn("ImportDllNotFound");
                }
                if (status != RETURN_CODE.SUCCESS) {
                    return this.Warn("ImportOpenError");
                }
                status = project.Analyze();
                project.Close();
                if (status == RETURN_CODE.CANCEL) {
                    return this.Warn("ImportCanceled");
                }
                if (status != RETURN_CODE.SUCCESS) {
                    return this.Warn("ImportAnalyzeError");
                }
                ArrayList types, tags, addresses;
                project.AnalyzeList.GetAnalyzeData(out types, out tags, out addresses);
                this._DataTypeList.AddRange(types);
                this._TagList.AddRange(tags);
                this._AddrInfoList.AddRange(addresses);
            }
            return false;
        }

        private bool Warn(string key) {
            ResourceManager r = new ResourceManager("BradeVel.Drivers.SIE_MPID.String", typeof(SIE_MPID_TagImpotControl).Assembly);
            MessageBox.Show(this.FindForm(), r.GetString(key), r.GetString("Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }
    }
}
