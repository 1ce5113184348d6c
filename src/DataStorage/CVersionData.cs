using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// The database version.
    /// </summary>
    public class CVersionData : BRATEZA.BRATEZATypeLib.IData
    {
        private string m_sVersion = "";

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CVersionData Create()
        {
            return new CVersionData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_sVersion = CDataRowReader.GetString(oRow, "Version");
        }

        /// <summary>
        /// The version.
        /// </summary>
        public string Version
        {
            get
            {
                return m_sVersion;
            }
            set
            {
                m_sVersion = value;
            }
        }
    }
}
