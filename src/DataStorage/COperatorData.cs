/*
 * Carries one operator row in memory: Create returns an instance whose strings are empty, ints 0,
 * dates DateTime.MinValue and flag false, and LoadData then overwrites all seventeen fields from a
 * DataRow through CDataRowReader. The password is the one value transformed on the way in; it
 * passes through CCrypt.DecryptString, so the Password property holds that call's output rather
 * than the column text. Every other property is a plain field accessor with no checks, and nothing
 * here writes back to the database or recomputes the checksum.
 */
using System;
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// An operator (a user of the program) record.
    /// </summary>
    public class COperatorData : BRATEZA.BRATEZATypeLib.IData
    {
        /// <summary>
        /// The string fields start as empty strings, so an instance from Create returns no null
        /// from its getters before any load or set; the setters can still store null.
        /// </summary>
        private string m_sGUID = "";
        private string m_sName = "";
        private string m_sDescription = "";
        private string m_sAddress = "";
        private string m_sCity = "";
        private string m_sState = "";
        private string m_sZipCode = "";
        private string m_sUserName = "";
        private string m_sPassword = "";
        private string m_sNote = "";
        private string m_sPhone = "";
        /// <summary>
        /// Kept exactly as read from the CheckSum column; no member here computes or compares it,
        /// so editing other fields leaves it unchanged.
        /// </summary>
        private string m_sCheckSum = "";
        private DateTime m_dCreateDate;
        private DateTime m_dLastModified;
        /// <summary>
        /// AuthorityLevel and LangID are read as ints with no range check and kept as loaded.
        /// </summary>
        private int m_iAuthorityLevel;
        private int m_iLanguage;
        private bool m_bBuiltin;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static COperatorData Create()
        {
            // Uses the default constructor, so the instance holds only the field initializers
            // until LoadData or the setters fill it.
            return new COperatorData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            // Each assignment reads one column by a literal name, so these names must match the
            // columns of the row passed in. The order of the lines does not matter, since none
            // reads a field set by another.
            m_sGUID = CDataRowReader.GetString(oRow, "GUID");
            m_sName = CDataRowReader.GetString(oRow, "Name");
            m_sDescription = CDataRowReader.GetString(oRow, "Description");
            m_sAddress = CDataRowReader.GetString(oRow, "Address");
            m_sCity = CDataRowReader.GetString(oRow, "City");
            m_sState = CDataRowReader.GetString(oRow, "State");
            m_sZipCode = CDataRowReader.GetString(oRow, "ZipCode");
            m_sUserName = CDataRowReader.GetString(oRow, "UserName");
            // The column text is handed straight to CCrypt.DecryptString and only the result is
            // kept, so the column's own text is stored nowhere in this object.
            m_sPassword = new BRATEZA.Encryption.CCrypt().DecryptString(CDataRowReader.GetString(oRow, "Password"));
            // The column is Notes while the field and property are Note; a rename on either side
            // must keep this mapping.
            m_sNote = CDataRowReader.GetString(oRow, "Notes");
            m_sPhone = CDataRowReader.GetString(oRow, "Phone");
            m_sCheckSum = CDataRowReader.GetString(oRow, "CheckSum");
            m_dCreateDate = CDataRowReader.GetDate(oRow, "CreateDate");
            m_dLastModified = CDataRowReader.GetDate(oRow, "LastModified");
            m_iAuthorityLevel = CDataRowReader.GetInt(oRow, "AuthorityLevel");
            // The LangID column feeds the Language property, another name pair to keep in step.
            m_iLanguage = CDataRowReader.GetInt(oRow, "LangID");
            // The flag is read from the BuiltIn column; nothing in this class acts on it.
            m_bBuiltin = CDataRowReader.GetBool(oRow, "BuiltIn");
        }

        /// <summary>
        /// The operator's GUID.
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
        /// The operator's name.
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

        /// <summary>
        /// The street address.
        /// </summary>
        public string Address
        {
            get
            {
                return m_sAddress;
            }
            set
            {
                m_sAddress = value;
            }
        }

        /// <summary>
        /// The city.
        /// </summary>
        public string City
        {
            get
            {
                return m_sCity;
            }
            set
            {
                m_sCity = value;
            }
        }

        /// <summary>
        /// The state.
        /// </summary>
        public string State
        {
            get
            {
                return m_sState;
            }
            set
            {
                m_sState = value;
            }
        }

        /// <summary>
        /// The zip code.
        /// </summary>
        public string ZipCode
        {
            get
            {
                return m_sZipCode;
            }
            set
            {
                m_sZipCode = value;
            }
        }

        /// <summary>
        /// The login name.
        /// </summary>
        public string UserName
        {
            get
            {
                return m_sUserName;
            }
            set
            {
                m_sUserName = value;
            }
        }

        /// <summary>
        /// The password as typed (not encrypted).
        /// </summary>
        public string Password
        {
            get
            {
                // Returns the decrypted text held since LoadData or the last set, not the column
                // value.
                return m_sPassword;
            }
            set
            {
                // A value set here is kept as given; no encryption happens anywhere in this class.
                m_sPassword = value;
            }
        }

        /// <summary>
        /// The notes.
        /// </summary>
        public string Note
        {
            get
            {
                return m_sNote;
            }
            set
            {
                m_sNote = value;
            }
        }

        /// <summary>
        /// The phone number.
        /// </summary>
        public string Phone
        {
            get
            {
                return m_sPhone;
            }
            set
            {
                m_sPhone = value;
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

        /// <summary>
        /// When the operator was created.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                return m_dCreateDate;
            }
            set
            {
                // CreateDate and LastModified are not updated when other setters run, so
                // LastModified stays as loaded unless it is set directly.
                m_dCreateDate = value;
            }
        }

        /// <summary>
        /// When the operator was last changed.
        /// </summary>
        public DateTime LastModified
        {
            get
            {
                return m_dLastModified;
            }
            set
            {
                m_dLastModified = value;
            }
        }

        /// <summary>
        /// The authority level.
        /// </summary>
        public int AuthorityLevel
        {
            get
            {
                return m_iAuthorityLevel;
            }
            set
            {
                // Stored as is; this class neither limits the level nor compares levels.
                m_iAuthorityLevel = value;
            }
        }

        /// <summary>
        /// The language ID.
        /// </summary>
        public int Language
        {
            get
            {
                return m_iLanguage;
            }
            set
            {
                m_iLanguage = value;
            }
        }

        /// <summary>
        /// True for a built-in operator.
        /// </summary>
        public bool Builtin
        {
            get
            {
                return m_bBuiltin;
            }
            set
            {
                // Setting Builtin has no other effect here; the flag does not lock the other
                // properties against change.
                m_bBuiltin = value;
            }
        }
    }
}
