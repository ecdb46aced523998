/*
 * A controller series of the S7 family as the settings pages list it. ToString gives the series'
 * display name, which is also the PLCType that an XML tag data file of that series carries.
 */
using System;

namespace BradeVel.Drivers.SIE_MPID
{
	public class S7Series
	{
		public enum PLC_SERIES { UNKNOWN, S7_300_400, S7_200 }

		private PLC_SERIES _Series;

		public S7Series(PLC_SERIES series)
		{
			_Series = series;
		}

		public PLC_SERIES Series
		{
			get { return _Series; }
		}

		public override string ToString()
		{
			switch (_Series)
			{
				case PLC_SERIES.S7_300_400:
					return "S7-300/400";
				case PLC_SERIES.S7_200:
					return "S7-200";
				default:
					return "Unknown";
			}
		}
	}
}
