using System;
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A time window in which accounts are processed.
    /// </summary>
    public class CTimeWindowData : BRATEZA.BRATEZATypeLib.IData
    {
        private string m_sGUID = "";
        private string m_sWindowName = "";
        private string m_sDescription = "";
        private DateTime m_dStartTime;
        private DateTime m_dEndTime;
        private int m_iType;
        private int m_iStatus;
        private int m_iDayOfWeek;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CTimeWindowData Create()
        {
            return new CTimeWindowData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_sGUID = CDataRowReader.GetString(oRow, "KeyValue");
            m_sWindowName = CDataRowReader.GetString(oRow, "Name");
            m_sDescription = CDataRowReader.GetString(oRow, "Description");
            m_dStartTime = CDataRowReader.GetDate(oRow, "StartTime");
            m_dEndTime = CDataRowReader.GetDate(oRow, "StopTime");
            m_iType = CDataRowReader.GetInt(oRow, "Type");
            m_iStatus = CDataRowReader.GetInt(oRow, "Status");
            m_iDayOfWeek = CDataRowReader.GetInt(oRow, "DayOfWeek");
        }

        /// <summary>
        /// The time window's GUID.
        /// </summary>
        public string GUID
        {
            get
            {
                return m_sGUID;
            }
            set
            {
                m_sGUID = value;
            }
        }

        /// <summary>
        /// The time window's name.
        /// </summary>
        public string WindowName
        {
            get
            {
                return m_sWindowName;
            }
            set
            {
                m_sWindowName = value;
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
        /// The start time.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return m_dStartTime;
            }
            set
            {
                m_dStartTime = value;
            }
        }

        /// <summary>
        /// The stop time.
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                return m_dEndTime;
            }
            set
            {
                m_dEndTime = value;
            }
        }

        /// <summary>
        /// The window type.
        /// </summary>
        public int Type
        {
            get
            {
                return m_iType;
            }
            set
            {
                m_iType = value;
            }
        }

        /// <summary>
        /// The window status.
        /// </summary>
        public int Status
        {
            get
            {
                return m_iStatus;
            }
            set
            {
                m_iStatus = value;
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
            set
            {
                m_iDayOfWeek = value;
            }
        }
    }
}
