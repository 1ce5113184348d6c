using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// An account number of a panel area.
    /// </summary>
    public class CPnlAcctsData : BRATEZA.BRATEZATypeLib.IData
    {
        private string m_sPanelGUID = "";
        private string m_sAccountID = "";
        private int m_iAreaNumber;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CPnlAcctsData Create()
        {
            return new CPnlAcctsData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_sPanelGUID = CDataRowReader.GetString(oRow, "PanelGUID");
            m_sAccountID = CDataRowReader.GetString(oRow, "AccountID");
            m_iAreaNumber = CDataRowReader.GetInt(oRow, "AreaNumber");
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
        /// The account ID.
        /// </summary>
        public string AccountID
        {
            get
            {
                return m_sAccountID;
            }
            set
            {
                m_sAccountID = value;
            }
        }

        /// <summary>
        /// The area number.
        /// </summary>
        public int AreaNumber
        {
            get
            {
                return m_iAreaNumber;
            }
            set
            {
                m_iAreaNumber = value;
            }
        }
    }
}
