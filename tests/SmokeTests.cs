using Xunit;
namespace BradeVel.Drivers.SIE_MPID.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void Builds() { Assert.Equal("S7-200", new S7Series(S7Series.PLC_SERIES.S7_200).ToString()); }
	}
}
