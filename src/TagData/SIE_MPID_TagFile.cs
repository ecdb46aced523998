/*
 * This driver's tag file. Its model word carries the language of the device names (bit 0, German)
 * and the series (bit 1, S7-200) besides the slot in the bits from 4 up. An address is the text that
 * the tag editor builds, e.g. "MW00010", "I00000.1", "T00005", "DB00003.DBW00010", "VB00020",
 * and 8 bytes in the tag file:
 *   byte 0    width: 0 bit, 1 byte, 2 word, 4 double word
 *   byte 1    bit number (0-7) of a bit address
 *   bytes 2-3 area code, low byte first: 0x00 DB, 0x01 V, 0x60 T, 0x61 C/Z, 0x80 I/E, 0x81 Q/A, 0x82 M
 *   bytes 4-5 byte address, or timer/counter number, low byte first
 *   bytes 6-7 DB number, low byte first (0 outside DB)
 * In an XML tag data file the address is written as its text.
 */
using System;
using System.Collections;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.SIE_MPID.TagData
{
	public class SIE_MPID_TagFile : TagFile
	{
		/// <summary>Bits of the model word below the slot.</summary>
		public enum ModelMask { Germany = 0x01, S7_200 = 0x02 }

		/// <summary>Sources that tags are imported from.</summary>
		public enum ImportKind { S7Project }

		public const int AREA_DB = 0x00;
		public const int AREA_V = 0x01;
		public const int AREA_T = 0x60;
		public const int AREA_C = 0x61;
		public const int AREA_I = 0x80;
		public const int AREA_Q = 0x81;
		public const int AREA_M = 0x82;
		private static readonly int[] AREAS = { AREA_DB, AREA_V, AREA_T, AREA_C, AREA_I, AREA_Q, AREA_M };

		/// <summary>Result of an address conversion that fails.</summary>
		public const uint ADDRESS_ERROR = 1;

		public SIE_MPID_TagFile(bool UseUnicode)
			: base(UseUnicode)
		{
		}

		public override TagDataType NewTagDataTypeHelper()
		{
			return new SIE_MPID_TagDataType();
		}

		public override TagInfo NewTagInfoHelper()
		{
			return new SIE_MPID_TagInfo(UseUnicode);
		}

		/// <summary>Code of a base type name, or the base code of a user type in DataTypes; 0 if unknown.</summary>
		public uint GetBaseTypeID(string TypeName, TagDataList DataTypes)
		{
			uint id = GetDataTypeNo(TypeName);
			if (IsBaseDataType(id))
				return id;
			TagDataType type = (DataTypes == null || TypeName == null) ? null : DataTypes[TypeName];
			return type == null ? 0 : type.Type;
		}

		/// <summary>Name of an area in the model's series and language; null if the series has no such area.</summary>
		internal static string AreaName(ushort Model, int Area)
		{
			bool s7_200 = (Model & (ushort)ModelMask.S7_200) != 0;
			bool german = (Model & (ushort)ModelMask.Germany) != 0;
			switch (Area)
			{
				case AREA_DB: return s7_200 ? null : "DB";
				case AREA_V: return s7_200 ? "V" : null;
				case AREA_T: return "T";
				case AREA_C: return german ? "Z" : "C";
				case AREA_I: return german ? "E" : "I";
				case AREA_Q: return german ? "A" : "Q";
				case AREA_M: return "M";
				default: return null;
			}
		}

		private static bool ParseNumber(string Text, int Min, int Max, out int Value)
		{
			Value = 0;
			if (Text.Length == 0 || Text.Length > 5)
				return false;
			foreach (char c in Text)
			{
				if (c < '0' || '9' < c)
					return false;
			}
			Value = int.Parse(Text);
			return Min <= Value && Value <= Max;
		}

		/// <summary>Address bytes of an address text; 0 on success, ADDRESS_ERROR for a text that is no address.</summary>
		public uint TagStringToAddressInfo(ushort Model, string Text, out byte[] Info, bool ForBit)
		{
			Info = new byte[GetAddressInfoSize()];
			if (Text == null)
				return ADDRESS_ERROR;
			Text = Text.Trim().ToUpper();
			int area = -1;
			foreach (int code in AREAS)
			{
				string name = AreaName(Model, code);
				if (name != null && Text.StartsWith(name))
				{
					area = code;
					break;
				}
			}
			if (area < 0)
				return ADDRESS_ERROR;
			int db = 0;
			string rest = Text.Substring(AreaName(Model, area).Length);
			if (area == AREA_DB)
			{
				int mark = rest.IndexOf(".DB");
				if (mark < 0 || !ParseNumber(rest.Substring(0, mark), 1, 0xFFFF, out db))
					return ADDRESS_ERROR;
				rest = rest.Substring(mark + 3);
				if (rest.StartsWith("X"))
					rest = rest.Substring(1);
				else if (!rest.StartsWith("B") && !rest.StartsWith("W") && !rest.StartsWith("D"))
					return ADDRESS_ERROR;
			}
			int width = 2;
			if (area != AREA_T && area != AREA_C)
			{
				width = "_BW_D".IndexOf(rest.Length == 0 ? '_' : rest[0]);
				if (width > 0)
					rest = rest.Substring(1);
				else
					width = 0;
			}
			int dot = rest.IndexOf('.');
			if ((width == 0) != ForBit || (dot >= 0) != ForBit)
				return ADDRESS_ERROR;
			int address;
			int bit = 0;
			if (!ParseNumber(dot < 0 ? rest : rest.Substring(0, dot), 0, 0xFFFF, out address))
				return ADDRESS_ERROR;
			if (ForBit && !ParseNumber(rest.Substring(dot + 1), 0, 7, out bit))
				return ADDRESS_ERROR;
			Info[0] = (byte)width;
			Info[1] = (byte)bit;
			Info[2] = (byte)area;
			Info[3] = (byte)(area >> 8);
			Info[4] = (byte)address;
			Info[5] = (byte)(address >> 8);
			Info[6] = (byte)db;
			Info[7] = (byte)(db >> 8);
			return 0;
		}

		/// <summary>Address text of address bytes, as TagStringToAddressInfo reads it; 0 on success.</summary>
		public uint TAGAddressInfoToString(ushort Model, byte[] Info, out string Text, bool ForBit)
		{
			Text = string.Empty;
			if (Info == null || Info.Length < GetAddressInfoSize())
				return ADDRESS_ERROR;
			int area = Info[2] + (Info[3] << 8);
			int address = Info[4] + (Info[5] << 8);
			int db = Info[6] + (Info[7] << 8);
			string name = AreaName(Model, area);
			string width = (Info[0] <= 4) ? "XBW_D".Substring(Info[0], 1) : "_";
			if (name == null || width == "_" || (Info[0] == 0) != ForBit || Info[1] > 7)
				return ADDRESS_ERROR;
			if (area == AREA_DB)
				Text = string.Format("DB{0:00000}.DB{1}{2:00000}", db, width, address);
			else if (area == AREA_T || area == AREA_C)
				Text = string.Format("{0}{1:00000}", name, address);
			else
				Text = string.Format("{0}{1}{2:00000}", name, Info[0] == 0 ? "" : width, address);
			if (ForBit)
				Text += "." + Info[1];
			return 0;
		}

		/// <summary>Whether a tag or another data type uses the data type called Name.</summary>
		private bool IsDataTypeInUse(string Name)
		{
			foreach (TagInfo tag in Tags)
			{
				if (tag.TypeName == Name)
					return true;
			}
			foreach (TagDataType type in DataTypes)
			{
				foreach (TagInfo member in type.Members)
				{
					if (member.TypeName == Name)
						return true;
				}
			}
			return false;
		}

		/// <summary>Removes the user data type Name when nothing uses it any more, and then the types of its members.</summary>
		public void RemoveTagDataTypeIncludingFollowers(string Name)
		{
			TagDataType type = DataTypes[Name];
			if (type == null || IsDataTypeInUse(Name))
				return;
			RemoveDataType(Name);
			foreach (TagInfo member in type.Members)
				RemoveTagDataTypeIncludingFollowers(member.TypeName);
		}

		protected override void ExportTagFileInformation(XmlTagDataWriter xmlWriter)
		{
			bool s7_200 = (Model & (ushort)ModelMask.S7_200) != 0;
			xmlWriter.WriteElementString("PLCType", new S7Series(s7_200 ? S7Series.PLC_SERIES.S7_200 : S7Series.PLC_SERIES.S7_300_400).ToString());
			xmlWriter.WriteElementString("DeviceNames", (Model & (ushort)ModelMask.Germany) != 0 ? "German" : "English");
		}

		private bool IsBitTag(TagInfo Tag)
		{
			return GetBaseTypeID(Tag.TypeName, DataTypes) == (uint)TagDataType.TypeID.BOOL;
		}

		protected override object AddressInfoToObject(TagInfo Tag, byte[] Info)
		{
			string text;
			return TAGAddressInfoToString(Model, Info, out text, IsBitTag(Tag)) == 0 ? text : null;
		}

		protected override byte[] ObjectToAddressInfo(TagInfo Tag, object Info)
		{
			byte[] bytes;
			return TagStringToAddressInfo(Model, Info as string, out bytes, IsBitTag(Tag)) == 0 ? bytes : null;
		}

		/// <summary>
		/// Shows the import dialog; with OK its lists hold what was read from the source, and
		/// they are added to this file. The log tells what was left out or kept; it is empty when
		/// the dialog is cancelled.
		/// </summary>
		public ImportLog ImportViaTagImportDlg(ImportKind kind, System.Windows.Forms.Form owner, ArrayList DataTypeList, ArrayList TagList, ArrayList ScopeList, ArrayList AddrInfoList, OverWriteMode OverWrite)
		{
			ImportLog log = new ImportLog(ImportLog.WorkKind.Tag, Name);
			using (Form.SIE_MPID_TagImportForm dialog = new Form.SIE_MPID_TagImportForm())
			{
				dialog.Initialize(this, DataTypeList, TagList, ScopeList, AddrInfoList);
				if (dialog.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK)
					return log;
				// The symbols that the analysis left out come first.
				foreach (System.Windows.Forms.Control control in dialog.Controls)
				{
					Controls.SIE_MPID_TagImpotControl import = control as Controls.SIE_MPID_TagImpotControl;
					if (import != null && import.Log != null)
						log.AddLog(import.Log);
				}
			}
			log.AddLog(AddAnalyzeData(DataTypeList, TagList, AddrInfoList, OverWrite));
			return log;
		}

		/// <summary>
		/// Adds an analysis (AnalyzeList.GetAnalyzeData) to this file: the data types that are not
		/// here by name, and the tags with their address bytes (AddrInfoList[tag.Info1]). A tag whose
		/// name is here already replaces that tag (OverWrite) or is left out with a log line (Keep).
		/// </summary>
		public ImportLog AddAnalyzeData(ArrayList DataTypeList, ArrayList TagList, ArrayList AddrInfoList, OverWriteMode OverWrite)
		{
			ImportLog log = new ImportLog(ImportLog.WorkKind.Tag, Name);
			// A type of a name that is here already stays as it is.
			foreach (TagDataType type in DataTypeList)
				AddTagDataType(type, false);
			foreach (TagInfo tag in TagList)
			{
				int same = FindTag(tag.Name);
				TagInfo old = (same < 0) ? null : (TagInfo)Tags[same];
				if (old != null && OverWrite == OverWriteMode.Keep)
				{
					log.AddLog(TagDef.GetString("MSG_ERROR_TAG_EXISTS") + " " + tag.Name);
					continue;
				}
				// AddTag gives the tag its index in this file, so its bytes are taken first; a user
				// type's number is its place in this file's data types.
				byte[] bytes = (byte[])AddrInfoList[(int)tag.Info1];
				tag.Type = GetDataTypeNo(tag.TypeName);
				AddTag(tag, bytes, old);
				if (old != null)
					RemoveTagDataTypeIncludingFollowers(old.TypeName);
			}
			return log;
		}
	}
}
