using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// The UOM settings of a panel.
    /// </summary>
    public class CUOMData : BRATEZA.BRATEZATypeLib.IData
    {
        private string m_sGUID = "";
        private int m_iActionMask;
        private int m_iPanelID;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CUOMData Create()
        {
            return new CUOMData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_sGUID = CDataRowReader.GetString(oRow, "GUID");
            m_iActionMask = CDataRowReader.GetInt(oRow, "ActionMask");
            m_iPanelID = CDataRowReader.GetInt(oRow, "PanelID");
        }

        /// <summary>
        /// The settings' GUID.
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
        /// The action mask.
        /// </summary>
        public int ActionMask
        {
            get
            {
                return m_iActionMask;
            }
            set
            {
                m_iActionMask = value;
            }
        }

        /// <summary>
        /// The panel ID.
        /// </summary>
        public int PanelID
        {
            get
            {
                return m_iPanelID;
            }
            set
            {
                m_iPanelID = value;
            }
        }
    }
}
