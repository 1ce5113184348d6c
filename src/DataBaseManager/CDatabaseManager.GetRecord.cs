/*
 * Loads a single record of a requested kind from either SQL Server or an OleDb source, chosen by
 * CGlobalSettings.DBTypeSQL, and returns it as a data object. GetRecord first picks a path for
 * each DataType. On SQL Server some types run a stored procedure that fills the DataSet straight
 * away. The others build a text query, with the key quoted in, appended verbatim or bound as a
 * parameter. A shared try block then runs any pending text query through the class's command and
 * adapter fields, checks the row count, and loads the first row into the object made by the
 * matching Create factory.
 */
using System; 
using System.Data; 


using BRATEZA.GlobalSettings; 
using BRATEZA.DataStorage; 
using BRATEZA.ResourceHandler; 
using BRATEZA.ExceptionHandler; 




namespace BRATEZA.DataBaseManager
{
	public partial class CDatabaseManager
	{
		/// <summary>
		/// The connection, commands and adapters are shared across calls. The SystemNotes and
		/// tblActivityLogSize branches replace the SQL Server command and adapter, so later text
		/// queries reuse whatever instance was stored last.
		/// </summary>
		private System.Data.SqlClient.SqlConnection m_oSQLServerConnection;
		/// <summary>
		/// Used on the OleDb path without being created in this method, so it and the OleDb adapter
		/// must be set up before GetRecord runs.
		/// </summary>
		private System.Data.OleDb.OleDbCommand m_oOleDbServerCommand;
		private System.Data.SqlClient.SqlCommand m_oSQLServerCommand;
		private System.Data.OleDb.OleDbDataAdapter m_oOleDbServerDataAdapter;
		private System.Data.SqlClient.SqlDataAdapter m_oSQLServerDataAdapter;
		private CResourceManger m_oResourceManger;
		//
		// GetRecord: Interface function to call internal functions and gets a 
		//  a single record from the database.
		// Input:
		//		eDataType: Type of the data which is required
		//		oKey: The guid(s) of the data which is required
		// Return:
		//		The data object loaded with the first record found
		// Exceptions: 
		//		NoRecordException: If no data is selected.
		//		DBChangeFailedException: If the query fails. 
		//
		public object GetRecord(DataType eDataType,object oKey)
		{
			string sSelectQuery = "";
			// Starts at -1 so that only a real fill result of zero counts as "no records".
			// Branches that run a stored procedure set it directly.
			int nRecords = -1;
			object oKeyParameter = null;
			BRATEZA.BRATEZATypeLib.IData pData = null; 
			System.Data.DataSet pDataSet = new System.Data.DataSet("oDataSet");
			//Get the correct SQL for the information.
			switch(eDataType)
			{
				case DataType.Operator:
				{
					// Quotes inside the key are doubled so the value stays one string literal,
					// e.g. O'Neil becomes 'O''Neil'. This case always takes the text path, even on
					// SQL Server.
					sSelectQuery = @"SELECT * FROM Operator WHERE GUID = '" + oKey.ToString().Replace("'","''")+"'";
					pData = COperatorData.Create();
					break;
				}
				case DataType.OperatorName:
				{
					// On SQL Server the procedure fills pDataSet at once and the text branch below
					// skips this type. The call sits outside the try block, so its exceptions are
					// not wrapped.
					if(CGlobalSettings.DBTypeSQL)
						nRecords = ExecuteProcedure("NET_GetOperatorFieldforUser",oKey.ToString(),ref pDataSet,255);
					else
						sSelectQuery  = "SELECT * FROM Operator WHERE UserName = '" + oKey.ToString().Replace("'","''")+"'";
					pData = COperatorData.Create();
					break;
				}
				case DataType.TimeWindow:
				{
					if(CGlobalSettings.DBTypeSQL)
						nRecords = ExecuteProcedure("NET_GetTimeWindowInfo",oKey.ToString(),ref pDataSet,100);
					else
						sSelectQuery = @" SELECT GUID as KeyValue,Name,StartTime as StartTime,StopTime,Status,Type,Description,DayOfWeek FROM TimeWindows WHERE GUID = '" + oKey.ToString().Replace("'","''") + "'";
					pData = CTimeWindowData.Create();
					break;
				}
				case DataType.History:
				{
					if(CGlobalSettings.DBTypeSQL)
						nRecords = ExecuteProcedure("NET_GetHistoryInfo",oKey.ToString(),ref pDataSet,255);
					else
						sSelectQuery = @"SELECT History.*, History.GUID as KeyValue, Panel.PanelType FROM Panel RIGHT JOIN History ON Panel.GUID = History.PanelGUID WHERE History.GUID = '" + oKey.ToString().Replace("'","''") + "'";
					pData = CHistoryData.Create();
					break;
				}
				case DataType.Account:
				{
					if(CGlobalSettings.DBTypeSQL)
						nRecords = ExecuteProcedure("NET_GetPanelAccountRecord",oKey.ToString(),ref pDataSet,255);
					else
						sSelectQuery = "SELECT Panel.*, PanelTypes.PanelSource, PanelTypes.Name AS Type, WorkList.GUID AS WorkListGUID, WorkList.TimeWindowGUID, WorkList.ProcessDate, WorkList.Priority, WorkList.ActionMask, WorkList.Status, PanelNotes.Memo FROM ((Panel LEFT JOIN WorkList ON Panel.GUID = WorkList.PanelGUID) INNER JOIN PanelTypes ON Panel.PanelType = PanelTypes.PanelTypeID) LEFT JOIN PanelNotes ON (Panel.GUID = PanelNotes.PanelGUID AND PanelNotes.NoteTypeID = 2) " +
							"WHERE (Panel.GUID='" + oKey.ToString().Replace("'","''") + "');";
					pData = CAccountData.Create();
					break;
				}
				case DataType.Activity:
				{
					if(CGlobalSettings.DBTypeSQL)
						nRecords = ExecuteProcedure("NET_GetActivityInfo",oKey.ToString(),ref pDataSet,255);
					else
						sSelectQuery = @"SELECT * FROM Activity WHERE GUID = '" + oKey.ToString().Replace("'","''") + "'";
					pData = CActivityData.Create();
					break;
				}
				case DataType.SystemNotes:
				{
					// oKey must be an ArrayList holding the panel GUID at index 0 and the note
					// type id at index 1. Any other type makes this cast throw before the try
					// block.
					System.Collections.ArrayList oValues = (System.Collections.ArrayList)oKey;
					if(CGlobalSettings.DBTypeSQL)
					{
						// Replaces the shared command with a stored-procedure command on the
						// shared connection. Reuse like this is why the text path later resets
						// CommandType and clears parameters.
						m_oSQLServerCommand= new System.Data.SqlClient.SqlCommand("NET_GetPanelNotes",m_oSQLServerConnection);
						m_oSQLServerCommand.CommandType = System.Data.CommandType.StoredProcedure;
						System.Data.SqlClient.SqlParameter param;
						param=m_oSQLServerCommand.Parameters.Add("@guid",System.Data.SqlDbType.NVarChar,255);
						
						param.Value=oValues[0].ToString();
						
						param=m_oSQLServerCommand.Parameters.Add("@noteid",System.Data.SqlDbType.NVarChar,100);
						param.Value=oValues[1].ToString();
						m_oSQLServerDataAdapter = new System.Data.SqlClient.SqlDataAdapter(m_oSQLServerCommand);
						nRecords = m_oSQLServerDataAdapter.Fill(pDataSet);
					}
					else
					{
						// Only the GUID is quoted in; the note type is bound to the positional ?
						// through oKeyParameter.
						sSelectQuery = @"SELECT * FROM PanelNotes WHERE PanelGUID = '" + oValues[0].ToString().Replace("'","''") + "' AND NoteTypeID = ?;";
						oKeyParameter = oValues[1];
					}

					pData = CSystemNotesData.Create();
					break;
				}
				case DataType.Links:
				{
					System.Collections.ArrayList oValues = (System.Collections.ArrayList)oKey;
					if(CGlobalSettings.DBTypeSQL)
					{
						// One element filters by caption alone; two or more also match
						// OperatorGUID taken from index 1.
						if (oValues.Count == 1)
							sSelectQuery = @"SELECT * FROM OperatorLinks WHERE Caption = N'" + oValues[0].ToString().Replace("'","''") + "'";
						else
							sSelectQuery = @"SELECT * FROM OperatorLinks WHERE Caption = N'" + oValues[0].ToString().Replace("'","''") + "' AND OperatorGUID = '" + oValues[1].ToString().Replace("'","''") + "'";
					}
					else
					{
						if (oValues.Count == 1)
							sSelectQuery = @"SELECT * FROM OperatorLinks WHERE Caption = '" + oValues[0].ToString().Replace("'","''") + "'";
						else
							sSelectQuery = @"SELECT * FROM OperatorLinks WHERE Caption = '" + oValues[0].ToString().Replace("'","''") + "' AND OperatorGUID = '" + oValues[1].ToString().Replace("'","''") + "'";
					}
					pData = CLinksData.Create();
					break;
				}
				case DataType.Enterprise:
				{
					// The key is always bound as a parameter: named @Key for SQL Server,
					// positional ? for OleDb, matching the names used when parameters are added
					// below.
					sSelectQuery = @"SELECT * FROM Enterprise WHERE EntId= " + (CGlobalSettings.DBTypeSQL ? "@Key" : "?");
					oKeyParameter = oKey;
					pData = CEnterpriseData.Create();
					break;
				}
				case DataType.EnterpriseAccounts:
				{
					// oKey is appended verbatim, so the caller supplies the whole trailing clause
					// including WHERE. An empty string selects every row, and only the first is
					// loaded. Unlike the Account case, PanelTypes is left-joined and PanelNotes is
					// not limited by note type.
					sSelectQuery = @"SELECT Panel.*, PanelTypes.PanelSource, PanelTypes.Name AS Type, WorkList.GUID AS WorkListGUID, WorkList.TimeWindowGUID, WorkList.ProcessDate, WorkList.Priority, WorkList.ActionMask, WorkList.Status, PanelNotes.Memo FROM ((Panel LEFT JOIN WorkList ON Panel.GUID = WorkList.PanelGUID) LEFT JOIN PanelTypes ON Panel.PanelType = PanelTypes.PanelTypeID) LEFT JOIN PanelNotes ON Panel.GUID = PanelNotes.PanelGUID " + oKey.ToString();
					pData = CAccountData.Create();
					break;
				}
				case DataType.User:
				{
					// Same contract as EnterpriseAccounts: oKey is the raw clause after the table
					// name.
					sSelectQuery =@"SELECT * FROM Users " + oKey.ToString();
					pData = CUserData.Create();
					break;
				}
				case DataType.User_UserGrp:
				{
					sSelectQuery =@"SELECT * FROM UserGroup " + oKey.ToString();
					pData = CUserGroupData.Create();
					break;
				}
				case DataType.Holiday:
				{
					sSelectQuery =@"SELECT * FROM Holiday " + oKey.ToString();
					pData = CHolidayData.Create();
					break;
				}
				case DataType.Schedule:
				{
					sSelectQuery = @"SELECT * FROM Schedule WHERE SkdId =  " + (CGlobalSettings.DBTypeSQL ? "@Key" : "?");
					oKeyParameter = oKey;
					pData = CScheduleData.Create();
					break;
				}
				case DataType.UserGroup:
				{
					sSelectQuery = @"SELECT * FROM UserGroup " + oKey.ToString();
					pData = CUserGroupData.Create();
					break;
				}
				case DataType.PnlActs:
				{
					// The OleDb query reads only rows with AreaNumber 1 for the panel.
					if(CGlobalSettings.DBTypeSQL)
						nRecords = ExecuteProcedure("NET_GetPanelAccounts",oKey.ToString(),ref pDataSet,255);
					else
						sSelectQuery = @"SELECT * FROM tPnlActs Where AreaNumber = 1 AND PanelGUID =  '" + oKey.ToString().Replace("'","''")+"'";
					pData = CPnlAcctsData.Create();
					break;
				}
				case DataType.PanelByName:
				{
					System.Collections.ArrayList oValues = (System.Collections.ArrayList)oKey;
					// Convert.ToString turns a null category into an empty string instead of
					// throwing, while oValues[0] must be non-null.
					sSelectQuery = @"SELECT Panel.GUID, PifDataFile, WorkList.GUID AS WorkListGUID FROM (Panel LEFT JOIN WorkList ON Panel.GUID = WorkList.PanelGUID) where Name = '" + oValues[0].ToString().Replace("'","''") + "' AND Category = '" + Convert.ToString(oValues[1]).Replace("'","''") + "'";
					pData = CPanelSelectedFieldsData.Create();
					break;
				}
				case DataType.UOM_PanelSettings:
					{
						sSelectQuery = "SELECT * FROM UOM_PnlSettings WHERE GUID = '" + oKey.ToString().Replace("'","''") + "'";
						pData = CUOMData.Create();
						break;
					}
				case DataType.tblVersion:
					{
						sSelectQuery = "SELECT * FROM tblVersion";
						pData = CVersionData.Create();
						break;
					}
				case DataType.tblActivityLogSize:
					{
						if(CGlobalSettings.DBTypeSQL)
						{
							// The table name goes as a parameter to a generic procedure rather
							// than into a fixed query.
							m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand("NET_GetAllFields", 
								m_oSQLServerConnection);
							m_oSQLServerCommand.CommandType = System.Data.CommandType.StoredProcedure;
							System.Data.SqlClient.SqlParameter param;
							param = m_oSQLServerCommand.Parameters.Add("@tablename",System.Data.SqlDbType.NVarChar,100);
							param.Value = "tblActivityLogSize";
							m_oSQLServerDataAdapter = new System.Data.SqlClient.SqlDataAdapter(m_oSQLServerCommand);
							nRecords = m_oSQLServerDataAdapter.Fill(pDataSet);
						}
						else
							sSelectQuery = "SELECT * FROM tblActivityLogSize";
						pData = CActivityLogSize.Create();
						break;
					}
			}

