/*
 * Imports tag information from a controller engineering project through a licensed native library.
 * AGL_APIs declares the native entry points and wraps each one so that any thrown exception
 * becomes RETURN_CODE.ERROR, so callers only ever see integer status codes. S7Project activates
 * the library, checks its serial number and opens a project to get a handle. It then lets the user
 * pick one of the project's programs and hands the handle to S7Program for analysis while a
 * progress dialog is shown. Calls run in the order constructor, Open, Analyze, then Close, and
 * results come back through AnalyzeList, which keeps separate lists of data types, tags and
 * address entries.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Form;
using BradeVel.Drivers.SIE_MPID.TagData.Form;

namespace BradeVel.Drivers.SIE_MPID.TagData
{
	#region AGL_APIs
	/// <summary>
	/// 返り値。
	/// </summary>
	public class RETURN_CODE
	{
		/// <summary>
		/// SUCCESS and CANCEL are outcomes, and the negative codes are failures; S7Project.Analyze
		/// folds every negative status into ERROR and passes CANCEL through.
		/// </summary>
		public const int SUCCESS	= 0;
		public const int CANCEL		= 1;
		public const int ERROR		= -1;
		/// <summary>
		/// Returned only by AGL_APIs.Active, the one wrapper that tells a missing library apart
		/// from other failures.
		/// </summary>
		public const int DLL_NOT_FOUND	= -2;
	}
		
	/// <summary>
	/// 外部関数。
	/// </summary>
	public class ExternalDLL
	{
		/// <summary>
		/// Every DllImport below names this library, so a missing library surfaces on the first
		/// call as DllNotFoundException, which the wrappers catch.
		/// </summary>
		public const string DllName = "AGLink40";
		public const string ActivationKey = "YOUR-ACTIVATION-KEY";
		/// <summary>
		/// S7Project.Initialize compares this with the serial number the library reports, and any
		/// other value makes initialisation fail.
		/// </summary>
		public const int SerialNo = 72144;
	}

	/// <summary>
	/// 外部関数。
	/// </summary>
	public class AGL_APIs
	{
		//-----------------------------------
		// ＤＬＬ、ライセンス
		//-----------------------------------
		[DllImport(ExternalDLL.DllName)]
		public static extern void AGL_Activate(string ActivationKey);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGL_GetSerialNumber();

		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_OpenProject(
										string Project,ref int ProjHandle);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_CloseProject(
				int ProjHandle);

		// プログラム参照系関数
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_GetProgramCount(
						int ProjHandle,ref int ProgCnt);
		/// <summary>
		/// FindFirstProgram, FindNextProgram and FindCloseProgram form one enumeration per handle,
		/// with the native side writing each program name into the caller's StringBuilder.
		/// </summary>
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindFirstProgram(
						int ProjHandle,StringBuilder program);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindNextProgram(
						int ProjHandle,StringBuilder program);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindCloseProgram(
						int ProjHandle);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_SelectProgram(
						int ProjHandle,string program);

		
		// シンボル参照系関数
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_GetSymbolCount(
						int ProjHandle, ref int SymbolCount);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_GetSymbolFromTextEx(
						int ProjHandle, StringBuilder text,
						ref DATA_DBSYM40 Buff);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindFirstSymbol(
						int ProjHandle, 	StringBuilder Address,
						StringBuilder Symbol, StringBuilder Comment,
						ref int Format);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindNextSymbol(
						int ProjHandle, 	StringBuilder Address,
						StringBuilder Symbol, StringBuilder Comment, 
						ref int Format);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindCloseSymbol(
						int ProjHandle);

		// データブロック参照系関数
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_ReadPrjDBCount(
					int ProjHandle, ref int DBCount);
		/// <summary>
		/// The caller allocates DBList with DBCount entries, and the library fills in the block
		/// numbers.
		/// </summary>
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_ReadPrjDBList(
					int ProjHandle, ushort[] DBList, int DBCount);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_GetDbSymbolCount(
					int ProjHandle, int DBNo,
					ref int DBSymbolCount);
		/// <summary>
		/// Starts a per-block symbol enumeration whose Next and Close calls must use the same
		/// handle.
		/// </summary>
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindFirstDbSymbolEx(
					int ProjHandle, int DBNo, 
					ref DATA_DBSYM40 Buff,
					StringBuilder Filter);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindNextDbSymbolEx(
					int ProjHandle, ref DATA_DBSYM40 Buff);
		[DllImport(ExternalDLL.DllName)]
		public static extern int AGLSym_FindCloseDbSymbol(
					int ProjHandle);

		//-----------------------------------
		// ＤＬＬ、ライセンス
		//-----------------------------------
		public static int Active()
		{
			// Activation returns nothing, so it counts as a success unless the call throws.
			int Status = 0;
			try {
				AGL_Activate(ExternalDLL.ActivationKey);
			}
			catch(Exception ex) {
				// A DllNotFoundException is reported separately as DLL_NOT_FOUND, while every
				// other exception, such as a missing entry point, becomes ERROR.
				if(ex is System.DllNotFoundException) {
					Status = RETURN_CODE.DLL_NOT_FOUND;
				}
				else {
					Status = RETURN_CODE.ERROR;
				}
			}

			return Status;
		}

		public static int GetSerialNumber()
		{
			int Status = -1;
			// On failure this returns ERROR (-1), which does not equal ExternalDLL.SerialNo and so
			// fails the check in Initialize.
			try {	 Status = AGL_GetSerialNumber(); }
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}
		
		public static int OpenProject(string Project, ref int ProjHandle)
		{
			int Status = 0;
			try {
				 // On success the library writes the project handle into ProjHandle, and its
				 // status is passed through unchanged.
				 Status = AGLSym_OpenProject(Project, ref ProjHandle); }
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int CloseProject(int ProjHandle)
		{
			int Status = 0;
			try {	 Status = AGLSym_CloseProject(ProjHandle); }
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		//-----------------------------------
		// プログラム参照系関数
		//-----------------------------------
		public static int GetProgramCount(int ProjHandle,ref int ProgCnt)
		{
			int Status = 0;
			try {
				Status = AGLSym_GetProgramCount(ProjHandle,ref ProgCnt); }
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int FindFirstProgram(int ProjHandle, 
						ref string program)
		{
			int Status = 0;
			try {
				// The program name is read from a 128-character buffer and copied out even when
				// the status is not SUCCESS.
				StringBuilder buff = new StringBuilder(128);
				Status = AGLSym_FindFirstProgram(ProjHandle, buff);
				program = buff.ToString();
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}
		public static int FindNextProgram(int ProjHandle, 
							ref string program)
		{
			int Status = 0;
			try {
				StringBuilder buff = new StringBuilder(128);
				Status = AGLSym_FindNextProgram(ProjHandle, buff);
				program = buff.ToString();
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int FindCloseProgram(int ProjHandle)
		{
			int Status = 0;
			try {	 Status = AGLSym_FindCloseProgram(ProjHandle); }
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int SelectProgram(int ProjHandle, string program)
		{
			int Status = 0;
			try {	 Status = AGLSym_SelectProgram(ProjHandle, program); }
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		//---------------------------------------
		// シンボル参照系関数
		//---------------------------------------
		public static int GetSymbolCount( int ProjHandle, ref int SymbolCount)
		{
			int Status = 0;
			try { Status = AGLSym_GetSymbolCount(ProjHandle, ref SymbolCount);}
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int GetSymbolFromTextEx( int ProjHandle,
			ref string text, ref DATA_DBSYM40 Buff)
		{
			int Status = 0;
			try {
				StringBuilder buff = new StringBuilder(text);
				Status = AGLSym_GetSymbolFromTextEx(ProjHandle, buff, ref Buff);
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int FindFirstSymbol( int ProjHandle, ref string Address,
									ref string Symbol, ref string Comment,
									ref int Format)
		{
			int Status = 0;
			try {
				// Buffer capacities of 40, 256 and 84 characters match the Address, Symbol and
				// Comment fields of DATA_DBSYM40.
				StringBuilder buff_A = new StringBuilder(40);
				StringBuilder buff_S = new StringBuilder(256 );
				StringBuilder buff_C = new StringBuilder(84);
				Status = AGLSym_FindFirstSymbol(ProjHandle, buff_A, 
									buff_S, buff_C, ref Format);
				Address = buff_A.ToString();
				Symbol = buff_S.ToString();
				Comment = buff_C.ToString();
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int FindNextSymbol( int ProjHandle, ref string Address,
								ref string Symbol, ref string Comment,
								ref int Format)
		{
			int Status = 0;
			try {
				StringBuilder buff_A = new StringBuilder(40);
				StringBuilder buff_S = new StringBuilder(256 );
				StringBuilder buff_C = new StringBuilder(84);
				Status = AGLSym_FindNextSymbol(ProjHandle, buff_A, 
											buff_S, buff_C, ref Format);
				Address = buff_A.ToString();
				Symbol = buff_S.ToString();
				Comment = buff_C.ToString();
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}
		public static int FindCloseSymbol(int ProjHandle)
		{
			int Status = 0;
			try { Status = AGLSym_FindCloseSymbol(ProjHandle); }
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		//---------------------------------------
		// データブロック参照系関数
		//---------------------------------------
		public static int ReadPrjDBCount(int ProjHandle, ref int DBCount)
		{
			int Status = 0;
			try {
				Status = AGLSym_ReadPrjDBCount(ProjHandle, ref DBCount);
			}
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int ReadPrjDBList(int ProjHandle, 
					ushort[] DBList, int DBCount)
		{
			int Status = 0;
			try {
				Status = AGLSym_ReadPrjDBList(ProjHandle, DBList, DBCount);
			}
			catch {	 Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int GetDbSymbolCount(int ProjHandle, int DBNo,
									ref int DBSymbolCount)
		{
			int Status = 0;
			try {
				Status = AGLSym_GetDbSymbolCount(ProjHandle, DBNo,
														ref DBSymbolCount);
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}

		/// <summary>
		/// Totals the symbol counts of all data blocks in the project by reading how many blocks
		/// exist, fetching their numbers and adding each block's count; for example, blocks 1 and 5
		/// with 3 and 7 symbols give 10.
		/// </summary>
		public static int GetDbSymbolCount(int ProjHandle,ref int DBSymbolCount)
		{
			int		Status	= 0;
			int		dbcnt	= 0;
			Status	= ReadPrjDBCount(ProjHandle, ref dbcnt);
			// The first failing step returns its status at once, and a failure inside the loop
			// leaves DBSymbolCount holding the partial sum.
			if (Status != 0) {	return Status;	}
			// With no data blocks, DBSymbolCount is left as the caller passed it, since it is only
			// reset to zero inside this branch.
			if (dbcnt > 0) {
				ushort[] dblst = new ushort[dbcnt];
				Status	= ReadPrjDBList(ProjHandle, dblst, dblst.Length);
				if (Status != 0) {	return Status;	}
				DBSymbolCount = 0;
				for(int i=0; i < dbcnt; i++) {
					int dbsym_cnt = 0;
					// Calls the per-block overload above, with the block number widened from
					// ushort to int.
					Status	= GetDbSymbolCount(ProjHandle, dblst[i], ref dbsym_cnt);
					if (Status != 0) {	return Status;	}
					DBSymbolCount += dbsym_cnt;
				}
			}
			return 0;
		}

		public static int FindFirstDbSymbolEx(int ProjHandle, int DBNo,
					ref DATA_DBSYM40 Buff, ref string Filter)
		{
			int Status = 0;
			try {
				// The caller's filter goes to the library in a 256-character buffer, and is read
				// back from it after the first match.
				StringBuilder buff = new StringBuilder(Filter, 256);
				Status = AGLSym_FindFirstDbSymbolEx(
										ProjHandle, DBNo, ref Buff, buff);
				Filter = buff.ToString();
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int FindNextDbSymbolEx(int ProjHandle,
												ref DATA_DBSYM40 Buff)
		{
			int Status = 0;
			try {
				// Continues the enumeration started by FindFirstDbSymbolEx, overwriting Buff with
				// the next symbol.
				Status = AGLSym_FindNextDbSymbolEx(ProjHandle, ref Buff);
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}

		public static int FindCloseDbSymbol(int ProjHandle)
		{
			int Status = 0;
			try {
				Status = AGLSym_FindCloseDbSymbol(ProjHandle);
			}
			catch { Status = RETURN_CODE.ERROR; }
			return Status;
		}
		
		//---------------------------------------
		// 構造体定義
		//---------------------------------------
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 2)]
		public struct DATA_DBSYM40
		{
			/// <summary>
			/// Field order, the fixed ANSI string sizes and Pack = 2 define the byte layout the
			/// library writes into, so changing any of them shifts every field that follows.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=40)]
			public string Address;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=256)]
			public string Symbol;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=84)]
			public string Comment;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=16)]
			public string DataType;
			public int Format;
			public ushort DBNo;		//DBｼﾝﾎﾞﾙの場合はDBﾅﾝﾊﾞｰ
			public ushort Offset;
			public ushort BitNo;	//下位(0-7)ﾋﾞｯﾄ
			public ushort Size;
		};
	}
	#endregion

	#region S7Project
	/// <summary>
	/// シンボルファイル解析クラス
	/// </summary>
	public class S7Project
	{
		/// <summary>
		/// ログ情報
		/// </summary>
		private ImportLog						_Log;
		/// <summary>
		/// 初期化。
		/// </summary>
		private bool							_IsInit;
		/// <summary>
		/// プロジェクトのハンドル。
		/// </summary>
		private int								_ProjHandle;
		/// <summary>
		/// Ｓ７プログラムクラス。
		/// </summary>
		private S7Program						_S7Program;
		/// <summary>
		/// 解析対象のタグファイル
		/// </summary>
		private	SIE_MPID_TagFile						_TagFile;
		/// <summary>
		/// 進捗表示ダイアログ
		/// </summary>
		private TagDataProgressForm				_ProgressDlg;

		/// <summary>
		/// シンボルファイル解析クラスのコンストラクタ
		/// </summary>
		/// <param name="progDlg">進捗表示ダイアログ</param>
		/// <param name="File">タグファイル</param>
		/// <param name="Log">ログ情報</param>
		public S7Project(TagDataProgressForm progDlg, SIE_MPID_TagFile File, ImportLog Log)
		{
			_ProgressDlg	= progDlg;
			_TagFile		= File;
			_Log			= Log;
			// Activation is attempted at construction, and if it fails Open tries it again, so the
			// object is still created when the library is missing.
			_IsInit			= (Initialize() == 0);
			_ProjHandle		= 0;
			_S7Program		= null;
		}

		/// <summary>
		/// ログ情報を返すメソッド
		/// </summary>
		/// <returns>ログ情報</returns>
		public ImportLog GetLog()
		{
			return _Log;
		}

		/// <summary>
		/// アナライズされた情報を返すプロパティ
		/// </summary>
		public AnalyzeList AnalyzeList
		{
			get
			{
				// Until Analyze has created a program, this returns a new empty AnalyzeList, so
				// callers never get null, but anything added to that temporary list is not kept.
				if( _S7Program == null ) {
					return new AnalyzeList();
				}else{
					return _S7Program.AnalyzeList;
				}
			}
		}

		/// <summary>
		/// ＤＬＬを有効化し、シリアル番号を確認する。
		/// </summary>
		/// <returns>返り値</returns>
		protected int Initialize()
		{
			int Status = RETURN_CODE.ERROR;
			// The serial number is checked only after activation succeeds; otherwise the
			// activation status, ERROR or DLL_NOT_FOUND, is returned.
			Status = AGL_APIs.Active();
			if (Status == RETURN_CODE.SUCCESS) {
				if (ExternalDLL.SerialNo == AGL_APIs.GetSerialNumber()) {
					Status = RETURN_CODE.SUCCESS;
				} else {
					Status = RETURN_CODE.ERROR;
				}
			}
			return Status;
		}

		/// <summary>
		/// プロジェクトを開く。
		/// </summary>
		/// <param name="filepath">プロジェクトのパス</param>
		/// <returns>返り値</returns>
		public int Open(string filepath)
		{
			// While activation has not succeeded at construction, each Open tries it again and
			// returns its status, so DLL_NOT_FOUND stays distinct from ERROR.
			if (!_IsInit) {
				int InitStatus = Initialize();
				if (InitStatus != RETURN_CODE.SUCCESS) {
					return InitStatus;
				}
			}
			// Any non-success status from the library is reported as ERROR, and the handle written
			// here is the one all later calls use.
			if (AGL_APIs.OpenProject(filepath, ref _ProjHandle) != RETURN_CODE.SUCCESS) {
				return RETURN_CODE.ERROR;
			}
			return RETURN_CODE.SUCCESS;
		}

		/// <summary>
		/// 解析するプログラムを選択する。
		/// </summary>
		/// <param name="SelectedProgram">選択されたプログラム</param>
		/// <returns>返り値</returns>
		public int FindProgram(ref string SelectedProgram)
		{
			string		program		= string.Empty;
			int			Status		= RETURN_CODE.ERROR;
			ArrayList	programs	= new ArrayList();

			// Enumeration stops at the first non-success status, and FindCloseProgram then runs in
			// every case to end it.
			Status = AGL_APIs.FindFirstProgram(_ProjHandle, ref program);
			while (Status == RETURN_CODE.SUCCESS) {
				programs.Add(program);
				Status = AGL_APIs.FindNextProgram(_ProjHandle, ref program);
			}
			AGL_APIs.FindCloseProgram(_ProjHandle);

			// With several programs the user picks one in a dialog owned by the progress dialog's
			// owner, a single program is taken without asking, and no programs yields CANCEL.
			if (programs.Count > 1) {
				using (SIE_MPID_SelectProgramForm Dialog = new SIE_MPID_SelectProgramForm((string[])programs.ToArray(typeof(string)))) {
					if (Dialog.ShowDialog(_ProgressDlg.Owner) != DialogResult.OK) {
						return RETURN_CODE.CANCEL;
					}
					SelectedProgram = Dialog.SelectedProgram;
				}
			} else if (programs.Count == 1) {
				SelectedProgram = programs[0].ToString();
			} else {
				return RETURN_CODE.CANCEL;
			}
			return RETURN_CODE.SUCCESS;
		}

		/// <summary>
		/// プロジェクトを閉じる。
		/// </summary>
		/// <returns>返り値</returns>
		public int Close()
		{
			// The handle is reset to 0 whatever the library returns.
			int Status = AGL_APIs.CloseProject(_ProjHandle);
			_ProjHandle = 0;
			return Status;
		}


		/// <summary>
		/// プログラム数を取得する。
		/// </summary>
		/// <param name="ProgramCount">プログラム数</param>
		/// <returns>返り値</returns>
		public int GetProgramCount(ref int ProgramCount)
		{
			return AGL_APIs.GetProgramCount(_ProjHandle, ref ProgramCount);
		}

		/// <summary>
		/// 選択されたプログラムを解析する。
		/// </summary>
		/// <returns>返り値</returns>
		public int Analyze()
		{
			int		Status	= RETURN_CODE.ERROR;
			string	program	= string.Empty;

			Status = FindProgram(ref program);
			if (Status != RETURN_CODE.SUCCESS) {
				// CANCEL (1) is passed back as it is, while any negative code is reported as
				// ERROR.
				if (Status < 0) {
					Status = RETURN_CODE.ERROR;
				}
				return Status;
			}

			if (AGL_APIs.SelectProgram(_ProjHandle, program) != RETURN_CODE.SUCCESS) {
				return RETURN_CODE.ERROR;
			}
			// A new S7Program replaces any previous one, so AnalyzeList reflects only the latest
			// run.
			_S7Program = new S7Program(_ProjHandle, _TagFile, _Log);
			// The program is set as the dialog's counter owner before the dialog is shown
			// modelessly, and the dialog is closed once analysis returns.
			_ProgressDlg.SetCounterOwner(_S7Program);
			_ProgressDlg.Show();
			Status = _S7Program.Analyze();
			_ProgressDlg.Close();
			return Status;
		}
	}
	#endregion
	#region AnalyzeList
	/// <summary>
	/// 解析結果のリスト
	/// </summary>
	public class AnalyzeList
	{
		/// <summary>
		/// リストの種類
		/// </summary>
		public enum ListType : int { DataType = 0, Tag, AddrInfo, DataCount };

		/// <summary>
		/// Holds one list per ListType value; DataCount is the number of lists rather than a list
		/// itself, so the array holds three entries.
		/// </summary>
		private ArrayList[]		_DataLists;

		public AnalyzeList()
		{
			int count		= (int)AnalyzeList.ListType.DataCount;

			_DataLists		= new ArrayList[count];
			for( int index = 0; index < count; index ++ ) {
				_DataLists[index]	= new ArrayList();
			}
		}

		public void GetAnalyzeData(out ArrayList DataTypeList, out ArrayList TagList, out ArrayList AddrInfoList)
		{
			DataTypeList		= GetArrayList( AnalyzeList.ListType.DataType );
			TagList				= GetArrayList( AnalyzeList.ListType.Tag );
			AddrInfoList		= GetArrayList( AnalyzeList.ListType.AddrInfo );
		}

		public TagDataType GetDataTypeByName(string DataTypeName)
		{
			TagDataType	DataType = null;
			object TypeList = GetArrayList(AnalyzeList.ListType.DataType);

			// If the data-type list is a TagDataList, lookup goes through its name indexer;
			// otherwise the first type whose Name matches is returned, or null if none does.
			if (TypeList is TagDataList) {
				return ( (TagDataList)TypeList )[DataTypeName];
			}

			foreach (TagDataType Type in (ArrayList)TypeList) {	
				if( Type.Name == DataTypeName) {
					DataType	= Type;
					break;
				}
			}
			return DataType;
		}

		public byte[] GetAddressInfo( uint index )
		{
			// Always returns a new 8-byte array, and an index at or past the count, such as 2 with
			// two entries, yields eight zero bytes rather than an error.
			byte[]	Info	= new byte[ 8 ];
			ArrayList	AddrList	= GetArrayList( AnalyzeList.ListType.AddrInfo );
			if( index < AddrList.Count ) {
				// Only the first 8 bytes of the stored entry are copied, so each entry must hold
				// at least 8 bytes or Array.Copy throws.
				Array.Copy( (byte[])AddrList[ (int)index ], Info, Info.Length );
			}
			return Info;
		}

		/// <summary>
		/// Returns the zero-based position where the type was appended; duplicates are not rejected
		/// here, and ContainsDataType is the check for an existing entry.
		/// </summary>
		public int AddDataType(TagDataType type)
		{
			return ( AddData( AnalyzeList.ListType.DataType, type ) );
		}

		public int AddTag(TagInfo tag)
		{
			return ( AddData( AnalyzeList.ListType.Tag, tag ) );
		}

		public int AddAddrInfo( byte[] DevItem )
		{
			return ( AddData( AnalyzeList.ListType.AddrInfo, DevItem ) );
		}
		public bool ContainsDataType(TagDataType type)
		{
			// ArrayList.Contains compares entries with Equals, so matching follows TagDataType's
			// equality.
			return GetArrayList( AnalyzeList.ListType.DataType ).Contains( type );
		}

		private ArrayList GetArrayList(AnalyzeList.ListType type)
		{
			ArrayList	ArList		= null;
			// A type outside DataType through AddrInfo, including DataCount itself, gets a fresh
			// empty list, so reads find nothing and additions through AddData are discarded.
			if( ( AnalyzeList.ListType.DataType <= type ) && ( type < AnalyzeList.ListType.DataCount ) ) {
				ArList		= _DataLists[ (int)type ];
			}
			if( ArList == null ) {
				return new ArrayList();
			}
			return ArList;
		}

		private IEnumerator GetEnumerator(AnalyzeList.ListType type)
		{
			return GetArrayList( type ).GetEnumerator();
		}

		private int AddData(AnalyzeList.ListType type, object data)
		{
			return GetArrayList( type ).Add( data );
		}

		public bool ContainsData( AnalyzeList.ListType type, object data )
		{
			return GetArrayList( type ).Contains( data );
		}
	}
	#endregion
	#region AnalyzeMode
	/// <summary>
	/// 解析モード
	/// </summary>
	public class AnalyzeMode
	{
		/// <summary>
		/// ALL_OK is zero and STRING_ODD_ERROR is bit 0x01, so ALL_OK means no bit is set.
		/// </summary>
		public enum MODE : uint { ALL_OK = 0x00, STRING_ODD_ERROR = 0x01 };

		/// <summary>
		/// Can be read from outside only through Mode; only this class and its subclasses can
		/// change it.
		/// </summary>
		protected AnalyzeMode.MODE	_Mode;

		public virtual AnalyzeMode.MODE Mode
		{
			get
			{
				return _Mode;
			}
		}

		/// <summary>
		/// Starts with no bit set.
		/// </summary>
		public AnalyzeMode()
		{
			_Mode	= AnalyzeMode.MODE.ALL_OK;
		}

	}
	#endregion
}
