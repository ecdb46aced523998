/*
 * Stand-in of the editor's tag filter content (not the real editor): which data types' tags the
 * tag list shows. Base types are listed as they are; a driver groups its user types through
 * AddUserDataTypeInfo, and types it leaves out stay in a hidden tree, always shown.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control
{
	public class FilterOptionControl : UserControl
	{
		protected Label _LoadPatternFilePathTitle = new Label();
		protected CheckBox _UseFilterScope = new CheckBox();
		protected GroupBox _FilterScopeGroup = new GroupBox();
		protected TreeView _FilterScopeView = new TreeView();
		protected CheckBox _UseFilterDataType = new CheckBox();
		protected GroupBox _FilterDataTypeGroup = new GroupBox();
		protected TreeView _FilterDataTypeView = new TreeView();
		protected TreeView _HideFilterDataTypeView = new TreeView();
		protected Button _SelectAllButton = new Button();
		protected Button _UnselectAllButton = new Button();

		public FilterOptionControl()
		{
			_FilterScopeView.CheckBoxes = true;
			_FilterScopeView.Nodes.Add("Global").Checked = true;
			_FilterScopeGroup.Controls.Add(_FilterScopeView);
			_FilterDataTypeView.CheckBoxes = true;
			_HideFilterDataTypeView.Visible = false;
			_FilterDataTypeGroup.Controls.AddRange(new System.Windows.Forms.Control[] { _FilterDataTypeView, _HideFilterDataTypeView, _SelectAllButton, _UnselectAllButton });
			Controls.AddRange(new System.Windows.Forms.Control[] { _LoadPatternFilePathTitle, _UseFilterScope, _FilterScopeGroup, _UseFilterDataType, _FilterDataTypeGroup });
			_SelectAllButton.Click += new EventHandler(SelectAllClick);
			_UnselectAllButton.Click += new EventHandler(SelectAllClick);
			_UseFilterDataType.CheckedChanged += new EventHandler(UseFilterChanged);
			Size = new Size(420, 360);
		}

		/// <summary>Lists the file's data types; shownTypes (null: all) are checked.</summary>
		public void Initialize(TagFile file, ArrayList shownTypes)
		{
			_FilterDataTypeView.Nodes.Clear();
			_HideFilterDataTypeView.Nodes.Clear();
			foreach (string name in TagDataType.GetPlainTypeNames())
				AddNode(_FilterDataTypeView.Nodes, name, name, shownTypes);
			SortedList groups = new SortedList();
			Hashtable typeNames = new Hashtable();
			foreach (TagDataType type in file.DataTypes)
			{
				Hashtable counts = new Hashtable();
				foreach (DictionaryEntry group in groups)
					counts[group.Key] = ((ArrayList)group.Value).Count;
				if (AddUserDataTypeInfo(type, groups) != 0)
				{
					AddNode(_HideFilterDataTypeView.Nodes, type.Name, type.Name, null);
					continue;
				}
				foreach (DictionaryEntry group in groups)
				{
					int count = ((ArrayList)group.Value).Count;
					if (counts[group.Key] == null || (int)counts[group.Key] != count)
						typeNames[group.Key + "/" + (count - 1)] = type.Name;
				}
			}
			foreach (DictionaryEntry group in groups)
			{
				TreeNode node = _FilterDataTypeView.Nodes.Add((string)group.Key);
				ArrayList names = (ArrayList)group.Value;
				for (int i = 0; i < names.Count; i++)
					AddNode(node.Nodes, (string)names[i], (string)typeNames[group.Key + "/" + i], shownTypes);
				node.Checked = shownTypes == null;
			}
			_FilterDataTypeView.ExpandAll();
			_UseFilterDataType.Checked = shownTypes != null;
			UseFilterChanged(this, EventArgs.Empty);
		}

		private static void AddNode(TreeNodeCollection nodes, string text, string typeName, ArrayList shownTypes)
		{
			TreeNode node = nodes.Add(text);
			node.Tag = typeName;
			node.Checked = shownTypes == null || shownTypes.Contains(typeName);
		}

		/// <summary>Adds a user type's display name to its group in sortUserDataTypes; 0 if added, -1 if left out.</summary>
		protected virtual int AddUserDataTypeInfo(TagDataType Info, SortedList sortUserDataTypes)
		{
			return -1;
		}

		/// <summary>Names of the data types whose tags are shown; null when the data type filter is off.</summary>
		public ArrayList ShownTypes
		{
			get
			{
				if (!_UseFilterDataType.Checked)
					return null;
				ArrayList shown = new ArrayList();
				CollectTypes(_FilterDataTypeView.Nodes, shown, false);
				CollectTypes(_HideFilterDataTypeView.Nodes, shown, true);
				return shown;
			}
		}

		private static void CollectTypes(TreeNodeCollection nodes, ArrayList shown, bool all)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag != null && (all || node.Checked))
					shown.Add(node.Tag);
				CollectTypes(node.Nodes, shown, all);
			}
		}

		private void SelectAllClick(object sender, EventArgs e)
		{
			CheckAll(_FilterDataTypeView.Nodes, sender == _SelectAllButton);
		}

		private static void CheckAll(TreeNodeCollection nodes, bool check)
		{
			foreach (TreeNode node in nodes)
			{
				node.Checked = check;
				CheckAll(node.Nodes, check);
			}
		}

		private void UseFilterChanged(object sender, EventArgs e)
		{
			_FilterDataTypeGroup.Enabled = _UseFilterDataType.Checked;
		}
	}
}
