/*
 * Holds one account row, joined with its work list entry, in private fields that are read and
 * written through plain property pairs. Create returns an instance whose strings are "" and whose
 * numbers and dates hold their type defaults. LoadData then copies each mapped column of a DataRow
 * through CDataRowReader, so a missing or DBNull column becomes "", 0 or DateTime.MinValue instead
 * of throwing. Every getter and setter passes its field straight through with no check, so values
 * stay exactly as the row or a caller left them. Several properties read a column whose name
 * differs from the property name.
 */
using System;
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A panel account with its work list entry.
    /// </summary>
    public class CAccountData : BRATEZA.BRATEZATypeLib.IData
    {
        /// <summary>
        /// Each string field starts as "", so a getter returns "" rather than null until a caller
        /// stores null through a setter; the setters accept null as given.
        /// </summary>
        private string m_sAccountID = "";
        private string m_sAddress = "";
        private string m_sCategory = "";
        private string m_sContact = "";
        private string m_sDataPhone = "";
        private string m_sDescription = "";
        private string m_sName = "";
        private string m_sPifDataFile = "";
        private string m_sRomRevision = "";
        private string m_sTempPassCode = "";
        private string m_sVoicePhone = "";
        /// <summary>
        /// LoadData assigns no column to this field, so it keeps "" or whatever a caller last set
        /// through TwoFishKey, even after a reload.
        /// </summary>
        private string m_sTwoFishKey = "";
        private string m_sGUID = "";
        private string m_sWorkListGUID = "";
        private string m_sTimeWindowAssignment = "";
        /// <summary>
        /// The date fields have no initializer, so they hold default(DateTime), which equals
        /// DateTime.MinValue. GetDate returns the same value for a missing or DBNull column, so
        /// MinValue can mean "never loaded" or "no date in the row".
        /// </summary>
        private DateTime m_dCreateDate;
        private DateTime m_dLastModified;
        private DateTime m_dLastSend;
        private DateTime m_dLastRecieve;
        private DateTime m_dLastCommunication;
        private DateTime m_dWorkListProcessDate;
        /// <summary>
        /// The integer fields start at 0, which is also what GetInt returns for a missing or DBNull
        /// column, so 0 can mean "no value" as well as a real zero.
        /// </summary>
        private int m_iDatalock;
        private int m_iEncryptionKey;
        private int m_iEncryptionType;
        private int m_iEntID;
        private int m_iPanelType;
        private int m_iUnattendedStatus;
        private int m_iZoneOffset;
        private int m_iWorkListPriority;
        private int m_iWorkListStatus;
        private int m_iPanelSyncOption;

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CAccountData Create()
        {
            // The new instance has only the field initializers applied; LoadData or the setters
            // must fill it before use.
            return new CAccountData();
        }

        /// <summary>
        /// Fills the fields from a database row.
        /// </summary>
        public void LoadData(DataRow oRow)
        {
            // Each line overwrites its field, so calling LoadData again on a used instance
            // replaces every mapped field, and a column absent from the new row resets that field
            // to its default instead of keeping the old value. Conversion errors from Convert are
            // not caught, for example a non-numeric string in an int column. They pass to the
            // caller, and the fields assigned before the failing line stay changed.
            m_sAccountID = CDataRowReader.GetString(oRow, "AccountID");
            m_sAddress = CDataRowReader.GetString(oRow, "Address");
            m_sCategory = CDataRowReader.GetString(oRow, "Category");
            m_sContact = CDataRowReader.GetString(oRow, "Contact");
            m_sDataPhone = CDataRowReader.GetString(oRow, "Dataphone");
            m_sDescription = CDataRowReader.GetString(oRow, "Description");
            m_sName = CDataRowReader.GetString(oRow, "Name");
            m_sPifDataFile = CDataRowReader.GetString(oRow, "PIFDataFile");
            m_sRomRevision = CDataRowReader.GetString(oRow, "RomRevision");
            m_sTempPassCode = CDataRowReader.GetString(oRow, "TempPassCode");
            m_sVoicePhone = CDataRowReader.GetString(oRow, "VoicePhone");
            // If these columns hold Guid values, Convert.ToString yields the Guid's standard
            // hyphenated text, so GUID and WorkListGUID compare as strings in that form.
            m_sGUID = CDataRowReader.GetString(oRow, "GUID");
            m_sWorkListGUID = CDataRowReader.GetString(oRow, "WorkListGUID");
            m_sTimeWindowAssignment = CDataRowReader.GetString(oRow, "TimeWindowGUID");
            // If a date column holds text instead of a DateTime, Convert.ToDateTime parses it with
            // the current culture's rules.
            m_dCreateDate = CDataRowReader.GetDate(oRow, "CreateDate");
            m_dLastModified = CDataRowReader.GetDate(oRow, "LastModified");
            m_dLastSend = CDataRowReader.GetDate(oRow, "LastSend");
            m_dLastRecieve = CDataRowReader.GetDate(oRow, "LastReceive");
            m_dLastCommunication = CDataRowReader.GetDate(oRow, "LastCommunication");
            m_dWorkListProcessDate = CDataRowReader.GetDate(oRow, "ProcessDate");
            m_iDatalock = CDataRowReader.GetInt(oRow, "DatalockID");
            m_iEncryptionKey = CDataRowReader.GetInt(oRow, "EncryptionKeyID");
            m_iEncryptionType = CDataRowReader.GetInt(oRow, "EncryptionType");
            m_iEntID = CDataRowReader.GetInt(oRow, "EntID");
            m_iPanelType = CDataRowReader.GetInt(oRow, "PanelType");
            m_iUnattendedStatus = CDataRowReader.GetInt(oRow, "UnattendedStatus");
            m_iZoneOffset = CDataRowReader.GetInt(oRow, "ZoneOffset");
            m_iWorkListPriority = CDataRowReader.GetInt(oRow, "Priority");
            m_iWorkListStatus = CDataRowReader.GetInt(oRow, "Status");
            m_iPanelSyncOption = CDataRowReader.GetInt(oRow, "ActionMask");
        }

        /// <summary>
        /// The account ID.
        /// </summary>
        public string AccountID
        {
            get
            {
                return m_sAccountID;
            }
            set
            {
                m_sAccountID = value;
            }
        }

        /// <summary>
        /// The address.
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
        /// The category.
        /// </summary>
        public string Category
        {
            get
            {
                return m_sCategory;
            }
            set
            {
                m_sCategory = value;
            }
        }

        /// <summary>
        /// The contact.
        /// </summary>
        public string Contact
        {
            get
            {
                return m_sContact;
            }
            set
            {
                m_sContact = value;
            }
        }

        /// <summary>
        /// The data phone number.
        /// </summary>
        public string DataPhone
        {
            get
            {
                return m_sDataPhone;
            }
            set
            {
                m_sDataPhone = value;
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
        /// The account name.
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
        /// The ROM revision.
        /// </summary>
        public string RomRevision
        {
            get
            {
                return m_sRomRevision;
            }
            set
            {
                m_sRomRevision = value;
            }
        }

        /// <summary>
        /// The temporary pass code.
        /// </summary>
        public string TempPassCode
        {
            get
            {
                return m_sTempPassCode;
            }
            set
            {
                m_sTempPassCode = value;
            }
        }

        /// <summary>
        /// The voice phone number.
        /// </summary>
        public string VoicePhone
        {
            get
            {
                return m_sVoicePhone;
            }
            set
            {
                m_sVoicePhone = value;
            }
        }

        /// <summary>
        /// The Twofish key.
        /// </summary>
        public string TwoFishKey
        {
            get
            {
                return m_sTwoFishKey;
            }
            set
            {
                m_sTwoFishKey = value;
            }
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

        /// <summary>
        /// The assigned time window's GUID.
        /// </summary>
        public string TimeWindowAssignment
        {
            // This value comes from the "TimeWindowGUID" column, so renaming the property does not
            // change which column LoadData reads.
            get
            {
                return m_sTimeWindowAssignment;
            }
            set
            {
                m_sTimeWindowAssignment = value;
            }
        }

        /// <summary>
        /// When the account was created.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                return m_dCreateDate;
            }
            set
            {
                m_dCreateDate = value;
            }
        }

        /// <summary>
        /// When the account was last changed.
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
        /// The last send.
        /// </summary>
        public DateTime LastSend
        {
            get
            {
                return m_dLastSend;
            }
            set
            {
                m_dLastSend = value;
            }
        }

        /// <summary>
        /// The last receive.
        /// </summary>
        public DateTime LastRecieve
        {
            // LoadData fills this from the "LastReceive" column; the field and property keep the
            // spelling LastRecieve, and the two names must stay mapped as they are.
            get
            {
                return m_dLastRecieve;
            }
            set
            {
                m_dLastRecieve = value;
            }
        }

        /// <summary>
        /// The last communication.
        /// </summary>
        public DateTime LastCommunication
        {
            get
            {
                return m_dLastCommunication;
            }
            set
            {
                m_dLastCommunication = value;
            }
        }

        /// <summary>
        /// The work list process date.
        /// </summary>
        public DateTime WorkListProcessDate
        {
            // This value comes from the column named "ProcessDate", not from a column carrying the
            // WorkList prefix.
            get
            {
                return m_dWorkListProcessDate;
            }
            set
            {
                m_dWorkListProcessDate = value;
            }
        }

        /// <summary>
        /// The datalock ID.
        /// </summary>
        public int Datalock
        {
            // This holds the integer from the "DatalockID" column, not a datalock object;
            // CAccountData does no lookup of it.
            get
            {
                return m_iDatalock;
            }
            set
            {
                m_iDatalock = value;
            }
        }

        /// <summary>
        /// The encryption key ID.
        /// </summary>
        public int EncryptionKey
        {
            // This holds the integer from the "EncryptionKeyID" column. EncryptionType is read
            // separately from "EncryptionType", and nothing here checks that the two agree.
            get
            {
                return m_iEncryptionKey;
            }
            set
            {
                m_iEncryptionKey = value;
            }
        }

        /// <summary>
        /// The encryption type.
        /// </summary>
        public int EncryptionType
        {
            get
            {
                return m_iEncryptionType;
            }
            set
            {
                m_iEncryptionType = value;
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
        /// The panel type ID.
        /// </summary>
        public int PanelType
        {
            get
            {
                return m_iPanelType;
            }
            set
            {
                m_iPanelType = value;
            }
        }

        /// <summary>
        /// The unattended status.
        /// </summary>
        public int UnattendedStatus
        {
            get
            {
                return m_iUnattendedStatus;
            }
            set
            {
                m_iUnattendedStatus = value;
            }
        }

        /// <summary>
        /// The time zone offset.
        /// </summary>
        public int ZoneOffset
        {
            // If the ZoneOffset column holds a decimal or double, Convert.ToInt32 rounds it to the
            // nearest integer, taking the even one at .5; for example 2.5 becomes 2 and 3.5
            // becomes 4.
            get
            {
                return m_iZoneOffset;
            }
            set
            {
                m_iZoneOffset = value;
            }
        }

        /// <summary>
        /// The work list priority.
        /// </summary>
        public int WorkListPriority
        {
            // WorkListPriority and WorkListStatus are read from the columns named "Priority" and
            // "Status"; no range is enforced on either.
            get
            {
                return m_iWorkListPriority;
            }
            set
            {
                m_iWorkListPriority = value;
            }
        }

        /// <summary>
        /// The work list status.
        /// </summary>
        public int WorkListStatus
        {
            get
            {
                return m_iWorkListStatus;
            }
            set
            {
                m_iWorkListStatus = value;
            }
        }

        /// <summary>
        /// The work list action mask.
        /// </summary>
        public int PanelSyncOption
        {
            // LoadData fills this from the "ActionMask" column. The setter stores any int, and no
            // bits are checked or combined here.
            get
            {
                return m_iPanelSyncOption;
            }
            set
            {
                m_iPanelSyncOption = value;
            }
        }
    }
}
