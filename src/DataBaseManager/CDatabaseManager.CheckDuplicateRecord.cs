/*
 * Counts the rows of one table whose name, user name, GUID or product id equals a given value and
 * returns true when the count is zero, meaning the value is still free. The table and column come
 * from the TableType case; text values are written into the SQL with single quotes doubled, and on
 * SQL Server with an N prefix so the literal is Unicode. The query runs through the instance's
 * shared command and adapter for whichever backend CGlobalSettings.DBTypeSQL selects, so it
 * overwrites their CommandText and SelectCommand. The file also holds SETDateFormatter, which
 * picks DATE_FORMATTER by database type, and FillTimeWindowParameters, which appends the
 * time-window parameters to a SqlCommand.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using BRATEZA.GlobalSettings;
using BRATEZA.DataStorage;

namespace BRATEZA.DataBaseManager
{
    public partial class CDatabaseManager
    {
        #region Check Duplicate Record

        //Check condition required : record duplication not allowed
        public Boolean CheckDuplicateRecord(TableType eTableType, object oCondition)
        {
	        // Fill puts the result into this DataSet as one table with a single row whose
	        // TotalRecords column holds the count.
	        DataSet oDataSet = new DataSet("DataSet");
	        string sCommandText="";

            // Multiple entries may be passed... Hence this used to check the records.
            ArrayList al=null; 
            switch(eTableType)
            {
                // PanelAccount and TemplateAccount both search Panel, limited to Category 'U' or
                // 'T'; AllAccounts below drops the category filter.
                case TableType.PanelAccount:
                    // Doubling quotes keeps a name like O'Neil inside the literal as 'O''Neil'; on
                    // SQL Server the N prefix makes it an nvarchar literal.
                    if(CGlobalSettings.DBTypeSQL ==true)
                        sCommandText = "Select Count(Name) As TotalRecords from Panel where Category = 'U' And Name = N'"+ oCondition.ToString().Replace("'", "''") +"'";
                    else
                        sCommandText = "Select Count(Name) As TotalRecords from Panel where Category = 'U' And Name = '"+ oCondition.ToString().Replace("'", "''") +"'";

                    break;
                case TableType.TemplateAccount:
                    if(CGlobalSettings.DBTypeSQL ==true)
                        sCommandText = "Select Count(Name) As TotalRecords from Panel where Category = 'T' And Name = N'"+ oCondition.ToString().Replace("'", "''") +"'";
                    else
                        sCommandText = "Select Count(Name) As TotalRecords from Panel where Category = 'T' And Name = '"+ oCondition.ToString().Replace("'", "''") +"'";
                    break;
                case TableType.AllAccounts:
                    if(CGlobalSettings.DBTypeSQL ==true)
                        sCommandText = "Select Count(Name) As TotalRecords from Panel where Name = N'"+ oCondition.ToString().Replace("'", "''") +"'";
                    else
                        sCommandText = "Select Count(Name) As TotalRecords from Panel where Name = '"+ oCondition.ToString().Replace("'", "''") +"'";

                    break;
                case TableType.TimeWindow:
                    if(CGlobalSettings.DBTypeSQL ==true)
                        sCommandText = "Select Count(Name) As TotalRecords from TimeWindows where Name = N'"+ oCondition.ToString().Replace("'", "''") +"'";
                    else
                        sCommandText = "Select Count(Name) As TotalRecords from TimeWindows where Name = '"+ oCondition.ToString().Replace("'", "''") +"'";

                    break;
                // Operator compares UserName, not Name, so two operators may share a display name
                // but not a user name.
                case TableType.Operator:
                    if(CGlobalSettings.DBTypeSQL ==true)
                        sCommandText = "Select Count(UserName) As TotalRecords from Operator where UserName = N'"+ oCondition.ToString().Replace("'", "''") +"'";
                    else
                        sCommandText = "Select Count(UserName) As TotalRecords from Operator where UserName = '"+ oCondition.ToString().Replace("'", "''") +"'";
                    break;
                case TableType.Enterprise:
                    if(CGlobalSettings.DBTypeSQL ==true)
                        sCommandText = "SELECT Count(Name) AS TotalRecords from Enterprise where Name = N'"+ oCondition.ToString().Replace("'", "''") +"'";
                    else
                        sCommandText = "SELECT Count(Name) AS TotalRecords from Enterprise where Name = '"+ oCondition.ToString().Replace("'", "''") +"'";
                    break;
                // For User, Holiday, Schedule and UserGroup, oCondition must be an ArrayList
                // holding the name at index 0 and the enterprise id at index 1; for example
                // {"Night", 7} gives "Name = 'Night' AND EntId = 7". The id goes through
                // Convert.ToInt64, so a non-numeric value throws before any query runs.
                case TableType.User:
                    al = (ArrayList)oCondition;
                    if (CGlobalSettings.DBTypeSQL == true)
                        sCommandText = "SELECT Count(Name) AS TotalRecords from Users where Name = N'" + al[0].ToString().Replace("'", "''") + "' AND EntId = " + Convert.ToInt64(al[1]);
                    else
                        sCommandText = "SELECT Count(Name) AS TotalRecords from Users where Name = '" + al[0].ToString().Replace("'", "''") + "' AND EntId = " + Convert.ToInt64(al[1]);
                    break;
                case TableType.Holiday:
                    al = (ArrayList)oCondition;
                    if (CGlobalSettings.DBTypeSQL == true)
                        sCommandText = "SELECT Count(Name) AS TotalRecords from Holiday where Name = N'" + al[0].ToString().Replace("'", "''") + "' AND EntId = " + Convert.ToInt64(al[1]);
                    else
                        sCommandText = "SELECT Count(Name) AS TotalRecords from Holiday where Name = '" + al[0].ToString().Replace("'", "''") + "' AND EntId = " + Convert.ToInt64(al[1]);
                    break;
                case TableType.Schedule:
                    al = (ArrayList)oCondition;
                    if (CGlobalSettings.DBTypeSQL == true)
                        sCommandText = "SELECT Count(Name) AS TotalRecords from Schedule where Name = N'" + al[0].ToString().Replace("'", "''") + "' AND EntId = " + Convert.ToInt64(al[1]);
                    else
                        sCommandText = "SELECT Count(Name) AS TotalRecords from Schedule where Name = '" + al[0].ToString().Replace("'", "''") + "' AND EntId = " + Convert.ToInt64(al[1]);
                    break;
                case TableType.UserGroup:
                    al = (ArrayList)oCondition;
                    if (CGlobalSettings.DBTypeSQL == true)
                        sCommandText = "SELECT Count(Name) AS TotalRecords from UserGroup where Name = N'" + al[0].ToString().Replace("'", "''") + "' AND EntId = " + Convert.ToInt64(al[1]);
                    else
                        sCommandText = "SELECT Count(Name) AS TotalRecords from UserGroup where Name = '" + al[0].ToString().Replace("'", "''") + "' AND EntId = " + Convert.ToInt64(al[1]);
                    break;
                // Uses the same filter as Operator, counting GUID instead of UserName.
                case TableType.RestoreOperatorData:
                    if (CGlobalSettings.DBTypeSQL == true)
                        sCommandText = "SELECT Count(GUID) As TotalRecords from Operator where UserName = N'" + oCondition.ToString().Replace("'", "''") + "'";
                    else
                        sCommandText = "SELECT Count(GUID) As TotalRecords from Operator where UserName = '" + oCondition.ToString().Replace("'", "''") + "'";
                    break;
                // Activity, History and WorkList ignore DBTypeSQL and always use a plain quoted
                // literal matched on GUID.
                case TableType.Activity:
                    sCommandText = "SELECT Count(GUID) As TotalRecords from Activity where GUID = '" + oCondition.ToString().Replace("'", "''") + "'";
                    break;
                case TableType.History:
                    sCommandText = "SELECT Count(GUID) As TotalRecords from History where GUID = '" + oCondition.ToString().Replace("'", "''") + "'";
                    break;
                // Builds the same query as the TimeWindow case.
                case TableType.RestoreTimeWindow:
                    if (CGlobalSettings.DBTypeSQL == true)
                        sCommandText = "Select Count(Name) As TotalRecords from TimeWindows where Name = N'" + oCondition.ToString().Replace("'", "''") + "'";
                    else
                        sCommandText = "Select Count(Name) As TotalRecords from TimeWindows where Name = '" + oCondition.ToString().Replace("'", "''") + "'";

                    break;
                case TableType.WorkList:
                    sCommandText = "SELECT Count(GUID) As TotalRecords from WorkList where GUID = '" + oCondition.ToString().Replace("'", "''") + "'";
                    break;
                // PanelType matches a number, so the value is converted with Convert.ToInt64 and
                // written unquoted.
                case TableType.PanelType:
                    sCommandText = "SELECT Count(ProductID) As TotalRecords from PanelTypes where ProductID = " + Convert.ToInt64(oCondition);
                    break;

            }
            // Only the command and adapter of the configured backend were created by the
            // constructor, so the same flag has to choose between them here.
            if(CGlobalSettings.DBTypeSQL == true)
            {
                m_oSQLServerCommand.CommandType = CommandType.Text;
                m_oSQLServerCommand.CommandText = sCommandText;
                m_oSQLServerDataAdapter.SelectCommand = m_oSQLServerCommand;
                
                m_oSQLServerDataAdapter.Fill(oDataSet);
            }
            else
            {
                m_oOleDbServerCommand.CommandType = CommandType.Text;
                m_oOleDbServerCommand.CommandText = sCommandText;
                m_oOleDbServerDataAdapter.SelectCommand = m_oOleDbServerCommand;
                
                m_oOleDbServerDataAdapter.Fill(oDataSet);
            }
	        // The unboxing cast requires the count to come back as an Int32; any nonzero count
	        // returns false, and only zero returns true.
	        if ((int)oDataSet.Tables[0].Rows[0]["TotalRecords"] != 0)
            {
                return false;
	        }
	        return true;

        }
        #endregion Check Duplicate Record

        /// <summary>
        /// To set the date format according to the folder info prom shortcut
        /// </summary>
        private void SETDateFormatter()
        {
            // Access uses the PC's own date-time format, while any other database type gets a
            // fixed month/day/year format. The separators are quoted so that .NET writes a literal
            // '/' and ':' instead of the culture's own date and time separators.
            if (CGlobalSettings.GetFolderValue(FolderType.DatabaseType) == "Access")
            {
                DATE_FORMATTER = CUtility.GetPCDateTimeFormat();
            }
            else
                DATE_FORMATTER = "MM'/'dd'/'yyyy HH':'mm':'ss";
        }

        #region Time Window 
        //Filling Parameters for Time Window
        private void FillTimeWindowParameters(ref SqlCommand ServerCommand, ref CTimeWindowData oTimeWindowData)
        {
            // The parameters are appended to whatever ServerCommand already holds, so the command
            // must arrive without these names.
            SqlParameter param = ServerCommand.Parameters.Add("@name",SqlDbType.NVarChar,32);
            param.Value = oTimeWindowData.WindowName;
            SqlParameter param1 = ServerCommand.Parameters.Add("@description",SqlDbType.NText);
            param1.Value = oTimeWindowData.Description;
            SqlParameter param2 = ServerCommand.Parameters.Add("@StartTime",SqlDbType.DateTime);
            // Start and stop times are passed as time-only "HH:mm:ss" strings, for example
            // 08:30:00, although the parameters are typed DateTime.
            param2.Value = oTimeWindowData.StartTime.ToString(TIME_FORMATTER);
            SqlParameter param3 = ServerCommand.Parameters.Add("@StopTime",SqlDbType.DateTime);
            param3.Value = oTimeWindowData.EndTime.ToString(TIME_FORMATTER);
            SqlParameter param4 = ServerCommand.Parameters.Add("@Type",SqlDbType.SmallInt);
            param4.Value = oTimeWindowData.Type;
            SqlParameter param5 = ServerCommand.Parameters.Add("@Status" ,SqlDbType.SmallInt);
            param5.Value = oTimeWindowData.Status;
            SqlParameter param6 = ServerCommand.Parameters.Add("@dayoftheweek",SqlDbType.TinyInt);
            param6.Value = oTimeWindowData.DayOfWeek;
            // The size of 38 fits a braced GUID string.
            SqlParameter param7 = ServerCommand.Parameters.Add("@twguid",SqlDbType.NVarChar,38);
            param7.Value = oTimeWindowData.GUID;
        }
        #endregion  Time Window
    }
}
