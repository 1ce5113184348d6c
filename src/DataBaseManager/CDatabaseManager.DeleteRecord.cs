/*
 * Deletes database rows for one of many record kinds, chosen by a DataType value, with the keys,
 * names or clause text supplied in an ArrayList. DeleteRecord builds a DELETE statement for most
 * kinds. On SQL Server, several kinds instead run a stored procedure through
 * ExecuteProcedureNonQuery, or through an inline two-parameter command for Links. A built
 * statement then goes to ExecuteNonQuery when DBTypeSQL is false, or through the shared
 * m_oSQLServerCommand field on SQL Server. That field is replaced by every procedure call here,
 * and ExecuteProcedure uses it the same way to fill a DataSet from a stored procedure.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;

namespace BRATEZA.DataBaseManager
{
	public partial class CDatabaseManager
	{
        /// <summary>
        /// The caller must place values where each case reads them: element 0 for single-key kinds,
        /// 0 and 1 for two-key kinds, 8 for RestoreOperatorData, 2 for RestoreTimeWindowData, and
        /// for ActivityOldEntries 0 on SQL Server but 1 otherwise. A list too short for the index
        /// read makes the ArrayList indexer throw ArgumentOutOfRangeException before anything runs.
        /// A DataType with no case leaves strQuery empty, so the method returns without touching
        /// the database.
        /// </summary>
        public void DeleteRecord(DataType eDataType, ArrayList oCondition)
        {
            // strQuery staying empty is the signal, checked after the switch, that no statement
            // text needs to run.
            string strQuery = string.Empty;
            string strConditions = string.Empty;
            string strDateTime;
            // These two parameters are only set in the Links case on SQL Server.
            SqlParameter oCondition1;
            SqlParameter oCondition2;

            switch (eDataType)
            {
                case DataType.History:
                    // Builds a quoted, comma-separated list, so items A and B give "'A','B',"; the
                    // trailing comma is removed below, leaving "'A','B'" for the IN clause.
                    foreach (object Condition in oCondition)
                    {
                        strConditions += "'" + Condition + "',";
                    }
                    // An empty list leaves strConditions empty, so no statement is built and the
                    // method returns at the empty-query check.
                    if (strConditions != "")
                    {
                        strConditions = strConditions.Remove(strConditions.Length - 1, 1);
                        strQuery = "DELETE FROM History WHERE GUID IN(" + strConditions + ");";
                    }
                    break;
                case DataType.HistoryView:
                    // oCondition[0] is appended directly after the table name with no space and
                    // the IN( is not closed here, so the supplied text must begin with a space or
                    // keyword and include the closing parenthesis.
                    strQuery = "DELETE FROM History WHERE History.EventID in(select tblHistoryGroupEvents.EventID " + "from tblHistoryGroupEvents" + oCondition[0].ToString();
                    break;
                case DataType.Operator:
                    strQuery = "DELETE FROM Operator WHERE GUID = '" + oCondition[0].ToString() + "';";
                    break;
                case DataType.TimeWindow:
                    strQuery = "DELETE FROM TimeWindows WHERE GUID = '" + oCondition[0].ToString() + "';";
                    break;
                case DataType.PnlActs:
                    foreach (object Condition in oCondition)
                    {
                        strConditions += "'" + Condition + "',";
                    }
                    if (strConditions != "")
                    {
                        strConditions = strConditions.Remove(strConditions.Length - 1, 1);
                        // On SQL Server the whole joined list goes to the procedure as one
                        // @condition value of at most 255 characters, and strQuery stays empty so
                        // nothing else runs afterwards.
                        if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            ExecuteProcedureNonQuery("NET_DeletePanelAccounts", strConditions);
                        }
                        else
                        {
                            strQuery = "DELETE FROM tPnlActs WHERE PanelGUID IN(" + strConditions + ");";
                        }
                    }
                    break;
                case DataType.PanelNotes:
                    foreach (object Condition in oCondition)
                    {
                        strConditions += "'" + Condition + "',";
                    }
                    if (strConditions != "")
                    {
                        strConditions = strConditions.Remove(strConditions.Length - 1, 1);
                        if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            ExecuteProcedureNonQuery("NET_DeletePanelNotes", strConditions);
                        }
                        else
                        {
                            strQuery = "DELETE FROM PanelNotes WHERE PanelGUID IN(" + strConditions + ");";
                        }
                    }
                    break;
                case DataType.Account:
                    foreach (object Condition in oCondition)
                    {
                        strConditions += "'" + Condition + "',";
                    }
                    if (strConditions != "")
                    {
                        strConditions = strConditions.Remove(strConditions.Length - 1, 1);
                        if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            ExecuteProcedureNonQuery("NET_DeleteAccount", strConditions);
                        }
                        else
                        {
                            strQuery = "DELETE FROM Panel WHERE GUID IN(" + strConditions + ");";
                        }
                    }
                    break;
                case DataType.WorkActions:
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // The single key is passed wrapped in quotes with a trailing semicolon, so
                        // a key abc arrives at the procedure as 'abc'; exactly.
                        ExecuteProcedureNonQuery("NET_DeleteWorkActions", "'" + oCondition[0].ToString() + "';");
                    }
                    else
                    {
                        strQuery = "DELETE FROM WorkActions WHERE WorkGUID = '" + oCondition[0].ToString() + "';";
                    }
                    break;
                case DataType.WorkList:
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        ExecuteProcedureNonQuery("NET_DeleteWorkList", "'" + oCondition[0].ToString() + "';");
                    }
                    else
                    {
                        strQuery = "DELETE FROM WorkList WHERE PanelGUID = '" + oCondition[0].ToString() + "';";
                    }
                    break;
                case DataType.ActivityOldEntries:
                     // Date literals are delimited differently per engine: single quotes with
                     // element 0 on SQL Server, and # delimiters with element 1 otherwise.
                     strDateTime = "";
                     if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                     {
                         strDateTime = "'";
                         strConditions = oCondition[0].ToString();                         
                     }
                     else
                     {
                         strDateTime = "#";                         
                         // Dots are turned into slashes for the non-SQL engine, so text 1.2.3
                         // becomes 1/2/3 between the # marks.
                         strConditions = oCondition[1].ToString().Replace(".", "/");
                     }
                    // Removes every Activity row whose CreateDate is on or before the given date.
                    strQuery = "DELETE FROM Activity WHERE Activity.CreateDate <= " + strDateTime + strConditions + strDateTime;
                    break;
                case DataType.Activity:
                    foreach (object Condition in oCondition)
                    {
                        strConditions += "'" + Condition + "',";
                    }
                    if (strConditions != "")
                    {
                        strConditions = strConditions.Remove(strConditions.Length - 1, 1);
                        strQuery = "DELETE FROM Activity WHERE GUID IN(" + strConditions + ");";
                    }
                    break;
                case DataType.ActivityView:
                    // As with HistoryView, element 0 must continue the subquery, starting with a
                    // space or keyword and closing the IN parenthesis.
                    strQuery = "DELETE FROM Activity WHERE Activity.ID in(select ActivityTypes.ID from ActivityTypes" + oCondition[0].ToString();
                    break;
                case DataType.SystemNotes:
                    // NoteTypeID is compared unquoted, so element 1 must be numeric text; element
                    // 0 is the quoted panel key.
                    strQuery = "DELETE FROM PanelNotes WHERE PanelGUID = '" + oCondition[0].ToString() + "' AND NoteTypeID = " + oCondition[1].ToString();
                    break;
                case DataType.Links:
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // Links needs two parameters, which ExecuteProcedureNonQuery cannot pass,
                        // so the command is built and run here; this replaces m_oSQLServerCommand
                        // and leaves strQuery empty.
                        m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand("NET_DeleteOperatorLinks", m_oSQLServerConnection);
                        m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                        oCondition1 = m_oSQLServerCommand.Parameters.Add("@condition_first", SqlDbType.NVarChar, 255);
                        oCondition1.Value = oCondition[0].ToString();
                        oCondition2 = m_oSQLServerCommand.Parameters.Add("@condition_sec", SqlDbType.NVarChar, 255);
                        oCondition2.Value = oCondition[1].ToString();

                        // The connection is opened only when closed and is not closed here, so it
                        // stays open for later calls.
                        if (m_oSQLServerCommand.Connection.State == ConnectionState.Closed)
                        {
                            m_oSQLServerCommand.Connection.Open();
                        }
                        m_oSQLServerCommand.ExecuteNonQuery();
                    }
                    else
                    {
                        // Doubling single quotes keeps a caption such as it's inside the literal
                        // as it''s.
                        strQuery = "DELETE FROM OperatorLinks WHERE Caption = '" + oCondition[0].ToString().Replace("'", "''") + "' AND OperatorGUID = '" + oCondition[1].ToString() + "'";
                    }
                    break;
                case DataType.Enterprise:
                    strQuery = "DELETE FROM Enterprise WHERE EntID = " + oCondition[0].ToString();
                    break;
                case DataType.EnterpriseByName:
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // The N prefix makes the literal Unicode on SQL Server; the other engine
                        // gets a plain quoted literal with the same quote doubling.
                        strQuery = "DELETE FROM Enterprise WHERE Name = N'" + oCondition[0].ToString().Replace("'", "''") + "'";
                    }
                    else
                    {
                        strQuery = "DELETE FROM Enterprise WHERE Name = '" + oCondition[0].ToString().Replace("'", "''") + "'";
                    }
                    break;
                case DataType.PanelByName:
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // Category 'U' limits the delete to panels of that category, while
                        // TemplateByName below uses 'T' on the same Panel table.
                        strQuery = "DELETE FROM Panel WHERE Name = N'" + oCondition[0].ToString().Replace("'", "''") + "' AND Category = 'U'";
                    }
                    else
                    {
                        strQuery = "DELETE FROM Panel WHERE Name = '" + oCondition[0].ToString().Replace("'", "''") + "' AND Category = 'U'";
                    }
                    break;
                case DataType.TemplateByName:
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        strQuery = "DELETE FROM Panel WHERE Name = N'" + oCondition[0].ToString().Replace("'", "''") + "' AND Category = 'T'";
                    }
                    else
                    {
                        strQuery = "DELETE FROM Panel WHERE Name = '" + oCondition[0].ToString().Replace("'", "''") + "' AND Category = 'T'";
                    }
                    break;
                case DataType.User:
                    // Ids from here on are appended unquoted, so each element must be numeric text
                    // for the statement to parse.
                    strQuery = "DELETE FROM Users WHERE UserId = " + oCondition[0].ToString();
                    break;
                
                case DataType.User_UserGrp:
                    strQuery = "DELETE FROM Users_UserGrp_Relation WHERE UserId = " + oCondition[0].ToString();
                    break;
                
                case DataType.Holiday:
                    strQuery = "DELETE FROM Holiday WHERE HolidayId = " + oCondition[0].ToString();
                    break;
                
                case DataType.Schedule:
                    strQuery = "DELETE FROM Schedule WHERE SkdId = " + oCondition[0].ToString();
                    break;
                
                case DataType.Schedule_Holiday:
                    strQuery = "DELETE FROM Holiday_Skd_Relation WHERE SkdId = " + oCondition[0].ToString();
                    break;
                
                case DataType.UserGroup:
                    strQuery = "DELETE FROM UserGroup WHERE UserGrpId = " + oCondition[0].ToString();
                    break;

                case DataType.UserGrp_User:
                    strQuery = "DELETE FROM Users_UserGrp_Relation WHERE UserGrpId = " + oCondition[0].ToString();
                    break;

                case DataType.UserGrp_Skd:
                    // Both ids must match, so only the one group-to-schedule link is removed.
                    strQuery = "DELETE FROM UserGrp_Skd_Relation WHERE UserGrpId = " + oCondition[0].ToString() + " AND SkdId = " + oCondition[1].ToString();
                    break;

                case DataType.UserGrp_PnlActs:
                    strQuery = "DELETE FROM UserGrp_PnlActs_Relation WHERE UsergrpPnlAcctsId = " + oCondition[0].ToString();
                    break;
                
                case DataType.UserGrp_PnlActs_Skd:
                    strQuery = "DELETE FROM UserGrp_PnlActs_Skd_Relation WHERE UsergrpPnlAcctsId = " + oCondition[0].ToString() + " AND SkdID = " + oCondition[1].ToString();
                    break;

                case DataType.UserGrp_PnlActs_Delete_For_Panel:
                    strQuery = "DELETE FROM UserGrp_PnlActs_Relation WHERE PanelID = '" + oCondition[0].ToString() + "'";
                    break;
                case DataType.Delete_UserGrp_PnlActs_Skd_For_UserGrp:
                    strQuery = "DELETE FROM UserGrp_Skd_Relation WHERE UserGrpId = " + oCondition[0].ToString();
                    break;
                
                case DataType.Delete_UserGrp_PnlActs_For_UserGrp:
                    strQuery = "DELETE FROM UserGrp_PnlActs_Relation WHERE UserGrpId = " + oCondition[0].ToString();
                    break;
                
                case DataType.Temp_UserGrp_Skd:
                    strQuery = "DELETE FROM Temp_UserGrp_Skd WHERE UserGrpId = " + oCondition[0].ToString();
                    break;

                case DataType.Delete_Temp_UserGrp_PnlActs_For_UserGrp:
                    strQuery = "DELETE FROM Temp_UserGrp_PnlActs WHERE UserGrpId = " + oCondition[0].ToString();
                    break;

                case DataType.Delete_Temp_UserGrp_PnlActs_Skd_For_UserGrp_And_Skd:
                    // Element 1 is the schedule id and element 0 the group id; only schedule rows
                    // belonging to that group's account links are removed.
                    strQuery = "DELETE From Temp_UserGrp_PnlActs_Skd Where SkdId = " + oCondition[1].ToString() + " AND UserGrpPnlAcctsId IN (Select UserGrpPnlAcctsId FROM Temp_UserGrp_PnlActs WHERE UserGrpId = " + oCondition[0].ToString() + ");";
                    break;
                
                case DataType.Update_Temp_UserGrp_Skd:
                    strQuery = "DELETE FROM Temp_UserGrp_Skd WHERE UserGrpId = " + oCondition[0].ToString() + " AND SkdId = " + oCondition[1].ToString();
                    break;

                case DataType.Update_Temp_UserGrp_PnlActs:
                    strQuery = "DELETE FROM Temp_UserGrp_PnlActs WHERE UsergrpPnlAcctsId = " + oCondition[0].ToString();
                    break;
                
                case DataType.Update_Temp_UserGrp_PnlActs_Skd:
                    strQuery = "DELETE FROM Temp_UserGrp_PnlActs_Skd WHERE UsergrpPnlAcctsId = " + oCondition[0].ToString() + " AND SkdID = " + oCondition[1].ToString();
                    break;

                case DataType.Datalock:
                    // int.Parse makes a non-integer element throw FormatException, and an
                    // out-of-range one OverflowException, before any statement is built.
                    strQuery = "DELETE FROM tblDataLock WHERE ID =" + int.Parse(oCondition[0].ToString());
                    break;

                case DataType.Security:
                    strQuery = "DELETE FROM tSecurity WHERE ID =" + int.Parse(oCondition[0].ToString());
                    break;
                case DataType.RestoreActivityData:
                    strQuery = "DELETE FROM Activity WHERE GUID = '" + oCondition[0].ToString() + "'";
                    break;
                case DataType.RestoreHistoryData:
                    strQuery = "DELETE FROM History WHERE GUID = '" + oCondition[0].ToString() + "'";
                    break;
                case DataType.RestoreOperatorData:
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // Only element 8 is read, so the list needs at least nine entries; the
                        // operator is matched by user name rather than by key.
                        strQuery = "DELETE FROM Operator WHERE UserName = N'" + oCondition[8].ToString().Replace("'", "''") + "';";
                    }
                    else
                    {
                        strQuery = "DELETE FROM Operator WHERE UserName = '" + oCondition[8].ToString().Replace("'", "''") + "';";
                    }

                    break;

                 case DataType.RestoreTimeWindowData:
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // Only element 2, the time window name, is read, so the list needs at
                        // least three entries.
                        strQuery = "DELETE FROM TimeWindows WHERE Name = N'" + oCondition[2].ToString().Replace("'", "''") + "';";
                    }
                    else
                    {
                        strQuery = "DELETE FROM TimeWindows WHERE Name = '" + oCondition[2].ToString().Replace("'", "''") + "';";
                    }
                    break;

                case DataType.RestoreWorkList:
                    strQuery = "DELETE FROM WorkList WHERE GUID = '" + oCondition[0].ToString() + "';";
                    break;

                case DataType.UOM_PanelSettings:
                    strQuery = "DELETE FROM UOM_PnlSettings WHERE GUID = '" + oCondition[0].ToString() + "';";
                    break;

            }

            // Reached empty when no case matched, a list was empty, or a stored procedure already
            // did the work.
            if (strQuery == string.Empty)
            {
                return;
            }

            if (GlobalSettings.CGlobalSettings.DBTypeSQL == false)
            {
                // On the non-SQL engine every built statement runs through ExecuteNonQuery and the
                // method ends.
                ExecuteNonQuery(strQuery);
                return;
            }
            else
            {
                // These kinds go through stored procedures on SQL Server, so they are kept out of
                // the plain-text path.
                if (eDataType != DataType.PnlActs && eDataType != DataType.PanelNotes && eDataType != DataType.Account && eDataType != DataType.WorkActions && eDataType != DataType.WorkList && eDataType != DataType.Links)
                {
                    // Reuses whatever command object the field currently holds, possibly one
                    // created by an earlier procedure call, and switches its type back to Text.
                    m_oSQLServerCommand.CommandText = strQuery;
                    m_oSQLServerCommand.CommandType = CommandType.Text;
                    if (m_oSQLServerCommand.Connection.State == ConnectionState.Closed)
                    {
                        m_oSQLServerCommand.Connection.Open();
                    }
                    m_oSQLServerCommand.ExecuteNonQuery();
                }
            }
        }
        
        
        private void ExecuteProcedureNonQuery(string ProcedureName, string Condition)
		{
			try
			{
				m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand(ProcedureName, m_oSQLServerConnection);
				m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
				SqlParameter oCondition = m_oSQLServerCommand.Parameters.Add("@condition", SqlDbType.NVarChar, 255);
				oCondition.Value = Condition;

				// Opens the shared connection only if it is closed and leaves it open afterwards.
				if (m_oSQLServerCommand.Connection.State == ConnectionState.Closed)
				{
					m_oSQLServerCommand.Connection.Open();
				}
				m_oSQLServerCommand.ExecuteNonQuery();
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// SqlExceptions are shown in a message box and then rethrown, so callers still see
				// the failure.
				System.Windows.Forms.MessageBox.Show(ex.Message);
				// A bare throw keeps the original stack trace of the SqlException.
				throw;
			}
		}
        
        private int ExecuteProcedure(string ProcedureName, string Condition, ref DataSet oDataSet, int datatypeLength)
        {
            try
            {
                m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand(ProcedureName, m_oSQLServerConnection);
                m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                // datatypeLength sets the NVarChar size, so callers can pass condition text longer
                // than the 255 characters used for deletes.
                SqlParameter oCondition = m_oSQLServerCommand.Parameters.Add("@condition", SqlDbType.NVarChar, datatypeLength);
                oCondition.Value = Condition;

                // A new data adapter is created on each call and stored in the shared
                // m_oSQLServerDataAdapter field.
                m_oSQLServerDataAdapter = new System.Data.SqlClient.SqlDataAdapter(m_oSQLServerCommand);
                // Fill opens the connection itself if it is closed and closes it again afterwards;
                // the returned count is the number of rows added or refreshed in the DataSet.
                return m_oSQLServerDataAdapter.Fill(oDataSet);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
	}
}
