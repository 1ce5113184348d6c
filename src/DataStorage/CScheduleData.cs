/*
 * Carries one schedule row: an ID, an EntId, a day-of-week number, a name and description, a start
 * and end DateTime for each of the seven weekdays, and a single-slot flag. Create gives an
 * instance with DateTime.MinValue times, zeros, empty strings and false, and LoadData overwrites
 * all twenty fields from a DataRow through CDataRowReader. Properties are plain accessors without
 * validation, so an end time before its start time, or a DayOfWeek outside any range, is stored as
 * given. SingleSlotStr is the only derived value, turning the flag into Yes or No text.
 */
using System;
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A weekly schedule.
    /// </summary>
    public class CScheduleData : BRATEZA.BRATEZATypeLib.IData
    {
        private int m_iScheduleID;
        private int m_iEntID;
        /// <summary>
        /// An int whose day numbering is not fixed here; it sits beside the fourteen per-day times
        /// and is not used to pick among them.
        /// </summary>
        private int m_iDayOfWeek;
        private string m_sName = "";
        private string m_sDescription = "";
        /// <summary>
        /// Fourteen DateTime fields, a start and an end for each day from Monday to Sunday; the
        /// whole DateTime is kept, date part included, and no member compares a start with its end.
        /// </summary>
        private DateTime m_dMondayStartTime;
        private DateTime m_dMondayEndTime;
        private DateTime m_dTuesdayStartTime;
        private DateTime m_dTuesdayEndTime;
        private DateTime m_dWednesdayStartTime;
        private DateTime m_dWednesdayEndTime;
        private DateTime m_dThursdayStartTime;
        private DateTime m_dThursdayEndTime;
        private DateTime m_dFridayStartTime;
        private DateTime m_dFridayEndTime;
        private DateTime m_dSaturdayStartTime;
        private DateTime m_dSaturdayEndTime;
        private DateTime m_dSundayStartTime;
        private DateTime m_dSundayEndTime;
        /// <summary>
        /// Backs both SingleSlot and the derived SingleSlotStr, so a change through the setter
        /// shows up in the text on its next read.
        /// </summary>
        private bool m_bSingleSlot;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CScheduleData Create()
        {
            // Fields hold their defaults after this call: DateTime.MinValue for all fourteen
            // times, 0 for the ints, false for the flag, and the empty-string initializers for
            // Name and Description.
            return new CScheduleData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            // The ID comes from the SkdId column while the property is ScheduleID; the other
            // columns share the property names, though EntId is cased differently from EntID.
            m_iScheduleID = CDataRowReader.GetInt(oRow, "SkdId");
            m_iEntID = CDataRowReader.GetInt(oRow, "EntId");
            // Read as a plain int from the DayOfWeek column; no mapping to System.DayOfWeek takes
            // place.
            m_iDayOfWeek = CDataRowReader.GetInt(oRow, "DayOfWeek");
            m_sName = CDataRowReader.GetString(oRow, "Name");
            m_sDescription = CDataRowReader.GetString(oRow, "Description");
            // Each weekday pair is read start then end with GetDate; the order has no effect,
            // since each line writes its own field and reads only the row.
            m_dMondayStartTime = CDataRowReader.GetDate(oRow, "MondayStartTime");
            m_dMondayEndTime = CDataRowReader.GetDate(oRow, "MondayEndTime");
            m_dTuesdayStartTime = CDataRowReader.GetDate(oRow, "TuesdayStartTime");
            m_dTuesdayEndTime = CDataRowReader.GetDate(oRow, "TuesdayEndTime");
            m_dWednesdayStartTime = CDataRowReader.GetDate(oRow, "WednesdayStartTime");
            m_dWednesdayEndTime = CDataRowReader.GetDate(oRow, "WednesdayEndTime");
            m_dThursdayStartTime = CDataRowReader.GetDate(oRow, "ThursdayStartTime");
            m_dThursdayEndTime = CDataRowReader.GetDate(oRow, "ThursdayEndTime");
            m_dFridayStartTime = CDataRowReader.GetDate(oRow, "FridayStartTime");
            m_dFridayEndTime = CDataRowReader.GetDate(oRow, "FridayEndTime");
            m_dSaturdayStartTime = CDataRowReader.GetDate(oRow, "SaturdayStartTime");
            m_dSaturdayEndTime = CDataRowReader.GetDate(oRow, "SaturdayEndTime");
            m_dSundayStartTime = CDataRowReader.GetDate(oRow, "SundayStartTime");
            m_dSundayEndTime = CDataRowReader.GetDate(oRow, "SundayEndTime");
            // Last field filled; after this line every field reflects the row, so a reused
            // instance carries nothing over from an earlier load.
            m_bSingleSlot = CDataRowReader.GetBool(oRow, "SingleSlot");
        }

        /// <summary>
        /// The schedule ID.
        /// </summary>
        public int ScheduleID
        {
            get
            {
                return m_iScheduleID;
            }
            set
            {
                m_iScheduleID = value;
            }
        }

        /// <summary>
        /// The enterprise ID.
        /// </summary>
        public int EntID
        {
            get
            {
                return m_iEntID;
            }
            set
            {
                m_iEntID = value;
            }
        }

        /// <summary>
        /// The day of the week.
        /// </summary>
        public int DayOfWeek
        {
            get
            {
                return m_iDayOfWeek;
            }
            // Accepts any int, including values outside the seven days; no other field changes
            // with it.
            set
            {
                m_iDayOfWeek = value;
            }
        }

        /// <summary>
        /// The name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_sName;
            }
            set
            {
                m_sName = value;
            }
        }

        /// <summary>
        /// The description.
        /// </summary>
        public string Description
        {
            get
            {
                return m_sDescription;
            }
            set
            {
                m_sDescription = value;
            }
        }

        /// <summary>
        /// The Monday start time.
        /// </summary>
        public DateTime MondayStartTime
        {
            get
            {
                return m_dMondayStartTime;
            }
            set
            {
                // Setting a start time neither moves nor checks the matching end time; the two are
                // independent fields.
                m_dMondayStartTime = value;
            }
        }

        /// <summary>
        /// The Monday end time.
        /// </summary>
        public DateTime MondayEndTime
        {
            get
            {
                return m_dMondayEndTime;
            }
            set
            {
                m_dMondayEndTime = value;
            }
        }

        /// <summary>
        /// The Tuesday start time.
        /// </summary>
        public DateTime TuesdayStartTime
        {
            get
            {
                return m_dTuesdayStartTime;
            }
            set
            {
                m_dTuesdayStartTime = value;
            }
        }

        /// <summary>
        /// The Tuesday end time.
        /// </summary>
        public DateTime TuesdayEndTime
        {
            get
            {
                return m_dTuesdayEndTime;
            }
            set
            {
                m_dTuesdayEndTime = value;
            }
        }

        /// <summary>
        /// The Wednesday start time.
        /// </summary>
        public DateTime WednesdayStartTime
        {
            get
            {
                return m_dWednesdayStartTime;
            }
            set
            {
                m_dWednesdayStartTime = value;
            }
        }

        /// <summary>
        /// The Wednesday end time.
        /// </summary>
        public DateTime WednesdayEndTime
        {
            get
            {
                return m_dWednesdayEndTime;
            }
            set
            {
                m_dWednesdayEndTime = value;
            }
        }

        /// <summary>
        /// The Thursday start time.
        /// </summary>
        public DateTime ThursdayStartTime
        {
            get
            {
                return m_dThursdayStartTime;
            }
            set
            {
                m_dThursdayStartTime = value;
            }
        }

        /// <summary>
        /// The Thursday end time.
        /// </summary>
        public DateTime ThursdayEndTime
        {
            get
            {
                return m_dThursdayEndTime;
            }
            set
            {
                m_dThursdayEndTime = value;
            }
        }

        /// <summary>
        /// The Friday start time.
        /// </summary>
        public DateTime FridayStartTime
        {
            get
            {
                return m_dFridayStartTime;
            }
            set
            {
                m_dFridayStartTime = value;
            }
        }

        /// <summary>
        /// The Friday end time.
        /// </summary>
        public DateTime FridayEndTime
        {
            get
            {
                return m_dFridayEndTime;
            }
            set
            {
                // As with every end time, a value earlier than the matching start is stored
                // without complaint.
                m_dFridayEndTime = value;
            }
        }

        /// <summary>
        /// The Saturday start time.
        /// </summary>
        public DateTime SaturdayStartTime
        {
            get
            {
                return m_dSaturdayStartTime;
            }
            set
            {
                m_dSaturdayStartTime = value;
            }
        }

        /// <summary>
        /// The Saturday end time.
        /// </summary>
        public DateTime SaturdayEndTime
        {
            get
            {
                return m_dSaturdayEndTime;
            }
            set
            {
                m_dSaturdayEndTime = value;
            }
        }

        /// <summary>
        /// The Sunday start time.
        /// </summary>
        public DateTime SundayStartTime
        {
            get
            {
                return m_dSundayStartTime;
            }
            set
            {
                m_dSundayStartTime = value;
            }
        }

        /// <summary>
        /// The Sunday end time.
        /// </summary>
        public DateTime SundayEndTime
        {
            get
            {
                return m_dSundayEndTime;
            }
            set
            {
                // Sunday is the last pair; the class holds no loop or array over days, so a rule
                // applied per day has to touch each named pair.
                m_dSundayEndTime = value;
            }
        }

        /// <summary>
        /// True for a single time slot.
        /// </summary>
        public bool SingleSlot
        {
            get
            {
                return m_bSingleSlot;
            }
            set
            {
                // Only this setter and LoadData change the flag that SingleSlotStr reads.
                m_bSingleSlot = value;
            }
        }

        /// <summary>
        /// SingleSlot as "Yes" or "No".
        /// </summary>
        public string SingleSlotStr
        {
            get
            {
                // Computed on each read, not cached: true gives Yes and false gives No, so after
                // SingleSlot = true this returns Yes. The text is fixed English and the property
                // has no setter.
                return m_bSingleSlot ? "Yes" : "No";
            }
        }
    }
}
