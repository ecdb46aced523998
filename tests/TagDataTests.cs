/*
 * The tag data model: address text <-> address bytes, XML tag data files and the room left for a
 * new tag file.
 */
using System;
using System.IO;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.Drivers.SIE_MPID.TagData;
using Xunit;

namespace BradeVel.Drivers.SIE_MPID.Tests
{
	/// <summary>
	/// Each test works in its own temporary folder, so saved and imported files never clash.
	/// </summary>
	public class TagDataTests
	{
		/// <summary>
		/// The GUID in "N" format gives 32 hex digits with no hyphens; the folder is not deleted
		/// afterwards.
		/// </summary>
		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "sie_mpid_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Theory]
		// model: 0 S7-300/400 English, 1 German, 2 S7-200 English, 3 S7-200 German
		[InlineData(0, "I00000.1;QB00002;MW00010;MD00004;T00005;C00003;DB00003.DBX00010.3;DB00003.DBW00010;DB65535.DBD00000")]
		[InlineData(1, "E00000.1;AB00002;MW00010;ED00004;T00005;Z00003;DB00003.DBB00010")]
		[InlineData(2, "V00010.7;VB00020;VW00010;VD00004;Q00001.0;C00003")]
		[InlineData(3, "A00001.0;EW00002;VD00004;Z00003")]
		public void AddressTextGoesToBytesAndBack(int model, string addresses)
		{
			SIE_MPID_TagFile file = new SIE_MPID_TagFile(false);
			foreach (string text in addresses.Split(';'))
			{
				// A dot marks a bit unless it only separates the DB number from its DB part, where
				// ".DBX" still means bit: "I00000.1" and "DB00003.DBX00010.3" are bits,
				// "DB00003.DBW00010" is not.
				bool forBit = text.Contains(".") && !text.Contains(".DB") || text.Contains(".DBX");
				byte[] bytes;
				string back;
				// Both conversions return 0 on success, and the rebuilt text must match the input
				// exactly, leading zeros included.
				Assert.Equal(0u, file.TagStringToAddressInfo((ushort)model, text, out bytes, forBit));
				Assert.Equal(0u, file.TAGAddressInfoToString((ushort)model, bytes, out back, forBit));
				Assert.Equal(text, back);
			}
		}

		[Fact]
		public void AddressBytesFollowTheirLayout()
		{
			byte[] bytes;
			new SIE_MPID_TagFile(false).TagStringToAddressInfo(0, "DB00003.DBW00010", out bytes, false);
			// The word offset 10 sits little-endian in bytes 4 and 5 and the DB number 3 in bytes
			// 6 and 7; in the bit address below, 258 is stored as 2, 1 and the bit number 6 goes
			// to byte 1.
			Assert.Equal(new byte[] { 2, 0, 0x00, 0x00, 10, 0, 3, 0 }, bytes);
			new SIE_MPID_TagFile(false).TagStringToAddressInfo(1, "A00258.6", out bytes, true);
			Assert.Equal(new byte[] { 0, 6, 0x81, 0x00, 2, 1, 0, 0 }, bytes);
		}

		[Theory]
		[InlineData(0, "X00001", false)]		// unknown area
		[InlineData(0, "E00000.1", true)]		// German area in an English file
		[InlineData(2, "DB00001.DBW00000", false)]	// no data blocks in S7-200
		[InlineData(0, "V00000.0", true)]		// no V area in S7-300/400
		[InlineData(0, "MW1O", false)]			// a number that isn't one
		[InlineData(0, "M00010", true)]			// bit missing for a bit type
		[InlineData(0, "M00010.8", true)]		// bit above 7
		[InlineData(0, "MW00010.1", false)]		// bit on a word
		[InlineData(0, "M00010.1", false)]		// bit address for a word type
		[InlineData(0, "DB00000.DBW00010", false)]	// DB number 0
		[InlineData(0, "DB00001.DBX00010", false)]	// DBX for a word type
		[InlineData(0, "MW65536", false)]		// beyond the address range
		public void TextThatIsNoAddressIsRefused(int model, string text, bool forBit)
		{
			byte[] bytes;
			// Any non-zero return counts as a refusal; which code comes back is not checked.
			Assert.NotEqual(0u, new SIE_MPID_TagFile(false).TagStringToAddressInfo((ushort)model, text, out bytes, forBit));
		}

