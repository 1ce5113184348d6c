/*
 * Builds three Access database files from schema scripts kept beside the executable, points the
 * program's own appSettings at them, then drives the database manager as a caller would: it
 * inserts one operator per user name, lists them, checks the first name, loads it by user name,
 * edits its phone, reloads it by GUID and deletes it. The settings are saved and refreshed before
 * GetInstance is first called, because the manager opens its single connection in its constructor
 * from CGlobalSettings.GetFolderValue(FolderType.Database) and never reopens it.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.IO;
using BRATEZA.DataBaseManager;
using BRATEZA.DataStorage;

namespace BRATEZA.Example
{
    /// <summary>
    /// Makes the Access databases from the schema in the folder it is given, points its own .config
    /// there, then adds, lists, checks, loads, edits and deletes operators as a caller would.
    /// Usage: Example.exe folder [userName1 userName2]
    /// </summary>
    public class CProgram
    {
        public static int Main(string[] asArgs)
        {
            if (asArgs.Length < 1)
            {
                Console.WriteLine("Usage: Example.exe folder [userName1 userName2]");
                return 1;
            }
            string sFolder = Path.GetFullPath(asArgs[0]);
            // Two user names are used only when both are given; with a single extra argument, such
            // as "Example.exe C:\Data carol", the defaults alice and bob are used.
            string[] asUserNames = asArgs.Length >= 3 ? new string[] { asArgs[1], asArgs[2] } : new string[] { "alice", "bob" };
            string sMainDatabase = Path.Combine(sFolder, "Main.mdb");
            Directory.CreateDirectory(sFolder);
            // The schema scripts are read from a Schema folder next to the executable, not from
            // the target folder.
            string sSchema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema");
            // MakeDatabase deletes any existing file first, so every run starts from empty
            // databases.
            MakeDatabase(Path.Combine(sSchema, "Main.sql"), sMainDatabase);
            MakeDatabase(Path.Combine(sSchema, "Local.sql"), Path.Combine(sFolder, "Local.mdb"));
            MakeDatabase(Path.Combine(sSchema, "AuditLog.sql"), Path.Combine(sFolder, "AuditLog.mdb"));

            Configuration oConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The settings indexer returns null for a missing key, so the .config must already
            // contain both Database and DB_DIRECTORY or this line throws.
            oConfig.AppSettings.Settings["Database"].Value = sMainDatabase;
            oConfig.AppSettings.Settings["DB_DIRECTORY"].Value = sFolder;
            oConfig.Save();
            // RefreshSection makes the next ConfigurationManager read load the values just saved
            // rather than the cached ones.
            ConfigurationManager.RefreshSection("appSettings");

            CDatabaseManager oDatabase = CDatabaseManager.GetInstance();
            foreach (string sUserName in asUserNames)
            {
                COperatorData oOperator = COperatorData.Create();
                // The "B" format puts the GUID in braces, giving a 38-character string.
                oOperator.GUID = Guid.NewGuid().ToString("B");
                oOperator.Name = sUserName.ToUpperInvariant();
                oOperator.UserName = sUserName;
                oOperator.Password = sUserName + "-secret";
                oOperator.CreateDate = DateTime.Now;
                oOperator.LastModified = DateTime.Now;
                oDatabase.InsertRecord(DataType.Operator, oOperator);
                Console.WriteLine("Added operator " + sUserName);
            }

            foreach (DataRow oRow in oDatabase.GetDataTable(TableType.Operator, ConditionType.List, "").Rows)
            {
                Console.WriteLine("Listed: " + oRow["Name"] + " (" + oRow["UserName"] + ")");
            }

            // CheckDuplicateRecord returns true only when no operator has this user name, so right
            // after the insert this prints "is taken".
            bool bFree = oDatabase.CheckDuplicateRecord(TableType.Operator, asUserNames[0]);
            Console.WriteLine("User name " + asUserNames[0] + (bFree ? " is free" : " is taken"));

            // Looks the operator up by user name through DataType.OperatorName; the reload below
            // uses DataType.Operator with the GUID.
            COperatorData oLoaded = (COperatorData)oDatabase.GetRecord(DataType.OperatorName, asUserNames[0]);
            Console.WriteLine("Loaded " + oLoaded.UserName + ": name " + oLoaded.Name + ", password " + oLoaded.Password);

            oLoaded.Phone = "555-0100";
            int iRows = oDatabase.SetRecord(DataType.Operator, oLoaded);
            COperatorData oEdited = (COperatorData)oDatabase.GetRecord(DataType.Operator, oLoaded.GUID);
            Console.WriteLine("Edited " + iRows + " record: phone " + oEdited.Phone);

            // DeleteRecord takes a list of GUIDs, here holding one.
            oDatabase.DeleteRecord(DataType.Operator, new ArrayList { oLoaded.GUID });
            Console.WriteLine("Deleted " + asUserNames[0] + "; " + oDatabase.GetDataTable(TableType.Operator, ConditionType.List, "").Rows.Count + " operator(s) left");
            return 0;
        }

        /// <summary>
        /// Runs each statement of the schema file on a new database file.
        /// </summary>
        private static void MakeDatabase(string sSchemaFile, string sDatabaseFile)
        {
            // File.Delete does nothing when the file is absent, so the first run needs no check;
            // the folder itself must exist, which Main ensures beforehand.
            File.Delete(sDatabaseFile);
            using (OleDbConnection oConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sDatabaseFile))
            {
                oConnection.Open();
                // The script is split at every ';', so a statement must not contain a semicolon
                // inside a literal; empty pieces, such as the one after the last semicolon, are
                // skipped.
                foreach (string sStatement in File.ReadAllText(sSchemaFile).Split(';'))
                {
                    if (sStatement.Trim() != "")
                    {
                        new OleDbCommand(sStatement, oConnection).ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
