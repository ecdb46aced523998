/*
 * Stand-in of the editor's tag import helpers (not the real editor): the importer of XML tag data
 * files, the import log, the editor's message table and the counter that a progress dialog follows.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace BradeVel.BaseClasses.EditDriver.TagData
{
	public class TagImport
	{
		protected IDriverProperty _DrvProp;

		public TagImport(IDriverProperty dp)
		{
			_DrvProp = dp;
		}

		/// <summary>Whether the file at path is a tag data file that this driver can read.</summary>
		public virtual bool CanAnalyze(string path)
		{
			return false;
		}

		/// <summary>Gives a tag file read from an XML tag data file its driver settings.</summary>
		protected virtual void InitTagFile(TagFile tagFile)
		{
		}

		/// <summary>
		/// Reads an XML tag data file into a new tag file; null when the driver refuses it. A file
		/// that names no Model is read under the model that InitTagFile gives.
		/// </summary>
		public TagFile Import(string path)
		{
			if (!CanAnalyze(path))
				return null;
			TagFile file = _DrvProp.NewDriverTagDataHelper().NewTagFileHelper();
			InitTagFile(file);
			file.Load(path);
			InitTagFile(file);
			return file;
		}
	}

	/// <summary>What an import did: its messages and, when it failed, an error code.</summary>
	public class ImportLog
	{
		public enum WorkKind { Tag, DataType }

		public WorkKind Kind;
		public string Name;
		public ArrayList Lines = new ArrayList();
		/// <summary>Nonzero when the import stopped on an error (TagDef error codes).</summary>
		public uint FatalError;

		public ImportLog(WorkKind kind, string name)
		{
			Kind = kind;
			Name = name;
		}

		public void AddLog(string line)
		{
			Lines.Add(line);
		}

		/// <summary>Takes over the lines and the error of another log.</summary>
		public void AddLog(ImportLog log)
		{
			Lines.AddRange(log.Lines);
			if (FatalError == 0)
				FatalError = log.FatalError;
		}
	}

	/// <summary>The export settings of the driver that wrote a tag data file.</summary>
	public class ExportDriverInfo
	{
	}

	/// <summary>Something whose progress a TagDataProgressForm shows.</summary>
	public interface ICounterOwner
	{
		int Count { get; }
		int MaxCount { get; }
		event EventHandler CountChanged;
	}

	/// <summary>The editor's messages and error codes for tag data.</summary>
	public class TagDef
	{
		public const uint ERR_NO_NAME = 0x101;
		public const uint ERR_TAG_EXISTS = 0x102;
		public const uint ERR_DATATYPE_EXISTS = 0x103;
		public const uint ERR_FILE = 0x201;
		public const uint ERR_FORMAT = 0x202;
		public const uint ERR_UNKNOWN = 0x2ff;

		private static readonly Hashtable _Strings = new Hashtable();

		static TagDef()
		{
			_Strings["MSG_ERROR_TAGFILESIZE_OVER"] = "There is not enough room for another tag file.";
			_Strings["MSG_ERROR_TAG_EXISTS"] = "A tag of this name exists already.";
			_Strings["MSG_ERROR_NO_NAME"] = "Enter a name.";
		}

		public static string GetString(string id)
		{
			string text = (string)_Strings[id];
			return text == null ? id : text;
		}

		public static uint GetErrorCodeFromErrorException(Exception e)
		{
			if (e is IOException || e is UnauthorizedAccessException)
				return ERR_FILE;
			if (e is XmlException || e is FormatException)
				return ERR_FORMAT;
			return ERR_UNKNOWN;
		}
	}
}
