using System;
using BradeVel.BaseClasses.EditDriver.TagData;
namespace BradeVel.Drivers.SIE_MPID.TagData
{
	public class S7Program : AnalyzeMode, ICounterOwner
	{
		public S7Program(int ProjHandle, SIE_MPID_TagFile File, ImportLog Log) { }
		public AnalyzeList AnalyzeList { get { return null; } }
		public int Analyze() { throw new NotImplementedException(); }
		public int Count { get { return 0; } }
		public int MaxCount { get { return 0; } }
		public event EventHandler CountChanged;
	}
}
