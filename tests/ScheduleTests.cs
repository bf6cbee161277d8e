using System;
using System.IO;
using System.Windows.Forms;
using DorsaNor.DrvCareVista;
using Xunit;

namespace DorsaNor.Tests
{
	/// <summary>
	/// Schedule on the DrvCareVista.sch shipped beside this program, put back as it was after each test.
	/// </summary>
	public class ScheduleTests : IDisposable
	{
		private string m_File = Path.Combine( Application.StartupPath, "DrvCareVista.sch" );
		private string m_Shipped;

		public ScheduleTests()
		{
			m_Shipped = File.ReadAllText( m_File );
		}

		public void Dispose()
		{
			File.WriteAllText( m_File, m_Shipped );
		}

		[Fact]
		public void IsDayIsTrueOnceOnTheScheduledDayAndResetsOnOthers()
		{
			Schedule Sched = new Schedule();
			string Today = DateTime.Now.DayOfWeek.ToString();
			string Tomorrow = DateTime.Now.AddDays( 1 ).DayOfWeek.ToString();

			// The shipped flag is 0, and writing a schedule keeps it.
			Sched.WriteSchedule( Today, "Clean disk" );
			Assert.Equal( Today, Sched.GetDayStr );
			Assert.Equal( "Clean disk", Sched.GetTasks );
			Assert.True( Sched.IsDay() );
			Assert.False( Sched.IsDay() );

			// Another day clears the flag, so the scheduled day is due again.
			Sched.WriteSchedule( Tomorrow, "Clean disk" );
			Assert.False( Sched.IsDay() );
			Assert.Equal( "0", File.ReadAllLines( m_File )[2] );
			Sched.WriteSchedule( Today, "Clean disk" );
			Assert.True( Sched.IsDay() );
			Assert.Equal( "Clean disk", Sched.GetTasks );
		}

		[Fact]
		public void IsDayCountsAMissingFileAsDueAndAFirstScheduleIsSaved()
		{
			File.Delete( m_File );
			bool Due = false;

			Assert.Equal( 1, ldTestHelp.CloseModals( delegate { Due = new Schedule().IsDay(); } ) );
			Assert.True( Due );

			// A first schedule starts with its flag clear.
			Assert.Equal( 1, ldTestHelp.CloseModals( delegate { new Schedule().WriteSchedule( "Monday", "Clean disk" ); } ) );
			Assert.Equal( new string[]{ "Monday", "Clean disk", "0" }, File.ReadAllLines( m_File ) );
		}
	}
}
