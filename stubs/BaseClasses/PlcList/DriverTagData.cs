/*
 * Stand-in of the editor's tag data of one PLC node (not the real editor): the node's tag files,
 * kept as XML files in the driver's tag data folder (one subfolder per PLC code, a file per model
 * under the mask), and their size against the driver's limit.
 */
using System.Collections;
using System.IO;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.BaseClasses.EditDriver.PlcList
{
	public class DriverTagData
	{
		protected uint _MyPlcCode;
		protected bool _UseUnicode;
		protected DriverProperty _DrvProp;
		/// <summary>Bits of a model that tell tag files apart.</summary>
		protected ushort _ModelMasking = 0xFFFF;

		public uint MaxSize;
		public uint Size;
		/// <summary>The node's tag files (TagFile).</summary>
		public ArrayList TagFiles = new ArrayList();
		/// <summary>Models of files removed since Load, deleted by Save.</summary>
		private ArrayList _Removed = new ArrayList();

		public DriverTagData(uint MyPlcCode, bool UseUnicode, DriverProperty dp)
		{
			_MyPlcCode = MyPlcCode;
			_UseUnicode = UseUnicode;
			_DrvProp = dp;
		}

		public virtual TagFile NewTagFileHelper()
		{
			return new TagFile(_UseUnicode);
		}

		/// <summary>Sets MaxSize from the driver and Size from the tag files.</summary>
		public virtual void UpdateMaxSize()
		{
			MaxSize = _DrvProp.TagDataMaxSize;
			Size = 0;
			foreach (TagFile file in TagFiles)
				Size += file.GetSize();
		}

		public bool IsSameModel(ushort a, ushort b)
		{
			return (a & _ModelMasking) == (b & _ModelMasking);
		}

		public TagFile FindTagFile(ushort model)
		{
			foreach (TagFile file in TagFiles)
			{
				if (IsSameModel(file.Model, model))
					return file;
			}
			return null;
		}

		/// <summary>Registers a tag file; one of the same model is replaced.</summary>
		public bool SetTagFile(TagFile file)
		{
			if (file == null)
				return false;
			TagFile old = FindTagFile(file.Model);
			if (old != null)
				TagFiles[TagFiles.IndexOf(old)] = file;
			else
				TagFiles.Add(file);
			return true;
		}

		public void RemoveTagFile(TagFile file)
		{
			TagFiles.Remove(file);
			_Removed.Add(file.Model);
		}

		private string Folder
		{
			get { return Path.Combine(_DrvProp.TagDataFolder, _MyPlcCode.ToString()); }
		}

		private string FilePath(ushort model)
		{
			return Path.Combine(Folder, string.Format("{0:X4}.xml", model & _ModelMasking));
		}

		/// <summary>Reads the node's tag files from the folder.</summary>
		public void Load()
		{
			TagFiles.Clear();
			_Removed.Clear();
			if (!Directory.Exists(Folder))
				return;
			string[] paths = Directory.GetFiles(Folder, "*.xml");
			System.Array.Sort(paths);
			foreach (string path in paths)
			{
				TagFile file = NewTagFileHelper();
				file.Load(path);
				TagFiles.Add(file);
			}
		}

		/// <summary>Writes the node's tag files to the folder and deletes the removed ones.</summary>
		public void Save()
		{
			Directory.CreateDirectory(Folder);
			foreach (ushort model in _Removed)
				File.Delete(FilePath(model));
			_Removed.Clear();
			foreach (TagFile file in TagFiles)
				file.Save(FilePath(file.Model));
		}
	}
}
