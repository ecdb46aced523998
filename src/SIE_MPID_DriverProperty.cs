/*
 * The driver's property class, the class that the editor loads: it makes the driver's settings
 * pages, its tag data and its importer, and it holds the driver's default settings, the size limit
 * of the tag data and the folder where the tag files are kept.
 */
using System;
using System.Collections;
using System.IO;
using BradeVel.BaseClasses;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.PlcList;
using BradeVel.BaseClasses.EditDriver.TagData;
using BradeVel.Drivers.SIE_MPID.TagData;

namespace BradeVel.Drivers.SIE_MPID
{
	public class SIE_MPID_DriverProperty : DriverProperty
	{
		/// <summary>The editor's code of this driver's controller.</summary>
		public const uint PLC_CODE = 0x5301;

		/// <summary>Largest size of all tag files of one node, in bytes.</summary>
		public const uint TAG_DATA_MAX_SIZE = 0x10000;

		/// <summary>The driver's default settings; keys as the pages exchange them.</summary>
		private static readonly string[,] DEFAULT_SETTINGS = {
			{ "[node],model", "000" },			// S7-300/400, English names, no tag data
			{ "[node],targetnode", "2" },
			{ "[sio],siotype", "2" },			// RS422 two-wire
			{ "[sio],speed", "000192" },		// 19200
			{ "[sio],length", "2" },			// 8 bits
			{ "[sio],parity", "4" },			// odd
			{ "[sio],stop", "1" },				// 1 bit
			{ "[sio],flow", "1" },				// none
			{ "[sio],timeout", "3" },
			{ "[sio],retry", "2" },
			{ "[sio],txwait", "0" },
			{ "[sio],highestnode", "031" },
			{ "[sio],localnode", "1" },
			{ "[sio],onlymaster", "0" },
			{ "[sio],timemaster", "0" },
		};

		private string _TagDataFolder;

		/// <summary>Tag files are kept in the user's application data.</summary>
		public SIE_MPID_DriverProperty()
			: this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SIE_MPID"))
		{
		}

		public SIE_MPID_DriverProperty(string TagDataFolder)
		{
			_TagDataFolder = TagDataFolder;
			Settings = GetDefaultSettings();
		}

		public override Hashtable GetDefaultSettings()
		{
			Hashtable defaults = new Hashtable();
			for (int i = 0; i < DEFAULT_SETTINGS.GetLength(0); i++)
				defaults[DEFAULT_SETTINGS[i, 0]] = DEFAULT_SETTINGS[i, 1];
			return defaults;
		}

		public override uint TagDataMaxSize
		{
			get { return TAG_DATA_MAX_SIZE; }
		}

		public override string TagDataFolder
		{
			get { return _TagDataFolder; }
		}

		public override DriverControl NewMachineControl()
		{
			return new MachineSIOControl4Tag(this, PLC_CODE);
		}

		public override DriverControl NewPortControl()
		{
			return new PortSIOControl();
		}

		public override DriverTagData NewDriverTagDataHelper()
		{
			return new SIE_MPID_DriverTagData(PLC_CODE, false, this);
		}

		public override TagImport NewTagImport(ushort model)
		{
			return new SIE_MPID_TagImport(model, this);
		}
	}
}
