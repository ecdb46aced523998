/*
 * Checks whether an XML tag file belongs to this driver and imports its tags through a dialog.
 * CanAnalyze opens the file, finds the TagFileInformation element inside GP-ProEx_TagData, and
 * passes it to AnalyzeTagFileInfo. AnalyzeTagFileInfo turns the PLCType and DeviceNames values
 * into model bits and compares them with the model given to the constructor. The same model is
 * stamped onto every new tag file by InitTagFile, so accepted files and created files carry
 * matching bits.
 */
using System;
using System.Collections;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.TagData;
using System.Windows.Forms;

namespace BradeVel.Drivers.SIE_MPID.TagData
{
	/// <summary>
	/// SIE_MPID_TagImport ¤Îà¤òÛ÷°¤¤¿Ñà¤Î¤üï¹¤Ï¤´ÄÀêíØùË¹·¤Ä¤¯¤À¿¤¡£
	/// </summary>
	public class SIE_MPID_TagImport : TagImport
	{
		/// <summary>
		/// Model bits set by the constructor; AnalyzeTagFileInfo reads only the Germany and S7_200
		/// bits of this value.
		/// </summary>
		private UInt16 _model;

		/// <summary>
		/// SIE_MPID_TagImport î¿¤ÎÀ¯±ê¤°¹ö¤¹¤ë¤È¤¹¤ë¤É¤
		/// </summary>
		/// <param name="model"></param>
		/// <param name="dp"></param>
		public SIE_MPID_TagImport(UInt16 model, IDriverProperty dp)
			: base(dp)
		{
			_model = model;
		}

		/// <summary>
		/// æ²¤Î¤¼
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public override bool CanAnalyze(string path)
		{
			// The result stays false unless a TagFileInformation element is found and accepted, so
			// a file without one is rejected.
			bool rtn = false;
			bool bSchFlag = false;
			XmlTagDataReader xmlReader = null;
			try
			{
				xmlReader = new XmlTagDataReader(path);

				//  TagFileInformationExtension ¤ñ¤£¤ÐÎÒ¤¼ºÄêÜ½è
				for (; xmlReader.GetNextElement(); )
				{
					string strElement = xmlReader.Name;
					// Only the GP-ProEx_TagData element is searched; its children are scanned
					// until TagFileInformation appears, and other children are passed over with
					// Read.
					if ("GP-ProEx_TagData" == strElement)
					{
						for (; xmlReader.GetNextElement("GP-ProEx_TagData"); )
						{
							string strDeviceName = xmlReader.Name;
							if ("TagFileInformation" == strDeviceName)
							{
								rtn = AnalyzeTagFileInfo(xmlReader);
								bSchFlag = true;
								break;
							}
							else
							{
								xmlReader.Read();
							}
						}
					}
					// The first TagFileInformation found decides the result, even when it is
					// rejected; later elements are not examined.
					if (bSchFlag)
						break;

					// ¤ã¤ ¤ò¤¹¤«¤¹Úë±è¤ß¤Ç¤â¤û¿½ÉÀ¿¤Î¤¶¤ß©½Ð
					xmlReader.FindEndElement(strElement);
					// For any element that is not searched, the reader skips to its end tag and
					// past it before the loop asks for the next element.
					xmlReader.Read();
				}
			}
			catch ( Exception )
			{
				// Any exception, such as a missing file or malformed XML, makes the file count as
				// not analyzable instead of reaching the caller.
				rtn = false;
			}
			finally
			{
				if ( null != xmlReader )
				{
					xmlReader.Close();
				}
			}
			return rtn;
		}

		/// <summary>
		/// C#FnUÌÛÀ¦òÜõÛÞó¥¦í½ê¤¤¤°¿âè÷Ò«ÕÀ3¤È¤¤¤âJÍÏí¤½òè÷Ò«É¤rJÄú¤Ú°º¿¤¡£
		/// </summary>
		/// <param name="tagFile"></param>
		protected override void InitTagFile(TagFile tagFile)
		{
			// Gives each new tag file the same model bits that CanAnalyze requires, so a file this
			// driver writes passes its own check.
			tagFile.Model = _model;
		}