		/// <summary>
		/// Builds "Line1" with a struct type Motor of two members and three tags, the last of which
		/// uses that type and carries one address per member in MemberAddressInfo.
		/// </summary>
		private static SIE_MPID_TagFile NewFile(ushort model)
		{
			SIE_MPID_TagFile file = new SIE_MPID_TagFile(false);
			file.Model = model;
			file.Name = "Line1";
			TagDataType udt = file.NewTagDataTypeHelper();
			udt.Type = (uint)TagDataType.TypeID.STRUCT;
			udt.Name = SIE_MPID_TagDataType.STRUCT_ARRAY_PREFIX + "Motor";
			udt.DataSize = 32;
			foreach (string[] m in new[] { new[] { "Run", "BOOL" }, new[] { "Speed", "INT" } })
			{
				TagInfo member = file.NewTagInfoHelper();
				member.Name = m[0];
				member.TypeName = m[1];
				udt.Members.Add(member);
			}
			file.AddTagDataType(udt, false);
			AddTag(file, "Start", "BOOL", "E00000.1", "start button");
			AddTag(file, "Speed", "INT", "MW00010", "");
			TagInfo motor = AddTag(file, "Motor1", udt.Name, "MW00020", "");
			// The "1" marks the member address to convert as a bit, so M00020.0 is a bit and
			// MW00022 a word.
			foreach (string[] m in new[] { new[] { "M00020.0", "1" }, new[] { "MW00022", "" } })
			{
				byte[] bytes;
				file.TagStringToAddressInfo(model, m[0], out bytes, m[1] == "1");
				motor.MemberAddressInfo.Add(bytes);
			}
			return file;
		}

		private static TagInfo AddTag(SIE_MPID_TagFile file, string name, string type, string address, string comment)
		{
			TagInfo tag = file.NewTagInfoHelper();
			tag.Name = name;
			tag.TypeName = type;
			tag.Comment = comment;
			tag.SetCommentFlag();
			byte[] bytes;
			// The address is parsed in the file's own model, as a bit only for BOOL tags; a
			// non-zero result here or from AddTag fails the test at once.
			Assert.Equal(0u, file.TagStringToAddressInfo(file.Model, address, out bytes, type == "BOOL"));
			Assert.Equal(0u, file.AddTag(tag, bytes, null));
			return tag;
		}

		[Fact]
		public void XmlTagDataFileIsWrittenCheckedAndReadBack()
		{
			string path = Path.Combine(NewFolder(), "line1.xml");
			// Model 0x13 is saved as S7-200 with German device names, so the tag address stays in
			// German notation.
			NewFile(0x13).Save(path);
			string xml = File.ReadAllText(path);
			Assert.Contains("<Address>E00000.1</Address>", xml);
			Assert.Contains("<Member2>", xml);
			Assert.Contains("<PLCType>S7-200</PLCType>", xml);
			Assert.Contains("<DeviceNames>German</DeviceNames>", xml);

			SIE_MPID_DriverProperty property = new SIE_MPID_DriverProperty(NewFolder());
			// Only the 0x23 importer accepts the file, although it was saved with 0x13, and the
			// imported file takes the importer's model.
			Assert.True(new SIE_MPID_TagImport(0x23, property).CanAnalyze(path));
			Assert.False(new SIE_MPID_TagImport(0x21, property).CanAnalyze(path));
			Assert.False(new SIE_MPID_TagImport(0x22, property).CanAnalyze(path));

			TagFile back = new SIE_MPID_TagImport(0x23, property).Import(path);
			Assert.Equal(0x23, back.Model);
			Assert.Equal("Line1", back.Name);
			Assert.Equal(new[] { "Start", "Speed", "Motor1" }, Array.ConvertAll(back.Tags.ToArray(), t => ((TagInfo)t).Name));
			Assert.Equal(new[] { "E00000.1", "MW00010", "MW00020" }, Array.ConvertAll(back.Tags.ToArray(), t => back.GetAddressText((TagInfo)t)));
			Assert.Equal("start button", ((TagInfo)back.Tags[0]).Comment);
			TagInfo motor = (TagInfo)back.Tags[2];
			// MW00022 is a word, so byte 0 is 2 and the offset 22 sits in byte 4.
			Assert.Equal(new byte[] { 2, 0, 0x82, 0, 22, 0, 0, 0 }, (byte[])motor.MemberAddressInfo[1]);

			// A file that names no Model is read in the notation of the importer's model.
			path = Path.Combine(NewFolder(), "german.xml");
			// The lower-case "s7-300/400" is still accepted as the PLC type.
			File.WriteAllText(path, "<GP-ProEx_TagData><TagFileInformation><Name>Press</Name><PLCType>s7-300/400</PLCType><DeviceNames>German</DeviceNames></TagFileInformation>"
				+ "<Tags><Tag><Name>Door</Name><Type>BOOL</Type><Address>E00003.1</Address></Tag><Tag><Name>Valve</Name><Type>WORD</Type><Address>AW00008</Address></Tag></Tags></GP-ProEx_TagData>");
			back = property.NewTagImport(0x11).Import(path);
			Assert.Equal(0x11, back.Model);
			Assert.Equal(new[] { "E00003.1", "AW00008" }, Array.ConvertAll(back.Tags.ToArray(), t => back.GetAddressText((TagInfo)t)));
		}

