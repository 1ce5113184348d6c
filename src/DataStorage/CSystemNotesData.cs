using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A note attached to a panel.
    /// </summary>
    public class CSystemNotesData : BRATEZA.BRATEZATypeLib.IData
    {
        private string m_sPanelGUID = "";
        private string m_sNoteHeader = "";
        private string m_sMemo = "";
        private int m_iNoteTypeID;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CSystemNotesData Create()
        {
            return new CSystemNotesData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            m_sPanelGUID = CDataRowReader.GetString(oRow, "PanelGUID");
            m_sNoteHeader = CDataRowReader.GetString(oRow, "NoteHeader");
            m_sMemo = CDataRowReader.GetString(oRow, "Memo");
            m_iNoteTypeID = CDataRowReader.GetInt(oRow, "NoteTypeID");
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
        /// The note header.
        /// </summary>
        public string NoteHeader
        {
            get
            {
                return m_sNoteHeader;
            }
            set
            {
                m_sNoteHeader = value;
            }
        }

        /// <summary>
        /// The note text.
        /// </summary>
        public string Memo
        {
            get
            {
                return m_sMemo;
            }
            set
            {
                m_sMemo = value;
            }
        }

        /// <summary>
        /// The note type ID.
        /// </summary>
        public int NoteTypeID
        {
            get
            {
                return m_iNoteTypeID;
            }
            set
            {
                m_iNoteTypeID = value;
            }
        }
    }
}
