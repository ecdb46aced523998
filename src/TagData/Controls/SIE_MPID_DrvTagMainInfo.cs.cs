/*
 * The tag file dialog's content for this driver: the shared control, with this driver's tag
 * editor and filter dialogs, and tags imported from a STEP7 project through SIE_MPID_TagImport.
 */
namespace BradeVel.Drivers.SIE_MPID.TagData.Controls {
    using System.Collections;
    using BradeVel.BaseClasses.EditDriver.TagData.Control;
    using BradeVel.BaseClasses.EditDriver.TagData.Form;
    using BradeVel.Drivers.SIE_MPID.TagData.Form;
    using TagData = BradeVel.BaseClasses.EditDriver.TagData;

    public class SIE_MPID_TagMainInfoControl : TagMainInfoControl {
        protected override EditTagForm NewEditTagForm() {
            return new SIE_MPID_EditTagForm();
        }

        protected override FilterOptionForm NewFilterOptionForm() {
            return new SIE_MPID_FilterOptionForm();
        }

        protected override TagData.ImportLog ImportTagData() {
            SIE_MPID_TagImport import = (SIE_MPID_TagImport)this._DrvProp.NewTagImport(this._TagFile.Model);
            return import.ImportViaTagImportDlg(SIE_MPID_TagFile.ImportKind.S7Project, this.FindForm(), this._TagFile, null,
                new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList(), TagData.TagFile.OverWriteMode.OverWrite);
        }
    }
}
