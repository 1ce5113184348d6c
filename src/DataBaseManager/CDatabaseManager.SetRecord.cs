/*
 * Writes one record, or one bulk change, to the database, choosing by the DataType value which
 * table or stored procedure is touched. Each case casts oRecord to the matching data object. When
 * CGlobalSettings.DBTypeSQL is set, it either loads a stored procedure call with typed parameters
 * into the shared m_oSQLServerCommand field or builds N-prefixed SQL text. Otherwise it builds
 * plain SQL text in sSQL, with single quotes doubled. The tail of the method then picks the
 * executor: the local database for modem strings, ExecuteNonQuery for text on the non-SQL store,
 * or the shared SqlCommand for the SQL Server path, and returns its affected-row count.
 */
using System;
using System.Data.SqlClient;
using System.Collections;
using System.Data;

namespace BRATEZA.DataBaseManager
{
    public partial class CDatabaseManager
    {
    #region Set Records

        /// <summary>
        /// Returns the count from whichever execute call runs at the end. oRecord must be the type
        /// its case casts to, else the cast throws InvalidCastException before any database work.
        /// The SQL Server branch leaves its command in the m_oSQLServerCommand field, so calls
        /// sharing this instance must not overlap.
        /// </summary>
        public System.Int32 SetRecord(DataType eDataType, object oRecord)
        {
            // Every execution path below overwrites this, so the 0 here is only a starting value.
            int nRecordsAffected = 0;
            // Only the PanelModemData case sets this. It then runs on the local database whatever
            // DBTypeSQL says.
            bool bLocalDB = false;
            // Stays empty on the stored-procedure paths. Text cases fill it, and the SQL Server
            // default branch also reads it as CommandText.
            string sSQL = "";


            // There is no default label. A DataType not listed here leaves sSQL empty and
            // m_oSQLServerCommand as it was before the call.
            switch (eDataType)
            {
                case DataType.Operator:
                    // A new CCrypt is made on every Operator update and stored in the
                    // m_oEncryption field. Both branches below use it to encrypt the password.
                    m_oEncryption = new BRATEZA.Encryption.CCrypt();
                    // Every string property read by the text branch must be non-null there,
                    // because Replace is called on each of them.
                    DataStorage.COperatorData odOperatorInfo = (DataStorage.COperatorData)oRecord;
                    // The same flag is checked again at the end of the method to choose how the
                    // command is run. The two checks must agree, or a built command is never
                    // executed.
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // This replaces the shared command object. The end of the method executes
                        // exactly this object, with the parameters added below.
                        m_oSQLServerCommand = new SqlCommand("NET_UpdateOperatorList", m_oSQLServerConnection);
                        m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                        SqlParameter sp1 = m_oSQLServerCommand.Parameters.Add("@name", SqlDbType.NVarChar, 20);
                        sp1.Value = odOperatorInfo.Name;
                        SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@description", SqlDbType.NVarChar, 4000);
                        sp2.Value = odOperatorInfo.Description;
                        SqlParameter sp3 = m_oSQLServerCommand.Parameters.Add("@address", SqlDbType.NVarChar, 100);
                        sp3.Value = odOperatorInfo.Address;
                        SqlParameter sp4 = m_oSQLServerCommand.Parameters.Add("@city", SqlDbType.NVarChar, 20);
                        sp4.Value = odOperatorInfo.City;
                        SqlParameter sp5 = m_oSQLServerCommand.Parameters.Add("@state", SqlDbType.NVarChar, 20);
                        sp5.Value = odOperatorInfo.State;
                        SqlParameter sp6 = m_oSQLServerCommand.Parameters.Add("@zipcode", SqlDbType.NVarChar, 15);
                        sp6.Value = odOperatorInfo.ZipCode;
                        SqlParameter sp7 = m_oSQLServerCommand.Parameters.Add("@username", SqlDbType.NVarChar, 25);
                        sp7.Value = odOperatorInfo.UserName;
                        SqlParameter sp8 = m_oSQLServerCommand.Parameters.Add("@password", SqlDbType.NVarChar, 50);
                        // Only the encrypted form of the password reaches the database, in this
                        // branch and in the text branch alike.
                        sp8.Value = m_oEncryption.EncryptString(odOperatorInfo.Password);
                        SqlParameter sp9 = m_oSQLServerCommand.Parameters.Add("@lastmodified", SqlDbType.DateTime);
                        // Passed as a typed DateTime, so no date formatting is involved here,
                        // unlike the DATE_FORMATTER text in the other branch.
                        sp9.Value = odOperatorInfo.LastModified;
                        SqlParameter sp10 = m_oSQLServerCommand.Parameters.Add("@note", SqlDbType.NVarChar, 4000);
                        sp10.Value = odOperatorInfo.Note;
                        SqlParameter sp11 = m_oSQLServerCommand.Parameters.Add("@phone", SqlDbType.NVarChar, 32);
                        sp11.Value = odOperatorInfo.Phone;
                        SqlParameter sp12 = m_oSQLServerCommand.Parameters.Add("@authoritylevel", SqlDbType.SmallInt);
                        sp12.Value = odOperatorInfo.AuthorityLevel;
                        SqlParameter sp13 = m_oSQLServerCommand.Parameters.Add("@langid", SqlDbType.Int);
                        sp13.Value = odOperatorInfo.Language;
                        SqlParameter sp14 = m_oSQLServerCommand.Parameters.Add("@checksum", SqlDbType.NVarChar, 4000);
                        sp14.Value = odOperatorInfo.CheckSum;
                        SqlParameter sp15 = m_oSQLServerCommand.Parameters.Add("@guid", SqlDbType.NVarChar, 38);
                        // The GUID identifies the row to update. In the text branch it forms the
                        // WHERE clause.
                        sp15.Value = odOperatorInfo.GUID;
                    }
                    else
                    {
                        // Each string value is quoted with embedded single quotes doubled, so
                        // O'Neil becomes 'O''Neil'. AuthorityLevel and Language go in unquoted as
                        // numbers. The Note property maps to the Notes column.
                        sSQL = "UPDATE Operator Set " +
                            "Operator.Name = '" + odOperatorInfo.Name.Replace("'", "''") +
                            "', Operator.Description = '" + odOperatorInfo.Description.Replace("'", "''") +
                            "', Operator.Address = '" + odOperatorInfo.Address.Replace("'", "''") +
                            "', Operator.City = '" + odOperatorInfo.City.Replace("'", "''") +
                            "', Operator.State = '" + odOperatorInfo.State.Replace("'", "''") +
                            "', Operator.ZipCode = '" + odOperatorInfo.ZipCode.Replace("'", "''") +
                            "', Operator.UserName = '" + odOperatorInfo.UserName.Replace("'", "''") +
                            "', Operator.Password = '" + m_oEncryption.EncryptString(odOperatorInfo.Password).Replace("'", "''") +
                            "', Operator.LastModified = '" + odOperatorInfo.LastModified.ToString(DATE_FORMATTER) +
                            "', Operator.Notes = '" + odOperatorInfo.Note.Replace("'", "''") +
                            "', Operator.Phone = '" + odOperatorInfo.Phone.Replace("'", "''") +
                            "', Operator.AuthorityLevel = " + odOperatorInfo.AuthorityLevel +
                            ", Operator.LangID = " + odOperatorInfo.Language +
                            ", Operator.CheckSum = '" + odOperatorInfo.CheckSum.Replace("'", "''") + "' " +
                            "WHERE GUID = '" +
                            odOperatorInfo.GUID.ToString() + "'";
                    }
                    // Execution is deferred to the end of the method for every case.
                    break;

                case DataType.TimeWindow:
                    // The cast must succeed in both branches, because FillTimeWindowParameters
                    // takes this variable by reference.
                    DataStorage.CTimeWindowData twTimeWindowInfo = (DataStorage.CTimeWindowData)oRecord;
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        // Replaces the shared command with the time window update procedure.
                        m_oSQLServerCommand = new SqlCommand("NET_UpdateTimeWindow", m_oSQLServerConnection);
                        m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                        // Both arguments are passed by ref, so the helper can add parameters to
                        // the shared command directly.
                        FillTimeWindowParameters(ref m_oSQLServerCommand, ref twTimeWindowInfo);
                    }
                    else
                    {
                        // Start and stop times are written with TIME_FORMATTER. Type, Status and
                        // DayOfWeek are wrapped in quotes even though they are inserted with their
                        // default string conversion.
                        sSQL = "UPDATE TimeWindows Set " +
                            "TimeWindows.Name = '" + twTimeWindowInfo.WindowName.Replace("'", "''") +
                            "', TimeWindows.Description = '" + twTimeWindowInfo.Description.Replace("'", "''") +
                            "', TimeWindows.StartTime = '" + twTimeWindowInfo.StartTime.ToString(TIME_FORMATTER) +
                            "', TimeWindows.StopTime = '" + twTimeWindowInfo.EndTime.ToString(TIME_FORMATTER) +
                            "', TimeWindows.Type = '" + twTimeWindowInfo.Type +
                            "', TimeWindows.Status = '" + twTimeWindowInfo.Status +
                            "', TimeWindows.DayOfWeek = '" + twTimeWindowInfo.DayOfWeek +
                            "' WHERE GUID = '" + twTimeWindowInfo.GUID.ToString() + "'";
                    }
                    break;

