/*
 * Stand-in of the screen editor's driver property base (not the real editor). The editor makes one
 * property object per driver node, which becomes Current, the one whose pages it creates, and
 * asks it for the pages, the tag data and the importer. Settings is the node's settings table that
 * the pages exchange their values with.
 */
using System.Collections;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.PlcList;
using BradeVel.BaseClasses.EditDriver.TagData;

namespace BradeVel.BaseClasses
{
	public abstract class DriverProperty : IDriverProperty, IDriverAPIs
	{
		/// <summary>The property object whose pages the editor creates and shows.</summary>
		public static DriverProperty Current;

		/// <summary>The node's settings table ("[section],key" -> value).</summary>
		public Hashtable Settings = new Hashtable();

		/// <summary>A new property object is the one the editor works with.</summary>
		protected DriverProperty()
		{
			Current = this;
		}

		/// <summary>The driver's default settings, put into Settings by the pages' Default button.</summary>
		public abstract Hashtable GetDefaultSettings();

		/// <summary>Largest total size of all tag files of one node, in bytes.</summary>
		public abstract uint TagDataMaxSize { get; }

		/// <summary>Folder that holds the tag files, one subfolder per PLC code.</summary>
		public abstract string TagDataFolder { get; }

		public abstract DriverControl NewMachineControl();
		public abstract DriverControl NewPortControl();
		public abstract DriverTagData NewDriverTagDataHelper();
		public abstract TagImport NewTagImport(ushort model);
	}
}

namespace BradeVel.BaseClasses.EditDriver
{
	using BradeVel.BaseClasses.EditDriver.PlcList;
	using BradeVel.BaseClasses.EditDriver.TagData;

	/// <summary>What the editor's tag screens ask of a driver.</summary>
	public interface IDriverProperty
	{
		DriverTagData NewDriverTagDataHelper();
		TagImport NewTagImport(ushort model);
	}

	/// <summary>The driver services that the editor hands to its tag editor.</summary>
	public interface IDriverAPIs
	{
	}
}
