/*
 * Holds one panel history event row in private fields behind plain property pairs. Create returns
 * an empty instance. LoadData copies each mapped column through CDataRowReader, so a missing or
 * DBNull column becomes "", 0 or DateTime.MinValue instead of throwing. The event's own time,
 * EventDate, is stored apart from the record's CreateDate.
 */
using System;
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A panel history event record.
    /// </summary>
    public class CHistoryData : BRATEZA.BRATEZATypeLib.IData
    {
        /// <summary>
        /// String fields start as "", so getters return "" until a caller stores another value,
        /// null included.
        /// </summary>
        private string m_sHistoryID = "";
        private string m_sPanelGUID = "";
        private string m_sAccountNum = "";
        private string m_sDetails = "";
        private string m_sEventName = "";
        private string m_sPanelName = "";
        private int m_iEventID;
        private int m_iAreaNum;
        /// <summary>
        /// Both date fields start as DateTime.MinValue, the same value GetDate returns for a
        /// missing or DBNull column, so an unset date cannot be told apart from one that was never
        /// loaded.
        /// </summary>
        private DateTime m_dEventDate;
        private DateTime m_dCreateDate;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CHistoryData Create()
        {
            return new CHistoryData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            // Every mapped field is overwritten on each call, so a reused instance loses earlier
            // values, and a column absent from the new row resets that field to its default.
            m_sHistoryID = CDataRowReader.GetString(oRow, "KeyValue");
            m_sPanelGUID = CDataRowReader.GetString(oRow, "PanelGUID");
            m_sAccountNum = CDataRowReader.GetString(oRow, "AccountNum");
            m_sDetails = CDataRowReader.GetString(oRow, "Details");
            m_sEventName = CDataRowReader.GetString(oRow, "EventName");
            m_sPanelName = CDataRowReader.GetString(oRow, "PanelName");
            // A missing or DBNull EventID or AreaNum becomes 0, so area 0 cannot be told apart
            // from an absent area.
            m_iEventID = CDataRowReader.GetInt(oRow, "EventID");
            m_iAreaNum = CDataRowReader.GetInt(oRow, "AreaNum");
            // Convert errors here, such as unparsable date text, reach the caller after every
            // field above has already been reassigned.
            m_dEventDate = CDataRowReader.GetDate(oRow, "EventDate");
            m_dCreateDate = CDataRowReader.GetDate(oRow, "CreateDate");
        }

        /// <summary>
        /// The history record's GUID.
        /// </summary>
        public string HistoryID
        {
            // HistoryID is filled from the "KeyValue" column, so the property name does not match
            // the column LoadData reads.
            get
            {
                return m_sHistoryID;
            }
            set
            {
                m_sHistoryID = value;
            }
        }

        /// <summary>
        /// The GUID of the panel.
        /// </summary>
        public string PanelGUID
        {
            get
            {
                return m_sPanelGUID;
            }
            set
            {
                m_sPanelGUID = value;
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
        /// The event details.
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
        /// The event name.
        /// </summary>
        public string EventName
        {
            get
            {
                return m_sEventName;
            }
            set
            {
                m_sEventName = value;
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
        /// The event ID.
        /// </summary>
        public int EventID
        {
            get
            {
                return m_iEventID;
            }
            set
            {
                m_iEventID = value;
            }
        }

        /// <summary>
        /// The area number.
        /// </summary>
        public int AreaNum
        {
            get
            {
                return m_iAreaNum;
            }
            set
            {
                m_iAreaNum = value;
            }
        }

        /// <summary>
        /// When the event happened.
        /// </summary>
        public DateTime EventDate
        {
            get
            {
                return m_dEventDate;
            }
            set
            {
                m_dEventDate = value;
            }
        }

        /// <summary>
        /// When the record was created.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                return m_dCreateDate;
            }
            // The setter stores any DateTime, including one earlier than EventDate; no ordering
            // between the two dates is enforced.
            set
            {
                m_dCreateDate = value;
            }
        }
    }
}