                case DataType.Account:
                    // The same cast type is reused by the AccountWorkList and EnterpriseAccounts
                    // cases.
                    DataStorage.CAccountData adPanelInfo = (DataStorage.CAccountData)oRecord;
                    // ValidateDateTime receives the date and a format string looked up from the
                    // resource manager. An empty result is treated below as no usable date.
                    string sLastSend = GlobalSettings.CUtility.ValidateDateTime(adPanelInfo.LastSend, m_oResourceManger.GetResourceString("", "MM/dd/yyyy hh:mm:ss tt"));
                    string sLastReceive = GlobalSettings.CUtility.ValidateDateTime(adPanelInfo.LastRecieve, m_oResourceManger.GetResourceString("", "MM/dd/yyyy hh:mm:ss tt"));
                    // All three timestamps go through the same check. Each resulting string does
                    // two jobs: it is the SQL fragment for the text branch and the null marker for
                    // the SQL Server branch.
                    string sLastCommunication = GlobalSettings.CUtility.ValidateDateTime(adPanelInfo.LastCommunication, m_oResourceManger.GetResourceString("", "MM/dd/yyyy hh:mm:ss tt"));

                    // An empty validation result becomes the bare literal null, so the text branch
                    // writes a database NULL for that column.
                    if (sLastSend == "")
                    {
                        sLastSend = "null";
                    }
                    else
                    {
                        // A valid date is rewritten with DATE_FORMATTER and wrapped in quotes. The
                        // validated string itself is discarded, since it only served as a test.
                        sLastSend = "'" + adPanelInfo.LastSend.ToString(DATE_FORMATTER) + "'";
                    }

                    // Same rule as LastSend. For example, an unusable receive time leaves
                    // sLastReceive as null, and the UPDATE then contains Panel.LastReceive = null.
                    if (sLastReceive == "")
                    {
                        sLastReceive = "null";
                    }
                    else
                    {
                        sLastReceive = "'" + adPanelInfo.LastRecieve.ToString(DATE_FORMATTER) + "'";
                    }

