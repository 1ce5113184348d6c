using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// The activity log size setting.
    /// </summary>
    public class CActivityLogSize : BRATEZA.BRATEZATypeLib.IData
    {
        private int m_iActivityLogSize;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CActivityLogSize Create()
        {
            return new CActivityLogSize();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_iActivityLogSize = CDataRowReader.GetInt(oRow, "ActivityLogSize");
        }

        /// <summary>
        /// The activity log size.
        /// </summary>
        public int ActivityLogSize
        {
            get
            {
                return m_iActivityLogSize;
            }
            set
            {
                m_iActivityLogSize = value;
            }
        }
    }
}