		[Fact]
		public void FilesThatAreNoTagDataOfTheModelAreRefused()
		{
			// Each file fails another way: no TagFileInformation, XML cut off mid-element, an
			// unsupported PLC type, and a file that does not exist; CanAnalyze returns false for
			// all four instead of throwing, and Import returns null.
			string folder = NewFolder();
			SIE_MPID_TagImport import = new SIE_MPID_TagImport(0x10, new SIE_MPID_DriverProperty(folder));
			string noInfo = Path.Combine(folder, "noinfo.xml");
			File.WriteAllText(noInfo, "<GP-ProEx_TagData><Tags/></GP-ProEx_TagData>");
			string broken = Path.Combine(folder, "broken.xml");
			File.WriteAllText(broken, "<GP-ProEx_TagData><TagFileInformation><PLCType>S7-300/400");
			string otherSeries = Path.Combine(folder, "other.xml");
			File.WriteAllText(otherSeries, "<GP-ProEx_TagData><TagFileInformation><PLCType>S7-1500</PLCType><DeviceNames>English</DeviceNames></TagFileInformation></GP-ProEx_TagData>");
			Assert.False(import.CanAnalyze(noInfo));
			Assert.False(import.CanAnalyze(broken));
			Assert.False(import.CanAnalyze(otherSeries));
			Assert.False(import.CanAnalyze(Path.Combine(folder, "missing.xml")));
			Assert.Null(import.Import(noInfo));
		}

		[Fact]
		public void RoomForANewFileNeeds168FreeBytes()
		{
			SIE_MPID_DriverProperty property = new SIE_MPID_DriverProperty(NewFolder());
			SIE_MPID_DriverTagData tagData = (SIE_MPID_DriverTagData)property.NewDriverTagDataHelper();
			TagFile file = tagData.NewTagFileHelper();
			file.Model = 0x10;
			tagData.SetTagFile(file);
			// Fills while at least 198 bytes stay free; the 30-byte margin leaves at least 168
			// free only as long as one such tag takes no more than 30 bytes, and the four-digit
			// counter keeps names distinct.
			for (int i = 0; property.TagDataMaxSize - file.GetSize() >= 168 + 30; i++)
				AddTag((SIE_MPID_TagFile)file, "T" + i.ToString("0000"), "INT", "MW00010", "");
			tagData.UpdateMaxSize();
			Assert.True(tagData.SufficientRoomForNewFile);
			// Continues until fewer than 168 bytes are free, numbering by the tag count so names
			// stay unique.
			while (property.TagDataMaxSize - file.GetSize() >= 168)
				AddTag((SIE_MPID_TagFile)file, "U" + file.Tags.Count.ToString("0000"), "INT", "MW00010", "");
			// The flag still reflects the last UpdateMaxSize call, so it stays true until the size
			// is recomputed.
			Assert.True(tagData.SufficientRoomForNewFile);
			tagData.UpdateMaxSize();
			Assert.False(tagData.SufficientRoomForNewFile);
		}
	}
}