                    // Same rule again, for the last communication time.
                    if (sLastCommunication == "")
                    {
                        sLastCommunication = "null";
                    }
                    else
                    {
                        sLastCommunication = "'" + adPanelInfo.LastCommunication.ToString(DATE_FORMATTER) + "'";
                    }
                    
                    

                    
                    // This branch reads the three marker strings prepared above. The text branch
                    // pastes them straight into the statement.
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        //Edits GUID Style and NULL Datetime Values
                        m_oSQLServerCommand = new SqlCommand("NET_UpdatePanelDetails", m_oSQLServerConnection);
                        // Stored procedure mode. The values travel as typed parameters, so no
                        // quote doubling is needed in this branch.
                        m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                        // The parameter names and sizes must match the stored procedure's
                        // declaration. Renaming one here without changing the procedure makes the
                        // call fail at execution.
                        SqlParameter sp1 = m_oSQLServerCommand.Parameters.Add("@panelname", SqlDbType.NVarChar, 50);
                        sp1.Value = adPanelInfo.Name;
                        SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@description", SqlDbType.NVarChar, 4000);
                        sp2.Value = adPanelInfo.Description;
                        SqlParameter sp3 = m_oSQLServerCommand.Parameters.Add("@address", SqlDbType.NVarChar, 255);
                        sp3.Value = adPanelInfo.Address;
                        SqlParameter sp4 = m_oSQLServerCommand.Parameters.Add("@paneltype", SqlDbType.Int);
                        sp4.Value = adPanelInfo.PanelType;
                        SqlParameter sp5 = m_oSQLServerCommand.Parameters.Add("@Contact", SqlDbType.NVarChar, 50);
                        sp5.Value = adPanelInfo.Contact;
                        SqlParameter sp6 = m_oSQLServerCommand.Parameters.Add("@dataphone", SqlDbType.NVarChar, 50);
                        sp6.Value = adPanelInfo.DataPhone;
                        // AccountID is sent as text here, and it is also quoted as text in the
                        // other branch.
                        SqlParameter sp7a = m_oSQLServerCommand.Parameters.Add("@AccountID", SqlDbType.NVarChar, 50);
                        sp7a.Value = adPanelInfo.AccountID;
                        SqlParameter sp7b = m_oSQLServerCommand.Parameters.Add("@pifdatafile", SqlDbType.NVarChar, 50);
                        sp7b.Value = adPanelInfo.PifDataFile;
                        SqlParameter sp8 = m_oSQLServerCommand.Parameters.Add("@voicephone", SqlDbType.NVarChar, 50);
                        sp8.Value = adPanelInfo.VoicePhone;
                        SqlParameter sp9 = m_oSQLServerCommand.Parameters.Add("@temppasscode", SqlDbType.NVarChar, 50);
                        sp9.Value = adPanelInfo.TempPassCode;
                        // TwoFishKey exists only in this branch. The text UPDATE below does not
                        // write it.
                        SqlParameter sp10 = m_oSQLServerCommand.Parameters.Add("@twofishkey", SqlDbType.NVarChar, 50);
                        sp10.Value = adPanelInfo.TwoFishKey;
                        SqlParameter sp11 = m_oSQLServerCommand.Parameters.Add("@unattendedstatus", SqlDbType.SmallInt);
                        sp11.Value = adPanelInfo.UnattendedStatus;
                        SqlParameter sp12 = m_oSQLServerCommand.Parameters.Add("@encryptiontype", SqlDbType.SmallInt);
                        sp12.Value = adPanelInfo.EncryptionType;
                        SqlParameter sp13 = m_oSQLServerCommand.Parameters.Add("@zoneoffset", SqlDbType.SmallInt);
                        sp13.Value = adPanelInfo.ZoneOffset;
                        SqlParameter sp14 = m_oSQLServerCommand.Parameters.Add("@encryptionKeyID", SqlDbType.SmallInt);
                        // The EncryptionKey property feeds the @encryptionKeyID parameter, and in
                        // the text branch the EncryptionKeyID column.
                        sp14.Value = adPanelInfo.EncryptionKey;
                        SqlParameter sp15 = m_oSQLServerCommand.Parameters.Add("@datalock", SqlDbType.SmallInt);
                        sp15.Value = adPanelInfo.Datalock;
                        SqlParameter sp16 = m_oSQLServerCommand.Parameters.Add("@lastmodified", SqlDbType.DateTime);
                        sp16.Value = adPanelInfo.LastModified;
                        SqlParameter sp17 = m_oSQLServerCommand.Parameters.Add("@lastsend", SqlDbType.DateTime);
                        // The string compare against null relies on the marker set above. A valid
                        // date is passed as the original DateTime, not as the formatted text.
                        if (sLastSend != "null")
                        {
                            sp17.Value = adPanelInfo.LastSend;
                        }
                        else
                        {
                            // All three missing-date cases send this same 1899-01-01 midnight
                            // value. In SQL Server mode a missing date is therefore stored as that
                            // value, while the text branch stores NULL.
                            sp17.Value = new DateTime(1899, 1, 1, 0, 0, 0); //DBNull doesn't work on the procs at this time
                        }
                        SqlParameter sp18 = m_oSQLServerCommand.Parameters.Add("@lastreceive", SqlDbType.DateTime);
                        if (sLastReceive != "null")
                        {
                            sp18.Value = adPanelInfo.LastRecieve;
                        }
                        else
                        {
                            sp18.Value = new DateTime(1899, 1, 1, 0, 0, 0); //DBNull doesn't work on the procs at this time
                        }
                        SqlParameter sp19 = m_oSQLServerCommand.Parameters.Add("@lastcommunication", SqlDbType.DateTime);
                        if (sLastCommunication != "null")
                        {
                            sp19.Value = adPanelInfo.LastCommunication;
                        }
                        else
                        {
                            sp19.Value = new DateTime(1899, 1, 1, 0, 0, 0); //DBNull doesn't work on the procs at this time
                        }
                        // The panel GUID is the key the procedure uses to find the row, matching
                        // the WHERE clause of the text branch.
                        SqlParameter sp20 = m_oSQLServerCommand.Parameters.Add("@GUID", SqlDbType.NVarChar, 255);
                        sp20.Value = adPanelInfo.GUID;
                    }
                    else
                    {
                        // Numeric fields are inserted unquoted. LastModified is always quoted. The
                        // three optional dates are inserted as prepared above, either quoted or
                        // the literal null.
                        sSQL = "UPDATE Panel SET Panel.Name = '" + adPanelInfo.Name.Replace("'", "''") +
                            "', Panel.Description = '" + adPanelInfo.Description.Replace("'", "''") +
                            "', Panel.Address = '" + adPanelInfo.Address.Replace("'", "''") +
                            "', Panel.PanelType = " + adPanelInfo.PanelType +
                            ", Panel.Contact = '" + adPanelInfo.Contact.Replace("'", "''") +
                            "', Panel.Dataphone = '" + adPanelInfo.DataPhone.Replace("'", "''") +
                            "', Panel.AccountID = '" + adPanelInfo.AccountID.Replace("'", "''") +
                            "', Panel.PIFDataFile = '" + adPanelInfo.PifDataFile.Replace("'", "''") +
                            "', Panel.VoicePhone = '" + adPanelInfo.VoicePhone.Replace("'", "''") +
                            "', Panel.TempPassCode = '" + adPanelInfo.TempPassCode.Replace("'", "''") +
                            "', Panel.UnattendedStatus = " + adPanelInfo.UnattendedStatus +
                            ", Panel.EncryptionType = " + adPanelInfo.EncryptionType +
                            ", Panel.ZoneOffset = " + adPanelInfo.ZoneOffset +
                            ", Panel.EncryptionKeyID = " + adPanelInfo.EncryptionKey +
                            ", Panel.DatalockID = " + adPanelInfo.Datalock +
                            ", Panel.LastModified = '" + adPanelInfo.LastModified.ToString(DATE_FORMATTER) +
                            "', Panel.LastSend = " + sLastSend +
                            ", Panel.LastReceive = " + sLastReceive +
                            ", Panel.LastCommunication = " + sLastCommunication +
                            " WHERE Panel.GUID = '" + adPanelInfo.GUID.ToString() + "'";
                    }
                    break;

