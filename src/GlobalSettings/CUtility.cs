using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BRATEZA.GlobalSettings
{
    /// <summary>
    /// Date, time window and font helpers shared by the modules.
    /// </summary>
    public class CUtility
    {
        /// <summary>
        /// The date as text in the given format, or "" for a date that was never set.
        /// </summary>
        public static string ValidateDateTime(DateTime dDate, string sFormat)
        {
            if (dDate == new DateTime())
            {
                return "";
            }
            return dDate.ToString(sFormat);
        }

        /// <summary>
        /// This PC's short date pattern and long time pattern.
        /// </summary>
        public static string GetPCDateTimeFormat()
        {
            DateTimeFormatInfo oFormat = CultureInfo.CurrentCulture.DateTimeFormat;
            return oFormat.ShortDatePattern + " " + oFormat.LongTimePattern;
        }

        /// <summary>
        /// The next start and stop of a time window from its start and stop times: today's, or
        /// tomorrow's once today's has ended. A stop before the start falls on the next day.
        /// </summary>
        public static void CalculateStartStop(DateTime dToday, TimeSpan tsStart, TimeSpan tsEnd, ref DateTime dStartDate, ref DateTime dEndDate)
        {
            dStartDate = dToday.Date + tsStart;
            dEndDate = dToday.Date + tsEnd;
            if (tsEnd <= tsStart)
            {
                dEndDate = dEndDate.AddDays(1);
            }
            if (dEndDate < dToday)
            {
                dStartDate = dStartDate.AddDays(1);
                dEndDate = dEndDate.AddDays(1);
            }
        }

        /// <summary>
        /// The next process date after dLastDate: the next day for a daily window (Type 0), else
        /// the next day that falls on the window's DayOfWeek (0 Sunday to 6 Saturday).
        /// </summary>
        public static void CalculateNextProcessDate(int iType, DateTime dLastDate, int iDayOfWeek, ref DateTime dNextProcessDate)
        {
            dNextProcessDate = dLastDate.AddDays(1);
            if (iType != 0)
            {
                while ((int)dNextProcessDate.DayOfWeek != iDayOfWeek % 7)
                {
                    dNextProcessDate = dNextProcessDate.AddDays(1);
                }
            }
        }

        /// <summary>
        /// Gives the controls, and the controls within them, a font that shows Unicode text.
        /// </summary>
        public static void SetUniCodeFont(Control.ControlCollection oControls)
        {
            foreach (Control oControl in oControls)
            {
                oControl.Font = new Font("Arial Unicode MS", oControl.Font.Size, oControl.Font.Style);
                SetUniCodeFont(oControl.Controls);
            }
        }
    }
}
