/*
 * Holds this driver's tag data, producing its own tag file type and tracking whether another tag
 * file still fits. Each UpdateMaxSize call refreshes the base size figures and then recomputes the
 * room flag. The selection control checks that flag before offering a new file, so it is only
 * current after that method has run.
 */
using BradeVel.BaseClasses;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.PlcList;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.BaseClasses.EditDriver.TagData.Note;

namespace BradeVel.Drivers.SIE_MPID.TagData
{
	/// <summary>
	/// SIE_MPID_DriverTagData の概要の説明です。
	/// </summary>
	public class SIE_MPID_DriverTagData : DriverTagData
	{

		/// <summary>
		/// １スコープあたりのサイズ
		/// </summary>
		private const	int		SIZEOFONESCOPE	= 0;

		/// <summary>
		/// タグファイルを新規作成可能かを返すフラグ
		/// </summary>
		private bool			m_SufficientRoomForNewFile;

		/// <summary>
		/// 現在のデータサイズに合わせてタグファイルを新規作成可能かを返すプロパティ
		/// </summary>
		public	bool			SufficientRoomForNewFile
		{
			// Stays false until UpdateMaxSize has run at least once, since the field starts at its
			// default.
			get{ return m_SufficientRoomForNewFile; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="MyPlcCode">機器コード</param>
		/// <param name="UseUnicode">テキストバイナリ共通フォーマット</param>
		/// <param name="dp">ドライバプロパティ</param>
		public SIE_MPID_DriverTagData(uint			MyPlcCode,
										bool		UseUnicode,
										DriverProperty dp
										) :
									   base(MyPlcCode, UseUnicode, dp)
		{
			// Bit 0 is left out of the model mask; it is the bit filled from the device type when
			// a tag file is initialised.
			_ModelMasking			= 0xFFFE;
		}

		/// <summary>
		/// 新しいタグファイルを作成するメソッド（この部分をオーバーライドする事）
		/// </summary>
		/// <returns>タグファイル</returns>
		public override TagFile		NewTagFileHelper()
		{
			// Returns the driver-specific tag file, carrying the Unicode setting passed to the
			// constructor.
			return( new SIE_MPID_TagFile(_UseUnicode) );
		}

		/// <summary>
		/// 最大サイズを更新し、かつ、残りのサイズのルームを確認するメソッド
		/// （オーバーライドして使用する）
		/// </summary>
		public override void UpdateMaxSize()
		{
			// The base call runs first because the free-room test uses the MaxSize and Size it
			// refreshes, and the flag is set both ways each time: MaxSize 1000 with Size 900
			// leaves 100, below 168, so it becomes false, while Size 800 leaves 200 and makes it
			// true.
			base.UpdateMaxSize();

			// 新規ファイル分の空きサイズ（168）が足りない時にのみフラグを落とす
			m_SufficientRoomForNewFile = Size <= MaxSize && (MaxSize - Size) >= TagFile.HEADER_SIZE;
		}

	}
}
