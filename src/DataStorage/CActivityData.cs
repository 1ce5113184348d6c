/*
 * Holds one activity log row in private fields behind plain property pairs. Panel name, account
 * number and panel type are kept as text, not as IDs. Create returns an empty instance. LoadData
 * copies each mapped column through CDataRowReader, so a missing or DBNull column yields "", 0 or
 * DateTime.MinValue.
 */
using System;
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// An activity log record.
    /// </summary>
    public class CActivityData : BRATEZA.BRATEZATypeLib.IData
    {
        /// <summary>
        /// String fields start as "", so getters return "" until a caller stores another value,
        /// null included.
        /// </summary>
        private string m_sGUID = "";
        private string m_sCategory = "";
        private string m_sGroup = "";
        private string m_sDetails = "";
        private string m_sPanelName = "";
        private string m_sAccountNum = "";
        private string m_sPanelType = "";
        /// <summary>
        /// This field is uninitialized, so it holds DateTime.MinValue, the same value a missing or
        /// DBNull "CreateDate" column gives, so the two cases look alike.
        /// </summary>
        private DateTime m_dCreateDate;
        private int m_iActivityTypeID;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CActivityData Create()
        {
            return new CActivityData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            // Every mapped field is overwritten on each call, so reusing an instance drops earlier
            // values, and absent columns reset to defaults. A Convert failure leaves the fields
            // assigned before it already changed.
            m_sGUID = CDataRowReader.GetString(oRow, "GUID");
            m_sCategory = CDataRowReader.GetString(oRow, "Category");
            m_sGroup = CDataRowReader.GetString(oRow, "Group");
            m_sDetails = CDataRowReader.GetString(oRow, "Details");
            m_sPanelName = CDataRowReader.GetString(oRow, "PanelName");
            m_sAccountNum = CDataRowReader.GetString(oRow, "AccountNum");
            // PanelType is read as text through Convert.ToString, so a numeric column comes back
            // as its digits, for example 7 as "7".
            m_sPanelType = CDataRowReader.GetString(oRow, "PanelType");
            m_dCreateDate = CDataRowReader.GetDate(oRow, "CreateDate");
            m_iActivityTypeID = CDataRowReader.GetInt(oRow, "ID");
        }

        /// <summary>
        /// The activity's GUID.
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
        /// The category.
        /// </summary>
        public string Category
        {
            get
            {
                return m_sCategory;
            }
            set
            {
                m_sCategory = value;
            }
        }

        /// <summary>
        /// The activity group.
        /// </summary>
        public string Group
        {
            get
            {
                return m_sGroup;
            }
            set
            {
                m_sGroup = value;
            }
        }

        /// <summary>
        /// The details.
        /// </summary>
        public string Details
        {
            get
            {
                return m_sDetails;
            }
            set
            {
                m_sDetails = value;
            }
        }

        /// <summary>
        /// The panel name.
        /// </summary>
        public string PanelName
        {
            get
            {
                return m_sPanelName;
            }
            set
            {
                m_sPanelName = value;
            }
        }

        /// <summary>
        /// The account number.
        /// </summary>
        public string AccountNum
        {
            get
            {
                return m_sAccountNum;
            }
            set
            {
                m_sAccountNum = value;
            }
        }

        /// <summary>
        /// The panel type.
        /// </summary>
        public string PanelType
        {
            get
            {
                return m_sPanelType;
            }
            set
            {
                m_sPanelType = value;
            }
        }

        /// <summary>
        /// When the activity was logged.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                return m_dCreateDate;
            }
            set
            {
                m_dCreateDate = value;
            }
        }

        /// <summary>
        /// The activity type ID.
        /// </summary>
        public int ActivityTypeID
        {
            // This value comes from the generic "ID" column, so a row with another column named
            // "ID" would feed that value here.
            get
            {
                return m_iActivityTypeID;
            }
            set
            {
                m_iActivityTypeID = value;
            }
        }
    }
}
