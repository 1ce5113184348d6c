using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using BRATEZA.DataBaseManager;
using BRATEZA.GlobalSettings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRATEZA.Tests
{
    /// <summary>
    /// Makes the three Access databases from the shipped schema where the test .config points,
    /// once, then hands out the program's one CDatabaseManager; reads back what a database holds.
    /// </summary>
    internal static class CTestDatabase
    {
        private static CDatabaseManager sm_oDatabase = null;

        public static CDatabaseManager Get()
        {
            if (sm_oDatabase == null)
            {
                string sFolder = CGlobalSettings.GetFolderValue(FolderType.DB_DIRECTORY);
                if (Directory.Exists(sFolder))
                {
                    Directory.Delete(sFolder, true);
                }
                Directory.CreateDirectory(sFolder);
                Make("Main.sql", null);
                Make("Local.sql", "Local.mdb");
                Make("AuditLog.sql", "AuditLog.mdb");
                Run(null, "INSERT INTO PanelTypes (PanelTypeID, Name, PanelSource, GroupID, ProductID, NoOfAreas) VALUES (19, 'Alpha 100', 'src', 7, 4, 8)");
                sm_oDatabase = CDatabaseManager.GetInstance();
            }
            return sm_oDatabase;
        }

        private static void Make(string sSchema, string sDatabase)
        {
            using (OleDbConnection oConnection = Open(sDatabase))
            {
                foreach (string sStatement in File.ReadAllText(Path.Combine("Schema", sSchema)).Split(';'))
                {
                    if (sStatement.Trim() != "")
                    {
                        new OleDbCommand(sStatement, oConnection).ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Runs a statement on the named database file (null: the main database).
        /// </summary>
        public static int Run(string sDatabase, string sSQL)
        {
            using (OleDbConnection oConnection = Open(sDatabase))
            {
                return new OleDbCommand(sSQL, oConnection).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// What a query finds in the named database file ("Local.mdb", "AuditLog.mdb"; null: the main one).
        /// </summary>
        public static DataTable Query(string sDatabase, string sSQL)
        {
            Get();
            using (OleDbConnection oConnection = Open(sDatabase))
            {
                DataSet oDataSet = new DataSet();
                new OleDbDataAdapter(new OleDbCommand(sSQL, oConnection)).Fill(oDataSet);
                return oDataSet.Tables[0];
            }
        }

        private static OleDbConnection Open(string sDatabase)
        {
            string sFile = sDatabase == null ? CGlobalSettings.GetFolderValue(FolderType.Database)
                : Path.Combine(CGlobalSettings.GetFolderValue(FolderType.DB_DIRECTORY), sDatabase);
            OleDbConnection oConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sFile);
            oConnection.Open();
            return oConnection;
        }

        /// <summary>
        /// InsertRecord as the program calls it; fails the test where the insert failed and showed
        /// the error dialog (which is closed so the test goes on).
        /// </summary>
        public static void Insert(DataType eDataType, object oRecord)
        {
            string sError = null;
            using (Timer oTimer = new Timer())
            {
                oTimer.Interval = 50;
                oTimer.Tick += delegate
                {
                    foreach (Form oForm in Application.OpenForms)
                    {
                        if (oForm is CErrorLog && oForm.Visible)
                        {
                            sError = oForm.Controls["lblErrorMessage"].Text;
                            oForm.Close();
                            return;
                        }
                    }
                };
                oTimer.Start();
                Get().InsertRecord(eDataType, oRecord);
            }
            Assert.True(sError == null, "InsertRecord(" + eDataType + ") failed: " + sError);
        }

        /// <summary>
        /// The one value a query finds in the main database.
        /// </summary>
        public static object Scalar(string sSQL)
        {
            return Query(null, sSQL).Rows[0][0];
        }

        /// <summary>
        /// A new braced GUID.
        /// </summary>
        public static string NewGuid()
        {
            return Guid.NewGuid().ToString("B");
        }
    }
}