		/// <summary>
		/// this method import hmi's tag data file.
		/// </summary>
		/// <param name="importKind"></param>
		/// <param name="guiOwner"></param>
		/// <param name="tag"></param>
		/// <param name="ExportInfo"></param>
		/// <param name="DataTypeList"></param>
		/// <param name="TagList"></param>
		/// <param name="ScopeList"></param>
		/// <param name="AddrInfoList"></param>
		/// <param name="OverWrite"></param>
		/// <returns></returns>
		public ImportLog ImportViaTagImportDlg(SIE_MPID_TagFile.ImportKind importKind, System.Windows.Forms.Form guiOwner, TagFile tag, ExportDriverInfo ExportInfo, ArrayList DataTypeList, ArrayList TagList, ArrayList ScopeList, ArrayList AddrInfoList, TagFile.OverWriteMode OverWrite)
		{
			// The cast comes before the try, so a tag that is not a SIE_MPID_TagFile throws to the
			// caller instead of being logged.
			SIE_MPID_TagFile tagFile = (SIE_MPID_TagFile)tag;
			ImportLog log = new ImportLog(ImportLog.WorkKind.Tag, "");
			try
			{
			   log.AddLog(tagFile.ImportViaTagImportDlg(importKind, guiOwner, DataTypeList, TagList, ScopeList, AddrInfoList, OverWrite));
			}
			catch (Exception e)
			{
			   // A failed import still returns a log; the exception is turned into an error code
			   // in FatalError.
			   log.FatalError = TagDef.GetErrorCodeFromErrorException(e);
			}
			return log;
		}

		/// <summary>
		/// ¿ÈÛÐ¤È¤½ÂØÎê¤Ê¤Ç¤¢¤ë¤Î¤Ç±à®½¤¢¤ëÞ÷ »´·¤ò¤È£
		/// </summary>
		/// <param name="xmlReader"></param>
		/// <returns></returns>
		private bool AnalyzeTagFileInfo(XmlTagDataReader xmlReader)
		{
			//  hashtable ¤½¤£¤Ó¤âÎç¤Ñò·£Ó¤Ô¤¹¤°¤½
			Hashtable Attributes = new Hashtable();
			ElementList Elements = new ElementList();

			//  »¤¤Î¤Ï¤Þñ·¤ êÔ´¤Ï¤¦¤Ï¦¤¢ »î¥¤Ä
			xmlReader.ImportValue(Attributes, Elements, "", "TagFileInformation");
			// Keys are looked up in upper case, so element names match without regard to case.
			if ( ! Elements.Contains("PLCType".ToUpper())
				|| ! Elements.Contains("DeviceNames".ToUpper()) )
				return false;

			//  ¤¹¤Ä±à®½ñ·Yû¼Ì¿ÄûôÌêÜ½è
			string strtmp = XmlTagDataReader.GetValueFromElementData(Elements["PLCType".ToUpper()]);
			UInt16 model = 0;
			// A PLCType matching S7_300_400 adds no bit; S7_200 adds the S7_200 bit; any other
			// value rejects the file. All comparisons ignore case.
			if ( strtmp.ToUpper() != (new S7Series(S7Series.PLC_SERIES.S7_300_400)).ToString().ToUpper() )
				if ( strtmp.ToUpper() != (new S7Series(S7Series.PLC_SERIES.S7_200)).ToString().ToUpper() )
					return false;
				else
					model |= (UInt16)SIE_MPID_TagFile.ModelMask.S7_200; //  S7-200
			
			//  ¤¹¤Ä±à®½¤Ö¿ÄûôÌêÜ½è¤´tÛ°¤Íü±½¼ôÌêÜ½è
			strtmp = XmlTagDataReader.GetValueFromElementData(Elements["DeviceNames".ToUpper()]);
			// English adds no bit and German adds the Germany bit. Example: an S7-200 file with
			// German names gives S7_200|Germany, which is accepted only if _model has both bits
			// set.
			if ( strtmp.ToUpper() != "English".ToUpper() )
				if ( strtmp.ToUpper() != "German".ToUpper() )
					return false;	//  english ¤è¤¤ à£¼¤Ë¤¹
				else
					model |= (UInt16)SIE_MPID_TagFile.ModelMask.Germany;

			// Bits of _model other than these two are ignored, so they cannot cause a rejection.
			if ( (_model & 
					((int)SIE_MPID_TagFile.ModelMask.Germany
					| (int)SIE_MPID_TagFile.ModelMask.S7_200))
					!= model )
				return false;

			return true;
		}
	}
}
