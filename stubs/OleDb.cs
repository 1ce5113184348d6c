// A stand-in for the Access OLE DB provider (System.Data.OleDb), NOT the real provider.
// Mono's System.Data.OleDb needs libgda and no Access engine exists on Linux, so these few classes
// hand the work to SQLite through Mono.Data.Sqlite. The SQL is rewritten where Access SQL and SQLite
// differ for what this project sends: SELECT TOP n, #date# literals, Yes/No, qualified SET targets in
// UPDATE. DATETIME columns get the ACCESSDATE collation when their CREATE/ALTER TABLE (after any
// leading "--" comment lines) runs through OleDbCommand, so dates stored as text in several forms
// compare and sort as dates; TEXT and MEMO columns become SQLite TEXT with the NOCASE collation, so
// they keep text as typed ("0042") and compare without regard to case, as in Access. Fill reads
// dates back as DateTime and whole numbers as Int32 (Access's Long).
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// A connection to the SQLite file named by the Data Source of an Access-style connection string.
    /// </summary>
    internal class OleDbConnection : IDisposable
    {
        private readonly SqliteConnection m_oSqlite;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(AccessDateCollation));
        }

        /// <summary>
        /// Creates the connection from e.g. "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=/path/file.mdb".
        /// </summary>
        public OleDbConnection(string sConnectionString)
        {
            DbConnectionStringBuilder oBuilder = new DbConnectionStringBuilder();
            oBuilder.ConnectionString = sConnectionString;
            m_oSqlite = new SqliteConnection("Data Source=" + oBuilder["Data Source"]);
        }

        /// <summary>
        /// The SQLite connection underneath.
        /// </summary>
        internal SqliteConnection Sqlite
        {
            get { return m_oSqlite; }
        }

        /// <summary>
        /// The state of the connection.
        /// </summary>
        public ConnectionState State
        {
            get { return m_oSqlite.State; }
        }

        /// <summary>
        /// Opens the database file (SQLite creates it when missing).
        /// </summary>
        public void Open()
        {
            m_oSqlite.Open();
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Close()
        {
            m_oSqlite.Close();
        }

        /// <summary>
        /// Closes and releases the connection.
        /// </summary>
        public void Dispose()
        {
            m_oSqlite.Dispose();
        }
    }

    /// <summary>
    /// An SQL statement in Access SQL, with positional ? parameters, run on an OleDbConnection.
    /// </summary>
    internal class OleDbCommand : IDisposable
    {
        /// <summary>
        /// Creates an empty command.
        /// </summary>
        public OleDbCommand()
        {
            CommandType = CommandType.Text;
            Parameters = new OleDbParameterCollection();
        }

        /// <summary>
        /// Creates a command with its text and connection.
        /// </summary>
        public OleDbCommand(string sCommandText, OleDbConnection oConnection) : this()
        {
            CommandText = sCommandText;
            Connection = oConnection;
        }

        /// <summary>
        /// The Access SQL text.
        /// </summary>
        public string CommandText { get; set; }

        /// <summary>
        /// Kept for the caller; the text is always run as SQL.
        /// </summary>
        public CommandType CommandType { get; set; }

        /// <summary>
        /// The connection the command runs on; it must be open.
        /// </summary>
        public OleDbConnection Connection { get; set; }

        /// <summary>
        /// The values for the ? marks, in order.
        /// </summary>
        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Runs the statement and returns the number of rows it changed.
        /// </summary>
        public int ExecuteNonQuery()
        {
            using (SqliteCommand oCommand = CreateSqliteCommand())
            {
                return oCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Does nothing: there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Builds the SQLite command from the translated text and the parameters.
        /// </summary>
        internal SqliteCommand CreateSqliteCommand()
        {
            SqliteCommand oCommand = new SqliteCommand(Translate(CommandText), Connection.Sqlite);
            foreach (OleDbParameter oParameter in Parameters.m_oItems)
            {
                oCommand.Parameters.Add(new SqliteParameter { Value = oParameter.Value });
            }
            return oCommand;
        }

        /// <summary>
        /// Rewrites Access SQL into SQLite SQL outside '...' literals and [bracketed] names.
        /// </summary>
        internal static string Translate(string sSql)
        {
            // Hide literals and bracketed names behind \u0001n\u0002 marks (same text, same mark) while rewriting.
            List<string> oHidden = new List<string>();
            string sText = Regex.Replace(sSql, @"'[^']*(?:''[^']*)*'|\[[^\]]*\]", oMatch =>
            {
                if (!oHidden.Contains(oMatch.Value))
                {
                    oHidden.Add(oMatch.Value);
                }
                return "\u0001" + oHidden.IndexOf(oMatch.Value) + "\u0002";
            });
            RegexOptions eIgnore = RegexOptions.IgnoreCase;

            Match oTop = Regex.Match(sText, @"^\s*SELECT\s+TOP\s+(\d+)\s+", eIgnore);
            if (oTop.Success)
            {
                sText = Regex.Replace("SELECT " + sText.Substring(oTop.Length), @"^(.*?)\s*(;\s*)?$",
                    "$1 LIMIT " + oTop.Groups[1].Value + "$2", RegexOptions.Singleline);
            }
            sText = Regex.Replace(sText, @"#([^#]*)#", oMatch =>
            {
                DateTime dDate;
                return TryParseDate(oMatch.Groups[1].Value, true, out dDate)
                    ? "'" + dDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'"
                    : oMatch.Value;
            });
            sText = Regex.Replace(sText, @"\b(Yes|No)\b", oMatch =>
                oMatch.Value.Equals("Yes", StringComparison.OrdinalIgnoreCase) ? "1" : "0", eIgnore);
            Match oUpdate = Regex.Match(sText, @"^\s*UPDATE\s+(\S+)", eIgnore);
            if (oUpdate.Success)
            {
                // Drop "Table." before a SET target (a name followed by =, not by <= or >=).
                sText = Regex.Replace(sText, @"(?<![\w.])" + Regex.Escape(oUpdate.Groups[1].Value)
                    + @"\.(?=(\w+|\u0001\d+\u0002)\s*=)", "", eIgnore);
            }
            if (Regex.IsMatch(sText, @"^(\s*--[^\n]*\n)*\s*(CREATE|ALTER)\s+TABLE\b", eIgnore))
            {
                sText = Regex.Replace(sText, @"\bDATETIME\b", "DATETIME COLLATE ACCESSDATE", eIgnore);
                // A column type (before ",", ")" or the end), not a column of that name.
                sText = Regex.Replace(sText, @"\b(TEXT|MEMO)\b(\s*\(\d+\))?(?=\s*([,)]|;?\s*$))", "TEXT$2 COLLATE NOCASE", eIgnore);
            }
            return Regex.Replace(sText, "\u0001(\\d+)\u0002", oMatch => oHidden[int.Parse(oMatch.Groups[1].Value)]);
        }

        /// <summary>
        /// Reads a date as Access does: a bare time is on 1899-12-30. With bUsOnly only the US
        /// (invariant) form is tried, as for #...# literals; otherwise the PC's culture comes first.
        /// </summary>
        internal static bool TryParseDate(string sText, bool bUsOnly, out DateTime dDate)
        {
            DateTimeStyles eStyles = DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault;
            bool bParsed = (!bUsOnly && DateTime.TryParse(sText, CultureInfo.CurrentCulture, eStyles, out dDate))
                || DateTime.TryParse(sText, CultureInfo.InvariantCulture, eStyles, out dDate);
            if (bParsed && dDate.Year == 1)
            {
                dDate = new DateTime(1899, 12, 30).Add(dDate.TimeOfDay);
            }
            return bParsed;
        }
    }

    /// <summary>
    /// The ACCESSDATE collation of DATETIME columns: compares as dates when both sides read as dates.
    /// </summary>
    [SqliteFunction(Name = "ACCESSDATE", FuncType = FunctionType.Collation)]
    internal class AccessDateCollation : SqliteFunction
    {
        /// <summary>
        /// Compares two stored values, as dates when both parse, otherwise as text.
        /// </summary>
        public override int Compare(string sLeft, string sRight)
        {
            DateTime dLeft;
            DateTime dRight;
            if (OleDbCommand.TryParseDate(sLeft, false, out dLeft) && OleDbCommand.TryParseDate(sRight, false, out dRight))
            {
                return dLeft.CompareTo(dRight);
            }
            return string.CompareOrdinal(sLeft, sRight);
        }
    }

    /// <summary>
    /// The positional parameters of an OleDbCommand.
    /// </summary>
    internal class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> m_oItems = new List<OleDbParameter>();

        /// <summary>
        /// Removes all parameters.
        /// </summary>
        public void Clear()
        {
            m_oItems.Clear();
        }

        /// <summary>
        /// Adds a parameter and returns it.
        /// </summary>
        public OleDbParameter Add(OleDbParameter oParameter)
        {
            m_oItems.Add(oParameter);
            return oParameter;
        }

        /// <summary>
        /// Adds a parameter made from a name and value and returns it.
        /// </summary>
        public OleDbParameter AddWithValue(string sName, object oValue)
        {
            return Add(new OleDbParameter(sName, oValue));
        }
    }

    /// <summary>
    /// A value for one ? mark; the name is kept but not used.
    /// </summary>
    internal class OleDbParameter
    {
        /// <summary>
        /// Creates a parameter.
        /// </summary>
        public OleDbParameter(string sName, object oValue)
        {
            ParameterName = sName;
            Value = oValue;
        }

        /// <summary>
        /// The name (ignored: parameters are positional).
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// The value.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// Fills a DataSet from a SELECT command, with Access's column types.
    /// </summary>
    internal class OleDbDataAdapter
    {
        /// <summary>
        /// Creates an adapter without a command.
        /// </summary>
        public OleDbDataAdapter()
        {
        }

        /// <summary>
        /// Creates an adapter for a SELECT command.
        /// </summary>
        public OleDbDataAdapter(OleDbCommand oSelectCommand)
        {
            SelectCommand = oSelectCommand;
        }

        /// <summary>
        /// The SELECT command; its connection must be open.
        /// </summary>
        public OleDbCommand SelectCommand { get; set; }

        /// <summary>
        /// Adds a new table "Table" with the results to the DataSet and returns the row count.
        /// A repeated column name gets 1, 2, ... appended. Whole numbers come back as Int32, YESNO/BIT as Boolean, DATETIME as DateTime.
        /// </summary>
        public int Fill(DataSet oDataSet)
        {
            DataTable oTable = oDataSet.Tables.Add("Table");
            using (SqliteCommand oCommand = SelectCommand.CreateSqliteCommand())
            using (SqliteDataReader oReader = oCommand.ExecuteReader())
            {
                bool[] abIsDate = new bool[oReader.FieldCount];
                for (int iColumn = 0; iColumn < oReader.FieldCount; iColumn++)
                {
                    string sDeclared = (oReader.GetDataTypeName(iColumn) ?? "").ToUpperInvariant();
                    abIsDate[iColumn] = sDeclared.Contains("DATE") || sDeclared.Contains("TIME");
                    Type oType = abIsDate[iColumn] ? typeof(DateTime) : oReader.GetFieldType(iColumn);
                    oType = oType == typeof(long) ? typeof(int) : oType == typeof(decimal) ? typeof(double) : oType;
                    string sName = oReader.GetName(iColumn);
                    for (int iSuffix = 1; oTable.Columns.Contains(sName); iSuffix++)
                    {
                        sName = oReader.GetName(iColumn) + iSuffix;
                    }
                    oTable.Columns.Add(sName, oType);
                }
                while (oReader.Read())
                {
                    object[] oValues = new object[oReader.FieldCount];
                    for (int iColumn = 0; iColumn < oValues.Length; iColumn++)
                    {
                        // Mono.Data.Sqlite's own DATETIME reading only takes ISO text, so dates are parsed here.
                        DateTime dDate;
                        string sText = abIsDate[iColumn] && !oReader.IsDBNull(iColumn) ? oReader.GetString(iColumn) : null;
                        oValues[iColumn] = sText == null ? oReader.GetValue(iColumn)
                            : OleDbCommand.TryParseDate(sText, false, out dDate) ? (object)dDate : sText;
                    }
                    oTable.Rows.Add(oValues);
                }
            }
            return oTable.Rows.Count;
        }
    }
}
