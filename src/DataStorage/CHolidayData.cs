using System;
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A holiday.
    /// </summary>
    public class CHolidayData : BRATEZA.BRATEZATypeLib.IData
    {
        private int m_iHolidayID;
        private int m_iEntID;
        private string m_sName = "";
        private string m_sDescription = "";
        private DateTime m_dDate;
        private bool m_bYearlyRecursion;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CHolidayData Create()
        {
            return new CHolidayData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_iHolidayID = CDataRowReader.GetInt(oRow, "HolidayId");
            m_iEntID = CDataRowReader.GetInt(oRow, "EntId");
            m_sName = CDataRowReader.GetString(oRow, "Name");
            m_sDescription = CDataRowReader.GetString(oRow, "Description");
            m_dDate = CDataRowReader.GetDate(oRow, "HolidayDate");
            m_bYearlyRecursion = CDataRowReader.GetBool(oRow, "Recursive");
        }

        /// <summary>
        /// The holiday ID.
        /// </summary>
        public int HolidayID
        {
            get
            {
                return m_iHolidayID;
            }
            set
            {
                m_iHolidayID = value;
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
        /// The holiday date.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return m_dDate;
            }
            set
            {
                m_dDate = value;
            }
        }

        /// <summary>
        /// True if the holiday recurs every year.
        /// </summary>
        public bool YearlyRecursion
        {
            get
            {
                return m_bYearlyRecursion;
            }
            set
            {
                m_bYearlyRecursion = value;
            }
        }

        /// <summary>
        /// YearlyRecursion as "Yes" or "No".
        /// </summary>
        public string YearlyRecursionStr
        {
            get
            {
                return m_bYearlyRecursion ? "Yes" : "No";
            }
        }
    }
}
