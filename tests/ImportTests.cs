/*
 * Import of tags from a STEP7 project: from the tag file dialog up to the licence check,
 * the analysis behind it (opened through AGL_APIs, analysed by S7Program) and its merge into a tag
 * file, the program choice, and the address rules that the analysis rests on. The projects are
 * stand-in files in data/ (format: stubs/AGLink40/AGLink40.c).
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.Drivers.SIE_MPID.TagData;
using BradeVel.Drivers.SIE_MPID.TagData.Form;
using Xunit;

namespace BradeVel.Drivers.SIE_MPID.Tests
{
	public class ImportTests
	{
		/// <summary>Name, data type and address text of each tag that program "Line 2" of step7.txt gives.</summary>
		private static readonly string[] LINE2 = {
			"Start BOOL I00000.1", "Valve WORD QW00004", "Speed INT MW00010", "RunTime DINT MD00020",
			"Delay TIMER T00005", "Parts COUNTER C00003", "DB1.Flag BOOL DB00001.DBX00000.3",
			"DB1.Level REAL DB00001.DBD00002", "DB1.Name STRING_20 DB00001.DBB00006",
			"DB1.Wait WORD DB00001.DBW00028", "DB2.Title STRING_20 DB00002.DBB00000", "DB2.Code CHAR DB00002.DBB00045" };

		/// <summary>The folder of the test build.</summary>
		private static readonly string Folder = Path.GetDirectoryName(typeof(ImportTests).Assembly.Location);

		private static string DataPath(string name)
		{
			return Path.Combine(Folder, "data", name);
		}

		private static string Message(string key)
		{
			return new ResourceManager("BradeVel.Drivers.SIE_MPID.String", typeof(S7Program).Assembly).GetString(key);
		}

		/// <summary>Opens a project, selects a program and analyses it for file.</summary>
		private static S7Program Analyze(string project, string program, SIE_MPID_TagFile file, ImportLog log)
		{
			int handle = 0;
			Assert.Equal(0, AGL_APIs.OpenProject(DataPath(project), ref handle));
			try
			{
				Assert.Equal(0, AGL_APIs.SelectProgram(handle, program));
				S7Program s7 = new S7Program(handle, file, log);
				Assert.Equal(0, s7.Analyze());
				return s7;
			}
			finally
			{
				AGL_APIs.CloseProject(handle);
			}
		}

		/// <summary>The tags are the expected ones, their bytes those of their address texts in the file's model.</summary>
		private static void AssertTags(SIE_MPID_TagFile file, S7Program program, params string[] expected)
		{
			ArrayList types, tags, addresses;
			program.AnalyzeList.GetAnalyzeData(out types, out tags, out addresses);
			Assert.Equal(expected.Length, tags.Count);
			for (int i = 0; i < expected.Length; i++)
			{
				string[] e = expected[i].Split(' ');
				TagInfo tag = (TagInfo)tags[i];
				byte[] bytes;
				Assert.Equal(0u, file.TagStringToAddressInfo(file.Model, e[2], out bytes, e[1] == "BOOL"));
				Assert.Equal(e[0] + " " + e[1], tag.Name + " " + tag.TypeName);
				Assert.Equal(bytes, (byte[])addresses[(int)tag.Info1]);
			}
		}

		/// <summary>Presses the button text of a dialog once the timer tick that found the dialog has ended.</summary>
		private static void Press(Control parent, string text)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button && control.Text == text)
					control.BeginInvoke((Action)((Button)control).PerformClick);
				Press(control, text);
			}
		}

		[Fact]
		public void ImportFromTheTagFileDialogStopsAtTheLicenceAndRefusesAnEmptyPath()
		{
			SIE_MPID_DriverProperty property = new SIE_MPID_DriverProperty(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
			BradeVel.BaseClasses.EditDriver.PlcList.DriverTagData tagData = property.NewDriverTagDataHelper();
			TagFile file = tagData.NewTagFileHelper();
			int stage = 0;
			var seen = Ui.Answer(() =>
			{
				using (SIE_MPID_TagMainInfoForm form = new SIE_MPID_TagMainInfoForm())
				{
					form.Initialize(property, tagData, file);
					form.ShowDialog();
				}
			}, form =>
			{
				// In turn: Import... pressed, OK with the project, its message, OK without a path,
				// its message, the import dialog and the tag file dialog cancelled.
				string[] turns = { "main", "import", "message", "import", "message", "import", "main" };
				string kind = form is SIE_MPID_TagMainInfoForm ? "main" : form is SIE_MPID_TagImportForm ? "import" : "message";
				if (stage == turns.Length || kind != turns[stage])
					return DialogResult.None;
				switch (stage++)
				{
					case 0:
						Press(form, "Import...");
						return DialogResult.None;
					case 1:
					case 3:
						form.Controls.Find("_PathText", true)[0].Text = (stage == 2) ? DataPath("step7.txt") : "";
						Press(form, "OK");
						return DialogResult.None;
					case 2:
					case 4:
						return DialogResult.OK;
					default:
						return DialogResult.Cancel;
				}
			});
			Assert.Equal(7, stage);
			int licence = seen.FindIndex(text => text.Contains(Message("ImportOpenError")));
			Assert.InRange(licence, 0, seen.FindIndex(text => text.Contains(Message("ImportPathEmpty"))) - 1);
			Assert.Empty(file.Tags);
			Assert.Empty(file.DataTypes);
		}

		[Theory]
		[InlineData(TagFile.OverWriteMode.OverWrite)]
		[InlineData(TagFile.OverWriteMode.Keep)]
		public void AnalysisGivesTagsAddressesAndOneTextTypeAndIsMergedIntoATagFile(TagFile.OverWriteMode mode)
		{
			SIE_MPID_TagFile file = new SIE_MPID_TagFile(false);
			ImportLog log = new ImportLog(ImportLog.WorkKind.Tag, "");
			S7Program program = Analyze("step7.txt", "Line 2", file, log);
			AssertTags(file, program, LINE2);
			ArrayList types, tags, addresses;
			program.AnalyzeList.GetAnalyzeData(out types, out tags, out addresses);
			TagDataType text = (TagDataType)Assert.Single(types);
			Assert.Equal("STRING_20 27 176", text.Name + " " + text.Type + " " + text.DataSize);
			Assert.Equal("start button", ((TagInfo)tags[0]).Comment);
			Assert.True(((TagInfo)tags[0]).HasComment);
			// DB2.Note, a text at byte 23, is left out.
			Assert.Equal(AnalyzeMode.MODE.STRING_ODD_ERROR, program.Mode);
			Assert.Contains("DB2.Note", (string)Assert.Single(log.Lines));
			Assert.Equal(14, program.MaxCount);

			Assert.Empty(file.AddAnalyzeData(types, tags, addresses, mode).Lines);
			((TagInfo)file.Tags[2]).Comment = "edited";
			program = Analyze("step7.txt", "Line 2", file, log);
			program.AnalyzeList.GetAnalyzeData(out types, out tags, out addresses);
			ImportLog merged = file.AddAnalyzeData(types, tags, addresses, mode);

			Assert.Equal(mode == TagFile.OverWriteMode.OverWrite ? 0 : LINE2.Length, merged.Lines.Count);
			Assert.Equal(mode == TagFile.OverWriteMode.OverWrite ? "motor speed" : "edited", ((TagInfo)file.Tags[2]).Comment);
			Assert.Single(file.DataTypes);
			Assert.Equal(LINE2.Length, file.Tags.Count);
			for (int i = 0; i < LINE2.Length; i++)
			{
				TagInfo tag = (TagInfo)file.Tags[i];
				Assert.Equal(LINE2[i], tag.Name + " " + tag.TypeName + " " + file.GetAddressText(tag));
				Assert.Equal(file.GetDataTypeNo(tag.TypeName), tag.Type);
			}
		}

		[Theory]
		[InlineData("OK", 0, DialogResult.OK)]
		[InlineData("double-click", 2, DialogResult.OK)]
		[InlineData("Cancel", -1, DialogResult.Cancel)]
		public void SelectProgramFormListsThePrograms_FirstPreselected_AndReturnsTheChoice(string how, int choice, DialogResult result)
		{
			string[] programs = { "Line 1", "Line 2", "Line 3" };
			string listed = null;
			using (SIE_MPID_SelectProgramForm dialog = new SIE_MPID_SelectProgramForm(programs))
			{
				DialogResult shown = DialogResult.None;
				Ui.Answer(() => shown = dialog.ShowDialog(), form =>
				{
					ListView list = (ListView)form.Controls.Find("_lvwProgramList", true)[0];
					listed = "";
					foreach (ListViewItem item in list.Items)
						listed += item.Text + (item.Selected ? "*" : "") + ",";
					if (how == "double-click")
					{
						list.Items[choice].Selected = true;
						typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { EventArgs.Empty });
					}
					else
						((Button)form.Controls.Find(how == "OK" ? "_btnOK" : "_btnCancel", true)[0]).PerformClick();
					return DialogResult.None;
				});
				Assert.Equal("Line 1*,Line 2,Line 3,", listed);
				Assert.Equal(result, shown);
				if (choice >= 0)
					Assert.Equal(programs[choice], dialog.SelectedProgram);
			}
		}

		[Theory]
		[InlineData((ushort)0, "I00000.1 QW00004 C00003 QD00008 IB00002")]
		[InlineData((ushort)1, "E00000.1 AW00004 Z00003 AD00008 EB00002")]
		public void MnemonicsOfEitherLanguageGiveTheFilesNotation_AndSymbolsThatAreNoDataAreLeftOut(ushort model, string texts)
		{
			// PEW 256 (peripheral), FB 1 (a block) and a UDT are left out.
			SIE_MPID_TagFile file = new SIE_MPID_TagFile(false) { Model = model };
			string[] a = texts.Split(' ');
			AssertTags(file, Analyze("rules.txt", "Mnemonics", file, null),
				"In BOOL " + a[0], "Out INT " + a[1], "Cnt COUNTER " + a[2], "Set REAL " + a[3], "Sw BYTE " + a[4]);
		}

		[Fact]
		public void S7_200FileTakesDb1AsTheVArea_AndLeavesOtherBlocksOut()
		{
			SIE_MPID_TagFile file = new SIE_MPID_TagFile(false) { Model = (ushort)SIE_MPID_TagFile.ModelMask.S7_200 };
			AssertTags(file, Analyze("rules.txt", "Micro", file, null),
				"Lamp BOOL Q00000.2", "DB1.Bit BOOL V00004.2", "DB1.Level DINT VD00008", "DB1.Text STRING_10 VB00012");
		}

		[Fact]
		public void FailingLibraryCallEndsTheAnalysisWithItsStatus()
		{
			SIE_MPID_TagFile file = new SIE_MPID_TagFile(false);
			int handle = 0;
			Assert.Equal(0, AGL_APIs.OpenProject(DataPath("step7.txt"), ref handle));
			// Without a selected program the counting fails.
			Assert.Equal(RETURN_CODE.ERROR, new S7Program(handle, file, null).Analyze());
			// The walk of a data block takes the caller's filter.
			Assert.Equal(0, AGL_APIs.SelectProgram(handle, "Line 2"));
			AGL_APIs.DATA_DBSYM40 data = new AGL_APIs.DATA_DBSYM40();
			string filter = "N*";
			Assert.Equal(0, AGL_APIs.FindFirstDbSymbolEx(handle, 1, ref data, ref filter));
			Assert.Equal("Name N*", data.Symbol + " " + filter);
			AGL_APIs.FindCloseDbSymbol(handle);
			// The project closed after the first symbol: the walk's next call fails.
			S7Program program = new S7Program(handle, file, null);
			program.CountChanged += (s, e) => AGL_APIs.CloseProject(handle);
			Assert.Equal(RETURN_CODE.ERROR, program.Analyze());
			AssertTags(file, program, LINE2[0]);
		}
	}
}
