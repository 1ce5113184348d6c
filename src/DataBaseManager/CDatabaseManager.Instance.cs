using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using BRATEZA.GlobalSettings;
using BRATEZA.ResourceHandler;

namespace BRATEZA.DataBaseManager
{
    public partial class CDatabaseManager
    {
        private const string ACCESS_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        /// <summary>The local Access database (ModemStrings) in DB_DIRECTORY.</summary>
        private const string LOCAL_DATABASE = "Local.mdb";
        /// <summary>The Access database of the audit log (tblLog) in DB_DIRECTORY.</summary>
        private const string AUDIT_LOG_DATABASE = "AuditLog.mdb";
        /// <summary>A time that TimeSpan.Parse and a date/time column both take.</summary>
        private const string TIME_FORMATTER = "HH:mm:ss";

        private static CDatabaseManager sm_oDatabaseManager = null;
        private System.Data.OleDb.OleDbConnection m_oOleDbServerConnection;
        private BRATEZA.Encryption.CCrypt m_oEncryption;
        private string DATE_FORMATTER = "";
        private string PC_DATE_FORMATTER = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

        /// <summary>
        /// Opens the connection, command and adapter of the database the settings name.
        /// </summary>
        private CDatabaseManager()
        {
            m_oResourceManger = CResourceManger.GetInstance();
            m_oEncryption = new BRATEZA.Encryption.CCrypt();
            SETDateFormatter();
            if (CGlobalSettings.DBTypeSQL)
            {
                m_oSQLServerConnection = new SqlConnection(CGlobalSettings.GetFolderValue(FolderType.Database));
                m_oSQLServerConnection.Open();
                m_oSQLServerCommand = new SqlCommand("", m_oSQLServerConnection);
                m_oSQLServerDataAdapter = new SqlDataAdapter(m_oSQLServerCommand);
            }
            else
            {
                m_oOleDbServerConnection = new OleDbConnection(ACCESS_PROVIDER + CGlobalSettings.GetFolderValue(FolderType.Database));
                m_oOleDbServerConnection.Open();
                m_oOleDbServerCommand = new OleDbCommand("", m_oOleDbServerConnection);
                m_oOleDbServerDataAdapter = new OleDbDataAdapter(m_oOleDbServerCommand);
            }
        }

        /// <summary>
        /// The one database manager, made and connected on first use.
        /// </summary>
        public static CDatabaseManager GetInstance()
        {
            if (sm_oDatabaseManager == null)
            {
                sm_oDatabaseManager = new CDatabaseManager();
            }
            return sm_oDatabaseManager;
        }

        /// <summary>
        /// The database manager, or null before GetInstance made it.
        /// </summary>
        public static CDatabaseManager GetDatabaseObject()
        {
            return sm_oDatabaseManager;
        }

        /// <summary>
        /// Runs the statement on the Access database and returns the rows affected.
        /// </summary>
        private int ExecuteNonQuery(string sSQL)
        {
            m_oOleDbServerCommand.CommandType = CommandType.Text;
            m_oOleDbServerCommand.CommandText = sSQL;
            m_oOleDbServerCommand.Parameters.Clear();
            return m_oOleDbServerCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs the statement on the local Access database that holds ModemStrings.
        /// </summary>
        private int ExecuteNonQueryLocal(string sSQL)
        {
            return ExecuteNonQueryOn(LOCAL_DATABASE, sSQL);
        }

        /// <summary>
        /// Runs the statement on the Access database that holds the audit log.
        /// </summary>
        private int ExecuteNonQueryAuditLog(string sSQL)
        {
            return ExecuteNonQueryOn(AUDIT_LOG_DATABASE, sSQL);
        }

        private static int ExecuteNonQueryOn(string sDatabaseFile, string sSQL)
        {
            string sDatabase = Path.Combine(CGlobalSettings.GetFolderValue(FolderType.DB_DIRECTORY), sDatabaseFile);
            using (OleDbConnection oConnection = new OleDbConnection(ACCESS_PROVIDER + sDatabase))
            using (OleDbCommand oCommand = new OleDbCommand(sSQL, oConnection))
            {
                oConnection.Open();
                return oCommand.ExecuteNonQuery();
            }
        }
    }
}
