using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// An enterprise.
    /// </summary>
    public class CEnterpriseData : BRATEZA.BRATEZATypeLib.IData
    {
        private int m_iEntID;
        private string m_sName = "";
        private string m_sDescription = "";

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CEnterpriseData Create()
        {
            return new CEnterpriseData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_iEntID = CDataRowReader.GetInt(oRow, "EntId");
            m_sName = CDataRowReader.GetString(oRow, "Name");
            m_sDescription = CDataRowReader.GetString(oRow, "Description");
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
    }
}
