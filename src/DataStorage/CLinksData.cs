using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// An operator link.
    /// </summary>
    public class CLinksData : BRATEZA.BRATEZATypeLib.IData
    {
        private string m_sGUID = "";
        private string m_sOperatorGUID = "";
        private string m_sKey = "";
        private string m_sCaption = "";

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CLinksData Create()
        {
            return new CLinksData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_sGUID = CDataRowReader.GetString(oRow, "GUID");
            m_sOperatorGUID = CDataRowReader.GetString(oRow, "OperatorGUID");
            m_sKey = CDataRowReader.GetString(oRow, "Key");
            m_sCaption = CDataRowReader.GetString(oRow, "Caption");
        }

        /// <summary>
        /// The link's GUID.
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
        /// The GUID of the operator.
        /// </summary>
        public string OperatorGUID
        {
            get
            {
                return m_sOperatorGUID;
            }
            set
            {
                m_sOperatorGUID = value;
            }
        }

        /// <summary>
        /// The link key.
        /// </summary>
        public string Key
        {
            get
            {
                return m_sKey;
            }
            set
            {
                m_sKey = value;
            }
        }

        /// <summary>
        /// The link caption.
        /// </summary>
        public string Caption
        {
            get
            {
                return m_sCaption;
            }
            set
            {
                m_sCaption = value;
            }
        }
    }
}