                case DataType.AccountWorkList:
                    // This case reads the worklist fields of a CAccountData. GUID here is the
                    // panel's GUID, not the worklist row's GUID.
                    DataStorage.CAccountData awPanelInfo = (DataStorage.CAccountData)oRecord;
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        //Edits GUID Style and NULL Datetime Values
                        m_oSQLServerCommand = new SqlCommand("NET_UpdateAccountWorkList", m_oSQLServerConnection);
                        m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                        // The worklist GUID and the panel GUID are both sent, so the procedure can
                        // match rows and set their keys.
                        SqlParameter sp1 = m_oSQLServerCommand.Parameters.Add("@wrklistguid", SqlDbType.NVarChar, 255);
                        sp1.Value = awPanelInfo.WorkListGUID;
                        SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@panelguid", SqlDbType.NVarChar, 255);
                        sp2.Value = awPanelInfo.GUID;
                        SqlParameter sp3 = m_oSQLServerCommand.Parameters.Add("@timewindowguid", SqlDbType.NVarChar, 255);
                        sp3.Value = awPanelInfo.TimeWindowAssignment;
                        SqlParameter sp4 = m_oSQLServerCommand.Parameters.Add("@processdate", SqlDbType.DateTime);
                        sp4.Value = awPanelInfo.WorkListProcessDate;
                        SqlParameter sp5 = m_oSQLServerCommand.Parameters.Add("@Priority", SqlDbType.SmallInt);
                        sp5.Value = awPanelInfo.WorkListPriority;
                        SqlParameter sp6 = m_oSQLServerCommand.Parameters.Add("@actionmask", SqlDbType.Int);
                        // PanelSyncOption is stored as the worklist action mask.
                        sp6.Value = awPanelInfo.PanelSyncOption;
                        SqlParameter sp7 = m_oSQLServerCommand.Parameters.Add("@status", SqlDbType.SmallInt);
                        sp7.Value = awPanelInfo.WorkListStatus;
                    }
                    else
                    {
                        // Rows are matched by PanelGUID, and each matching row's own GUID is set
                        // to WorkListGUID. A panel with several worklist rows would see all of
                        // them rewritten to the same values.
                        sSQL = "UPDATE WorkList SET WorkList.GUID= '" + awPanelInfo.WorkListGUID.ToString() +
                            "', WorkList.PanelGUID= '" + awPanelInfo.GUID.ToString() +
                            "', WorkList.TimeWindowGUID= '" + awPanelInfo.TimeWindowAssignment.ToString() +
                            "', WorkList.ProcessDate= '" + awPanelInfo.WorkListProcessDate.ToString(DATE_FORMATTER) +
                            "', WorkList.Priority= " + awPanelInfo.WorkListPriority +
                            ", WorkList.ActionMask= " + awPanelInfo.PanelSyncOption +
                            ", WorkList.Status= " + awPanelInfo.WorkListStatus +
                            " WHERE WorkList.PanelGUID = '" + awPanelInfo.GUID.ToString() + "'";
                    }
                    break;

                case DataType.Lottery:
                    // Lottery values are all integers, so neither branch needs quoting.
                    DataStorage.CLottery loLotteryInfo = (DataStorage.CLottery)oRecord;
                    if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        m_oSQLServerCommand = new SqlCommand("NET_UpdateLotteryInformation", m_oSQLServerConnection);
                        m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                        // Every ID is sent together, so the procedure receives the full set of
                        // counters at once.
                        SqlParameter spOperatorID = m_oSQLServerCommand.Parameters.Add("@OperatorID", SqlDbType.Int);
                        spOperatorID.Value = loLotteryInfo.OperatorID;
                        SqlParameter spPanelID = m_oSQLServerCommand.Parameters.Add("@PanelID", SqlDbType.Int);
                        spPanelID.Value = loLotteryInfo.PanelID;
                        SqlParameter spTemplateID = m_oSQLServerCommand.Parameters.Add("@TemplateID", SqlDbType.Int);
                        spTemplateID.Value = loLotteryInfo.TemplateID;
                        SqlParameter spGroupID = m_oSQLServerCommand.Parameters.Add("@GroupID", SqlDbType.Int);
                        spGroupID.Value = loLotteryInfo.GroupID;
                        SqlParameter spHistoryID = m_oSQLServerCommand.Parameters.Add("@HistoryID", SqlDbType.Int);
                        spHistoryID.Value = loLotteryInfo.HistoryID;
                        SqlParameter spAccountID = m_oSQLServerCommand.Parameters.Add("@AccountID", SqlDbType.Int);
                        spAccountID.Value = loLotteryInfo.AccountID;
                        SqlParameter spActivityID = m_oSQLServerCommand.Parameters.Add("@ActivityID", SqlDbType.Int);
                        spActivityID.Value = loLotteryInfo.ActivityID;
                        SqlParameter spLinkID = m_oSQLServerCommand.Parameters.Add("@LinkID", SqlDbType.Int);
                        spLinkID.Value = loLotteryInfo.LinkID;
                        SqlParameter spFileID = m_oSQLServerCommand.Parameters.Add("@FileID", SqlDbType.Int);
                        spFileID.Value = loLotteryInfo.FileID;
                        SqlParameter spTimeWindowID = m_oSQLServerCommand.Parameters.Add("@TimeWindowID", SqlDbType.Int);
                        spTimeWindowID.Value = loLotteryInfo.TimeWindowID;
                        SqlParameter spWorkListID = m_oSQLServerCommand.Parameters.Add("@WorkListID", SqlDbType.Int);
                        spWorkListID.Value = loLotteryInfo.WorkListID;
                        SqlParameter spWorkActionID = m_oSQLServerCommand.Parameters.Add("@WorkActionID", SqlDbType.Int);
                        spWorkActionID.Value = loLotteryInfo.WorkActionID;
                        SqlParameter spEntID = m_oSQLServerCommand.Parameters.Add("@EntID", SqlDbType.Int);
                        spEntID.Value = loLotteryInfo.EntID;
                        SqlParameter spUserID = m_oSQLServerCommand.Parameters.Add("@UserID", SqlDbType.Int);
                        spUserID.Value = loLotteryInfo.UserID;
                        SqlParameter spUserGrpID = m_oSQLServerCommand.Parameters.Add("@UserGrpID", SqlDbType.Int);
                        spUserGrpID.Value = loLotteryInfo.UserGroupID;
                        SqlParameter spScheduleID = m_oSQLServerCommand.Parameters.Add("@ScheduleID", SqlDbType.Int);
                        spScheduleID.Value = loLotteryInfo.ScheduleID;
                        SqlParameter spUserGrpPnlAcctsId = m_oSQLServerCommand.Parameters.Add("@UserGrpPnlAcctsId", SqlDbType.Int);
                        spUserGrpPnlAcctsId.Value = loLotteryInfo.UserGrpPnlAcctsID;
                        SqlParameter spHolidayID = m_oSQLServerCommand.Parameters.Add("@HolidayID", SqlDbType.Int);
                        spHolidayID.Value = loLotteryInfo.HolidayID;
                    }
                    else
                    {
                        // This statement has no WHERE clause, so it sets these columns on every
                        // row of tblLottery.
                        sSQL = "Update tblLottery Set " +
                        "tblLottery.OperatorID = " + loLotteryInfo.OperatorID +
                        ", tblLottery.PanelID = " + loLotteryInfo.PanelID +
                        ", tblLottery.TemplateID = " + loLotteryInfo.TemplateID +
                        ", tblLottery.GroupID = " + loLotteryInfo.GroupID +
                        ", tblLottery.HistoryID = " + loLotteryInfo.HistoryID +
                        ", tblLottery.AccountID = " + loLotteryInfo.AccountID +
                        ", tblLottery.ActivityID = " + loLotteryInfo.ActivityID +
                        ", tblLottery.LinkID = " + loLotteryInfo.LinkID +
                        ", tblLottery.FileID = " + loLotteryInfo.FileID +
                        ", tblLottery.TimeWindowID = " + loLotteryInfo.TimeWindowID +
                        ", tblLottery.WorkListID = " + loLotteryInfo.WorkListID +
                        ", tblLottery.WorkActionID = " + loLotteryInfo.WorkActionID +
                        ",tblLottery.EntID = " + loLotteryInfo.EntID +
                        ",tblLottery.UserID = " + loLotteryInfo.UserID +
                        ",tblLottery.UserGrpID = " + loLotteryInfo.UserGroupID +
                        ",tblLottery.ScheduleID = " + loLotteryInfo.ScheduleID +
                        ",tblLottery.UserGrpPnlAcctsId = " + loLotteryInfo.UserGrpPnlAcctsID +
                        ",tblLottery.HolidayID = " + loLotteryInfo.HolidayID + ";";
                    }
                    break;

            // oRecord here is any object whose ToString gives a time window GUID, not a data
            // class.
            case DataType.WorkList:
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    //Edits GUID Style
                    m_oSQLServerCommand = new SqlCommand("NET_UpdateWorkList", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@TWGUID", SqlDbType.NVarChar, 255);
                    // The time window GUID is the only input. The procedure decides which worklist
                    // rows it affects.
                    sp.Value = oRecord.ToString();
                }
                else
                {
                    // Detaches every worklist row from the given time window by blanking
                    // TimeWindowGUID and setting Status to 0.
                    sSQL = "UPDATE " +
                        "WorkList SET WorkList.TimeWindowGUID = '', " +
                        "WorkList.Status = 0 WHERE WorkList.TimeWindowGUID='" + oRecord.ToString().Replace("'", "''") + "';";
                }
                break;

            case DataType.WorkListEdit:
                // oRecord is a time window. Its times and type decide the new process date for its
                // worklist rows.
                DataStorage.CTimeWindowData dWindow = (DataStorage.CTimeWindowData)oRecord;
                // These three start values are only placeholders. The two utility calls below
                // overwrite them through ref.
                DateTime dStartDate = DateTime.Now;
                DateTime dEndDate = DateTime.Now;
                DateTime dNextProcessDate = DateTime.Now;

                DateTime dToday = DateTime.Now;
                // The time is formatted with TIME_FORMATTER and parsed back, so the format must
                // give a form TimeSpan.Parse accepts, such as 08:30:00. Otherwise a
                // FormatException ends the call before any database work.
                TimeSpan tsStart = TimeSpan.Parse(dWindow.StartTime.ToString(TIME_FORMATTER));
                TimeSpan tsEnd = TimeSpan.Parse(dWindow.EndTime.ToString(TIME_FORMATTER));

                // Fills dStartDate and dEndDate from the current moment and the window's start and
                // end times.
                GlobalSettings.CUtility.CalculateStartStop(dToday, tsStart, tsEnd, ref dStartDate, ref dEndDate);
                // The next process date is computed from the window type and DayOfWeek, counting
                // from the day before the computed start date.
                GlobalSettings.CUtility.CalculateNextProcessDate(dWindow.Type, dStartDate.AddDays(-1), dWindow.DayOfWeek, ref dNextProcessDate);

                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    //Edits GUID Style and DateTime Values
                    m_oSQLServerCommand = new SqlCommand("NET_EditWorkList", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                    // The computed date goes to the procedure as a typed DateTime.
                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@processdate", SqlDbType.DateTime);
                    sp.Value = dNextProcessDate;

                    SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@TWGUID", SqlDbType.NVarChar, 255);
                    sp2.Value = dWindow.GUID.ToString();
                }
                else
                {
                    // The text form writes the date with DATE_FORMATTER to every worklist row
                    // linked to this time window.
                    sSQL = "UPDATE WorkList SET WorkList.ProcessDate = '" +
                        dNextProcessDate.ToString(DATE_FORMATTER) +
                        "' WHERE WorkList.TimeWindowGUID='" + dWindow.GUID.ToString() + "';";
                }
                break;

            case DataType.UnAttendedStatus:
                // Like WorkList, oRecord is used only through ToString, as a time window GUID.
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    //Edits GUID Style
                    m_oSQLServerCommand = new SqlCommand("NET_SetUnAttendedStatus", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                    // The parameter is named guidCondition, but it carries the same time window
                    // GUID as the other branch.
                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@guidCondition", SqlDbType.NVarChar, 255);
                    sp.Value = oRecord.ToString();
                }
                else
                {
                    // Sets UnattendedStatus to 0 on every panel that has a worklist row for the
                    // given time window, using a subquery on WorkList.
                    sSQL = "UPDATE Panel " +
                       "SET Panel.UnattendedStatus = 0 " +
                       "where GUID in (Select PanelGUID from WorkList where WorkList.TimeWindowGUID = '" + oRecord.ToString().Replace("'", "''") + "');";
                }
                break;

            case DataType.Security:
                // Holds a security entry's ID and its minimum level.
                DataStorage.CSecurity secSecurity = (DataStorage.CSecurity)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    m_oSQLServerCommand = new SqlCommand("NET_SetSecurity", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@minlevel", SqlDbType.NVarChar, 255);
                    // Both values go to the procedure as text, while the text branch inserts them
                    // as numbers.
                    sp.Value = secSecurity.MinimumLevel.ToString();

                    SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@securityid", SqlDbType.NVarChar, 255);
                    sp2.Value = secSecurity.SecurityID.ToString();
                }
                else
                {
                    // Updates one tSecurity row, found by its numeric ID.
                    sSQL = "UPDATE tSecurity " +
                           "SET tSecurity.MinLevel = " + secSecurity.MinimumLevel +
                           " WHERE tSecurity.ID = " + secSecurity.SecurityID + ";";
                }
                break;

            case DataType.Datalock:
                // Type, Value and ID are numeric. Only Name is a string.
                DataStorage.CDatalock ldlDataLock = (DataStorage.CDatalock)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    m_oSQLServerCommand = new SqlCommand("NET_UpdateDatalock", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@datalocktype", SqlDbType.SmallInt);
                    sp.Value = ldlDataLock.Type;

                    SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@datalockvalue", SqlDbType.Int);
                    sp2.Value = ldlDataLock.Value;

                    SqlParameter sp3 = m_oSQLServerCommand.Parameters.Add("@datalockname", SqlDbType.NVarChar, 25);
                    sp3.Value = ldlDataLock.Name;

                    SqlParameter sp4 = m_oSQLServerCommand.Parameters.Add("@datalockid", SqlDbType.Int);
                    sp4.Value = ldlDataLock.ID;
                }
                else
                {
                    // A null Name is written as an empty string instead of throwing, because of
                    // the ?? fallback before Replace.
                    sSQL = "UPDATE tblDataLock " +
                           "SET tblDataLock.Type = " + ldlDataLock.Type +
                           ", tblDataLock.Value = " + ldlDataLock.Value +
                           ", tblDataLock.Name = '" + (ldlDataLock.Name ?? "").Replace("'", "''") + "' WHERE tblDataLock.ID = " + ldlDataLock.ID + ";";
                }
                break;

            case DataType.EncryptionData:
                // Name and Value are strings, and the row is found by ID.
                DataStorage.CEncryptionData edEncryptionData = (DataStorage.CEncryptionData)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    m_oSQLServerCommand = new SqlCommand("NET_UpdateEncryptionData", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@encryptname", SqlDbType.NVarChar, 255);
                    // All three values, the ID included, go to the procedure as NVarChar text.
                    sp.Value = edEncryptionData.Name.ToString();

                    SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@encryptval", SqlDbType.NVarChar, 255);
                    sp2.Value = edEncryptionData.Value.ToString();

                    SqlParameter sp3 = m_oSQLServerCommand.Parameters.Add("@encryptid", SqlDbType.NVarChar, 255);
                    sp3.Value = edEncryptionData.ID.ToString();
                }
                else
                {
                    // Name and Value must be non-null here, because Replace is called on them
                    // directly.
                    sSQL = "UPDATE tblEncryptionKey " +
                           "SET tblEncryptionKey.Name = '" + edEncryptionData.Name.Replace("'", "''") +
                           "', tblEncryptionKey.Value = '" + edEncryptionData.Value.Replace("'", "''") + "' WHERE tblEncryptionKey.ID = " + edEncryptionData.ID + ";";
                }
                break;

            case DataType.ActivityType:
                // Only the Status of an activity type is changed.
                DataStorage.CActivityType atActivityType = (DataStorage.CActivityType)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    m_oSQLServerCommand = new SqlCommand("NET_UpdateActivityTypes", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@activitystatus", SqlDbType.Int);
                    sp.Value = atActivityType.Status;

                    SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@activityTypeID", SqlDbType.Int);
                    sp2.Value = atActivityType.ActivityTypeID;
                }
                else
                {
                    // One numeric status is written to the row with the given ID.
                    sSQL = "UPDATE ActivityTypes SET ActivityTypes.Status = " + atActivityType.Status + " WHERE ActivityTypes.ID = " +
                        atActivityType.ActivityTypeID + ";";
                }
                break;

            case DataType.SystemNotes:
                // A note is identified by its panel GUID together with its note type.
                DataStorage.CSystemNotesData sndSystemNoteObject = (DataStorage.CSystemNotesData)oRecord;

                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    m_oSQLServerCommand = new SqlCommand("NET_UpdateSystemNotes", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@panelGUID", SqlDbType.NVarChar, 50);
                    sp.Value = sndSystemNoteObject.PanelGUID;

                    SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@noteheader", SqlDbType.NVarChar, 50);
                    sp2.Value = sndSystemNoteObject.NoteHeader;

                    SqlParameter sp3 = m_oSQLServerCommand.Parameters.Add("@notetypeid", SqlDbType.Int);
                    sp3.Value = sndSystemNoteObject.NoteTypeID;

                    // The memo is sent as NText, with no size limit set, unlike the 50-character
                    // header.
                    SqlParameter sp4 = m_oSQLServerCommand.Parameters.Add("@memo", SqlDbType.NText);
                    sp4.Value = sndSystemNoteObject.Memo;
                }
                else
                {
                    // The WHERE clause matches the same PanelGUID and NoteTypeID values that the
                    // SET clause writes, so only the header and memo really change. A null
                    // NoteHeader becomes an empty string, but Memo must be non-null.
                    sSQL = "UPDATE PanelNotes " +
                        "SET PanelGUID = '" + sndSystemNoteObject.PanelGUID.ToString() +
                        "', NoteTypeID = " + sndSystemNoteObject.NoteTypeID +
                        ", NoteHeader = '" + (sndSystemNoteObject.NoteHeader ?? "").Replace("'", "''") +
                        "', PanelNotes.Memo = '" + sndSystemNoteObject.Memo.Replace("'", "''") +
                        "' WHERE PanelGUID = '" + sndSystemNoteObject.PanelGUID.ToString() + "' AND NoteTypeID = " +
                        sndSystemNoteObject.NoteTypeID + ";";
                }
                break;

            case DataType.PanelModemData:
                // Modem strings are keyed by panel type ID, and this case has no SQL Server stored
                // procedure form.
                DataStorage.CPanelModemData pmdModemData = (DataStorage.CPanelModemData)oRecord;
                // Both strings must be non-null. The statement is always plain text, whatever the
                // main database type is.
                sSQL = "UPDATE ModemStrings " +
                    "SET InitString = '" + pmdModemData.InitString.Replace("'", "''") +
                    "', ResetString = '" + pmdModemData.ResetString.Replace("'", "''") +
                    "' WHERE ID = " + pmdModemData.PanelTypeID + ";";
                // Sends this statement to ExecuteNonQueryLocal at the end, bypassing both
                // main-database paths.
                bLocalDB = true;
                break;

            case DataType.Links:
                // A link has a caption and a key, and it is found by its GUID.
                DataStorage.CLinksData ldlLink = (DataStorage.CLinksData)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    //Edits GUID Style
                    m_oSQLServerCommand = new SqlCommand("NET_UpdateLinks", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                    // Caption and key are limited to 32 and 34 characters by the declared
                    // parameter sizes.
                    SqlParameter sp1 = m_oSQLServerCommand.Parameters.Add("@Caption", SqlDbType.NVarChar, 32);
                    sp1.Value = ldlLink.Caption;
                    SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@key", SqlDbType.NVarChar, 34);
                    sp2.Value = ldlLink.Key;
                    SqlParameter sp3 = m_oSQLServerCommand.Parameters.Add("@GUID", SqlDbType.NVarChar, 38);
                    sp3.Value = ldlLink.GUID;
                }
                else
                {
                    // Key is wrapped in square brackets because KEY is a reserved word in SQL.
                    // Null caption or key values become empty strings.
                    sSQL = "UPDATE OperatorLinks SET " +
                        "OperatorLinks.Caption = '" + (ldlLink.Caption ?? "").Replace("'", "''") +
                        "',OperatorLinks.[Key] = '" + (ldlLink.Key ?? "").Replace("'", "''") +
                        "' WHERE OperatorLinks.GUID = '" + ldlLink.GUID.ToString() + "';";
                }
                break;

            case DataType.Enterprise:
                // This case has no stored procedure. Both branches build SQL text, and the SQL
                // Server one runs through the default branch of the final switch.
                DataStorage.CEnterpriseData enterprise = (DataStorage.CEnterpriseData)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    // The N prefix makes SQL Server treat the literals as Unicode strings. The
                    // non-SQL branch below omits it.
                    sSQL = "UPDATE Enterprise SET Enterprise.Name = N'" + enterprise.Name.Replace("'", "''") +
                    "',Enterprise.Description = N'" + enterprise.Description.Replace("'", "''") +
                    "' WHERE Enterprise.EntId = " + enterprise.EntID + ";";
                }
                else
                {
                    // The same statement without N prefixes, for the non-SQL store.
                    sSQL = "UPDATE Enterprise SET Enterprise.Name = '" + enterprise.Name.Replace("'", "''") +
                    "',Enterprise.Description = '" + enterprise.Description.Replace("'", "''") +
                    "' WHERE Enterprise.EntId = " + enterprise.EntID + ";";
                }
                break;

            case DataType.EnterpriseAccounts:
                // Moves an account into an enterprise by setting Panel.EntId.
                DataStorage.CAccountData enterpriseAccount = (DataStorage.CAccountData)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    // The panel is found by name and by Category 'U', not by GUID, so every panel
                    // with that name and category is updated.
                    sSQL = "UPDATE Panel SET Panel.EntId = " + enterpriseAccount.EntID +
                    " WHERE Panel.Name = N'" + enterpriseAccount.Name.Replace("'", "''") + "' AND Panel.Category = 'U';";
                }
                else
                {
                    sSQL = "UPDATE Panel SET Panel.EntId = " + enterpriseAccount.EntID +
                        " WHERE Panel.Name = '" + enterpriseAccount.Name.Replace("'", "''") + "' AND Panel.Category = 'U';";
                }

                break;

            case DataType.User:
                // A user row is keyed by UserID together with EntID.
                DataStorage.CUserData user = (DataStorage.CUserData)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    //Edits NULL Datetime Values and removes unused parameters
                    m_oSQLServerCommand = new SqlCommand("NET_UpdateUsers", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                    // All seven parameters, the numeric UserID and EntID included, are declared as
                    // NVarChar of length 255.
                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@username", SqlDbType.NVarChar, 255);
                    sp.Value = user.Name;

                    SqlParameter sp2 = m_oSQLServerCommand.Parameters.Add("@Description", SqlDbType.NVarChar, 255);
                    sp2.Value = user.Description;

                    SqlParameter sp3 = m_oSQLServerCommand.Parameters.Add("@passcode", SqlDbType.NVarChar, 255);
                    // PassCode is stored as given. Unlike the operator password, it is not passed
                    // through encryption.
                    sp3.Value = user.PassCode;

                    SqlParameter sp4 = m_oSQLServerCommand.Parameters.Add("@accesscarddata", SqlDbType.NVarChar, 255);
                    sp4.Value = user.AccessCardData;

                    SqlParameter sp5 = m_oSQLServerCommand.Parameters.Add("@checksum", SqlDbType.NVarChar, 255);
                    sp5.Value = user.CheckSum;

                    SqlParameter sp6 = m_oSQLServerCommand.Parameters.Add("@userid", SqlDbType.NVarChar, 255);
                    sp6.Value = user.UserID;

                    SqlParameter sp7 = m_oSQLServerCommand.Parameters.Add("@entid", SqlDbType.NVarChar, 255);
                    sp7.Value = user.EntID;

                }
                else
                {
                    // Every string field must be non-null, because each one goes through Replace.
                    sSQL = "UPDATE Users SET Users.Name = '" + user.Name.Replace("'", "''") +
                        "',Users.Description= '" + user.Description.Replace("'", "''") +
                        "',Users.PassCode = '" + user.PassCode.Replace("'", "''") +
                        "',Users.AccessCardData = '" + user.AccessCardData.Replace("'", "''") +
                        "',Users.CheckSum = '" + user.CheckSum.Replace("'", "''") +
                        "' WHERE Users.UserId = " + user.UserID +
                        " AND Users.EntId = " + user.EntID + ";";
                }
                break;

            case DataType.Holiday:
                // Holidays are matched by HolidayID within an enterprise.
                DataStorage.CHolidayData holidayData = (DataStorage.CHolidayData)oRecord;
                string sYRecursion = "";
                // This check reads the configured database type name, not DBTypeSQL. When it is
                // Access, the flag is taken in its own string form from YearlyRecursionStr.
                if (GlobalSettings.CGlobalSettings.GetFolderValue(GlobalSettings.FolderType.DatabaseType) == "Access")
                {
                    sYRecursion =holidayData.YearlyRecursionStr;
                }
                else
                {
                    // For any other database type, the boolean is turned into 1 or 0 so it can sit
                    // unquoted in the SQL text.
                    if (holidayData.YearlyRecursion)
                    {
                        sYRecursion = "1";

                    }
                    else
                    {
                        sYRecursion = "0";
                    }

                }



                // Both branches run as plain SQL text. The SQL Server one goes through the default
                // branch of the final switch.
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    // Name and Description become Unicode literals, the date is formatted with
                    // DATE_FORMATTER, and the recursion flag is left unquoted.
                    sSQL = "UPDATE Holiday SET Holiday.Name = N'" + holidayData.Name.Replace("'", "''") +
                    "',Holiday.Description = N'" + holidayData.Description.Replace("'", "''") +
                    "',Holiday.HolidayDate = '" + holidayData.Date.ToString(DATE_FORMATTER) +
                    "',Holiday.Recursive = " + sYRecursion +
                    " WHERE Holiday.HolidayID = " + holidayData.HolidayID +
                    " AND Holiday.EntId = " + holidayData.EntID + ";";
                }
                else
                {
                    // The same statement without N prefixes.
                    sSQL = "UPDATE Holiday SET Holiday.Name = '" + holidayData.Name.Replace("'", "''") +
                    "',Holiday.Description = '" + holidayData.Description.Replace("'", "''") +
                    "',Holiday.HolidayDate = '" + holidayData.Date.ToString(DATE_FORMATTER) +
                    "',Holiday.Recursive = " + sYRecursion +
                    " WHERE Holiday.HolidayID = " + holidayData.HolidayID +
                    " AND Holiday.EntId = " + holidayData.EntID + ";";
                }
                break;

            case DataType.Schedule:
                // A schedule holds a start and end time for each weekday, keyed by SkdId within an
                // enterprise.
                DataStorage.CScheduleData scheduleData = (DataStorage.CScheduleData)oRecord;

                string sSingleSlot = "";

                // The same Access check as for holidays. Access takes the ready-made
                // SingleSlotStr, and any other type gets 1 or 0.
                if (GlobalSettings.CGlobalSettings.GetFolderValue(GlobalSettings.FolderType.DatabaseType) == "Access")
                {
                    sSingleSlot = scheduleData.SingleSlotStr;
                }
                else
                {
                    if (scheduleData.SingleSlot)
                    {
                        sSingleSlot = "1";
                    }
                    else
                    {
                        sSingleSlot = "0";
                    }
                }
                // Both forms are plain text, differing only in the N prefixes. The SQL Server form
                // runs through the default branch at the end.
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    // All fourteen weekday times are formatted with TIME_FORMATTER. DayOfWeek is
                    // quoted, and SingleSlot goes in unquoted.
                    sSQL = "UPDATE Schedule SET Schedule.Name = N'" + scheduleData.Name.Replace("'", "''") +
                    "',Schedule.Description = N'" + scheduleData.Description.Replace("'", "''") +
                    "',Schedule.MondayStartTime = '" + scheduleData.MondayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.MondayEndTime = '" + scheduleData.MondayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.TuesdayStartTime = '" + scheduleData.TuesdayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.TuesdayEndTime = '" + scheduleData.TuesdayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.WednesdayStartTime = '" + scheduleData.WednesdayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.WednesdayEndTime = '" + scheduleData.WednesdayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.ThursdayStartTime = '" + scheduleData.ThursdayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.ThursdayEndTime = '" + scheduleData.ThursdayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.FridayStartTime = '" + scheduleData.FridayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.FridayEndTime = '" + scheduleData.FridayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.SaturdayStartTime = '" + scheduleData.SaturdayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.SaturdayEndTime = '" + scheduleData.SaturdayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.SundayStartTime = '" + scheduleData.SundayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.SundayEndTime = '" + scheduleData.SundayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.DayOfWeek = '" + scheduleData.DayOfWeek +
                    "',Schedule.SingleSlot = " + sSingleSlot +
                    " WHERE Schedule.SkdId = " + scheduleData.ScheduleID +
                    " AND Schedule.EntId = " + scheduleData.EntID + ";";

                }
                else
                {
                    // The same fourteen time columns, written without N prefixes.
                    sSQL = "UPDATE Schedule SET Schedule.Name = '" + scheduleData.Name.Replace("'", "''") +
                    "',Schedule.Description = '" + scheduleData.Description.Replace("'", "''") +
                    "',Schedule.MondayStartTime = '" + scheduleData.MondayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.MondayEndTime = '" + scheduleData.MondayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.TuesdayStartTime = '" + scheduleData.TuesdayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.TuesdayEndTime = '" + scheduleData.TuesdayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.WednesdayStartTime = '" + scheduleData.WednesdayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.WednesdayEndTime = '" + scheduleData.WednesdayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.ThursdayStartTime = '" + scheduleData.ThursdayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.ThursdayEndTime = '" + scheduleData.ThursdayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.FridayStartTime = '" + scheduleData.FridayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.FridayEndTime = '" + scheduleData.FridayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.SaturdayStartTime = '" + scheduleData.SaturdayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.SaturdayEndTime = '" + scheduleData.SaturdayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.SundayStartTime = '" + scheduleData.SundayStartTime.ToString(TIME_FORMATTER) +
                    "',Schedule.SundayEndTime = '" + scheduleData.SundayEndTime.ToString(TIME_FORMATTER) +
                    "',Schedule.DayOfWeek = '" + scheduleData.DayOfWeek +
                    "',Schedule.SingleSlot = " + sSingleSlot +
                    " WHERE Schedule.SkdId = " + scheduleData.ScheduleID +
                    " AND Schedule.EntId = " + scheduleData.EntID + ";";

                }
                break;

            case DataType.UserGroup:
                // A user group is keyed by UserGrpId within an enterprise, and Authority is
                // written as a number.
                DataStorage.CUserGroupData userGroupData = (DataStorage.CUserGroupData)oRecord;
                if (GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    // Name and Description are Unicode literals, and both must be non-null.
                    sSQL = "UPDATE UserGroup SET UserGroup.Name = N'" + userGroupData.Name.Replace("'", "''") +
                    "',UserGroup.Description = N'" + userGroupData.Description.Replace("'", "''") +
                    "', UserGroup.Authority = " + userGroupData.Authority +
                    " WHERE UserGroup.UserGrpId = " + userGroupData.UserGroupID +
                    " AND UserGroup.EntId = " + userGroupData.EntID + ";";
                }
                else
                {
                    // The same update without N prefixes.
                    sSQL = "UPDATE UserGroup SET UserGroup.Name = '" + userGroupData.Name.Replace("'", "''") +
                    "',UserGroup.Description = '" + userGroupData.Description.Replace("'", "''") +
                    "', UserGroup.Authority = " + userGroupData.Authority +
                    " WHERE UserGroup.UserGrpId = " + userGroupData.UserGroupID +
                    " AND UserGroup.EntId = " + userGroupData.EntID + ";";
                }
                break;

            case DataType.Update_Temp_UserGrp_PnlActs:
                // Position 0 of the list holds the row ID and position 1 holds the enable flag.
                // Fewer than two items throws ArgumentOutOfRangeException.
                ArrayList grpPnlActs = (ArrayList)oRecord;
                // The flag's ToString text is used. A boxed true, for example, gives the string
                // True.
                string sGrpPnlActsEnable = grpPnlActs[1].ToString();
                if (GlobalSettings.CGlobalSettings.GetFolderValue(GlobalSettings.FolderType.DatabaseType) == "Access")
                {
                    sGrpPnlActsEnable = grpPnlActs[1].ToString();
                }
                else
                {
                    // The comparison is exact, so only the text True becomes 1 and anything else
                    // becomes 0. For example, {42, true} on a non-Access store produces Enable = 1
                    // WHERE UsergrpPnlAcctsId = 42.
                    if (sGrpPnlActsEnable == "True")
                    {
                        sGrpPnlActsEnable = "1";
                    }
                    else
                    {
                        sGrpPnlActsEnable = "0";
                    }
                }

                // The ID at position 0 is inserted with its default string form and without
                // quotes, so it must print as a number.
                sSQL = "UPDATE Temp_UserGrp_PnlActs SET Temp_UserGrp_PnlActs.Enable = " +
                                     sGrpPnlActsEnable +
                                     " WHERE Temp_UserGrp_PnlActs.UsergrpPnlAcctsId = " + grpPnlActs[0] + ";";
                break;

            case DataType.UOM_PanelSettings:
                // The ActionMask of a single panel setting row is changed, found by its GUID.
                DataStorage.CUOMData panelSettings = (DataStorage.CUOMData)oRecord;
                // The text runs through ExecuteNonQuery or the default branch, depending on the
                // database type.
                sSQL = "UPDATE UOM_PnlSettings SET ActionMask = " + panelSettings.ActionMask +
                    " WHERE GUID = '" + panelSettings.GUID.ToString() + "'";
                break;

            case DataType.UOM_PanelSettingsAll:
                DataStorage.CUOMData panelSettingsAll = (DataStorage.CUOMData)oRecord;
                // Same column, but matched by PanelID, so every settings row of that panel
                // receives the same mask.
                sSQL = "UPDATE UOM_PnlSettings SET ActionMask = " + panelSettingsAll.ActionMask +
                    " WHERE PanelID = " + panelSettingsAll.PanelID;
                break;
            case DataType.UOM_PanelTimeAdjustments:
                // oRecord is not used. The offset comes from the UOM registry value
                // PanelTimeAdjustment, with 0 used when it is missing.
                string strPanelSetting = GlobalSettings.CUOMSettings.ReadInUOMRegistry("PanelTimeAdjustment", "0");
                // An empty registry string skips building the statement, so sSQL stays empty.
                if (strPanelSetting != "")
                {
                    // The registry text is inserted as is into ZoneOffset for every panel whose
                    // PanelType is 19, so it must be a valid numeric literal.
                    sSQL = "UPDATE Panel SET Panel.ZoneOffset = " +
                                         strPanelSetting +
                                        " WHERE Panel.PanelType = " + 19;
                }
                break;

            case DataType.WorkListAlert:
                // Resets the alert flag. Access stores it as the word No, and other types store 0.
                string sWorkListAlert = "0";
                if (GlobalSettings.CGlobalSettings.GetFolderValue(GlobalSettings.FolderType.DatabaseType) == "Access")
                {
                    sWorkListAlert = "No";
                }
                // There is no WHERE clause, so the flag is reset on every row of WorkListAlert.
                sSQL = "UPDATE WorkListAlert SET WorkListAlert.Alert = " + sWorkListAlert;
                break;

            case DataType.tblActivityLogSize:
                // oRecord must be a boxed int. The unboxing cast throws for any other type, even a
                // long or a short.
                if (!GlobalSettings.CGlobalSettings.DBTypeSQL)
                {
                    // The new log size is written to every row of tblActivityLogSize, because
                    // there is no WHERE clause.
                    sSQL = "UPDATE tblActivityLogSize SET ActivityLogSize = " +
                        (int)oRecord;
                }
                else
                {
                    // SQL Server uses a procedure that takes the size as a single Int parameter.
                    m_oSQLServerCommand = new SqlCommand("NET_UpdateActivityLogSize", m_oSQLServerConnection);
                    m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                    SqlParameter sp = m_oSQLServerCommand.Parameters.Add("@LogSize", SqlDbType.Int);
                    sp.Value = (int)oRecord;
                }
                break;
            }

                // Only the PanelModemData case reaches the local database, which always receives
                // text.
                if (bLocalDB)
                {
                    nRecordsAffected = ExecuteNonQueryLocal(sSQL);
                }
                else
                {
                    // The non-SQL store always gets sSQL as text, never a SqlCommand.
                    if (!GlobalSettings.CGlobalSettings.DBTypeSQL)
                    {
                        nRecordsAffected = ExecuteNonQuery(sSQL);
                    }
                    else
                    {
                        // The listed cases already built a stored procedure call above and are run
                        // as they are. Every other case built text, which is loaded into the
                        // shared command below.
                        switch (eDataType)
                        {
                            case DataType.AccountWorkList:
                                break;
                            case DataType.Account:
                                break;
                            case DataType.SystemNotes:
                                break;
                            case DataType.Operator:
                                break;
                            case DataType.TimeWindow:
                                break;
                            case DataType.Lottery:
                                break;
                            case DataType.WorkList:
                                break;
                            case DataType.WorkListEdit:
                                break;
                            case DataType.UnAttendedStatus:
                                break;
                            case DataType.Security:
                                break;
                            case DataType.EncryptionData:
                                break;
                            case DataType.User:
                                break;
                            case DataType.tblActivityLogSize:
                                break;
                            case DataType.ActivityType:
                                break;
                            case DataType.Datalock:
                                break;
                            case DataType.Links:
                                break;
                            // Reuses whatever SqlCommand is already in m_oSQLServerCommand,
                            // setting only its type and text. The field must already hold a
                            // command bound to a connection, or the next lines throw.
                            default:
                                m_oSQLServerCommand.CommandType = CommandType.Text;
                                m_oSQLServerCommand.CommandText = sSQL;
                                break;
                        }

                        // Opens the connection only when it is fully Closed. The connection is
                        // left open after the call.
                        if (m_oSQLServerCommand.Connection.State == ConnectionState.Closed)
                        {
                            m_oSQLServerCommand.Connection.Open();
                        }
                        // For a stored procedure, the count depends on what the procedure reports.
                        // SqlCommand gives -1 when no row count is produced.
                        nRecordsAffected = m_oSQLServerCommand.ExecuteNonQuery();
                    }
                }
            // Returns the count reported by the call that ran above.
            return nRecordsAffected;
        }

    #endregion
    }
}
