using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A few fields of a panel found by name.
    /// </summary>
    public class CPanelSelectedFieldsData : BRATEZA.BRATEZATypeLib.IData
    {
        private string m_sGUID = "";
        private string m_sPifDataFile = "";
        private string m_sWorkListGUID = "";

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CPanelSelectedFieldsData Create()
        {
            return new CPanelSelectedFieldsData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_sGUID = CDataRowReader.GetString(oRow, "GUID");
            m_sPifDataFile = CDataRowReader.GetString(oRow, "PifDataFile");
            m_sWorkListGUID = CDataRowReader.GetString(oRow, "WorkListGUID");
        }

        /// <summary>
        /// The panel's GUID.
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
        /// The PIF data file.
        /// </summary>
        public string PifDataFile
        {
            get
            {
                return m_sPifDataFile;
            }
            set
            {
                m_sPifDataFile = value;
            }
        }

        /// <summary>
        /// The work list entry's GUID.
        /// </summary>
        public string WorkListGUID
        {
            get
            {
                return m_sWorkListGUID;
            }
            set
            {
                m_sWorkListGUID = value;
            }
        }
    }
}
