/*
 * Holds one user group record, three integers and two strings. LoadData fills it from a database
 * row, or a caller sets it property by property after Create. Every field starts at zero or "".
 */
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A user group.
    /// </summary>
    public class CUserGroupData : BRATEZA.BRATEZATypeLib.IData
    {
        private int m_iUserGroupID;
        private int m_iEntID;
        private int m_iAuthority;
        private string m_sName = "";
        private string m_sDescription = "";

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CUserGroupData Create()
        {
            return new CUserGroupData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            // The group key comes from the "UserGrpId" column, not from a column named after the
            // property. Like the four assignments after it, it overwrites the field on each call.
            m_iUserGroupID = CDataRowReader.GetInt(oRow, "UserGrpId");
            m_iEntID = CDataRowReader.GetInt(oRow, "EntId");
            // Read as a plain int; nothing in this class compares it with anything or limits its
            // range.
            m_iAuthority = CDataRowReader.GetInt(oRow, "Authority");
            m_sName = CDataRowReader.GetString(oRow, "Name");
            m_sDescription = CDataRowReader.GetString(oRow, "Description");
        }

        /// <summary>
        /// The user group ID.
        /// </summary>
        public int UserGroupID
        {
            get
            {
                return m_iUserGroupID;
            }
            set
            {
                m_iUserGroupID = value;
            }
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
        /// The authority level.
        /// </summary>
        public int Authority
        {
            get
            {
                return m_iAuthority;
            }
            set
            {
                // Any value is accepted, negative included.
                m_iAuthority = value;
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
                // A null passes through unchanged, replacing the initial "".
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
