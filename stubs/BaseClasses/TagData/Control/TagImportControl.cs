/*
 * Stand-in of the editor's tag import content (not the real editor): it holds the tag file that is
 * imported into and the lists that a driver's import fills (data types, tags, scopes, address bytes).
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver.TagData.Control
{
	public class TagImportControl : UserControl
	{
		protected TagFile _TagFile;
		protected ArrayList _DataTypeList;
		protected ArrayList _TagList;
		protected ArrayList _ScopeList;
		protected ArrayList _AddrInfoList;

		public TagImportControl()
		{
			Size = new Size(420, 80);
		}

		public void Initialize(TagFile tagFile, ArrayList DataTypeList, ArrayList TagList, ArrayList ScopeList, ArrayList AddrInfoList)
		{
			_TagFile = tagFile;
			_DataTypeList = DataTypeList;
			_TagList = TagList;
			_ScopeList = ScopeList;
			_AddrInfoList = AddrInfoList;
		}
	}
}
