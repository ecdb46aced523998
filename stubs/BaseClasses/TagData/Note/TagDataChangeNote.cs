/*
 * Stand-in of the editor's record of tag file changes (not the real editor): which tag files were
 * added, edited or removed since the settings page was loaded.
 */
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver.TagData.Note
{
	public class TagDataChangeNote
	{
		public const int ADDED = 0x01;
		public const int EDITED = 0x02;
		public const int REMOVED = 0x04;

		/// <summary>Change flags by tag file model.</summary>
		private Hashtable _Changes = new Hashtable();

		public void AddNewAddedData(ushort model)
		{
			Add(model, ADDED);
		}

		public void AddEditedData(ushort model)
		{
			Add(model, EDITED);
		}

		public void AddRemovedData(ushort model)
		{
			Add(model, REMOVED);
		}

		private void Add(ushort model, int flag)
		{
			object old = _Changes[model];
			_Changes[model] = (old == null ? 0 : (int)old) | flag;
		}

		/// <summary>The flags of all changes together; 0 when nothing changed.</summary>
		public int Status
		{
			get
			{
				int status = 0;
				foreach (int flags in _Changes.Values)
					status |= flags;
				return status;
			}
		}

		public void Clear()
		{
			_Changes.Clear();
		}
	}
}
