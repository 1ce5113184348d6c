/*
 * Builds and runs one INSERT, or INSERT ... SELECT, for a record whose kind is chosen by a
 * DataType value. CGlobalSettings.DBTypeSQL selects SQL Server; otherwise the statement uses the
 * literal syntax of the other configured database. InsertRecord casts the untyped record to the
 * class its case expects. It then either prepares a stored-procedure command in the shared
 * m_oSQLServerCommand field or assembles statement text in sSQLInsert, quoting text through
 * SqlText or Replace and numbers through SqlNumber. One dispatch step after the switch sends audit
 * rows to ExecuteNonQueryAuditLog, text to ExecuteNonQuery on the non-SQL-Server path, or runs
 * m_oSQLServerCommand itself. Relation cases take an ArrayList of key values, and the Temp_ cases
 * copy one user group's rows between relation tables and Temp_ tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BRATEZA.DataBaseManager
{
	public partial class CDatabaseManager
	{
        /// <summary>
		/// Inserts a record of the given data type into the database
		/// </summary>
		/// <param name="eDataType"></param>
		/// <param name="oRecord"></param>
        public void InsertRecord(DataType eDataType, object oRecord)
		{
            // Any failure lands in the catch at the end of the method: a wrong record type for the
            // case, a non-numeric value in SqlNumber, or a database error. The caller gets no
            // exception and no return value telling it whether a row was written.
            try
            {
                // Stays empty for the stored-procedure cases and holds the complete statement for
                // every text case. If eDataType matches no case, it is still empty when the
                // dispatch step after the switch runs.
                String sSQLInsert = "";
                // Only the AuditLog case sets this flag. It routes that statement to
                // ExecuteNonQueryAuditLog whichever database type is configured.
                bool bAuditLog = false;

                // Each case casts oRecord to the type it expects, so passing the wrong kind of
                // object throws InvalidCastException and ends in the catch. Inside most cases the
                // DBTypeSQL test picks between a SQL Server stored procedure or N-prefixed
                // literals and the plain literal syntax of the other database.
                switch(eDataType)
                {
                    // Time windows are one of the eight stored-procedure cases on SQL Server.
                    case DataType.TimeWindow:
                    {
                        BRATEZA.DataStorage.CTimeWindowData tw = (BRATEZA.DataStorage.CTimeWindowData)oRecord;

                        // The stored procedure prepared here is executed by the dispatch step
                        // after the switch. TimeWindow is listed in the exclusion test there, so
                        // this command is not overwritten by the empty sSQLInsert.
                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            // A new SqlCommand replaces whatever the shared field held, so
                            // parameters from an earlier call do not carry over. It reuses the
                            // existing m_oSQLServerConnection, which is opened later if it is
                            // closed.
                            m_oSQLServerCommand = new SqlCommand("NET_InsertTimeWindow", m_oSQLServerConnection);
                            m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                                                    
                            // The command field and the record are passed by reference. Whatever
                            // command the field refers to after this call is the one the dispatch
                            // step executes.
                            this.FillTimeWindowParameters(ref m_oSQLServerCommand, ref tw);
                        }
                        else
                        {
                            // Name and Description are made literal by doubling each single quote:
                            // a name it's becomes 'it''s'. Start and stop times are formatted with
                            // TIME_FORMATTER inside quotes. Type, Status and DayOfWeek are
                            // appended unquoted through ToString.
                            sSQLInsert = "INSERT INTO TimeWindows ( [GUID],Name, Description, " +
                                "StartTime, StopTime,Type,Status,DayOfWeek) VALUES ('" +
                                tw.GUID + "','" + 
                                tw.WindowName.Replace("'","''") + "','" + tw.Description.Replace("'","''") + "','" +
                                tw.StartTime.ToString(TIME_FORMATTER) +
                                "', '" + tw.EndTime.ToString(TIME_FORMATTER) + "', " +
                                tw.Type.ToString()+ ", " + tw.Status.ToString() + ", " + tw.DayOfWeek.ToString() +
                                ") ";
                        }

                        break;
                    }
                    // The Account case prepares its five optional dates once, and both branches
                    // below use them: the text branch embeds them, the stored-procedure branch
                    // only tests them.
                    case DataType.Account:	
                    {
                        // Every text field read through account in the text branch is dereferenced
                        // with Replace, so those fields must be non-null there; a null one throws
                        // and ends in the catch.
                        BRATEZA.DataStorage.CAccountData account = (BRATEZA.DataStorage.CAccountData)oRecord;

                        // Handle potential null values
                        string lastSendDT = BRATEZA.GlobalSettings.CUtility.ValidateDateTime(account.LastSend, m_oResourceManger.GetResourceString("","MM/dd/yyyy hh:mm:ss tt"));
                        string lastReceiveDT = BRATEZA.GlobalSettings.CUtility.ValidateDateTime(account.LastRecieve, m_oResourceManger.GetResourceString("","MM/dd/yyyy hh:mm:ss tt"));
                        string commDT = BRATEZA.GlobalSettings.CUtility.ValidateDateTime(account.LastCommunication, m_oResourceManger.GetResourceString("","MM/dd/yyyy hh:mm:ss tt"));
                        string modifyDT = BRATEZA.GlobalSettings.CUtility.ValidateDateTime(account.LastModified, m_oResourceManger.GetResourceString("","MM/dd/yyyy hh:mm:ss tt"));
                        string createDT = BRATEZA.GlobalSettings.CUtility.ValidateDateTime(account.CreateDate, m_oResourceManger.GetResourceString("","MM/dd/yyyy hh:mm:ss tt"));

                        // An empty result from ValidateDateTime marks the date as absent and
                        // becomes the bare SQL keyword null. Otherwise the validated string is
                        // discarded and the date is re-rendered with DATE_FORMATTER, wrapped in
                        // quotes. The same three-way pattern repeats for the receive,
                        // communication, modify and create dates below.
                        if(lastSendDT == "")
                        {
                            lastSendDT = "null";
                        }
                        else
                        {
                            lastSendDT = "'" + account.LastSend.ToString(DATE_FORMATTER) + "'";
                        }

                        if(lastReceiveDT == "")
                        {
                            lastReceiveDT = "null";
                        }
                        else
                        {
                            lastReceiveDT = "'" + account.LastRecieve.ToString(DATE_FORMATTER) + "'";
                        }

                        if(commDT == "")
                        {
                            commDT = "null";
                        }
                        else
                        {
                            commDT = "'" + account.LastCommunication.ToString(DATE_FORMATTER) + "'";
                        }

                        if(modifyDT == "")
                        {
                            modifyDT = "null";
                        }
                        else
                        {
                            modifyDT = "'" + account.LastModified.ToString(DATE_FORMATTER) + "'";
                        }

                        if(createDT == "")
                        {
                            createDT = "null";
                        }
                        else
                        {
                            createDT = "'" + account.CreateDate.ToString(DATE_FORMATTER) + "'";
                        }

                        // After the five blocks above, each date string is either exactly "null"
                        // or a quoted literal. The stored-procedure branch relies on that by
                        // comparing against "null" rather than against the empty string.
                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            // NET_InsertPanelDetails receives each Panel column as a typed
                            // parameter. Values are assigned without quote doubling because they
                            // travel as parameters rather than as SQL text. The size given to each
                            // Add call fixes the declared NVarChar length.
                            m_oSQLServerCommand = new SqlCommand("NET_InsertPanelDetails", m_oSQLServerConnection);
                            m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                            SqlParameter pnGUID = m_oSQLServerCommand.Parameters.Add("@GUID", SqlDbType.NVarChar, 255);
                            pnGUID.Value = account.GUID; 
                    
                            SqlParameter pnName = m_oSQLServerCommand.Parameters.Add("@panelname", SqlDbType.NVarChar, 50);
                            pnName.Value = account.Name; 
                    
                            SqlParameter pnReportFile = m_oSQLServerCommand.Parameters.Add("@pifdatafile", SqlDbType.NVarChar, 50);
                            pnReportFile.Value = account.PifDataFile; 
                    
                            SqlParameter pnDescription = m_oSQLServerCommand.Parameters.Add("@description", SqlDbType.NText);
                            pnDescription.Value = account.Description;

                            // An absent date is not sent as DBNull. Each of the five DateTime
                            // parameters receives the same fallback DateTime built inline. For
                            // example, when LastSend is absent, lastSendDT is "null", so @lastsend
                            // gets the fallback, whereas the text branch writes SQL null.
                            SqlParameter pnCreateDate = m_oSQLServerCommand.Parameters.Add("@createdate", SqlDbType.DateTime);
                            if(createDT != "null")
                            {
                                pnCreateDate.Value = account.CreateDate; 
                            }
                            else
                            {
                                pnCreateDate.Value = new System.DateTime(1899,1,1,0,0,0,0); 
                            }

                            SqlParameter pnLastModified = m_oSQLServerCommand.Parameters.Add("@lastmodified", SqlDbType.DateTime);
                            if(modifyDT != "null")
                            {
                                pnLastModified.Value = account.LastModified; 
                            }
                            else
                            {
                                pnLastModified.Value = new System.DateTime(1899,1,1,0,0,0,0); 
                            }

                            SqlParameter pnLastSend = m_oSQLServerCommand.Parameters.Add("@lastsend", SqlDbType.DateTime);
                            if(lastSendDT != "null")
                            {
                                pnLastSend.Value = account.LastSend; 
                            }
                            else
                            {
                                pnLastSend.Value = new System.DateTime(1899,1,1,0,0,0,0); 
                            }

                            SqlParameter pnLastReceive = m_oSQLServerCommand.Parameters.Add("@lastreceive", SqlDbType.DateTime);
                            if(lastReceiveDT != "null")
                            {
                                pnLastReceive.Value = account.LastRecieve; 
                            }
                            else
                            {
                                pnLastReceive.Value = new System.DateTime(1899,1,1,0,0,0,0); 
                            }

                            SqlParameter pnLastComm = m_oSQLServerCommand.Parameters.Add("@lastcommunication", SqlDbType.DateTime);
                            if(commDT != "null")
                            {
                                pnLastComm.Value = account.LastCommunication; 
                            }
                            else
                            {
                                pnLastComm.Value = new System.DateTime(1899,1,1,0,0,0,0); 
                            }
                    
                            // @category is declared as NVarChar of length 1, unlike the text
                            // branch, which inserts the whole Category string.
                            SqlParameter pnCategory = m_oSQLServerCommand.Parameters.Add("@category", SqlDbType.NVarChar, 1);
                            pnCategory.Value = account.Category; 

                            SqlParameter pnAddress = m_oSQLServerCommand.Parameters.Add("@address", SqlDbType.NVarChar, 255);
                            pnAddress.Value = account.Address; 
                    
                            SqlParameter pnPanelType = m_oSQLServerCommand.Parameters.Add("@paneltype", SqlDbType.Int);
                            pnPanelType.Value = account.PanelType; 
                    
                            SqlParameter pnContact = m_oSQLServerCommand.Parameters.Add("@Contact", SqlDbType.NVarChar, 50);
                            pnContact.Value = account.Contact; 

                            SqlParameter pnDataPhone = m_oSQLServerCommand.Parameters.Add("@dataphone", SqlDbType.NVarChar, 50);
                            pnDataPhone.Value = account.DataPhone; 
                    
                            SqlParameter pnAccountID = m_oSQLServerCommand.Parameters.Add("@AccountID", SqlDbType.NVarChar, 50);
                            pnAccountID.Value = account.AccountID; 
                    
                            SqlParameter pnVoicePhone = m_oSQLServerCommand.Parameters.Add("@voicephone", SqlDbType.NVarChar, 50);
                            pnVoicePhone.Value = account.VoicePhone; 
                    
                            SqlParameter pnTempPassCode = m_oSQLServerCommand.Parameters.Add("@temppasscode", SqlDbType.NVarChar, 50);
                            pnTempPassCode.Value = account.TempPassCode; 
                    
                            SqlParameter pnRomRevision = m_oSQLServerCommand.Parameters.Add("@romrevision", SqlDbType.NVarChar, 10);
                            pnRomRevision.Value = account.RomRevision; 
                    
                            // The five SmallInt parameters from here down take the account's
                            // numeric settings. The EncryptionKey property feeds @encryptionKeyID,
                            // and Datalock feeds @datalock, which the text branch writes to the
                            // DataLockID column.
                            SqlParameter pnUnattendedStatus = m_oSQLServerCommand.Parameters.Add("@unattendedstatus", SqlDbType.SmallInt);
                            pnUnattendedStatus.Value = account.UnattendedStatus;
                    
                            SqlParameter pnEncryptionType = m_oSQLServerCommand.Parameters.Add("@encryptiontype", SqlDbType.SmallInt);
                            pnEncryptionType.Value = account.EncryptionType; 
                    
                            SqlParameter pnZoneOffset = m_oSQLServerCommand.Parameters.Add("@zoneoffset", SqlDbType.SmallInt);
                            pnZoneOffset.Value = account.ZoneOffset; 
                    
                            SqlParameter pnEncrptionKeyId = m_oSQLServerCommand.Parameters.Add("@encryptionKeyID", SqlDbType.SmallInt);
                            pnEncrptionKeyId.Value = account.EncryptionKey; 
                    
                            SqlParameter pnDataLockID = m_oSQLServerCommand.Parameters.Add("@datalock", SqlDbType.SmallInt);
                            pnDataLockID.Value = account.Datalock; 
                    
                            SqlParameter pnEntId = m_oSQLServerCommand.Parameters.Add("@entid", SqlDbType.SmallInt);
                            pnEntId.Value = account.EntID; 
                        }
                        else
                        {
                            // Column order in this list must match the VALUES order below. The
                            // dates are spliced in without extra quotes because createDT and the
                            // others already carry their own quotes or the word null. GUID goes
                            // through SqlText, which turns a null GUID into an empty literal.
                            // PanelType and the numeric settings are appended unquoted.
                            sSQLInsert = "INSERT INTO Panel ( [GUID],Name, PIFDataFile,Description,CreateDate,LastModified,LastSend, " +
                                "LastReceive, LastCommunication, Category, Address," + 
                                "PanelType,Contact,Dataphone,AccountID,VoicePhone,TempPassCode,RomRevision," + 
                                "UnattendedStatus,EncryptionType,ZoneOffset,EncryptionKeyID,DataLockID,EntID) VALUES(" + 
                                "'" + SqlText(account.GUID) + "', '" +
                                account.Name.Replace("'","''") + "', '" + account.PifDataFile.Replace("'","''") + "', '" + account.Description.Replace("'","''") + "', "+ 
                                createDT + ", " + modifyDT + ", " + lastSendDT + "," +
                                lastReceiveDT + "," + commDT + ",'" + account.Category.Replace("'","''") + "', '" +
                                account.Address.Replace("'","''") + "', " 
                                + account.PanelType.ToString() + ", '" + account.Contact.Replace("'","''") + "', '" + account.DataPhone.Replace("'","''") + "', '" +
                                account.AccountID.Replace("'","''") + "', '" + account.VoicePhone.Replace("'","''") + "', '" + account.TempPassCode.Replace("'","''") + "', '" + account.RomRevision.Replace("'","''") + "', " + 
                                account.UnattendedStatus.ToString() + ", " + account.EncryptionType.ToString() + ", " + account.ZoneOffset.ToString() + ", " + account.EncryptionKey.ToString() + ", " +
                                account.Datalock.ToString() + "," + account.EntID.ToString() + "); ";
                        }
                        
                        break;
                    }
                    // System notes attach a note to a panel through its PanelGUID.
                    case DataType.SystemNotes:	
                    {
                        BRATEZA.DataStorage.CSystemNotesData systemNotes = (BRATEZA.DataStorage.CSystemNotesData)oRecord;

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            m_oSQLServerCommand = new SqlCommand("NET_InsertPanelNotes", m_oSQLServerConnection);
                            m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                            
                            // @PanelGUID is declared with 38 characters, while the Account
                            // procedure declares its @GUID with 255.
                            SqlParameter pnGUID = m_oSQLServerCommand.Parameters.Add("@PanelGUID", SqlDbType.NVarChar, 38);
                            pnGUID.Value = systemNotes.PanelGUID; 

                            SqlParameter pn_notetype = m_oSQLServerCommand.Parameters.Add("@notetypeid", SqlDbType.Int);
                            pn_notetype.Value = systemNotes.NoteTypeID; 

                            SqlParameter pn_noteheader = m_oSQLServerCommand.Parameters.Add("@noteheader", SqlDbType.NVarChar, 25);
                            pn_noteheader.Value = systemNotes.NoteHeader; 

                            SqlParameter pnMemo = m_oSQLServerCommand.Parameters.Add("@memo", SqlDbType.NText);
                            pnMemo.Value = systemNotes.Memo;
                        }
                        else
                        {
                            // NoteHeader may be null; the ?? turns it into an empty string before
                            // quote doubling. Memo is used directly and must be non-null.
                            // NoteTypeID is appended unquoted as a number.
                            sSQLInsert = "INSERT INTO PanelNotes (PanelGUID, NoteTypeID, NoteHeader, [Memo]) VALUES(" +
                                "'" + SqlText(systemNotes.PanelGUID) + "'," + systemNotes.NoteTypeID + ",'" + (systemNotes.NoteHeader ?? "").Replace("'","''") + "', '" + systemNotes.Memo.Replace("'","''") + "');";
                        }
                        
                        break;
                    }
                    // A new CCrypt instance is stored in m_oEncryption on every Operator insert.
                    // In both branches the password column receives only the output of its
                    // EncryptString.
                    case DataType.Operator:
                    {
                        this.m_oEncryption = new BRATEZA.Encryption.CCrypt();

                        BRATEZA.DataStorage.COperatorData opData = (BRATEZA.DataStorage.COperatorData)oRecord;
                        // Holds the boolean literal for the text branch only. The stored procedure
                        // gets the bool itself through a Bit parameter.
                        String sBuiltin = "";
                		
                        // The literal form depends on the configured database type name, which is
                        // a separate setting from DBTypeSQL. Exactly "Access" gives Yes or No; any
                        // other name gives 1 or 0. For example, on an "Access" database with
                        // Builtin true, the statement ends in "..., Yes); ".
                        if(BRATEZA.GlobalSettings.CGlobalSettings.GetFolderValue(BRATEZA.GlobalSettings.FolderType.DatabaseType) == "Access")
                        {
                            if(opData.Builtin == true)
                                sBuiltin = "Yes";
                            else
                                sBuiltin = "No";
                        }
                        else
                        {
                            if(opData.Builtin == true)
                                sBuiltin = "1";
                            else
                                sBuiltin = "0";
                        }

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            m_oSQLServerCommand = new SqlCommand("NET_InsertOperator", m_oSQLServerConnection);
                            m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;
                            
                            // The operator's key goes to @operatorGUID, sized 38, as in the other
                            // GUID-keyed procedures.
                            SqlParameter pnGUID = m_oSQLServerCommand.Parameters.Add("@operatorGUID", SqlDbType.NVarChar, 38);
                            pnGUID.Value = opData.GUID; 

                            SqlParameter pnOperName = m_oSQLServerCommand.Parameters.Add("@operatorname", SqlDbType.NVarChar, 20);
                            pnOperName.Value = opData.Name; 

                            SqlParameter pnDescription = m_oSQLServerCommand.Parameters.Add("@description", SqlDbType.NText);
                            pnDescription.Value = opData.Description; 

                            SqlParameter pnAddress = m_oSQLServerCommand.Parameters.Add("@address", SqlDbType.NVarChar, 100);
                            pnAddress.Value = opData.Address; 

                            SqlParameter pnCity = m_oSQLServerCommand.Parameters.Add("@City", SqlDbType.NVarChar, 20);
                            pnCity.Value = opData.City; 

                            SqlParameter pnState = m_oSQLServerCommand.Parameters.Add("@State", SqlDbType.NVarChar, 20);
                            pnState.Value = opData.State; 

                            SqlParameter pnZipCode = m_oSQLServerCommand.Parameters.Add("@zipcode", SqlDbType.NVarChar, 15);
                            pnZipCode.Value = opData.ZipCode; 

                            SqlParameter pnUserName = m_oSQLServerCommand.Parameters.Add("@Username", SqlDbType.NVarChar, 25);
                            pnUserName.Value = opData.UserName; 

                            SqlParameter pnPassword = m_oSQLServerCommand.Parameters.Add("@Password", SqlDbType.NVarChar, 50);
                            // The encrypted form is what is stored. The NVarChar(50) size applies
                            // to the EncryptString result, not to the plain password.
                            pnPassword.Value = this.m_oEncryption.EncryptString(opData.Password); 

                            SqlParameter pnCreateDate = m_oSQLServerCommand.Parameters.Add("@createdate", SqlDbType.DateTime);
                            pnCreateDate.Value = opData.CreateDate; 

                            SqlParameter pnLastModified = m_oSQLServerCommand.Parameters.Add("@lastmodified", SqlDbType.DateTime);
                            pnLastModified.Value = opData.LastModified; 

                            SqlParameter pnNote = m_oSQLServerCommand.Parameters.Add("@note", SqlDbType.NText);
                            pnNote.Value = opData.Note; 

                            SqlParameter pnPhone = m_oSQLServerCommand.Parameters.Add("@phone", SqlDbType.NVarChar, 32);
                            pnPhone.Value = opData.Phone; 

                            SqlParameter pnAuthLevel = m_oSQLServerCommand.Parameters.Add("@authoritylevel", SqlDbType.SmallInt);
                            pnAuthLevel.Value = opData.AuthorityLevel; 

                            SqlParameter pnLanguage = m_oSQLServerCommand.Parameters.Add("@langid", SqlDbType.Int);
                            pnLanguage.Value = opData.Language; 

                            // CheckSum is declared NText, so its length is not bounded by a
                            // declared size here.
                            SqlParameter pnCheckSum = m_oSQLServerCommand.Parameters.Add("@checksum", SqlDbType.NText);
                            pnCheckSum.Value = opData.CheckSum; 

                            SqlParameter pnBuiltin = m_oSQLServerCommand.Parameters.Add("@BuiltIn", SqlDbType.Bit);
                            pnBuiltin.Value = opData.Builtin; 
                        }
                        else
                        {
                            // Note fills the Notes column and Language fills LangID. The encrypted
                            // password is quote-doubled like the other text because its characters
                            // are spliced into the literal. Both dates use DATE_FORMATTER, and
                            // AuthorityLevel and Language are appended unquoted.
                            sSQLInsert = "INSERT INTO Operator ( [GUID],Name,Description,Address,City,State," +
                                "ZipCode,UserName,[Password],CreateDate,LastModified,Notes,Phone,AuthorityLevel," +
                                "LangID, CheckSum, BuiltIn) VALUES (" + "'" + SqlText(opData.GUID) + "', '" + opData.Name.Replace("'","''") +  "', '" + opData.Description.Replace("'","''") + "',  '" +
                                opData.Address.Replace("'","''") + "', '" + opData.City.Replace("'","''") + "', '" + opData.State.Replace("'","''") + "', '" + opData.ZipCode.Replace("'","''") + "', '" + 
                                opData.UserName.Replace("'","''") + "', '" + this.m_oEncryption.EncryptString(opData.Password).Replace("'","''") + "', '" + 
                                opData.CreateDate.ToString(DATE_FORMATTER) + "', '" + opData.LastModified.ToString(DATE_FORMATTER) + "', '"+ opData.Note.Replace("'","''") + "', '" + opData.Phone.Replace("'","''") + "', " 
                                + opData.AuthorityLevel.ToString() + ", " + opData.Language.ToString() + ",'"+ opData.CheckSum.Replace("'","''") + "', " + sBuiltin + "); ";
                        }
                        
                        break;
                    }
                    // Work-list rows reuse CAccountData: the work-list fields sit on the same
                    // object as the panel data.
                    case DataType.AccountWorkList:
                    {
                        // accountData.GUID becomes the work list's panel reference, and
                        // WorkListGUID is the work-list row's own key.
                        BRATEZA.DataStorage.CAccountData accountData = (BRATEZA.DataStorage.CAccountData)oRecord;

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            m_oSQLServerCommand = new SqlCommand("NET_InsertAccWorklist", m_oSQLServerConnection);
                            m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                            SqlParameter pnGUID = m_oSQLServerCommand.Parameters.Add("@wl_guid", SqlDbType.NVarChar, 38);
                            pnGUID.Value = accountData.WorkListGUID; 

                            SqlParameter pnPanelGUID = m_oSQLServerCommand.Parameters.Add("@wl_panelguid", SqlDbType.NVarChar, 38);
                            pnPanelGUID.Value = accountData.GUID; 
                    
                            SqlParameter pnTWGUID = m_oSQLServerCommand.Parameters.Add("@wl_twguid", SqlDbType.NVarChar, 38);
                            // TimeWindowAssignment links the work-list row to a time window by
                            // GUID.
                            pnTWGUID.Value = accountData.TimeWindowAssignment; 
                    
                            SqlParameter pnProcessDate = m_oSQLServerCommand.Parameters.Add("@wl_processdate", SqlDbType.DateTime);
                            pnProcessDate.Value = accountData.WorkListProcessDate; 
                    
                            SqlParameter pnPorority = m_oSQLServerCommand.Parameters.Add("@wl_priority", SqlDbType.SmallInt);
                            pnPorority.Value = accountData.WorkListPriority; 
                    
                            // PanelSyncOption is sent as @wl_panelsync here, and the text branch
                            // writes it to the ActionMask column.
                            SqlParameter pnActionMask = m_oSQLServerCommand.Parameters.Add("@wl_panelsync", SqlDbType.Int);
                            pnActionMask.Value = accountData.PanelSyncOption; 
                    
                            SqlParameter pnStatus = m_oSQLServerCommand.Parameters.Add("@wl_status", SqlDbType.SmallInt);
                            pnStatus.Value = accountData.WorkListStatus; 

                        }
                        else
                        {
                        // The += acts as plain assignment because sSQLInsert is still empty on
                        // entry. Priority, sync option and status are appended unquoted using
                        // their default string conversion; ProcessDate uses DATE_FORMATTER inside
                        // quotes.
                        sSQLInsert += "INSERT INTO WorkList ( [GUID], PanelGUID, TimeWindowGUID, ProcessDate, Priority, ActionMask, Status) VALUES ('" +
                            SqlText(accountData.WorkListGUID) + "', '" + SqlText(accountData.GUID) + "', '" + SqlText(accountData.TimeWindowAssignment) + "', '" + accountData.WorkListProcessDate.ToString(DATE_FORMATTER) + "', " +
                            accountData.WorkListPriority + ", " + accountData.PanelSyncOption + ", " + accountData.WorkListStatus + "); ";
                        }
                                        
                        
                        break;
                    }
                	
                    // Activity rows carry denormalized panel details (name, account number, type)
                    // as text rather than a panel key.
                    case DataType.Activity:
                    {
                        BRATEZA.DataStorage.CActivityData activity = (BRATEZA.DataStorage.CActivityData)oRecord;

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            m_oSQLServerCommand = new SqlCommand("NET_InsertActivity", m_oSQLServerConnection);
                            m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                            SqlParameter pnGUID = m_oSQLServerCommand.Parameters.Add("@GUID", SqlDbType.NVarChar, 255);
                            pnGUID.Value = activity.GUID; 

                            SqlParameter pnCreateDate = m_oSQLServerCommand.Parameters.Add("@CreateDate", SqlDbType.DateTime);
                            pnCreateDate.Value = activity.CreateDate; 
                    
                            // ActivityTypeID goes to @ActivityTypeID here, while the text branch
                            // writes it to a column named ID.
                            SqlParameter pnID = m_oSQLServerCommand.Parameters.Add("@ActivityTypeID", SqlDbType.Int);
                            pnID.Value = activity.ActivityTypeID; 
                    
                            SqlParameter pnCategory = m_oSQLServerCommand.Parameters.Add("@Category", SqlDbType.NVarChar, 255);
                            pnCategory.Value = activity.Category; 
                    
                            SqlParameter pnGroup = m_oSQLServerCommand.Parameters.Add("@ActivityGroup", SqlDbType.NVarChar, 255);
                            pnGroup.Value = activity.Group; 
                    
                            SqlParameter pnDetails = m_oSQLServerCommand.Parameters.Add("@Details", SqlDbType.NVarChar, 255);
                            pnDetails.Value = activity.Details; 
                    
                            SqlParameter pnPanelName = m_oSQLServerCommand.Parameters.Add("@PanelName", SqlDbType.NVarChar, 255);
                            pnPanelName.Value = activity.PanelName; 

                            SqlParameter pnAccountNum = m_oSQLServerCommand.Parameters.Add("@AccountNo", SqlDbType.NVarChar, 255);
                            pnAccountNum.Value = activity.AccountNum; 

                            SqlParameter pnPanelType = m_oSQLServerCommand.Parameters.Add("@PanelType", SqlDbType.NVarChar, 255);
                            pnPanelType.Value = activity.PanelType; 

                        }
                        else
                        {
                            // Group is bracketed because GROUP is a reserved SQL keyword. All text
                            // values must be non-null because Replace is called on each.
                            sSQLInsert = "INSERT INTO Activity ( [GUID], CreateDate, ID, Category, " +
                                "[Group], Details, PanelName, AccountNum, PanelType) VALUES ('" +
                                SqlText(activity.GUID) + "', '" + activity.CreateDate.ToString(DATE_FORMATTER) + "', " + activity.ActivityTypeID + ", '" +
                                activity.Category.Replace("'","''") + "', '" + activity.Group.Replace("'","''") + "', '" + activity.Details.Replace("'","''") + "', '" +
                                activity.PanelName.Replace("'","''") + "', '" + activity.AccountNum.Replace("'","''") + "', '" + activity.PanelType.Replace("'","''") + "'); "; 
                        }
                        
                        break;
                    }
                    
                    // Links has no stored procedure on either database type. It is absent from the
                    // exclusion list at the end, so on SQL Server its text replaces the shared
                    // command's CommandText.
                    case DataType.Links:
                    {
                        BRATEZA.DataStorage.CLinksData link = (BRATEZA.DataStorage.CLinksData)oRecord;

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            // The N prefix makes Key and Caption Unicode string literals on SQL
                            // Server. The GUIDs go through SqlText without it.
                            sSQLInsert = "INSERT INTO OperatorLinks ( [GUID], OperatorGUID, [Key], [Caption]) VALUES('" + 
                                SqlText(link.GUID) + "','" + SqlText(link.OperatorGUID) + "', N'" + link.Key.Replace("'","''") + "',N'" + link.Caption.Replace("'","''") + "');";
                        }
                        else
                        {
                            sSQLInsert = "INSERT INTO OperatorLinks ( [GUID], OperatorGUID, [Key], [Caption]) VALUES('" + 
                                SqlText(link.GUID) + "','" + SqlText(link.OperatorGUID) + "','" + link.Key.Replace("'","''") + "', '" + link.Caption.Replace("'","''") + "');";
                        }
                        
                        break;
                    }	
                	
                    // Panel accounts map a panel to an account id and an area number.
                    case DataType.PnlActs:
                    {
                        BRATEZA.DataStorage.CPnlAcctsData pnlacct = (BRATEZA.DataStorage.CPnlAcctsData)oRecord;

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            m_oSQLServerCommand = new SqlCommand("NET_InsertPanelAccounts", m_oSQLServerConnection);
                            m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                            SqlParameter pnGUID = m_oSQLServerCommand.Parameters.Add("@pa_panelguid", SqlDbType.NVarChar, 38);
                            pnGUID.Value = pnlacct.PanelGUID; 
                    
                            // @pa_accountid is declared NVarChar(15), narrower than the 50 used
                            // for AccountID in the Panel procedure.
                            SqlParameter pn_AccId = m_oSQLServerCommand.Parameters.Add("@pa_accountid", SqlDbType.NVarChar, 15);
                            pn_AccId.Value = pnlacct.AccountID; 
                    
                            SqlParameter pn_AreaNum = m_oSQLServerCommand.Parameters.Add("@pa_areanumber", SqlDbType.SmallInt);
                            pn_AreaNum.Value = pnlacct.AreaNumber; 
                        }
                        else
                        {
                            // A null AccountID becomes an empty literal through ??. AreaNumber is
                            // appended unquoted.
                            sSQLInsert = "INSERT INTO tPnlActs (PanelGUID, AccountId, AreaNumber) VALUES('" + 
                                SqlText(pnlacct.PanelGUID) + "','" + (pnlacct.AccountID ?? "").Replace("'","''") + "'," + pnlacct.AreaNumber + ");";
                        }
                        break;
                    }
                    // Audit rows use text SQL for both database types.
                    case DataType.AuditLog:
                    {
                        BRATEZA.DataStorage.CAuditLogData log = (BRATEZA.DataStorage.CAuditLogData)oRecord;
                        // Setting this flag makes the dispatch call ExecuteNonQueryAuditLog, and
                        // the DBTypeSQL test is never reached for this case.
                        bAuditLog = true;

                        // The date and time columns all come from the local clock at insertion,
                        // not from the log record. The date part uses PC_DATE_FORMATTER and the
                        // time uses TIME_FORMATTER, each a separate DateTime.Now read. Severity is
                        // unquoted. DatailedDescription, EventCode and WorkStation may be null and
                        // become '', while UserName, UserComment and UserDescription must be
                        // non-null.
                        sSQLInsert = "INSERT INTO tblLog (Severity, AppName, AppVersion,Description, " + 
                            "EventCode, UserName, EventDate, EventTime, LogDate, LogTime, UserComment, UserDescription, WorkStation) VALUES(" +
                            log.Severity + ",'" + SqlText(log.ApplicationName) + "','" + SqlText(log.Version) + "','" + (log.DatailedDescription ?? "").Replace("'","''") + "','" +
                            (log.EventCode ?? "").Replace("'","''") + "','" + log.UserName.Replace("'","''") + "', '" + System.DateTime.Now.Date.ToString(PC_DATE_FORMATTER) + "','" + System.DateTime.Now.ToString(TIME_FORMATTER) + "','" +
							System.DateTime.Now.Date.ToString(PC_DATE_FORMATTER) + "','" + System.DateTime.Now.ToString(TIME_FORMATTER) + "','" + log.UserComment.Replace("'","''") + "', '" + 
                            log.UserDescription.Replace("'","''") + "', '" + (log.WorkStation ?? "").Replace("'","''") + "');";

                        break;
                    }
                    // Enterprise rows are text SQL on both database types; the branches differ
                    // only in the N prefix on Name and Description.
                    case DataType.Enterprise:
                    {
                        BRATEZA.DataStorage.CEnterpriseData ent = (BRATEZA.DataStorage.CEnterpriseData)oRecord;

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            // EntID goes through SqlText, so even a numeric id is inserted as a
                            // quoted string literal.
                            sSQLInsert = "INSERT INTO Enterprise (EntId, Name, Description) VALUES('" +
                                SqlText(ent.EntID) + "',N'" + ent.Name.Replace("'","''") + "',N'" + ent.Description.Replace("'","''") + "');";
                        }
                        else
                        {
                            sSQLInsert = "INSERT INTO Enterprise (EntId, Name, Description) VALUES('" +
                                SqlText(ent.EntID) + "','" + ent.Name.Replace("'","''") + "','" + ent.Description.Replace("'","''") + "');";
                        }
                        
                        break;
                    }

                    // User rows are text SQL on both database types. Name, Description, PassCode,
                    // AccessCardData and CheckSum are each quote-doubled and must be non-null.
                    case DataType.User:
                    {
                        BRATEZA.DataStorage.CUserData user = (BRATEZA.DataStorage.CUserData)oRecord;

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            // EntID is quoted but has no N prefix, because it passes through
                            // SqlText rather than being treated as free text.
                            sSQLInsert = "INSERT INTO Users (UserId, Name, EntId, Description, PassCode, " +
                                "AccessCardData, CheckSum) VALUES('" +
                                SqlText(user.UserID) + "',N'" + user.Name.Replace("'","''") + "','" + SqlText(user.EntID) + "',N'" +
                                user.Description.Replace("'","''") + "',N'" +            
                                user.PassCode.Replace("'","''") + "', N'" + user.AccessCardData.Replace("'","''") + "', N'"+
                                user.CheckSum.Replace("'","''") + "');";
                        }
                        else
                        {
                            sSQLInsert = "INSERT INTO Users (UserId, Name, EntId, Description, PassCode, " +
                                "AccessCardData, CheckSum) VALUES('" +
                                SqlText(user.UserID) + "','" + user.Name.Replace("'","''") + "','" + SqlText(user.EntID) + "','" +
                                user.Description.Replace("'","''") + "','" +
                                user.PassCode.Replace("'","''") + "','" + user.AccessCardData.Replace("'","''") + "','"+
                                user.CheckSum.Replace("'","''") + "');";
                        }                                							
						break;
                    }

                    // The relation cases take an ArrayList rather than a data object.
                    case DataType.User_UserGrp:
                    {
                        // Index 0 is the user group id and index 1 the user id, matching the
                        // column order. Both are quoted through SqlText. A list with fewer than
                        // two items throws ArgumentOutOfRangeException, which the catch reports.
                        System.Collections.ArrayList arr = (System.Collections.ArrayList)oRecord;
						sSQLInsert = "INSERT INTO Users_UserGrp_Relation (UserGrpId, UserId) VALUES('" +
							SqlText(arr[0]) + "','" + SqlText(arr[1]) + "');";							
						break;
                    }
					
                    // Holiday is text SQL on both database types; only the Name and Description
                    // literals gain an N prefix on SQL Server.
                    case DataType.Holiday:
                    {
                        BRATEZA.DataStorage.CHolidayData holiday = (BRATEZA.DataStorage.CHolidayData)oRecord;
						String yearlyRecursion = "";

						// On "Access" the record supplies its own text through YearlyRecursionStr.
						// Any other database type turns the bool into 1 or 0. The result is
						// appended unquoted into the Recursive column.
						if(BRATEZA.GlobalSettings.CGlobalSettings.GetFolderValue(BRATEZA.GlobalSettings.FolderType.DatabaseType) == "Access")
						{
							yearlyRecursion = holiday.YearlyRecursionStr;
						}
						else
						{
                            if(holiday.YearlyRecursion == true)
								yearlyRecursion = "1";
							else
								yearlyRecursion = "0";
						}

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            // HolidayId and EntId are appended unquoted. The date uses the custom
                            // pattern dd/MMM/yyyy, whose month abbreviation comes from the current
                            // culture, and is quoted as text in both branches.
                            sSQLInsert = "INSERT INTO Holiday (HolidayId, EntId, Name, Description, HolidayDate, " +
                                "Recursive ) VALUES(" +
                                holiday.HolidayID + "," + holiday.EntID + ",N'" + holiday.Name.Replace("'","''") + "',N'" +
                                holiday.Description.Replace("'","''") + "','" + holiday.Date.ToString("dd/MMM/yyyy") + "'," + yearlyRecursion + ");";
                        }
                        else
                        {
                            sSQLInsert = "INSERT INTO Holiday (HolidayId, EntId, Name, Description, HolidayDate, " +
                                "Recursive ) VALUES(" +
                                holiday.HolidayID + "," + holiday.EntID + ",'" + holiday.Name.Replace("'","''") + "','" +
                                holiday.Description.Replace("'","''") + "','" + holiday.Date.ToString("dd/MMM/yyyy") + "'," + yearlyRecursion + ");";
                        }                        						
						break;
                    }

                    // Schedule is text SQL on both database types and stores a start and end time
                    // for each weekday.
                    case DataType.Schedule:
                    {
                        BRATEZA.DataStorage.CScheduleData schedule = (BRATEZA.DataStorage.CScheduleData)oRecord;
						String singleSlot = "";

						// Follows the same Access rule as Holiday: the record's own SingleSlotStr
						// on "Access", otherwise 1 or 0 from the bool, appended unquoted.
						if(BRATEZA.GlobalSettings.CGlobalSettings.GetFolderValue(BRATEZA.GlobalSettings.FolderType.DatabaseType) == "Access")
						{
							singleSlot = schedule.SingleSlotStr;
						}
						else
						{
							if(schedule.SingleSlot == true)
								singleSlot = "1";
							else
								singleSlot = "0";
						}

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            // Each of the seven day pairs is formatted with TIME_FORMATTER, giving
                            // 14 quoted time values in the same Monday-to-Sunday order as the
                            // column list. ScheduleID is unquoted, EntID and DayOfWeek are quoted,
                            // and singleSlot is not.
                            sSQLInsert = "INSERT INTO Schedule (SkdId, Name, EntId, Description," +
							"MondayStartTime,MondayEndTime,TuesdayStartTime,TuesdayEndTime,WednesdayStartTime," +
							"WednesdayEndTime,ThursdayStartTime,ThursdayEndTime,FridayStartTime,FridayEndTime," +
							"SaturdayStartTime,SaturdayEndTime,SundayStartTime,SundayEndTime,DayOfWeek,SingleSlot)" +
							" VALUES(" +
							schedule.ScheduleID + ",N'" + schedule.Name.Replace("'","''") + "','" + SqlText(schedule.EntID) + "', N'" + schedule.Description.Replace("'","''") + "','" +
							schedule.MondayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.MondayEndTime.ToString(TIME_FORMATTER) + "','" +
							schedule.TuesdayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.TuesdayEndTime.ToString(TIME_FORMATTER) + "','" +
							schedule.WednesdayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.WednesdayEndTime.ToString(TIME_FORMATTER) + "','" +
							schedule.ThursdayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.ThursdayEndTime.ToString(TIME_FORMATTER) + "','" +
							schedule.FridayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.FridayEndTime.ToString(TIME_FORMATTER) + "','" +
							schedule.SaturdayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.SaturdayEndTime.ToString(TIME_FORMATTER) + "','" +
							schedule.SundayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.SundayEndTime.ToString(TIME_FORMATTER) + "','" +
                            schedule.DayOfWeek.ToString() + "'," + singleSlot + ");";
                        }
                        else
                        {
                            sSQLInsert = "INSERT INTO Schedule (SkdId, Name, EntId, Description," +
                                "MondayStartTime,MondayEndTime,TuesdayStartTime,TuesdayEndTime,WednesdayStartTime," +
                                "WednesdayEndTime,ThursdayStartTime,ThursdayEndTime,FridayStartTime,FridayEndTime," +
                                "SaturdayStartTime,SaturdayEndTime,SundayStartTime,SundayEndTime,DayOfWeek,SingleSlot)" +
                                " VALUES(" +
                                schedule.ScheduleID + ",'" + schedule.Name.Replace("'","''") + "','" + SqlText(schedule.EntID) + "','" + schedule.Description.Replace("'","''") + "','" +
                                schedule.MondayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.MondayEndTime.ToString(TIME_FORMATTER) + "','" +
                                schedule.TuesdayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.TuesdayEndTime.ToString(TIME_FORMATTER) + "','" +
                                schedule.WednesdayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.WednesdayEndTime.ToString(TIME_FORMATTER) + "','" +
                                schedule.ThursdayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.ThursdayEndTime.ToString(TIME_FORMATTER) + "','" +
                                schedule.FridayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.FridayEndTime.ToString(TIME_FORMATTER) + "','" +
                                schedule.SaturdayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.SaturdayEndTime.ToString(TIME_FORMATTER) + "','" +
                                schedule.SundayStartTime.ToString(TIME_FORMATTER) + "','" + schedule.SundayEndTime.ToString(TIME_FORMATTER) + "','" +
                                schedule.DayOfWeek.ToString() + "'," + singleSlot + ");";	
                        }

						break;
                    }

                    // Index 0 is the holiday id and index 1 the schedule id, both inserted as
                    // quoted text through SqlText.
                    case DataType.Schedule_Holiday:
                    {													
                        System.Collections.ArrayList arr = (System.Collections.ArrayList)oRecord;
                        sSQLInsert = "INSERT INTO Holiday_Skd_Relation (HolidayId, SkdId) VALUES('" +
                            SqlText(arr[0]) + "','" + SqlText(arr[1]) + "');";							
						break;
                    }
					
                    // UserGroupID and Authority are appended unquoted as numbers. EntID is quoted
                    // through SqlText, and Name and Description get the N prefix on SQL Server
                    // only.
                    case DataType.UserGroup:
                    {
                        BRATEZA.DataStorage.CUserGroupData userGrp = (BRATEZA.DataStorage.CUserGroupData)oRecord;

                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {
                            sSQLInsert = "INSERT INTO UserGroup (UserGrpId, Name, EntId, Description, Authority) VALUES(" +
                                userGrp.UserGroupID + ",N'" + userGrp.Name.Replace("'","''") + "','" + SqlText(userGrp.EntID) + "', N'" + userGrp.Description.Replace("'","''") + "'," +
                                userGrp.Authority + ");";	
                        }
                        else
                        {
                            sSQLInsert = "INSERT INTO UserGroup (UserGrpId, Name, EntId, Description, Authority) VALUES(" +
                                userGrp.UserGroupID + ",'" + userGrp.Name.Replace("'","''") + "','" + SqlText(userGrp.EntID) + "','" + userGrp.Description.Replace("'","''") + "'," +
                                userGrp.Authority + ");";	
                        }	

						break;
                    }
					
                    // Index 0 is the user group id and index 1 the schedule id, both quoted
                    // through SqlText.
                    case DataType.UserGrp_Skd:
                    {
                        System.Collections.ArrayList arr = (System.Collections.ArrayList)oRecord;
                        sSQLInsert = "INSERT INTO UserGrp_Skd_Relation (UserGrpId, SkdId) VALUES('" +
                            SqlText(arr[0]) + "','" + SqlText(arr[1]) + "');";
						break;
                    }
					
                    // arr is expected to hold five items. Indexes 0 and 1 are numeric ids, 2 and 3
                    // are the panel id and area number as text, and 4 is the enable flag.
                    case DataType.UserGrp_PnlActs:
                    {
                        string enabled = "";
                        System.Collections.ArrayList arr = (System.Collections.ArrayList)oRecord;

						// On "Access" the flag's own text is used, which SqlYesNo passes through
						// when it is Yes, No or a bool word.
						if(BRATEZA.GlobalSettings.CGlobalSettings.GetFolderValue(BRATEZA.GlobalSettings.FolderType.DatabaseType) == "Access")
						{
							enabled = arr[4].ToString();
						}
						else
						{
							// Outside Access, only the exact text "Yes" gives 1. Any other value,
							// including "True" or "1", gives 0.
							if(arr[4].ToString() == "Yes")
								enabled = "1";
							else
								enabled = "0";
						}
						
						// SqlNumber normalizes the two ids so they can be appended unquoted, and
						// SqlYesNo passes Yes, No, 1 or 0 through unchanged. For example, arr = 7,
						// 3, "P1", "2", "Yes" on a non-Access database gives
						// VALUES(7,3,'P1','2',1).
						sSQLInsert = "INSERT INTO UserGrp_PnlActs_Relation (UsergrpPnlAcctsId, UserGrpId, PanelID," +
							" AreaNumber, Enable) VALUES(" +
							SqlNumber(arr[0]) + "," + SqlNumber(arr[1]) + ",'" + SqlText(arr[2]) + "','" + SqlText(arr[3]) +
							"'," + SqlYesNo(enabled) + ");";
						
						break;
                    }
					
                    // Both ids are normalized through SqlNumber and appended unquoted. A
                    // non-numeric value throws before any SQL is built.
                    case DataType.UserGrp_PnlActs_Skd:
                    {
                        System.Collections.ArrayList arr = (System.Collections.ArrayList)oRecord;
						sSQLInsert = "INSERT INTO UserGrp_PnlActs_Skd_Relation (UsergrpPnlAcctsId, SkdId)" +
							" VALUES(" +
							SqlNumber(arr[0]) + "," + SqlNumber(arr[1]) + ");";
						break;
                    }
					
                    // The Temp_ and Update_From_Temp_ cases receive the user group id itself as
                    // oRecord, not a record object.
                    case DataType.Temp_UserGrp_Skd:
                    {
                        // SqlNumber turns the id into a plain numeric literal for the unquoted
                        // WHERE clause; a non-numeric id throws before any statement is built. For
                        // example, oRecord 12 gives "... WHERE UserGrp_Skd_Relation.UserGrpId=
                        // 12".
                        string userGrpId = SqlNumber(oRecord);
						// Copies every UserGrp_Skd_Relation row of the group into Temp_UserGrp_Skd
						// in one statement. Existing Temp rows are not removed here, so a second
						// run for the same group inserts the rows again unless a table constraint
						// rejects them.
						sSQLInsert = "INSERT INTO Temp_UserGrp_Skd ( UserGrpId, SkdId ) " + 
							" SELECT UserGrp_Skd_Relation.UserGrpId, UserGrp_Skd_Relation.SkdId " + 
							" FROM UserGrp_Skd_Relation WHERE UserGrp_Skd_Relation.UserGrpId= " + 
							userGrpId;
                        break;
                    }
					
                    case DataType.Temp_UserGrp_PnlActs:
                    {
                        string userGrpId = SqlNumber(oRecord);
						// Copies all five columns of the group's UserGrp_PnlActs_Relation rows,
						// Enable included, into Temp_UserGrp_PnlActs.
						sSQLInsert = "INSERT INTO Temp_UserGrp_PnlActs ( UsergrpPnlAcctsId, UserGrpId, " +
							"PanelID, AreaNumber, Enable ) " +
							"SELECT UserGrp_PnlActs_Relation.UsergrpPnlAcctsId, "
							+ "UserGrp_PnlActs_Relation.UserGrpId, UserGrp_PnlActs_Relation.PanelID, "
							+ "UserGrp_PnlActs_Relation.AreaNumber, UserGrp_PnlActs_Relation.Enable "
							+ "FROM UserGrp_PnlActs_Relation " + 
							"WHERE UserGrp_PnlActs_Relation.UserGrpId= " + 
                            userGrpId;
						break;
                    }
					
                    case DataType.Temp_UserGrp_PnlActs_Skd:
                    {
                        string userGrpId = SqlNumber(oRecord);
						// The schedule rows are reached through a join on UsergrpPnlAcctsId, and
						// the UserGrpId filter is applied to UserGrp_PnlActs_Relation. Only
						// schedule links whose UsergrpPnlAcctsId belongs to this group are copied.
						sSQLInsert = "INSERT INTO Temp_UserGrp_PnlActs_Skd ( UsergrpPnlAcctsId, SkdId ) " +
							"SELECT UserGrp_PnlActs_Skd_Relation.UsergrpPnlAcctsId, " +
							"UserGrp_PnlActs_Skd_Relation.SkdId FROM UserGrp_PnlActs_Relation " +
							"INNER JOIN UserGrp_PnlActs_Skd_Relation ON UserGrp_PnlActs_Relation.UsergrpPnlAcctsId = " +
							"UserGrp_PnlActs_Skd_Relation.UsergrpPnlAcctsId WHERE UserGrp_PnlActs_Relation.UserGrpId= " + 
							userGrpId;
						break;
                    }
					
                    case DataType.Update_From_Temp_UserGrp_Skd:
                    {
                        string userGrpId = SqlNumber(oRecord);
						// Copies the group's rows from Temp_UserGrp_Skd back into
						// UserGrp_Skd_Relation, the reverse of the Temp_UserGrp_Skd case. Nothing
						// here deletes the relation rows already present.
						sSQLInsert = "INSERT INTO UserGrp_Skd_Relation ( UserGrpId, SkdId ) " +
							"SELECT Temp_UserGrp_Skd.UserGrpId, Temp_UserGrp_Skd.SkdId "
							+ "FROM Temp_UserGrp_Skd "
							+ "WHERE Temp_UserGrp_Skd.UserGrpId =" +
							userGrpId;
						break;
                    }
					
                    case DataType.Update_From_Temp_UserGrp_PnlActs:
                    {
                        string userGrpId = SqlNumber(oRecord);
						// Copies the group's rows from Temp_UserGrp_PnlActs back into
						// UserGrp_PnlActs_Relation, keeping every UsergrpPnlAcctsId as it is in
						// the Temp table.
						sSQLInsert = "INSERT INTO UserGrp_PnlActs_Relation " +
							"( UsergrpPnlAcctsId, UserGrpId, PanelID, AreaNumber, Enable ) " + 
							"SELECT Temp_UserGrp_PnlActs.UsergrpPnlAcctsId, Temp_UserGrp_PnlActs.UserGrpId, " +
							"Temp_UserGrp_PnlActs.PanelID, Temp_UserGrp_PnlActs.AreaNumber, " +
							"Temp_UserGrp_PnlActs.Enable " +
							"FROM Temp_UserGrp_PnlActs WHERE Temp_UserGrp_PnlActs.UserGrpId=" + 
							userGrpId;
						break;
                    }
					
                    case DataType.Update_From_Temp_UserGrp_PnlActs_Skd:
                    {
                        string userGrpId = SqlNumber(oRecord);
						// The group filter comes from Temp_UserGrp_PnlActs through the join.
						// Schedule links are copied back only while that table still holds this
						// group's rows with matching UsergrpPnlAcctsId values.
						sSQLInsert = "INSERT INTO UserGrp_PnlActs_Skd_Relation " +
							"( UsergrpPnlAcctsId, SkdId ) SELECT " +
							"Temp_UserGrp_PnlActs_Skd.UsergrpPnlAcctsId, Temp_UserGrp_PnlActs_Skd.SkdId " +
							"FROM Temp_UserGrp_PnlActs_Skd " +
							"INNER JOIN Temp_UserGrp_PnlActs ON Temp_UserGrp_PnlActs_Skd.UsergrpPnlAcctsId = " +
							"Temp_UserGrp_PnlActs.UsergrpPnlAcctsId WHERE Temp_UserGrp_PnlActs.UserGrpId=" + 
							userGrpId;
						break;
                    }
					
                    // Inserts one row straight into the Temp table, using the same quoted SqlText
                    // form as UserGrp_Skd: group id at index 0, schedule id at index 1.
                    case DataType.Update_Temp_UserGrp_Skd:
                    {
                        System.Collections.ArrayList arr = (System.Collections.ArrayList)oRecord;
						sSQLInsert = "INSERT INTO Temp_UserGrp_Skd (UserGrpId, SkdId) VALUES('" +
							SqlText(arr[0]) + "','" + SqlText(arr[1]) + "');";
						break;
                    }
					
                    case DataType.Update_Temp_UserGrp_PnlActs:
                    {
                        string enabled = "";
                        System.Collections.ArrayList arr = (System.Collections.ArrayList)oRecord;

						// Uses the same enable-flag rule as UserGrp_PnlActs: on "Access" the text
						// of arr[4] is kept, and elsewhere only "Yes" gives 1.
						if(BRATEZA.GlobalSettings.CGlobalSettings.GetFolderValue(BRATEZA.GlobalSettings.FolderType.DatabaseType) == "Access")
						{
							enabled = arr[4].ToString();
						}
						else
						{
							if(arr[4].ToString() == "Yes")
								enabled = "1";
							else
								enabled = "0";
						}

						// Same five-item layout and value forms as UserGrp_PnlActs, but the row
						// goes to Temp_UserGrp_PnlActs instead of the relation table.
						sSQLInsert = 
							"INSERT INTO Temp_UserGrp_PnlActs (UsergrpPnlAcctsId, UserGrpId, PanelID, AreaNumber," +
							"Enable) VALUES(" +
							SqlNumber(arr[0]) + "," + SqlNumber(arr[1]) + ",'" + SqlText(arr[2]) + "','" + SqlText(arr[3]) + "'," +
							SqlYesNo(enabled) + ");";
					
						break;
                    }
					
                    case DataType.Update_Temp_UserGrp_PnlActs_Skd:
                    {
                        System.Collections.ArrayList arr = (System.Collections.ArrayList)oRecord;
			    		// Both ids are numeric literals through SqlNumber, as in
			    		// UserGrp_PnlActs_Skd.
			    		sSQLInsert = "INSERT INTO Temp_UserGrp_PnlActs_Skd (UsergrpPnlAcctsId, SkdId) " +
							"VALUES(" +
							SqlNumber(arr[0]) + "," + SqlNumber(arr[1]) + ");";
						break;
                    }

                    // Datalock is the last of the eight stored-procedure cases on SQL Server.
                    case DataType.Datalock:
                    {
                        BRATEZA.DataStorage.CDatalock dlData = (BRATEZA.DataStorage.CDatalock)oRecord;
						 
                        if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
                        {                           
                            m_oSQLServerCommand = new SqlCommand("NET_InsertDatalock", m_oSQLServerConnection);
                            m_oSQLServerCommand.CommandType = CommandType.StoredProcedure;

                            SqlParameter pnID = m_oSQLServerCommand.Parameters.Add("@dl_datalockid", SqlDbType.Int);
                            pnID.Value = dlData.ID; 

                            SqlParameter pnType = m_oSQLServerCommand.Parameters.Add("@dl_type", SqlDbType.SmallInt);
                            pnType.Value = dlData.Type; 
                            
                            SqlParameter pn_dlvalue = m_oSQLServerCommand.Parameters.Add("@dl_value", SqlDbType.Int);
                            pn_dlvalue.Value = dlData.Value; 
                    
                            SqlParameter pn_name = m_oSQLServerCommand.Parameters.Add("@dl_name", SqlDbType.NVarChar, 25);
                            pn_name.Value = dlData.Name; 
                        }
                        else
                        {
                            // On the text branch all four values are quoted, so ID, Type and Value
                            // reach the database as string literals. Value is bracketed to keep it
                            // from being read as the VALUE keyword. Name must be non-null.
                            sSQLInsert = "INSERT INTO tblDataLock( ID, Type, [Value], Name) VALUES('" +
                                dlData.ID + "','" + dlData.Type + "','" + dlData.Value +
                                "', '" + dlData.Name.Replace("'","''") + "');";
                        }
						
						break;
                    }

                    // Security has no DBTypeSQL test. On SQL Server its text runs through the
                    // shared command's CommandText like the other text cases.
                    case DataType.Security:
                    {
                        BRATEZA.DataStorage.CSecurity secData = (BRATEZA.DataStorage.CSecurity)oRecord;

                        // SecurityID and MinimumLevel are quoted as string literals, and only
                        // SecurityName is quote-doubled.
                        sSQLInsert = "INSERT INTO tSecurity(ID, SettingName, MinLevel) VALUES('" +
                            secData.SecurityID + "','" + secData.SecurityName.Replace("'","''") + "', '" +
                            secData.MinimumLevel +"');";
						
						break;
                    }

                    // History rows write SQL null for any date that was never set.
                    case DataType.History:
                    {
                        BRATEZA.DataStorage.CHistoryData historyData = (BRATEZA.DataStorage.CHistoryData)oRecord;
                        // new DateTime() equals DateTime.MinValue, the default of an unset
                        // DateTime. A date equal to it stays as the bare keyword null; any other
                        // date is quoted with DATE_FORMATTER.
                        DateTime nullDate = new DateTime();
						
                        string eventDT = "null";
                        string createDT = "null";

						if(nullDate != historyData.EventDate)
						{
							eventDT = "'" + historyData.EventDate.ToString(DATE_FORMATTER) + "'";
						}
                                
						if(nullDate != historyData.CreateDate)
						{
							createDT = "'" + historyData.CreateDate.ToString(DATE_FORMATTER) + "'";
						}

						if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL)
						{
							// eventDT and createDT are spliced in without quotes because they
							// already carry them. Details and PanelName get the N prefix on SQL
							// Server, and EventName and AccountNum do not.
							sSQLInsert = "INSERT INTO History( [GUID],  EventID, EventDate, PanelGUID,  " +
								"AccountNum, AreaNum, Details, CreateDate, EventName, PanelName) VALUES('" +
								SqlText(historyData.HistoryID) + "','" + SqlText(historyData.EventID) + "', " + eventDT + ", '" +
								SqlText(historyData.PanelGUID) + "', '" + historyData.AccountNum.Replace("'","''") + "', '" +
								SqlText(historyData.AreaNum) + "',N'" + historyData.Details.Replace("'","''") + "', " + createDT + ", '" +
								historyData.EventName.Replace("'","''") + "',N'" + historyData.PanelName.Replace("'","''") + "');";
						}
						else
						{
							sSQLInsert = "INSERT INTO History( [GUID],  EventID, EventDate, PanelGUID,  " +
								"AccountNum, AreaNum, Details, CreateDate, EventName, PanelName) VALUES('" +
                                SqlText(historyData.HistoryID) + "','" + SqlText(historyData.EventID) + "', " + eventDT + ", '" +
								SqlText(historyData.PanelGUID) + "', '" + historyData.AccountNum.Replace("'","''") + "', '" +
								SqlText(historyData.AreaNum) + "','" + historyData.Details.Replace("'","''") + "', " + createDT + ", '" +
								historyData.EventName.Replace("'","''") + "', '" + historyData.PanelName.Replace("'","''") + "');";
						}
						
                        break;
                    }
					
                    case DataType.UOM_PanelSettings:
                    {
                        // All three values go through SqlText and are quoted, ActionMask included,
                        // on both database types.
                        BRATEZA.DataStorage.CUOMData uomData = (BRATEZA.DataStorage.CUOMData)oRecord;

						sSQLInsert = "INSERT INTO UOM_PnlSettings([GUID],ActionMask,PanelID)VALUES('" +
							SqlText(uomData.GUID) + "','" +
							SqlText(uomData.ActionMask) + "','" +
							SqlText(uomData.PanelID) + "');";
						break;
                    }
                }

                // Audit statements are checked first, so they skip both other paths whatever
                // DBTypeSQL says.
                if(bAuditLog == true)
                {
                    ExecuteNonQueryAuditLog(sSQLInsert);
                }
                else if(BRATEZA.GlobalSettings.CGlobalSettings.DBTypeSQL == false)
                {
                    // On the non-SQL-Server path every case built text, so ExecuteNonQuery
                    // receives sSQLInsert, and no stored-procedure command was created.
                    ExecuteNonQuery(sSQLInsert);
                }
                else 
                {
                    // These eight types are exactly the cases that built a stored-procedure
                    // command above, and for them the command must run unchanged. Every other type
                    // overwrites the shared command's text and switches it to CommandType.Text. A
                    // new stored-procedure case must be added to this list, or its command would
                    // be replaced by the empty sSQLInsert.
                    if((eDataType != DataType.Activity)&&
                        (eDataType != DataType.TimeWindow)&&
                        (eDataType != DataType.Account)&&
                        (eDataType != DataType.SystemNotes)&&
                        (eDataType != DataType.Operator)&&
                        (eDataType != DataType.AccountWorkList)&&
                        (eDataType != DataType.PnlActs)&&
                        (eDataType != DataType.Datalock))
                    {
                        // This reuses the command left in m_oSQLServerCommand by earlier calls, so
                        // the field must already hold a command; only its text and type are
                        // replaced here.
                        m_oSQLServerCommand.CommandText = sSQLInsert;
                        m_oSQLServerCommand.CommandType = CommandType.Text;
                    }

                    // Only the Closed state triggers Open. The connection stays open afterwards,
                    // so later calls find it ready.
                    if(m_oSQLServerCommand.Connection.State == System.Data.ConnectionState.Closed)
                    {
                        m_oSQLServerCommand.Connection.Open();
                    }
                
                    // Runs either the stored procedure or the text statement, whichever the field
                    // now holds. The affected-row count is not used.
                    m_oSQLServerCommand.ExecuteNonQuery();
                }
            }
            catch(Exception e)
            {				
                // The exception is reported through the CErrorLog singleton and not rethrown.
                // InsertRecord returns normally whether or not a row was inserted.
                CErrorLog.GetInstance().ShowMessage(e);
            }
		}

        /// <summary>
        /// Converts any value with Convert.ToString, which gives an empty string for null, and
        /// doubles single quotes so the result can sit between quotes in a SQL literal. Callers
        /// supply the surrounding quotes themselves: it's becomes it''s.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Parses through decimal with the invariant culture and prints it back the same way, so
        /// the result uses a period decimal separator on any machine. For example, 12 gives "12",
        /// 2.5m gives "2.5", and null gives "0". Text that does not parse as a number throws
        /// FormatException.
        /// </summary>
        private static string SqlNumber(object value)
        {
            return Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps values already in a boolean literal form: exactly Yes or No, or anything
        /// bool.TryParse accepts, such as true or False. Anything else is sent through SqlNumber,
        /// so "1" stays "1" and unparsable text throws into InsertRecord's catch.
        /// </summary>
        private static string SqlYesNo(string value)
        {
            bool flag;
            if (value == "Yes" || value == "No" || bool.TryParse(value, out flag))
            {
                return value;
            }
            return SqlNumber(value);
        }
	}
}
