namespace BradeVel.Drivers.SIE_MPID.TagData.Controls {
    using BradeVel.BaseClasses.EditDriver.TagData.Control;
    public class SIE_MPID_TagImpotControl : TagImportControl {
        public bool CancelImport() { return true; }
    }
}
