/*
 * Builds and runs one read query per TableType and returns the first DataTable it produces, for
 * display in a grid. GetDataTable picks the query in a switch. For most types it splices text
 * taken from oCondition straight into the SQL. Some values are bound as parameters instead:
 * AddQueryParameter records each one in a per-call list and returns a placeholder that suits the
 * active provider. When DBTypeSQL is set, several types run a stored procedure that fills the
 * DataSet inside the switch. Every other query runs after the switch through the shared OleDb or
 * SqlClient command and adapter fields.
 */
using System;
using System.Collections;
using System.Data;

namespace BRATEZA.DataBaseManager
{
	/// <summary>
	/// This Class manages all the Database activities done in BRATEZA Module
	/// like Initialising the Database,creating a connection with Database and 
	/// processing required data and returning the result to the Calling module.
	/// </summary>
	public partial class CDatabaseManager
	{
		///<summary>
		///This Method Gets the DataTable to be used as ItemSource 
		///to be displayed in GridView by passing TableType to this method
		///</summary>		
		public DataTable GetDataTable(TableType eTableType,ConditionType eConditionType,object oCondition)
		{
			// A fresh DataSet for each call; whichever path runs, the first table that Fill adds
			// is the one returned at the end.
			DataSet oDataSet = new DataSet("DataSet");
			// Every failure below is caught and rethrown as DBChangeFailedException, with the
			// original exception as the inner exception. This includes bad casts of oCondition,
			// out-of-range list indexes and provider errors.
			try
			{
				//select query
				string sSelectQuery="";
				
				//number of rows returned by the query
				int	iRows = -1;

				//values bound to the placeholders of the select query, in order
				ArrayList oQueryParameters = new ArrayList();

				// The shape of oCondition depends on the case. It may be a string, any object
				// whose ToString is spliced in, or an ArrayList read by index. Cases such as
				// Enterprise, PanelAccount, Operator and TimeWindow never read it, so null is
				// acceptable there. A type with no case here leaves sSelectQuery empty, and that
				// empty text still reaches the provider.
				switch(eTableType)
				{
					
					// Takes no condition. It keeps only enterprises that no Panel row refers to,
					// and leaves out EntID 0.
					case TableType.Enterprise:
						sSelectQuery = "SELECT Enterprise.* FROM Enterprise Where EntId Not IN(Select EntId from Panel) AND EntID<>0";
						break;
					case TableType.EnterpriseSelection:
						// The direct (string) cast requires a string: any other type throws
						// InvalidCastException, which gets wrapped. A null casts to null and
						// concatenates as nothing, which leaves the WHERE clause unfinished.
						sSelectQuery = "SELECT Enterprise.* FROM Enterprise Where EntId = " + (string)oCondition;
						break;
					case TableType.PanelAccount:
						sSelectQuery = "SELECT tblPanel.GUID,tblPanel.PanelType as PanelTypeID, tblPanel.Name, tblPanelType.Name AS PanelType, tblPanelType.PanelSource, tblPanel.AccountID, tblPanel.Description, tblPanel.Contact, tblPanel.PIFDataFile,tblPanel.ROMRevision, tblPanel.UnattendedStatus, tblPanel.Category FROM Panel tblPanel, PanelTypes tblPanelType WHERE tblPanelType.PanelTypeID = tblPanel.PanelType";						
						break;
					case TableType.Account:
						// Same cast rule as EnterpriseSelection. The value is the PanelType number
						// written as text, for example "12".
						sSelectQuery = "SELECT Panel.GUID, Panel.Name, Panel.Description, Panel.Category, Panel.PIFDataFile FROM Panel WHERE Panel.PanelType = " + (string)oCondition + " ORDER BY Name;";
						break;
					case TableType.Operator:
						sSelectQuery = "SELECT Name, UserName, Description, Phone FROM Operator";
						break;
					case TableType.History:
						// The condition is appended right after "Panel.GUID" with no space, so the
						// caller's text must begin with its own space and keyword, for example "
						// WHERE ...".
						sSelectQuery = "SELECT History.GUID as KeyValue, PanelName, EventDate As EventDateString, EventDate , AccountNum, AreaNum, EventName, Details, GroupID, PanelType, EventTime FROM (History INNER JOIN tblHistoryGroupEvents ON History.EventID = tblHistoryGroupEvents.EventID) LEFT JOIN Panel ON History.PanelGUID = Panel.GUID" + oCondition.ToString();
                        break;
					case TableType.FamilyPanels:
						// The caller supplies the operator as well as the value after GroupID, for
						// example "= 3" or "IN (1,2)".
						sSelectQuery = "SELECT PanelTypeID, Name FROM PanelTypes WHERE GroupID " + oCondition + ";";
						break;
					case TableType.Activity:
                        // On SQL Server, the stored procedure receives the condition text, and
                        // oDataSet is passed by ref. Activity is skipped by the second switch
                        // below, so the returned table is whatever this call put into oDataSet.
                        if (BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            //Stored procedure for sorting(sorting is using using datetime datatype)
                            iRows = ExecuteProcedure("NET_GetActivityCondition", oCondition.ToString(), ref oDataSet, 3000);
                        }
                        else
                        {
                            // The condition is appended with no leading space, so the caller must
                            // start it with one. Access gets a plain text query that runs after
                            // the switch.
                            sSelectQuery = "SELECT GUID as KeyValue, CreateDate As CreateDateString, CreateDate , Category, PanelName, PanelType, AccountNum, [Group], Details, CategoryID FROM Activity INNER JOIN ActivityTypes ON Activity.ID = ActivityTypes.ID" + oCondition.ToString() + ";";
                        }
                        break;
					case TableType.TimeWindow:
						sSelectQuery = " SELECT GUID as KeyValue,Name,StartTime as StartTime,StopTime,Status,Type,Description,DayOfWeek FROM TimeWindows";
						break;
					case TableType.PanelType:
						sSelectQuery = "SELECT PanelTypes.* FROM PanelTypes WHERE PanelTypeID = " + oCondition.ToString();
						break;
					case TableType.WorkList:
						// The GUID is bound rather than spliced in. On SQL Server this text reads
						// "TimeWindowGUID = @p0;", and on Access it reads "TimeWindowGUID = ?;".
						sSelectQuery = "SELECT WorkList.* FROM WorkList Where TimeWindowGUID = " + AddQueryParameter(oQueryParameters, oCondition.ToString()) + ";";
						break;
					case TableType.ModemStrings:
							//The Access database requires 'Yes' or 'No' in the where clause,
							// but the SQL database requires 0 or 1 therefore we need to check it
							string sListString = "";
							// Compares the configured database type text, not DBTypeSQL. Any value
							// other than exactly "Access" takes the "1" form.
							if (BRATEZA.GlobalSettings.CGlobalSettings.GetFolderValue(BRATEZA.GlobalSettings.FolderType.DatabaseType) == "Access")
							{
								sListString = "Yes";
							}
							else
							{
								sListString = "1";
							}
							// The PanelType condition is spliced in as text. The List flag uses
							// whichever literal was chosen above.
							sSelectQuery = "SELECT ModemSearch.Name, CommonStrings.InitString, CommonStrings_1.ResetString " +
							"FROM ((ModemSearch INNER JOIN DetectString ON ModemSearch.ID = DetectString.ModemType) INNER JOIN CommonStrings ON DetectString.InitString = CommonStrings.ID) INNER JOIN CommonStrings AS CommonStrings_1 ON DetectString.ResetString = CommonStrings_1.ID " +
							"WHERE (((ModemSearch.List)=" + sListString + ") AND ((DetectString.PanelType)=" + oCondition.ToString() + ")) "+
							"ORDER BY ModemSearch.Name;";
						break;
					case TableType.Links:
						// Same pattern as Activity: on SQL Server a stored procedure fills
						// oDataSet here, and Links is listed in the skip set below.
						if (BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
						{
							//Stored procedure for sorting(sorting is using using datetime datatype)
                            iRows = ExecuteProcedure("NET_GetOperatorLinks", oCondition.ToString(), ref oDataSet, 100);
                        }
						else
						{
							// The operator GUID is bound as the first parameter, @p0 or ?.
							sSelectQuery = "SELECT OperatorLinks.* FROM OperatorLinks WHERE OperatorGUID = " + AddQueryParameter(oQueryParameters, oCondition.ToString()) + ";";
						}
						break;
					
					case TableType.PanelNotes:
						// The NoteTypeID text is appended as given, so it has to be a valid SQL
						// value.
						sSelectQuery = "SELECT * FROM PanelNotes WHERE NoteTypeID = " + oCondition.ToString() + ";";
						break;

					case TableType.EnterpriseAccounts:
						// The inner join with PanelTypes drops panels whose PanelType has no
						// matching PanelTypes row. EnterpriseAccountsAll does not join, so it
						// keeps those panels.
						sSelectQuery = "SELECT Panel.Name,Panel.GUID FROM Panel, PanelTypes WHERE Panel.PanelType = PanelTypes.PanelTypeID AND Panel.EntID = "+oCondition.ToString()+";";
						break;

					case TableType.EnterpriseAccountsAll:
						sSelectQuery="SELECT Panel.Name,Panel.GUID, Panel.PanelType FROM Panel WHERE Panel.EntID = "+oCondition.ToString()+";";
						break;

					case TableType.EnterpriseUsers:
						// The enterprise id is spliced in unquoted, so oCondition must render as a
						// number.
						sSelectQuery = "SELECT Users.UserId, Users.Name, Users.Description, Users.PassCode, Users.AccessCardData, Users.CheckSum, Users.EntId "
						+ "FROM Users WHERE (Users.EntId)= "+oCondition.ToString();
						break;

					case TableType.EnterpriseHolidays:
						sSelectQuery = "SELECT Holiday.HolidayId, Holiday.Name, Holiday.Description, Holiday.HolidayDate, Holiday.Recursive "
						+ "FROM Holiday WHERE (Holiday.EntId)= "+oCondition.ToString()+";";
						break;

					case TableType.EnterpriseSchedules:
						sSelectQuery =  "SELECT Schedule.SkdId, Schedule.Name, Schedule.Description, "
						+ "Schedule.MondayStartTime, Schedule.MondayEndTime, Schedule.TuesdayStartTime, Schedule.TuesdayEndTime, Schedule.WednesdayStartTime, Schedule.WednesdayEndTime, "
						+ "Schedule.ThursdayStartTime, Schedule.ThursdayEndTime, Schedule.FridayStartTime, Schedule.FridayEndTime, Schedule.SaturdayStartTime, Schedule.SaturdayEndTime, "
						+ "Schedule.SundayStartTime, Schedule.SundayEndTime, Schedule.DayOfWeek, Schedule.SingleSlot "
						+ "FROM Schedule WHERE (Schedule.EntId)= "+oCondition.ToString();
						break;

					case TableType.EnterpriseUserGroups:
						sSelectQuery = "SELECT UserGroup.UserGrpId, UserGroup.Name, UserGroup.Description, UserGroup.Authority FROM UserGroup "
						+ "WHERE (UserGroup.EntId)= "+oCondition.ToString();
						break;

					case TableType.UserGrp_User:
						// Expects an ArrayList whose element 0 is the EntId and element 1 is the
						// UserGrpId. Both are concatenated into the text, and a list with fewer
						// than two items throws.
						ArrayList oUserUserGrpArrayList = (ArrayList)oCondition;
						sSelectQuery = "SELECT Users_UserGrp_Relation.UserId "
						+ "FROM UserGroup INNER JOIN Users_UserGrp_Relation ON UserGroup.UserGrpId = Users_UserGrp_Relation.UserGrpId "
						+ "WHERE (UserGroup.EntId)=" + oUserUserGrpArrayList[0] + " AND (UserGroup.UserGrpId)= "+oUserUserGrpArrayList[1] + ";";
						break;

					case TableType.User_UserGrp:
						// The caller writes the whole rest of the statement (columns, FROM and
						// WHERE) after SELECT. The same holds for UserGrp_Skd and
						// Temp_UserGrp_PnlActs_Skd.
						sSelectQuery = "SELECT  "+oCondition.ToString();
						break;

					case TableType.UserGrp_Schedule:
						// Same list layout as UserGrp_User: element 0 is the EntId and element 1
						// is the UserGrpId.
						ArrayList oUserGrpScheduleArrayList = (ArrayList)oCondition;
						sSelectQuery = "SELECT UserGrp_Skd_Relation.SkdId "
						+ "FROM UserGroup INNER JOIN UserGrp_Skd_Relation ON UserGroup.UserGrpId = UserGrp_Skd_Relation.UserGrpId "
						+ "WHERE (UserGroup.EntId)= " + oUserGrpScheduleArrayList[0] + " AND (UserGroup.UserGrpId)= "+oUserGrpScheduleArrayList[1] + ";";
						break;

					case TableType.Area_UserGrp:
						// Element 0, the EntId, is spliced into the text. Elements 1 (PanelID) and
						// 2 (AreaNumber) are bound in that order. For example, [4, "P1", 2] on SQL
						// Server gives "EntId)= 4 ... PanelID)= @p0 AND ...AreaNumber)= @p1" with
						// @p0="P1" and @p1="2".
						ArrayList oAreaUserGrpArrayList = (ArrayList)oCondition;
						sSelectQuery = "SELECT UserGrp_PnlActs_Relation.UserGrpId, UserGrp_PnlActs_Relation.UsergrpPnlAcctsId "
						+ "FROM UserGrp_PnlActs_Relation INNER JOIN UserGroup ON UserGrp_PnlActs_Relation.UserGrpId = UserGroup.UserGrpId "
						+ "WHERE (UserGroup.EntId)= "+oAreaUserGrpArrayList[0]+" AND (UserGrp_PnlActs_Relation.PanelID)= "+AddQueryParameter(oQueryParameters, Convert.ToString(oAreaUserGrpArrayList[1]))+" "
						+ "AND (UserGrp_PnlActs_Relation.AreaNumber)= "+AddQueryParameter(oQueryParameters, Convert.ToString(oAreaUserGrpArrayList[2]))+";";
						break;

					case TableType.Area_Schedule:
						sSelectQuery = "Select UserGrp_PnlActs_Skd_Relation.SkdId, Schedule.Name "
						+ "FROM Schedule INNER JOIN UserGrp_PnlActs_Skd_Relation ON Schedule.SkdId = UserGrp_PnlActs_Skd_Relation.SkdId "
						+ "WHERE (UserGrp_PnlActs_Skd_Relation.UsergrpPnlAcctsId)= " + oCondition.ToString().Replace("'", "''");
						break;

					case TableType.Holiday:
						// The caller supplies everything after the selected column, such as FROM
						// and WHERE. Single quotes are doubled as in Area_Schedule.
						sSelectQuery = "SELECT Holiday.Name " + oCondition.ToString().Replace("'", "''");
						break;

					case TableType.Schedule_Holiday:
						// The schedule id is appended unquoted.
						sSelectQuery = "SELECT Holiday_Skd_Relation.HolidayId, Holiday.Name FROM Holiday INNER JOIN Holiday_Skd_Relation ON Holiday.HolidayId = Holiday_Skd_Relation.HolidayId "
						+"WHERE Holiday_Skd_Relation.SkdId=" + oCondition.ToString();
						break;

					case TableType.UserGrp_Skd:
						sSelectQuery = "SELECT  "+oCondition.ToString();
						break;

					case TableType.Temp_UserGrp_PnlActs_Skd:
						sSelectQuery = "SELECT  "+oCondition.ToString();
						break;

					case TableType.NoOfAreas:
						// Element 0 is the panel name, which is bound. Element 1 is the EntId,
						// which is spliced in. Both branches build the same text, because
						// AddQueryParameter chooses @p0 or ? by itself. For example, ["Main", 3]
						// on SQL Server gives "Panel.Name=@p0 AND Panel.EntId=3;".
						ArrayList oNoOfAreasArrayList = (ArrayList)oCondition;
						if (BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
						{
							sSelectQuery = "SELECT PanelTypes.NoOfAreas FROM Panel INNER JOIN PanelTypes ON Panel.PanelType = PanelTypes.PanelTypeID "
							+ "WHERE Panel.Name="+ AddQueryParameter(oQueryParameters, Convert.ToString(oNoOfAreasArrayList[0])) +" AND Panel.EntId="+oNoOfAreasArrayList[1]+";";
						}
						else
						{
							sSelectQuery = "SELECT PanelTypes.NoOfAreas FROM Panel INNER JOIN PanelTypes ON Panel.PanelType = PanelTypes.PanelTypeID "
							+ "WHERE Panel.Name="+ AddQueryParameter(oQueryParameters, Convert.ToString(oNoOfAreasArrayList[0])) +" AND Panel.EntId="+oNoOfAreasArrayList[1]+";";
						}
						break;

					case TableType.PanelID:
						// Same layout as NoOfAreas: element 0 is the panel name (bound) and
						// element 1 is the EntId (spliced). The GUID column comes back as the only
						// column.
						ArrayList oPanelIDArrayList = (ArrayList)oCondition;
						if (BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
						{
							sSelectQuery = "SELECT GUID FROM Panel WHERE Panel.Name="+ AddQueryParameter(oQueryParameters, Convert.ToString(oPanelIDArrayList[0])) + " AND Panel.EntId="+oPanelIDArrayList[1]+";";
						}
						else
						{
							sSelectQuery = "SELECT GUID FROM Panel WHERE Panel.Name="+ AddQueryParameter(oQueryParameters, Convert.ToString(oPanelIDArrayList[0])) + " AND Panel.EntId="+oPanelIDArrayList[1]+";";
						}
						break;
					case TableType.UserGrp_PnlActs:
						// Element 0 is the PanelID and element 1 is the AreaNumber. Both are
						// bound, as the first and second parameter.
						ArrayList oUserGroup_AreaArrayList = (ArrayList)oCondition;
						sSelectQuery = "SELECT UserGroup.Name, UserGrp_PnlActs_Relation.UsergrpPnlAcctsId " 
						+ "FROM UserGroup INNER JOIN UserGrp_PnlActs_Relation ON UserGroup.UserGrpId = UserGrp_PnlActs_Relation.UserGrpId "
						+ "WHERE UserGrp_PnlActs_Relation.PanelID= "+ AddQueryParameter(oQueryParameters, Convert.ToString(oUserGroup_AreaArrayList[0])) +" AND UserGrp_PnlActs_Relation.AreaNumber= "+ AddQueryParameter(oQueryParameters, Convert.ToString(oUserGroup_AreaArrayList[1]))+";";
						break;

					case TableType.AreaCount_For_Panel:
						// DISTINCT over AreaNumber and Enable, so an area with both enabled and
						// disabled rows shows up twice.
						sSelectQuery = "SELECT DISTINCT UserGrp_PnlActs_Relation.AreaNumber, UserGrp_PnlActs_Relation.Enable "
						+ "FROM UserGrp_PnlActs_Relation WHERE UserGrp_PnlActs_Relation.PanelID="+AddQueryParameter(oQueryParameters, oCondition.ToString());
						break;
					
					case TableType.AreaCount_For_UserGroup:
						ArrayList oAreasUserGroupArrayList = (ArrayList)oCondition;
						string sEnable = oAreasUserGroupArrayList[1].ToString();
						// Same Access-versus-other choice as ModemStrings: the Enable test uses
						// "Yes" for Access and "1" otherwise.
						if (BRATEZA.GlobalSettings.CGlobalSettings.GetFolderValue(BRATEZA.GlobalSettings.FolderType.DatabaseType) == "Access")
						{
							sEnable = "Yes";
						}
						else
						{
							sEnable = "1";
						}
						// Only element 0, the PanelID, is bound, as the single parameter.
						sSelectQuery = "SELECT DISTINCT UserGrp_PnlActs_Relation.AreaNumber "
						+ " FROM UserGrp_PnlActs_Relation WHERE UserGrp_PnlActs_Relation.PanelID="+AddQueryParameter(oQueryParameters, oAreasUserGroupArrayList[0].ToString()) + 
							" AND UserGrp_PnlActs_Relation.Enable = " + sEnable;
						break;
					
					case TableType.Unique_Records:
						// Element 0 names a column and element 1 names a table. Both are written
						// into the text, with the column inside square brackets.
						ArrayList oUnique_RecordsArrayList = (ArrayList)oCondition;
						string sCondition="";
						string sWhereCategory="";
						if(oUnique_RecordsArrayList[1].ToString()=="Panel")
						{
							// "Panel" keeps real panels with Category 'U'. Any name other than
							// Panel or Template adds no WHERE at all.
							sWhereCategory=" where Category = 'U'";
						}
						else if(oUnique_RecordsArrayList[1].ToString()=="Template")
						{
                            // Writes back into the caller's list, so after this call the caller's
                            // element 1 reads "Panel" instead of "Template".
                            oUnique_RecordsArrayList[1] = "Panel";
							sWhereCategory=" where Category = 'T'";
						}
						else
						{
							sWhereCategory="";
						}

						// Only the Panel table with the PanelType column is redirected to the type
						// name. For example, ["PanelType","Template"] ends as "SELECT DISTINCT
						// PanelTypes.[Name] FROM Panel, PanelTypes where Category = 'T' and
						// Panel.PanelType = PanelTypes.PanelTypeID".
						if(oUnique_RecordsArrayList[1].ToString()=="Panel" && oUnique_RecordsArrayList[0].ToString()=="PanelType")
						{
							sCondition="PanelTypes.";
							// These two assignments also change the caller's list. A second call
							// with the same list would then see "Name" and "Panel, PanelTypes".
							oUnique_RecordsArrayList[0] = "Name";
							oUnique_RecordsArrayList[1] = oUnique_RecordsArrayList[1] + ", PanelTypes";
							sWhereCategory = sWhereCategory + " and Panel.PanelType = PanelTypes.PanelTypeID";
						}
						sSelectQuery="SELECT DISTINCT " + sCondition + "[" + oUnique_RecordsArrayList[0].ToString() + "]"+ " FROM " + oUnique_RecordsArrayList[1].ToString()+ sWhereCategory;
						break;
					
					case TableType.RAMIIPanelType:
						if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
						{
							// The % wildcards are joined onto the bound value, not onto the SQL
							// text. For example, [5, "RAM"] gives "ProductID = 5 AND Name LIKE
							// @p0" with @p0 = "%RAM%". ProductID is spliced in.
							sSelectQuery = " SELECT PanelTypeID from PanelTypes WHERE ProductID = " + ((ArrayList)oCondition)[0].ToString() + 
								" AND Name LIKE "+AddQueryParameter(oQueryParameters, "%"+((ArrayList)oCondition)[1].ToString()+"%");
						}
						else
						{
							sSelectQuery = " SELECT PanelTypeID from PanelTypes WHERE ProductID = " + ((ArrayList)oCondition)[0].ToString() + 
								" AND Name LIKE "+AddQueryParameter(oQueryParameters, "%"+((ArrayList)oCondition)[1].ToString()+"%");
						}
						break;

					case TableType.UOM_PanelSettings:
						// Reads element 0 of an ArrayList as the PanelType. Any other elements are
						// ignored.
						sSelectQuery = "SELECT tblPanel.PIFDataFile FROM Panel tblPanel WHERE tblPanel.PanelType = " + ((ArrayList)oCondition)[0].ToString();
						break;
					
					case TableType.Historys:

					// If oCondition is null, ToString throws here, and the catch falls back to the
					// same query with no filter. The caller's text must start with its own WHERE
					// clause.
					try
					{
						sSelectQuery = "SELECT PanelName, EventDate, AccountNum, AreaNum, EventName, Details, GroupID, PanelType FROM (History INNER JOIN tblHistoryGroupEvents ON History.EventID = tblHistoryGroupEvents.EventID) LEFT JOIN Panel ON History.PanelGUID = Panel.GUID " + oCondition.ToString() +                                                  " ORDER By EventDate, EventTime";
					}
					catch
					{
						sSelectQuery = "SELECT PanelName, EventDate, AccountNum, AreaNum, EventName, Details, GroupID, PanelType FROM (History INNER JOIN tblHistoryGroupEvents ON History.EventID = tblHistoryGroupEvents.EventID) LEFT JOIN Panel ON History.PanelGUID = Panel.GUID ORDER By EventDate, EventTime";
					}
						break;
				case TableType.PanelFilter_PanelType:

                    // Access gets a text query with no condition. SQL Server builds its own
                    // stored-procedure command below and fills oDataSet immediately.
                    if (!BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        sSelectQuery = "SELECT DISTINCT PanelTypes.Name, Panel.PanelType, Panel.Category FROM PanelTypes INNER JOIN Panel ON PanelTypes.PanelTypeID = Panel.PanelType WHERE Panel.Category='U'";
                    }
                    else
                    {
						//Stored procedure for sorting using SQL Server
						m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand("NET_GetPanelFilter_PanelType",m_oSQLServerConnection);
						// This replaces the shared m_oSQLServerCommand and adapter fields with a
						// StoredProcedure command. That is why the default path below resets
						// CommandType and clears Parameters before reusing them.
						m_oSQLServerCommand.CommandType = System.Data.CommandType.StoredProcedure;

						//Create data adapter
						m_oSQLServerDataAdapter = new System.Data.SqlClient.SqlDataAdapter(m_oSQLServerCommand);
						//Fill dataset
						iRows = m_oSQLServerDataAdapter.Fill(oDataSet);
                    }
                    break;
				case TableType.PanelType_TypeID:

                    if (!BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // The type name is bound as the only parameter on Access.
                        sSelectQuery = "SELECT PanelTypes.PanelTypeID from PanelTypes WHERE PanelTypes.Name = " + AddQueryParameter(oQueryParameters, Convert.ToString(oCondition));
                    }
                    else
                    {
						//Stored procedure for sorting using SQL Server
						m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand("NET_GetPanelTypeIDCondition",m_oSQLServerConnection);
						m_oSQLServerCommand.CommandType = System.Data.CommandType.StoredProcedure;

						//get the value of the selected / log on item
						System.Data.SqlClient.SqlParameter parameterPanelTypeIDCondition = m_oSQLServerCommand.Parameters.Add("@Condition", System.Data.SqlDbType.NVarChar,100);
						// The condition goes through unchanged as an NVarChar(100) @Condition
						// parameter.
						parameterPanelTypeIDCondition.Value = oCondition;
						//Create data adapter
						m_oSQLServerDataAdapter = new System.Data.SqlClient.SqlDataAdapter(m_oSQLServerCommand);
						//Fill dataset
						iRows = m_oSQLServerDataAdapter.Fill(oDataSet);
                    }
                    break;
				case TableType.Activity_GetSingleRow:

                    if (!BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // oCondition is the row count written into TOP. For example, 1 gives the
                        // single earliest CreateDate.
                        sSelectQuery = "SELECT TOP " + oCondition + " CreateDate FROM Activity ORDER BY CreateDate";
                    }
                    else
                    {
						//Stored procedure for sorting using SQL Server
						m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand("NET_Activity_GetSingleRow",m_oSQLServerConnection);
						m_oSQLServerCommand.CommandType = System.Data.CommandType.StoredProcedure;

						//get the value of the selected / log on item
						System.Data.SqlClient.SqlParameter parameterActivitySortCondition = m_oSQLServerCommand.Parameters.Add("@Condition", System.Data.SqlDbType.NVarChar,100);
						// The same @Condition parameter, of length 100, as in PanelType_TypeID.
						parameterActivitySortCondition.Value = oCondition;
						//Create data adapter
						m_oSQLServerDataAdapter = new System.Data.SqlClient.SqlDataAdapter(m_oSQLServerCommand);
						//Fill dataset
						iRows = m_oSQLServerDataAdapter.Fill(oDataSet);
                    }
					break;
				case TableType.NewAccount_ExistingInformation:
                    if (!BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // The category is bound as the only parameter. No other filter is applied.
                        sSelectQuery = "SELECT tblPanel.GUID,tblPanel.PanelType as PanelTypeID, tblPanel.Name, tblPanelType.Name AS PanelType, tblPanelType.PanelSource,  tblPanel.Category " + "FROM Panel tblPanel, PanelTypes tblPanelType " 
						+ "WHERE tblPanelType.PanelTypeID = tblPanel.PanelType AND tblPanel.Category = " + AddQueryParameter(oQueryParameters, Convert.ToString(oCondition));	
                    }
                    else
                    {
						//Stored procedure for sorting using SQL Server
						m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand("NET_GetNewAccount_ExistingInformation",m_oSQLServerConnection);
						m_oSQLServerCommand.CommandType = System.Data.CommandType.StoredProcedure;

						//get the value of the selected / log on item
						System.Data.SqlClient.SqlParameter parameterActivitySortCondition = m_oSQLServerCommand.Parameters.Add("@Condition", System.Data.SqlDbType.NVarChar,100);
						parameterActivitySortCondition.Value = oCondition;
						//Create data adapter
						m_oSQLServerDataAdapter = new System.Data.SqlClient.SqlDataAdapter(m_oSQLServerCommand);
						//Fill dataset
						iRows = m_oSQLServerDataAdapter.Fill(oDataSet);						
                    }
					break;
				case TableType.PanelAccountFilter:
                    if (!BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // Keeps panels whose account row is area 1 or 0, and also panels with no
                        // tPnlActs row, through the null that the left join produces. The caller's
                        // text is appended last, so it must begin with " AND" or be empty.
                        sSelectQuery = "SELECT Panel.GUID as KeyValue, Panel.Name, PanelTypes.Name AS PanelType, tPnlActs.AccountID, Panel.Description, Panel.Contact, " +
									"Panel.ROMRevision, Panel.UnattendedStatus, Panel.PanelType AS PanelTypeID, " +
									"Panel.Address,Panel.City,Panel.State,Panel.ZipCode, " +
									"Panel.CreateDate,Panel.LastModified,Panel.LastCommunication, " +
									"Panel.VoicePhone,Panel.Dataphone,Panel.Template,Panel.Active, " +
									"Panel.Locked,Panel.ModemID,Panel.TempPassCode,Panel.Category, " +
									"Panel.LastReceive,Panel.LastSend,Panel.EncryptionType,Panel.UnattendedStatus, " +
									"Panel.ZoneOffset,Panel.EncryptionKeyID,Panel.DatalockID,Panel.EntId,Panel.ConnectionType, " +
									"WorkList.GUID AS WorkListGUID, WorkList.TimeWindowGUID, WorkList.ProcessDate, " +
									"WorkList.Priority, WorkList.ActionMask ,WorkList.ActionMask as PanelSyncOption,WorkList.ActionMask as HistoryRetrievalOption,WorkList.ActionMask as SetPointer, " +
									"WorkList.ActionMask as SetDateTime, WorkList.Status " + 
									"FROM ((Panel LEFT JOIN WorkList ON Panel.GUID = WorkList.PanelGUID) " +
									"INNER JOIN PanelTypes ON Panel.PanelType = PanelTypes.PanelTypeID )" +
									"LEFT JOIN tPnlActs ON Panel.GUID = tPnlActs.PanelGUID " +
									" WHERE Panel.Category = 'U' AND (tPnlActs.AreaNumber = 1 OR tPnlActs.AreaNumber Is Null Or tPnlActs.AreaNumber = 0)" + oCondition;
                    }
                    else
                    {
						//Stored procedure for sorting(sorting is using using datetime datatype)
						m_oSQLServerCommand = new System.Data.SqlClient.SqlCommand("NET_SelectDistinctPaneldetails",m_oSQLServerConnection);
						m_oSQLServerCommand.CommandType = System.Data.CommandType.StoredProcedure;

						//get the value of the selected / log on item
						System.Data.SqlClient.SqlParameter parameterActivitySortCondition = m_oSQLServerCommand.Parameters.Add("@Condition", System.Data.SqlDbType.NVarChar,1000);

						parameterActivitySortCondition.Value = oCondition;
						//Create data adapter
						m_oSQLServerDataAdapter = new System.Data.SqlClient.SqlDataAdapter(m_oSQLServerCommand);
						//Fill dataset
						iRows = m_oSQLServerDataAdapter.Fill(oDataSet);
                    }
					break;
				case TableType.PnlActs:
					// The caller supplies the comparison that follows tPnlActs.AccountID, such as
					// an operator and a value.
					sSelectQuery = "select Panel.GUID as KeyValue, Panel.Name, PanelTypes.Name AS PanelType, Panel.AccountID, Panel.Description, Panel.Contact, Panel.ROMRevision, Panel.UnattendedStatus from panel , tPnlActs , PanelTypes WHERE Panel.Category = 'U' AND Panel.GUID = tPnlActs.PanelGUID AND Panel.PanelType = PanelTypes.PanelTypeID And tPnlActs.AccountID " + oCondition;
					break;
				case TableType.PhoneNumbers:
					// Same form as PnlActs, but the caller's comparison applies to
					// PhoneNumbers.PhoneNumber.
					sSelectQuery = "select Panel.GUID as KeyValue, Panel.Name, PanelTypes.Name AS PanelType, Panel.AccountID, Panel.Description, Panel.Contact, Panel.ROMRevision, Panel.UnattendedStatus from panel , PhoneNumbers , PanelTypes WHERE Panel.Category = 'U' AND Panel.GUID = PhoneNumbers.PanelGUID AND Panel.PanelType = PanelTypes.PanelTypeID And PhoneNumbers.PhoneNumber " + oCondition;
					break;
				} //end of switch	
			
				// The Access path runs every type, because none of the Access branches fill
				// oDataSet inside the switch.
				if(!BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
				{
					//Ms - Access Data Base
					m_oOleDbServerCommand.CommandType = CommandType.Text;
					m_oOleDbServerCommand.CommandText = sSelectQuery;
					// Clears parameters left over from earlier calls, since the command object is
					// shared between calls.
					m_oOleDbServerCommand.Parameters.Clear();
					foreach (object oParameterValue in oQueryParameters)
					{
						// OleDb placeholders are positional, so the "?" name does not matter. The
						// list order must match the order of ? in the text, which string
						// concatenation keeps left to right.
						m_oOleDbServerCommand.Parameters.AddWithValue("?", oParameterValue);
					}
					m_oOleDbServerDataAdapter.SelectCommand = m_oOleDbServerCommand;
					m_oOleDbServerDataAdapter.SelectCommand.ExecuteNonQuery();
					iRows = m_oOleDbServerDataAdapter.Fill(oDataSet);
				}
				else
				{
                    switch (eTableType)
                    {
                        // These seven types are exactly the ones whose SQL Server branches filled
                        // oDataSet inside the switch. A new stored-procedure case that is missing
                        // from this list would fall to the default and run its empty sSelectQuery.
                        case TableType.Activity:
                        case TableType.Links:
                        case TableType.PanelAccountFilter:
                        case TableType.PanelFilter_PanelType:
                        case TableType.PanelType_TypeID:
                        case TableType.Activity_GetSingleRow:
                        case TableType.NewAccount_ExistingInformation:
                            //Do nothing stored procedures are handled
                            break;
                        default:
                            // The command may still be a StoredProcedure command left behind by an
                            // earlier call, so its type and its parameters are reset here.
                            m_oSQLServerCommand.CommandType = CommandType.Text;
                            m_oSQLServerCommand.CommandText = sSelectQuery;
                            m_oSQLServerCommand.Parameters.Clear();
                            for (int iParameter = 0; iParameter < oQueryParameters.Count; iParameter++)
                            {
                                // Names "@p0", "@p1" and so on line up with the placeholders
                                // AddQueryParameter returned, because both count from 0 in list
                                // order.
                                m_oSQLServerCommand.Parameters.AddWithValue("@p" + iParameter, oQueryParameters[iParameter]);
                            }
                            m_oSQLServerDataAdapter.SelectCommand = m_oSQLServerCommand;
                            iRows = m_oSQLServerDataAdapter.Fill(oDataSet);
                            break;
                    }
				}
				// Returns only the first table. Any later result sets that Fill added are dropped.
				return oDataSet.Tables[0];
			}
			catch(Exception oCatchException)
			{
				//Catch exception, throw new CException
				throw new ExceptionHandler.DBChangeFailedException(m_oResourceManger.GetResourceString("R5M_EXCEPTION_15","Database change failed."),oCatchException);
			}

		} // End of Method GetDataTable

		///<summary>
		///Records a value for the select query and returns its placeholder
		///</summary>
		private static string AddQueryParameter(ArrayList oQueryParameters, object oValue)
		{
			// Adds the value first so that Count - 1 is its own index. The first call in a
			// GetDataTable call gives "@p0", and the second gives "@p1".
			oQueryParameters.Add(oValue);
			// Access receives a bare "?" and relies on list order alone, while SQL Server receives
			// a name that the execution loop later binds.
			return BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL ? "@p" + (oQueryParameters.Count - 1) : "?";
		}

	}
}
