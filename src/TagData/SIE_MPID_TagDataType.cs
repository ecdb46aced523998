/*
 * This driver's tag data type: texts of up to 254 characters, and the prefix that the names of
 * struct and array types carry.
 */
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.SIE_MPID.TagData
{
	public class SIE_MPID_TagDataType : TagDataType
	{
		/// <summary>Prefix of the names of struct and array types.</summary>
		public const string STRUCT_ARRAY_PREFIX = "UDT_";

		/// <summary>Largest text size in bits: 254 characters of 8 bits and 16 bits of length bytes.</summary>
		public const uint MAX_STRING_SIZE = 2048;

		public override uint GetMaxDataSize4String()
		{
			return MAX_STRING_SIZE;
		}

		/// <summary>The name without the struct/array prefix; other names stay as they are.</summary>
		public static string RemoveStructArrayPrefix(string name)
		{
			if (name != null && name.StartsWith(STRUCT_ARRAY_PREFIX))
				return name.Substring(STRUCT_ARRAY_PREFIX.Length);
			return name;
		}
	}
}
