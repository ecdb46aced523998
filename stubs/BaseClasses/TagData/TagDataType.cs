/*
 * Stand-in of the editor's tag data type (not the real editor). Base types are the TypeID codes;
 * user types (texts of a length, structs, arrays) carry a base code in Type and their own Name.
 */
using System;
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	public class TagDataType
	{
		public enum TypeID : uint
		{
			BOOL = 0x01, BYTE = 0x02, WORD = 0x03, DWORD = 0x04,
			INT = 0x05, DINT = 0x06, REAL = 0x08,
			TIMER = 0x12, COUNTER = 0x13, CHAR = 0x14,
			STRING = 0x1b, STRUCT = 0x25, ARRAY = 0x26
		}

		public enum TypeGroup { Binary, Integer, Word, DoubleWord, Float, Reserved }

		public uint Type;
		public string Name = string.Empty;
		/// <summary>Size in bits.</summary>
		public uint DataSize;
		/// <summary>Members of a struct or array type (TagInfo: Name and TypeName).</summary>
		public ArrayList Members = new ArrayList();

		/// <summary>Identifies equal types: same base code, size and name.</summary>
		public string HashKey
		{
			get { return string.Format("{0:X}/{1}/{2}", Type, DataSize, Name.ToUpper()); }
		}

		public string GetTypeName()
		{
			return GetTypeName((TypeID)Type);
		}

		public static string GetTypeName(TypeID id)
		{
			return id.ToString();
		}

		/// <summary>Names of the base types that a tag can have as they are (not texts, structs, arrays).</summary>
		public static ArrayList GetPlainTypeNames()
		{
			ArrayList names = new ArrayList();
			foreach (TypeID id in Enum.GetValues(typeof(TypeID)))
			{
				if (id != TypeID.STRING && id != TypeID.STRUCT && id != TypeID.ARRAY)
					names.Add(GetTypeName(id));
			}
			return names;
		}

		public static bool IsBaseType(uint id)
		{
			return Enum.IsDefined(typeof(TypeID), id);
		}

		public static TypeGroup GetDataTypeGroup(TypeID id)
		{
			switch (id)
			{
				case TypeID.BOOL: return TypeGroup.Binary;
				case TypeID.BYTE: return TypeGroup.Integer;
				case TypeID.WORD:
				case TypeID.INT:
				case TypeID.COUNTER: return TypeGroup.Word;
				case TypeID.DWORD:
				case TypeID.DINT: return TypeGroup.DoubleWord;
				case TypeID.REAL: return TypeGroup.Float;
				default: return TypeGroup.Reserved;
			}
		}

		/// <summary>Largest size in bits of a text type.</summary>
		public virtual uint GetMaxDataSize4String()
		{
			return 4096;
		}
	}

	/// <summary>The data types of a tag file, found by name or by HashKey.</summary>
	public class TagDataList : ArrayList
	{
		public TagDataType this[string name]
		{
			get
			{
				foreach (TagDataType type in this)
				{
					if (string.Compare(type.Name, name, true) == 0)
						return type;
				}
				return null;
			}
		}

		public override bool Contains(object item)
		{
			string key = item as string;
			if (key == null)
				return base.Contains(item);
			foreach (TagDataType type in this)
			{
				if (type.HashKey == key)
					return true;
			}
			return false;
		}
	}
}
