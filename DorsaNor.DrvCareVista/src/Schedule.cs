/*
 * Keeps a weekly schedule in a three-line file beside the executable: day name, tasks text, and a
 * done flag of "0" or "1". WriteSchedule replaces the day and tasks but carries over the existing
 * flag. IsDay compares the stored day with today's weekday name. When they match and the flag is
 * "0", it sets the flag to "1" and returns true, so each scheduled day fires once. On a later day
 * with flag "1", it resets the flag to "0".
 */
using System;
using DorsaNor.Common;
using System.Collections;
using System.Windows.Forms;

namespace DorsaNor.DrvCareVista
{
	/// <summary>
	/// 
	/// Class to hold DriverCareVista Schedule
	/// 
	/// </summary>
	public class Schedule
	{
		#region Private data
		private string dayStr;
		private string tasks;
		private string fileName;
		
		#endregion

		#region Constructors
		public Schedule() {
			// The leading backslash is needed because the name is appended directly to the startup
			// path.
			fileName = "\\DrvCareVista.sch";
		}
		#endregion

		#region Public Methods

		public void WriteSchedule(string pDay, string pTasks) {
			ArrayList aList = new ArrayList();
			ldCommon.ReadFromFile(Application.StartupPath + fileName,ref aList,true);
			// Keeps the current done flag so that changing the schedule doesn't re-trigger or
			// clear today's run; a first schedule starts with the flag clear.
			string doneFlag = aList.Count > 2 ? aList[2].ToString() : "0";

			// The order of these three writes fixes the line positions that GetTasks and IsDay
			// read back by index.
			ldCommon.WriteToFile(Application.StartupPath + fileName,pDay,false, true);
			ldCommon.WriteToFile(Application.StartupPath + fileName,pTasks,true, true);
			ldCommon.WriteToFile(Application.StartupPath + fileName,doneFlag, true, true);
			
		}


		public string GetTasks {

			get {
				ArrayList aList = new ArrayList();
				ldCommon.ReadFromFile(Application.StartupPath + fileName,ref aList,true);
				tasks = aList[1].ToString();
				return tasks;
			}
		}

		public string GetDayStr {

			get {
				ldCommon.ReadFromFile(Application.StartupPath + fileName,out dayStr,true);
				return dayStr;
			}
		}

		public bool IsDay() {
			
			bool status = false;
			string doneFlag = null;
			try {
				ArrayList aList = new ArrayList();
				ldCommon.ReadFromFile(Application.StartupPath + fileName,ref aList,true);
				dayStr = aList[0].ToString();
				tasks = aList[1].ToString();
				doneFlag = aList[2].ToString();
				// This is the weekday name, such as "Monday", so pDay must be stored with the same
				// spelling to ever match.
				string today = System.DateTime.Now.DayOfWeek.ToString();
				if ( dayStr == today && doneFlag == "0")
				{
					ldCommon.WriteToFile(Application.StartupPath + fileName,dayStr,false, true);
					ldCommon.WriteToFile(Application.StartupPath + fileName,tasks,true,true);
					ldCommon.WriteToFile(Application.StartupPath + fileName, "1",true, true);
					status = true;
				}
				else if (dayStr != today && doneFlag == "1") {

					ldCommon.WriteToFile(Application.StartupPath + fileName,dayStr,false, true);
					ldCommon.WriteToFile(Application.StartupPath + fileName,tasks,true,true);
					ldCommon.WriteToFile(Application.StartupPath + fileName, "0",true, true);
				}

			}
			catch (System.ArgumentOutOfRangeException) {
				// If the file has fewer than three lines, the indexing throws and the schedule
				// counts as due; for example, a two-line file returns true and no flag is written.
				status = true;
			}
			return status;
		}

		#endregion
	}
}
