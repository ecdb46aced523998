/*
 * Sets up the shared tag filter panel with this driver's localized resources and decides which
 * user-defined data types appear in its grouped type list. AddUserDataTypeInfo is called once per
 * type and fills a sorted list keyed by base type name.
 */
namespace BradeVel.Drivers.SIE_MPID.TagData.Controls {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using BradeVel.BaseClasses.EditDriver.TagData.Control;
    using TagData = BradeVel.BaseClasses.EditDriver.TagData;

    public class SIE_MPID_FilterOptionControl : FilterOptionControl {
        private Container components;

        public SIE_MPID_FilterOptionControl() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(SIE_MPID_FilterOptionControl));
            this._FilterScopeGroup.SuspendLayout();
            this._FilterDataTypeGroup.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this._LoadPatternFilePathTitle, "_LoadPatternFilePathTitle");
            manager.ApplyResources(this._SelectAllButton, "_SelectAllButton");
            manager.ApplyResources(this._UnselectAllButton, "_UnselectAllButton");
            this._FilterDataTypeView.LineColor = System.Drawing.Color.Black;
            manager.ApplyResources(this._FilterDataTypeView, "_FilterDataTypeView");
            manager.ApplyResources(this._UseFilterScope, "_UseFilterScope");
            manager.ApplyResources(this._FilterScopeGroup, "_FilterScopeGroup");
            manager.ApplyResources(this._FilterScopeView, "_FilterScopeView");
            manager.ApplyResources(this._UseFilterDataType, "_UseFilterDataType");
            manager.ApplyResources(this._FilterDataTypeGroup, "_FilterDataTypeGroup");
            this._HideFilterDataTypeView.LineColor = System.Drawing.Color.Black;
            manager.ApplyResources(this._HideFilterDataTypeView, "_HideFilterDataTypeView");
            base.Name = "SIE_MPID_FilterOptionControl";
            this._FilterScopeGroup.ResumeLayout(false);
            this._FilterDataTypeGroup.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override int AddUserDataTypeInfo(TagData.TagDataType Info, SortedList sortUserDataTypes) {
            if (Info == null) {
                return -1;
            }
            string key = null;
            uint type = Info.Type;
            // Only text types and the two struct codes are grouped; any other type returns -1 and
            // is left out.
            if ((type == (uint)TagData.TagDataType.TypeID.STRING)
                || (((uint)TagData.TagDataType.TypeID.STRUCT <= type) && (type <= (uint)TagData.TagDataType.TypeID.ARRAY))) {
                key = Info.GetTypeName();
            }
            else {
                return -1;
            }
            ArrayList list = null;
            // The first type seen under a base name creates that group's list, and later ones are
            // appended to it.
            if (sortUserDataTypes.ContainsKey(key)) {
                list = (ArrayList)sortUserDataTypes[key];
            }
            else {
                list = new ArrayList();
                sortUserDataTypes.Add(key, list);
            }
            // The struct or array prefix is stripped, so the group lists the plain type name.
            list.Add(SIE_MPID_TagDataType.RemoveStructArrayPrefix(Info.Name));
            return 0;
        }
    }
}
