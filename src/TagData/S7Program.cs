/*
 * Analyses the program selected in an opened STEP7 project: walks its symbol table and then the
 * symbols of each of its data blocks through AGL_APIs. Each symbol that is a data address becomes
 * a tag, its 8 address bytes (the address text in the tag file's own notation, converted by
 * SIE_MPID_TagFile.TagStringToAddressInfo) and, for a text STRING[n], one shared data type
 * STRING_n, all kept in an AnalyzeList. Blocks, unknown types, peripheral areas and areas that
 * the tag file's series lacks are left out, and so is a text at an odd byte offset, which also
 * sets STRING_ODD_ERROR. Count and MaxCount let a progress dialog follow the walk.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.Drivers.SIE_MPID.TagData
{
	/// <summary>
	/// Analysis of one program of a STEP7 project.
	/// </summary>
	public class S7Program : AnalyzeMode, ICounterOwner
	{
		/// <summary>
		/// STEP7 elementary types and the base types they become: S5TIME and DATE are 16-bit
		/// words, TIME is a signed and TIME_OF_DAY an unsigned 32-bit count of milliseconds.
		/// </summary>
		private static readonly string[] S7_TYPES = {
			"BOOL", "BYTE", "CHAR", "WORD", "INT", "S5TIME", "DATE",
			"DWORD", "DINT", "REAL", "TIME", "TIME_OF_DAY", "TIMER", "COUNTER" };
		private static readonly TagDataType.TypeID[] BASE_TYPES = {
			TagDataType.TypeID.BOOL, TagDataType.TypeID.BYTE, TagDataType.TypeID.CHAR,
			TagDataType.TypeID.WORD, TagDataType.TypeID.INT, TagDataType.TypeID.WORD, TagDataType.TypeID.WORD,
			TagDataType.TypeID.DWORD, TagDataType.TypeID.DINT, TagDataType.TypeID.REAL,
			TagDataType.TypeID.DINT, TagDataType.TypeID.DWORD, TagDataType.TypeID.TIMER, TagDataType.TypeID.COUNTER };
		/// <summary>
		/// Width letter of each entry of S7_TYPES in an address text (X: bit; none for timers and
		/// counters, whose area gives the width).
		/// </summary>
		private const string WIDTHS = "XBBWWWWDDDDD  ";

		/// <summary>
		/// Areas of a symbol-table address by English and German mnemonic; V is the S7-200's
		/// variable memory.
		/// </summary>
		private static readonly Hashtable MNEMONICS = new Hashtable {
			{ "I", SIE_MPID_TagFile.AREA_I }, { "E", SIE_MPID_TagFile.AREA_I },
			{ "Q", SIE_MPID_TagFile.AREA_Q }, { "A", SIE_MPID_TagFile.AREA_Q },
			{ "M", SIE_MPID_TagFile.AREA_M }, { "T", SIE_MPID_TagFile.AREA_T },
			{ "C", SIE_MPID_TagFile.AREA_C }, { "Z", SIE_MPID_TagFile.AREA_C },
			{ "V", SIE_MPID_TagFile.AREA_V } };

		/// <summary>
		/// A symbol-table address: area letters, an optional width letter, the number, the bit.
		/// </summary>
		private static readonly Regex ADDRESS = new Regex(@"^([A-Z]+?)[BWD]?\s*(\d{1,5})(?:\.([0-7]))?$");
		/// <summary>
		/// A text type; without a length it holds 254 characters.
		/// </summary>
		private static readonly Regex STRING_TYPE = new Regex(@"^STRING\s*(?:\[\s*(\d{1,4})\s*\])?$");

		private int					_ProjHandle;
		private SIE_MPID_TagFile	_File;
		private ImportLog			_Log;
		private AnalyzeList			_AnalyzeList	= new AnalyzeList();
		private int					_Count;
		private int					_MaxCount;

		public event EventHandler	CountChanged;

		/// <summary>
		/// Analysis of the program selected on ProjHandle into tags for File; Log takes the
		/// symbols that are left out for a reason the user should know.
		/// </summary>
		public S7Program(int ProjHandle, SIE_MPID_TagFile File, ImportLog Log)
		{
			_ProjHandle	= ProjHandle;
			_File		= File;
			_Log		= Log;
		}

		public AnalyzeList AnalyzeList
		{
			get { return _AnalyzeList; }
		}

		/// <summary>
		/// Symbols walked so far.
		/// </summary>
		public int Count
		{
			get { return _Count; }
		}

		/// <summary>
		/// Symbols of the symbol table and of all data blocks.
		/// </summary>
		public int MaxCount
		{
			get { return _MaxCount; }
		}

		/// <summary>
		/// Walks the symbol table and the data blocks; SUCCESS, or the negative status of the
		/// first library call that fails.
		/// </summary>
		public int Analyze()
		{
			int	SymbolCount		= 0;
			int	DbSymbolCount	= 0;
			int	Status			= AGL_APIs.GetSymbolCount(_ProjHandle, ref SymbolCount);
			if (Status >= 0)
			{
				Status = AGL_APIs.GetDbSymbolCount(_ProjHandle, ref DbSymbolCount);
			}
			if (Status < 0)
			{
				return Status;
			}
			_MaxCount	= SymbolCount + DbSymbolCount;
			Status		= AnalyzeSymbolTable();
			return (Status < 0) ? Status : AnalyzeDataBlocks();
		}

		private int AnalyzeSymbolTable()
		{
			string	Address	= string.Empty;
			string	Symbol	= string.Empty;
			string	Comment	= string.Empty;
			int		Format	= 0;
			int		Status	= AGL_APIs.FindFirstSymbol(_ProjHandle, ref Address, ref Symbol, ref Comment, ref Format);
			while (Status == RETURN_CODE.SUCCESS)
			{
				// The walk gives no data type: the details come by the symbol's name.
				AGL_APIs.DATA_DBSYM40 Data = new AGL_APIs.DATA_DBSYM40();
				string Name = Symbol;
				Status = AGL_APIs.GetSymbolFromTextEx(_ProjHandle, ref Name, ref Data);
				if (Status < 0)
				{
					break;
				}
				Match Addr = ADDRESS.Match(Address.Trim().ToUpper());
				object Area = Addr.Success ? MNEMONICS[Addr.Groups[1].Value] : null;
				if (Area != null)
				{
					AddSymbol(Symbol, (int)Area, 0, int.Parse(Addr.Groups[2].Value),
						Addr.Groups[3].Success ? int.Parse(Addr.Groups[3].Value) : 0, Data.DataType, Comment);
				}
				Step();
				Status = AGL_APIs.FindNextSymbol(_ProjHandle, ref Address, ref Symbol, ref Comment, ref Format);
			}
			AGL_APIs.FindCloseSymbol(_ProjHandle);
			return (Status < 0) ? Status : RETURN_CODE.SUCCESS;
		}

		private int AnalyzeDataBlocks()
		{
			int DBCount = 0;
			int Status = AGL_APIs.ReadPrjDBCount(_ProjHandle, ref DBCount);
			ushort[] DBList = new ushort[Math.Max(DBCount, 0)];
			if (Status >= 0)
			{
				Status = AGL_APIs.ReadPrjDBList(_ProjHandle, DBList, DBList.Length);
			}
			for (int index = 0; index < DBList.Length && Status >= 0; index++)
			{
				AGL_APIs.DATA_DBSYM40 Data = new AGL_APIs.DATA_DBSYM40();
				string Filter = string.Empty;
				Status = AGL_APIs.FindFirstDbSymbolEx(_ProjHandle, DBList[index], ref Data, ref Filter);
				while (Status == RETURN_CODE.SUCCESS)
				{
					AddSymbol(string.Format("DB{0}.{1}", Data.DBNo, Data.Symbol), SIE_MPID_TagFile.AREA_DB,
						Data.DBNo, Data.Offset, Data.BitNo, Data.DataType, Data.Comment);
					Step();
					Status = AGL_APIs.FindNextDbSymbolEx(_ProjHandle, ref Data);
				}
				AGL_APIs.FindCloseDbSymbol(_ProjHandle);
			}
			return (Status < 0) ? Status : RETURN_CODE.SUCCESS;
		}

		/// <summary>
		/// Counts a walked symbol and tells the progress dialog.
		/// </summary>
		private void Step()
		{
			_Count++;
			if (CountChanged != null)
			{
				CountChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Adds a symbol as a tag with its address bytes when it is a data address of the tag
		/// file's series: in an S7-200 file the V area stands for DB 1, and other blocks are left
		/// out. The width comes from the data type, e.g. DB 3, offset 10, INT: "DB00003.DBW00010".
		/// </summary>
		private void AddSymbol(string Name, int Area, int DBNo, int Offset, int BitNo, string DataType, string Comment)
		{
			ushort Model = _File.Model;
			if (Area == SIE_MPID_TagFile.AREA_DB && (Model & (ushort)SIE_MPID_TagFile.ModelMask.S7_200) != 0)
			{
				Area = (DBNo == 1) ? SIE_MPID_TagFile.AREA_V : -1;
			}
			string AreaName = SIE_MPID_TagFile.AreaName(Model, Area);
			string TypeText = (DataType == null) ? string.Empty : DataType.Trim().ToUpper();
			Match Text = STRING_TYPE.Match(TypeText);
			int TypeIndex = Array.IndexOf(S7_TYPES, TypeText);
			int Length = !Text.Success ? 0 : Text.Groups[1].Success ? int.Parse(Text.Groups[1].Value) : 254;
			if (Length * 8 + 16 > _File.NewTagDataTypeHelper().GetMaxDataSize4String())
			{
				Length = 0;
			}
			TagDataType.TypeID ID = (TypeIndex >= 0) ? BASE_TYPES[TypeIndex] : TagDataType.TypeID.STRING;
			if (AreaName == null || (TypeIndex < 0 && Length == 0)
				|| (Area == SIE_MPID_TagFile.AREA_T) != (ID == TagDataType.TypeID.TIMER)
				|| (Area == SIE_MPID_TagFile.AREA_C) != (ID == TagDataType.TypeID.COUNTER))
			{
				return;
			}
			if (Length > 0 && (Offset % 2) != 0)
			{
				// A text must start on a word boundary.
				_Mode |= AnalyzeMode.MODE.STRING_ODD_ERROR;
				if (_Log != null)
				{
					_Log.AddLog(string.Format("{0}: the text at the odd byte offset {1} is left out.", Name, Offset));
				}
				return;
			}

			bool IsBit = (ID == TagDataType.TypeID.BOOL);
			string Width = (Length > 0) ? "B" : WIDTHS.Substring(TypeIndex, 1);
			string Address;
			if (Area == SIE_MPID_TagFile.AREA_DB)
			{
				Address = string.Format("{0}{1:00000}.DB{2}{3:00000}", AreaName, DBNo, Width, Offset);
			}
			else
			{
				Address = string.Format("{0}{1}{2:00000}", AreaName, IsBit ? "" : Width.Trim(), Offset);
			}
			if (IsBit)
			{
				Address += "." + BitNo;
			}
			byte[] Info;
			if (_File.TagStringToAddressInfo(Model, Address, out Info, IsBit) != 0)
			{
				return;
			}

			SIE_MPID_TagInfo Tag = new SIE_MPID_TagInfo(_File.UseUnicode);
			Tag.Name		= Name;
			Tag.Type		= (uint)ID;
			Tag.TypeName	= (Length > 0) ? GetStringType(Length).Name : TagDataType.GetTypeName(ID);
			Tag.Comment		= (Comment == null) ? string.Empty : Comment;
			Tag.SetCommentFlag();
			Tag.Info1		= (uint)_AnalyzeList.AddAddrInfo(Info);
			_AnalyzeList.AddTag(Tag);
		}

		/// <summary>
		/// The text type STRING_n that all texts of n characters share, added on first use.
		/// </summary>
		private TagDataType GetStringType(int Length)
		{
			string Name = string.Format("{0}_{1}", TagDataType.GetTypeName(TagDataType.TypeID.STRING), Length);
			TagDataType Type = _AnalyzeList.GetDataTypeByName(Name);
			if (Type == null)
			{
				Type			= _File.NewTagDataTypeHelper();
				Type.Type		= (uint)TagDataType.TypeID.STRING;
				Type.DataSize	= (uint)(Length * 8 + 16);
				Type.Name		= Name;
				_AnalyzeList.AddDataType(Type);
			}
			return Type;
		}
	}
}
