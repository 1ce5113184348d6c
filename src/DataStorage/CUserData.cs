/*
 * Holds one panel user record as two integer keys and five strings. LoadData fills it column by
 * column from a database row, or a caller sets it through the properties after Create. Every field
 * starts at zero or "", so a new instance reads as empty until it is loaded or set.
 */
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A panel user.
    /// </summary>
    public class CUserData : BRATEZA.BRATEZATypeLib.IData
    {
        /// <summary>
        /// Zero until loaded or set. LoadData takes it from the row's "UserId" column, whose name
        /// differs in case from the property.
        /// </summary>
        private int m_iUserID;
        private int m_iEntID;
        private string m_sName = "";
        private string m_sDescription = "";
        /// <summary>
        /// Kept as LoadData or the setter hands it over, because nothing in this class encodes or
        /// decodes it.
        /// </summary>
        private string m_sPassCode = "";
        private string m_sAccessCardData = "";
        /// <summary>
        /// Nothing here computes or checks this value, and setting another property leaves it
        /// unchanged.
        /// </summary>
        private string m_sCheckSum = "";

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CUserData Create()
        {
            return new CUserData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            // Every field is overwritten on each call, so loading a second row into the same
            // instance keeps nothing of the first. The column names are fixed strings that have to
            // match the result columns of the query that made the row.
            m_iUserID = CDataRowReader.GetInt(oRow, "UserId");
            m_iEntID = CDataRowReader.GetInt(oRow, "EntId");
            m_sName = CDataRowReader.GetString(oRow, "Name");
            m_sDescription = CDataRowReader.GetString(oRow, "Description");
            m_sPassCode = CDataRowReader.GetString(oRow, "PassCode");
            m_sAccessCardData = CDataRowReader.GetString(oRow, "AccessCardData");
            m_sCheckSum = CDataRowReader.GetString(oRow, "CheckSum");
        }

        /// <summary>
        /// The user ID.
        /// </summary>
        public int UserID
        {
            get
            {
                return m_iUserID;
            }
            set
            {
                // No check is made, so any int, including zero or a negative, is stored.
                m_iUserID = value;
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
                // A null is stored as given, replacing the "" the field starts with.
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

        /// <summary>
        /// The pass code.
        /// </summary>
        public string PassCode
        {
            get
            {
                return m_sPassCode;
            }
            set
            {
                m_sPassCode = value;
            }
        }

        /// <summary>
        /// The access card data.
        /// </summary>
        public string AccessCardData
        {
            get
            {
                return m_sAccessCardData;
            }
            set
            {
                m_sAccessCardData = value;
            }
        }

        /// <summary>
        /// The record checksum.
        /// </summary>
        public string CheckSum
        {
            get
            {
                return m_sCheckSum;
            }
            set
            {
                m_sCheckSum = value;
            }
        }
    }
}
