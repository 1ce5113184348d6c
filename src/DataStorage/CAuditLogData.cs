/*
 * Holds one audit log entry that callers build themselves. It has no LoadData and no IData
 * interface, so Create or new followed by the setters is the only way its fields get values.
 * Strings start as "" and Severity as 0, and every property passes its field straight through.
 */
namespace BRATEZA.DataStorage
{
    /// <summary>
    /// An audit log entry.
    /// </summary>
    public class CAuditLogData
    {
        /// <summary>
        /// Severity is a plain int with no range check; 0 is both the initial value and a value a
        /// caller may set.
        /// </summary>
        private int m_iSeverity;
        private string m_sApplicationName = "";
        private string m_sVersion = "";
        private string m_sDatailedDescription = "";
        private string m_sEventCode = "";
        private string m_sUserName = "";
        private string m_sUserComment = "";
        private string m_sUserDescription = "";
        private string m_sWorkStation = "";

        /// <summary>
        /// Creates an empty instance.
        /// </summary>
        public static CAuditLogData Create()
        {
            // This gives the same result as new CAuditLogData(), with every field at its initial
            // value.
            return new CAuditLogData();
        }

        /// <summary>
        /// The severity.
        /// </summary>
        public int Severity
        {
            get
            {
                return m_iSeverity;
            }
            set
            {
                m_iSeverity = value;
            }
        }

        /// <summary>
        /// The application name.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return m_sApplicationName;
            }
            // Setters store null as given, so after a caller assigns null a getter returns null
            // instead of the initial "".
            set
            {
                m_sApplicationName = value;
            }
        }

        /// <summary>
        /// The application version.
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

        /// <summary>
        /// The detailed description.
        /// </summary>
        public string DatailedDescription
        {
            // The name DatailedDescription is used as it stands, and any string length is
            // accepted.
            get
            {
                return m_sDatailedDescription;
            }
            set
            {
                m_sDatailedDescription = value;
            }
        }

        /// <summary>
        /// The event code.
        /// </summary>
        public string EventCode
        {
            get
            {
                return m_sEventCode;
            }
            set
            {
                m_sEventCode = value;
            }
        }

        /// <summary>
        /// The user name.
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
        /// The user's comment.
        /// </summary>
        public string UserComment
        {
            get
            {
                return m_sUserComment;
            }
            set
            {
                m_sUserComment = value;
            }
        }

        /// <summary>
        /// The user-facing description.
        /// </summary>
        public string UserDescription
        {
            get
            {
                return m_sUserDescription;
            }
            set
            {
                m_sUserDescription = value;
            }
        }

        /// <summary>
        /// The workstation name.
        /// </summary>
        public string WorkStation
        {
            get
            {
                return m_sWorkStation;
            }
            // This is the last field that callers fill. Nothing here requires any property to be
            // set before the entry is used.
            set
            {
                m_sWorkStation = value;
            }
        }
    }
}