			try
			{
				//Execute command and load data
				if(!CGlobalSettings.DBTypeSQL)
				{
					// The type, text and parameters are reset on every call because the command
					// object is shared between calls.
					m_oOleDbServerCommand.CommandType = System.Data.CommandType.Text;
					m_oOleDbServerCommand.CommandText = sSelectQuery;
					m_oOleDbServerCommand.Parameters.Clear();
					if(oKeyParameter != null)
						m_oOleDbServerCommand.Parameters.Add(new System.Data.OleDb.OleDbParameter("?", oKeyParameter));
					m_oOleDbServerDataAdapter.SelectCommand = m_oOleDbServerCommand;
					m_oOleDbServerDataAdapter.SelectCommand.ExecuteNonQuery();

					nRecords = m_oOleDbServerDataAdapter.Fill(pDataSet);
				}
				else if(eDataType!=DataType.PnlActs && eDataType!= DataType.Account 
					&& eDataType!=DataType.OperatorName && eDataType!=DataType.Activity
					&& eDataType!= DataType.History && eDataType!= DataType.TimeWindow
					&& eDataType != DataType.SystemNotes && eDataType != DataType.tblActivityLogSize)
				{
					// Reached only for types that have not already filled pDataSet through a
					// procedure. The exclusion list above must match the SQL Server procedure
					// branches in the switch, or such a type would run with an empty or leftover
					// command text.
					m_oSQLServerCommand.CommandType = System.Data.CommandType.Text;
					m_oSQLServerCommand.CommandText = sSelectQuery;
					m_oSQLServerCommand.Parameters.Clear();
					if(oKeyParameter != null)
						m_oSQLServerCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Key", oKeyParameter));
					m_oSQLServerDataAdapter.SelectCommand = m_oSQLServerCommand;
					nRecords = m_oSQLServerDataAdapter.Fill(pDataSet);
				}
				
				//Determine if data was retrieved

				if(nRecords == 0)
				{
					// Thrown inside the try, so it is caught below and rethrown as a fresh
					// NoRecordException with the same message.
					throw new NoRecordException(
						m_oResourceManger.GetResourceString("R5M_EXCEPTION_3",
						"No records found in the database."));
				}
				// Only the first row of the first table is loaded and any extra rows are ignored.
				// pData stays null for a DataType without a case, which ends in the generic catch.
				pData.LoadData(pDataSet.Tables[0].Rows[0]);
				return pData;
			}
			catch(Exception p_oException)
			{
				// Keeps no-record failures distinct for callers. Everything else, including errors
				// from LoadData, is wrapped with the original as the inner exception.
				if(p_oException is NoRecordException) 
				{
					throw new NoRecordException(
						m_oResourceManger.GetResourceString("R5M_EXCEPTION_3",
						"No records found in the database."));
				}

				//If something else goes wrong, throw a generic error.
				throw new DBChangeFailedException(
					m_oResourceManger.GetResourceString("R5M_EXCEPTION_15",
					"Database change failed."),p_oException);
			}
		}
	}
}
