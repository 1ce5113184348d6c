/*
 * Integration tests that drive CDatabaseManager's GetRecord, SetRecord, GetDataTable,
 * CheckDuplicateRecord and DeleteRecord against a database set up through CTestDatabase. Each test
 * seeds rows with CTestDatabase.Insert or raw SQL through CTestDatabase.Run, reads them back
 * through the manager, changes them, then deletes them. Effects are confirmed with direct SQL
 * through Scalar, Query or the Count helper. Across every table shown, CheckDuplicateRecord is
 * expected to return false while a matching record exists and true once it is gone, so each delete
 * is checked that way. Each test makes its own keys, mostly fresh GUIDs or fixed IDs, and removes
 * its rows as it goes.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using BRATEZA.DataBaseManager;
using BRATEZA.DataStorage;
using BRATEZA.ExceptionHandler;
using Xunit;

namespace BRATEZA.Tests
{
    /// <summary>
    /// One test for each data task: a round trip through the calls the task makes,
    /// reading back what the database holds.
    /// </summary>
    public class CDataJobTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so this initializer runs once per test
        /// method.
        /// </summary>
        private readonly CDatabaseManager m_oDatabase = CTestDatabase.Get();

        /// <summary>
        /// Fills only the fields the operator tests read back, with a fresh GUID so repeated
        /// inserts never collide on the key.
        /// </summary>
        internal static COperatorData NewOperator(string sUserName)
        {
            COperatorData oOperator = COperatorData.Create();
            oOperator.GUID = CTestDatabase.NewGuid();
            oOperator.Name = "Name of " + sUserName;
            oOperator.UserName = sUserName;
            // The password holds an apostrophe and a space, so the round trip also covers a quote
            // inside SQL text and an encoded value that must come back unchanged.
            oOperator.Password = "pa'ss " + sUserName;
            oOperator.CreateDate = DateTime.Now;
            oOperator.LastModified = DateTime.Now;
            return oOperator;
        }

        /// <summary>
        /// Returns an unsaved account with its own GUID and a separate fresh WorkListGUID. The same
        /// object is passed to Insert both as Account and as AccountWorkList, which links the panel
        /// row to its work list row.
        /// </summary>
        internal static CAccountData NewAccount(string sName, string sCategory)
        {
            CAccountData oAccount = CAccountData.Create();
            oAccount.GUID = CTestDatabase.NewGuid();
            oAccount.WorkListGUID = CTestDatabase.NewGuid();
            oAccount.Name = sName;
            oAccount.Category = sCategory;
            oAccount.AccountID = "A-" + sName;
            // Panel type 19 is the value the panel type, modem string and UOM lookups later filter
            // on, so accounts made here show up in those queries.
            oAccount.PanelType = 19;
            oAccount.CreateDate = DateTime.Now;
            oAccount.LastModified = DateTime.Now;
            oAccount.WorkListProcessDate = DateTime.Now;
            return oAccount;
        }

        /// <summary>
        /// The manager's key and condition arguments are ArrayLists; this wraps any mix of ints and
        /// strings in call order, so the position of each value is what the manager reads.
        /// </summary>
        private static ArrayList List(params object[] aoValues)
        {
            return new ArrayList(aoValues);
        }

        /// <summary>
        /// Counts rows straight through SQL, bypassing the manager, so a delete is checked against
        /// what the table really holds. The where text is pasted in as given.
        /// </summary>
        private static int Count(string sTable, string sWhere)
        {
            return Convert.ToInt32(CTestDatabase.Scalar("SELECT Count(*) FROM " + sTable + " WHERE " + sWhere));
        }

        /// <summary>
        /// Turns one column of every row into strings, in row order, so assertions can compare a
        /// plain string array whatever the column's database type. Numeric keys therefore come back
        /// as "19" or "50".
        /// </summary>
        private static string[] Column(DataTable oTable, string sColumn)
        {
            return oTable.Rows.Cast<DataRow>().Select(oRow => Convert.ToString(oRow[sColumn])).ToArray();
        }

        /// <summary>
        /// Operator round trip. It inserts, checks the stored password form, loads by GUID and by
        /// user name, updates, lists, and then deletes twice, once through the restore path and
        /// once by GUID.
        /// </summary>
        [Fact]
        public void Operators()
        {
            COperatorData oOperator = NewOperator("op1");
            CTestDatabase.Insert(DataType.Operator, oOperator);
            // The raw column must differ from the plain password, while GetRecord below must
            // return the plain text. So the value is changed on write and changed back on read.
            Assert.NotEqual("pa'ss op1", CTestDatabase.Scalar("SELECT [Password] FROM Operator WHERE UserName = 'op1'"));

            COperatorData oLoaded = (COperatorData)m_oDatabase.GetRecord(DataType.Operator, oOperator.GUID);
            Assert.Equal("pa'ss op1", oLoaded.Password);
            oLoaded.Phone = "555-0101";
            // SetRecord returns a count, and one is expected for a single-row update.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Operator, oLoaded));
            // Loading by user name after the update must return both the new phone and the decoded
            // password, so this path uses the same decoding as the GUID path.
            COperatorData oByName = (COperatorData)m_oDatabase.GetRecord(DataType.OperatorName, "op1");
            Assert.Equal("555-0101", oByName.Phone);
            Assert.Equal("pa'ss op1", oByName.Password);
            // An empty condition with ConditionType.List asks for the unfiltered list.
            Assert.Contains("op1", Column(m_oDatabase.GetDataTable(TableType.Operator, ConditionType.List, ""), "UserName"));
            // False here means the name is taken. The restore table check on the next line is
            // expected to report the same name as taken.
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.Operator, "op1"));
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.RestoreOperatorData, "op1"));

            // This delete takes its user name at the ninth position of the list, after eight
            // leading values. Afterwards the name counts as free again in the operator table.
            m_oDatabase.DeleteRecord(DataType.RestoreOperatorData, List(0, 1, 2, 3, 4, 5, 6, 7, "op1"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Operator, "op1"));
            // The original object is inserted again, so the GUID delete below has a row to remove.
            // GetRecord on a missing GUID is expected to throw NoRecordException, not return null.
            CTestDatabase.Insert(DataType.Operator, oOperator);
            m_oDatabase.DeleteRecord(DataType.Operator, List(oOperator.GUID));
            Assert.Throws<NoRecordException>(() => m_oDatabase.GetRecord(DataType.Operator, oOperator.GUID));
        }

        [Fact]
        public void OperatorLinks()
        {
            // The operator GUID is fresh and no operator row is inserted, so this link is the only
            // one under it. That lets the key query expect exactly one row.
            string sOperator = CTestDatabase.NewGuid();
            CLinksData oLink = CLinksData.Create();
            oLink.GUID = CTestDatabase.NewGuid();
            oLink.OperatorGUID = sOperator;
            oLink.Caption = "Manual";
            oLink.Key = "F1";
            CTestDatabase.Insert(DataType.Links, oLink);

            // A link is addressed by caption plus operator GUID, not by its own GUID. The loaded
            // GUID proves the pair finds the inserted row.
            CLinksData oLoaded = (CLinksData)m_oDatabase.GetRecord(DataType.Links, List("Manual", sOperator));
            Assert.Equal(oLink.GUID, oLoaded.GUID);
            oLoaded.Key = "F2";
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Links, oLoaded));
            // ConditionType.Key with the operator GUID lists that operator's links; only the
            // updated key F2 may come back.
            Assert.Equal(new[] { "F2" }, Column(m_oDatabase.GetDataTable(TableType.Links, ConditionType.Key, sOperator), "Key"));
            m_oDatabase.DeleteRecord(DataType.Links, List("Manual", sOperator));
            // DeleteRecord uses the same caption and operator pair as GetRecord, and the list for
            // that operator must then be empty.
            Assert.Equal(0, m_oDatabase.GetDataTable(TableType.Links, ConditionType.Key, sOperator).Rows.Count);
        }

        /// <summary>
        /// The window starts at 22:00 and ends at 06:00 on the same calendar day, so it spans
        /// midnight.
        /// </summary>
        internal static CTimeWindowData NewTimeWindow(string sName, int iType, int iDayOfWeek)
        {
            CTimeWindowData oWindow = CTimeWindowData.Create();
            oWindow.GUID = CTestDatabase.NewGuid();
            oWindow.WindowName = sName;
            oWindow.Description = "Calls of " + sName;
            oWindow.StartTime = DateTime.Today.AddHours(22);
            oWindow.EndTime = DateTime.Today.AddHours(6);
            oWindow.Type = iType;
            oWindow.Status = 1;
            oWindow.DayOfWeek = iDayOfWeek;
            return oWindow;
        }

        /// <summary>
        /// Time window round trip, followed by the work list operations that take a window GUID and
        /// act on accounts assigned to that window.
        /// </summary>
        [Fact]
        public void TimeWindowsAndWorkList()
        {
            CTimeWindowData oWindow = NewTimeWindow("tw1", 0, 0);
            CTestDatabase.Insert(DataType.TimeWindow, oWindow);
            CTimeWindowData oLoaded = (CTimeWindowData)m_oDatabase.GetRecord(DataType.TimeWindow, oWindow.GUID);
            Assert.Equal("Calls of tw1", oLoaded.Description);
            // Only the time of day is compared, so the stored date part does not affect the check.
            Assert.Equal(new TimeSpan(22, 0, 0), oLoaded.StartTime.TimeOfDay);
            Assert.Equal(new TimeSpan(6, 0, 0), oLoaded.EndTime.TimeOfDay);
            oLoaded.WindowName = "tw1b";
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.TimeWindow, oLoaded));
            // The list query exposes the window's GUID in a column named KeyValue.
            Assert.Contains(oWindow.GUID, Column(m_oDatabase.GetDataTable(TableType.TimeWindow, ConditionType.List, ""), "KeyValue"));
            // The duplicate check goes by window name, so the renamed tw1b counts as taken.
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.TimeWindow, "tw1b"));
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.RestoreTimeWindow, "tw1b"));

            // Assigning the window GUID and a nonzero unattended status gives the work list calls
            // below an account to find and a status they can reset.
            CAccountData oAccount = NewAccount("twpanel", "U");
            oAccount.TimeWindowAssignment = oWindow.GUID;
            oAccount.UnattendedStatus = 2;
            CTestDatabase.Insert(DataType.Account, oAccount);
            CTestDatabase.Insert(DataType.AccountWorkList, oAccount);
            // Seed rows for the work actions delete and the alert reset below; the alert row
            // starts with Alert set to Yes.
            CTestDatabase.Run(null, "INSERT INTO WorkActions (WorkGUID) VALUES ('" + oAccount.WorkListGUID + "')");
            CTestDatabase.Run(null, "INSERT INTO WorkListAlert (Alert) VALUES (Yes)");
            // Looking up the work list by window GUID must find exactly the one account assigned
            // above.
            Assert.Equal(1, m_oDatabase.GetDataTable(TableType.WorkList, ConditionType.Key, oWindow.GUID).Rows.Count);
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.WorkList, oAccount.WorkListGUID));

            // Passing the loaded window sets the account's work list ProcessDate to today at
            // 22:00, the window's start time.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.WorkListEdit, oLoaded));
            Assert.Equal(DateTime.Today.AddHours(22), CTestDatabase.Scalar("SELECT ProcessDate FROM WorkList WHERE PanelGUID = '" + oAccount.GUID + "'"));
            // Keyed by window GUID, this resets UnattendedStatus on the assigned panel from 2 to
            // 0.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.UnAttendedStatus, oWindow.GUID));
            Assert.Equal(0, CTestDatabase.Scalar("SELECT UnattendedStatus FROM Panel WHERE GUID = '" + oAccount.GUID + "'"));
            // The alert reset takes null and may touch more than one row, so only at least one is
            // required; the seeded row must end with Alert false.
            Assert.True(m_oDatabase.SetRecord(DataType.WorkListAlert, null) >= 1);
            Assert.Equal(false, CTestDatabase.Scalar("SELECT Alert FROM WorkListAlert"));
            // Keyed by window GUID, this clears the work list's TimeWindowGUID to an empty string,
            // not null.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.WorkList, oWindow.GUID));
            Assert.Equal("", CTestDatabase.Scalar("SELECT TimeWindowGUID FROM WorkList WHERE PanelGUID = '" + oAccount.GUID + "'"));

            // Work actions are deleted by the work list GUID.
            m_oDatabase.DeleteRecord(DataType.WorkActions, List(oAccount.WorkListGUID));
            Assert.Equal(0, Count("WorkActions", "WorkGUID = '" + oAccount.WorkListGUID + "'"));
            // The restore path deletes the work list row by its own GUID. The row is then inserted
            // again so the next delete has a row to remove.
            m_oDatabase.DeleteRecord(DataType.RestoreWorkList, List(oAccount.WorkListGUID));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.WorkList, oAccount.WorkListGUID));
            CTestDatabase.Insert(DataType.AccountWorkList, oAccount);
            // This delete takes the account (panel) GUID, not the work list GUID, and still frees
            // the work list GUID.
            m_oDatabase.DeleteRecord(DataType.WorkList, List(oAccount.GUID));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.WorkList, oAccount.WorkListGUID));
            // The restore delete reads the window name from the third position; the first two
            // entries are left empty.
            m_oDatabase.DeleteRecord(DataType.RestoreTimeWindowData, List("", "", "tw1b"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.TimeWindow, "tw1b"));
            // oWindow still carries the name tw1, because the rename was made on the loaded copy.
            // After the GUID delete, tw1 is the name expected to be free.
            CTestDatabase.Insert(DataType.TimeWindow, oWindow);
            m_oDatabase.DeleteRecord(DataType.TimeWindow, List(oWindow.GUID));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.TimeWindow, "tw1"));
            m_oDatabase.DeleteRecord(DataType.Account, List(oAccount.GUID));
        }

        /// <summary>
        /// Account and template round trip. It covers the filtered account lists, notes, area
        /// accounts, phone lookups, panel type lookups and the modem strings query.
        /// </summary>
        [Fact]
        public void PanelAccountsAndTemplates()
        {
            // Two modem types share panel type 19 through DetectString below, but only modem 1 is
            // flagged Yes in ModemSearch. The ModemStrings query at the end expects a single row.
            CTestDatabase.Run(null, "INSERT INTO ModemSearch (ID, Name, List) VALUES (1, 'Modem A', Yes)");
            CTestDatabase.Run(null, "INSERT INTO ModemSearch (ID, Name, List) VALUES (2, 'Modem B', No)");
            CTestDatabase.Run(null, "INSERT INTO CommonStrings (ID, InitString, ResetString) VALUES (5, 'ATZ', 'ATH')");
            // Both detect rows point their init and reset strings at CommonStrings ID 5, so ATZ is
            // the only init string that can come back.
            CTestDatabase.Run(null, "INSERT INTO DetectString (ModemType, InitString, ResetString, PanelType) VALUES (1, 5, 5, 19)");
            CTestDatabase.Run(null, "INSERT INTO DetectString (ModemType, InitString, ResetString, PanelType) VALUES (2, 5, 5, 19)");
            CAccountData oAccount = NewAccount("pan1", "U");
            oAccount.PifDataFile = "pan1.pif";
            CAccountData oTemplate = NewAccount("tmpl1", "T");
            CTestDatabase.Insert(DataType.Account, oAccount);
            CTestDatabase.Insert(DataType.Account, oTemplate);
            CTestDatabase.Insert(DataType.AccountWorkList, oAccount);
            CPnlAcctsData oPnlActs = CPnlAcctsData.Create();
            oPnlActs.PanelGUID = oAccount.GUID;
            oPnlActs.AccountID = "1234";
            oPnlActs.AreaNumber = 1;
            CTestDatabase.Insert(DataType.PnlActs, oPnlActs);
            CSystemNotesData oNotes = CSystemNotesData.Create();
            oNotes.PanelGUID = oAccount.GUID;
            oNotes.NoteTypeID = 2;
            oNotes.Memo = "gate code";
            CTestDatabase.Insert(DataType.SystemNotes, oNotes);
            CTestDatabase.Run(null, "INSERT INTO PhoneNumbers (PanelGUID, PhoneNumber) VALUES ('" + oAccount.GUID + "', '555-0199')");

            // The account is read back with the WorkListGUID set by the separate AccountWorkList
            // insert.
            CAccountData oLoaded = (CAccountData)m_oDatabase.GetRecord(DataType.Account, oAccount.GUID);
            Assert.Equal("pan1", oLoaded.Name);
            Assert.Equal(oAccount.WorkListGUID, oLoaded.WorkListGUID);
            // LastSend was never set, so it must load as the default DateTime.
            Assert.Equal(new DateTime(), oLoaded.LastSend);
            // Looking up by name plus category returns a lighter CPanelSelectedFieldsData, not a
            // full CAccountData.
            CPanelSelectedFieldsData oByName = (CPanelSelectedFieldsData)m_oDatabase.GetRecord(DataType.PanelByName, List("pan1", "U"));
            Assert.Equal(oAccount.GUID, oByName.GUID);
            Assert.Equal("1234", ((CPnlAcctsData)m_oDatabase.GetRecord(DataType.PnlActs, oAccount.GUID)).AccountID);
            // System notes are keyed by panel GUID plus note type ID.
            Assert.Equal("gate code", ((CSystemNotesData)m_oDatabase.GetRecord(DataType.SystemNotes, List(oAccount.GUID, 2))).Memo);

            oLoaded.Description = "front door";
            // The new LastSend includes seconds, and the reload below must return it exactly.
            oLoaded.LastSend = new DateTime(2026, 1, 2, 3, 4, 5);
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Account, oLoaded));
            Assert.Equal(oLoaded.LastSend, ((CAccountData)m_oDatabase.GetRecord(DataType.Account, oAccount.GUID)).LastSend);
            oLoaded.WorkListPriority = 3;
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.AccountWorkList, oLoaded));
            oNotes.Memo = "new code";
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.SystemNotes, oNotes));

            // The panel account list must show the description saved just above.
            Assert.Contains("front door", Column(m_oDatabase.GetDataTable(TableType.PanelAccount, ConditionType.List, ""), "Description"));
            // For TableType.Account the key is the panel type as text, and the template tmpl1 has
            // type 19.
            Assert.Contains("tmpl1", Column(m_oDatabase.GetDataTable(TableType.Account, ConditionType.Key, "19"), "Name"));
            // This filter is appended as extra SQL, so it begins with a space and AND and
            // qualifies the column with its table.
            Assert.Equal(new[] { "1234" }, Column(m_oDatabase.GetDataTable(TableType.PanelAccountFilter, ConditionType.List, " AND Panel.Name = 'pan1'"), "AccountID"));
            Assert.Equal(new[] { "tmpl1" }, Column(m_oDatabase.GetDataTable(TableType.NewAccount_ExistingInformation, ConditionType.Key, "T"), "Name"));
            // For these two lookups the key already carries its comparison operator and quoted
            // value. Each one must map back to the single panel pan1.
            Assert.Equal(new[] { "pan1" }, Column(m_oDatabase.GetDataTable(TableType.PnlActs, ConditionType.Key, "= '1234'"), "Name"));
            Assert.Equal(new[] { "pan1" }, Column(m_oDatabase.GetDataTable(TableType.PhoneNumbers, ConditionType.Key, "= '555-0199'"), "Name"));
            Assert.Contains("new code", Column(m_oDatabase.GetDataTable(TableType.PanelNotes, ConditionType.Key, "2"), "Memo"));
            // A memo of digits with a leading zero must come back as the same text, with no
            // numeric conversion.
            oNotes.Memo = "0042";
            m_oDatabase.SetRecord(DataType.SystemNotes, oNotes);
            Assert.Equal("0042", ((CSystemNotesData)m_oDatabase.GetRecord(DataType.SystemNotes, List(oAccount.GUID, 2))).Memo);
            // The panel type rows read in the next lines are not created in this method. The
            // assertions rely on the database already holding type 19 with the name and source
            // checked here.
            Assert.Equal(new[] { "Alpha 100" }, Column(m_oDatabase.GetDataTable(TableType.FamilyPanels, ConditionType.Key, "= 7"), "Name"));
            Assert.Equal(new[] { "src" }, Column(m_oDatabase.GetDataTable(TableType.PanelType, ConditionType.Key, "19"), "PanelSource"));
            Assert.Equal(new[] { "19" }, Column(m_oDatabase.GetDataTable(TableType.PanelType_TypeID, ConditionType.Key, "Alpha 100"), "PanelTypeID"));
            Assert.Equal(new[] { "Alpha 100" }, Column(m_oDatabase.GetDataTable(TableType.PanelFilter_PanelType, ConditionType.List, ""), "Name"));
            // RAMIIPanelType takes a list of an int and a name part; this pair must resolve to
            // type 19 alone.
            Assert.Equal(new[] { "19" }, Column(m_oDatabase.GetDataTable(TableType.RAMIIPanelType, ConditionType.List, List(4, "Alpha")), "PanelTypeID"));
            Assert.Contains("pan1.pif", Column(m_oDatabase.GetDataTable(TableType.UOM_PanelSettings, ConditionType.List, List(19)), "PIFDataFile"));
            // Unique_Records takes a column name and a record kind. Panel names give only pan1,
            // and template panel types give only the name of type 19.
            Assert.Equal(new[] { "pan1" }, Column(m_oDatabase.GetDataTable(TableType.Unique_Records, ConditionType.List, List("Name", "Panel")), "Name"));
            Assert.Equal(new[] { "Alpha 100" }, Column(m_oDatabase.GetDataTable(TableType.Unique_Records, ConditionType.List, List("PanelType", "Template")), "Name"));
            // The single row follows from the ModemSearch flags seeded at the start.
            Assert.Equal(new[] { "ATZ" }, Column(m_oDatabase.GetDataTable(TableType.ModemStrings, ConditionType.Key, "19"), "InitString"));

            // Category decides the scope: pan1 is taken among panel accounts but free among
            // templates. AllAccounts sees the template tmpl1 as taken.
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.PanelAccount, "pan1"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.TemplateAccount, "pan1"));
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.AllAccounts, "tmpl1"));
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.PanelType, 4));

            // Deleting by panel GUID plus note type removes the note. It is then inserted again so
            // the whole-panel notes delete below has something to remove.
            m_oDatabase.DeleteRecord(DataType.SystemNotes, List(oAccount.GUID, 2));
            Assert.Equal(0, Count("PanelNotes", "PanelGUID = '" + oAccount.GUID + "'"));
            CTestDatabase.Insert(DataType.SystemNotes, oNotes);
            m_oDatabase.DeleteRecord(DataType.PanelNotes, List(oAccount.GUID));
            Assert.Equal(0, Count("PanelNotes", "PanelGUID = '" + oAccount.GUID + "'"));
            m_oDatabase.DeleteRecord(DataType.PnlActs, List(oAccount.GUID));
            Assert.Equal(0, Count("tPnlActs", "PanelGUID = '" + oAccount.GUID + "'"));
            // Templates and panels are deleted by name through separate data types, and each name
            // must be free in AllAccounts afterwards.
            m_oDatabase.DeleteRecord(DataType.TemplateByName, List("tmpl1"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.AllAccounts, "tmpl1"));
            m_oDatabase.DeleteRecord(DataType.PanelByName, List("pan1"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.AllAccounts, "pan1"));
            // The account is inserted again so the GUID delete below has a row to remove;
            // afterwards the name must still be free.
            CTestDatabase.Insert(DataType.Account, oAccount);
            m_oDatabase.DeleteRecord(DataType.Account, List(oAccount.GUID));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.AllAccounts, "pan1"));
        }

        /// <summary>
        /// History round trip, with three delete paths: by history ID, through the restore path,
        /// and by a view condition matched through the event group table.
        /// </summary>
        [Fact]
        public void PanelHistory()
        {
            // Maps event 501 to group 3. The view delete at the end selects entries by that group.
            CTestDatabase.Run(null, "INSERT INTO tblHistoryGroupEvents (EventID, GroupID) VALUES (501, 3)");
            CHistoryData oHistory = CHistoryData.Create();
            oHistory.HistoryID = CTestDatabase.NewGuid();
            oHistory.EventID = 501;
            oHistory.EventDate = new DateTime(2026, 12, 1, 8, 30, 0);
            oHistory.CreateDate = DateTime.Now;
            oHistory.AccountNum = "H-77";
            oHistory.EventName = "Door open";
            oHistory.PanelName = "histpanel";
            CTestDatabase.Insert(DataType.History, oHistory);

            CHistoryData oLoaded = (CHistoryData)m_oDatabase.GetRecord(DataType.History, oHistory.HistoryID);
            Assert.Equal("Door open", oLoaded.EventName);
            Assert.Equal(oHistory.EventDate, oLoaded.EventDate);
            // The History list condition is passed with its leading space and WHERE, while the
            // Historys list below takes it without the leading space; both must match only this
            // entry.
            Assert.Equal(new[] { oHistory.HistoryID }, Column(m_oDatabase.GetDataTable(TableType.History, ConditionType.List, " WHERE AccountNum = 'H-77'"), "KeyValue"));
            Assert.Equal(new[] { "Door open" }, Column(m_oDatabase.GetDataTable(TableType.Historys, ConditionType.List, "WHERE AccountNum = 'H-77'"), "EventName"));
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.History, oHistory.HistoryID));

            // After each delete the entry is inserted again, so every delete path starts with the
            // same single row.
            m_oDatabase.DeleteRecord(DataType.History, List(oHistory.HistoryID));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.History, oHistory.HistoryID));
            CTestDatabase.Insert(DataType.History, oHistory);
            m_oDatabase.DeleteRecord(DataType.RestoreHistoryData, List(oHistory.HistoryID));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.History, oHistory.HistoryID));
            CTestDatabase.Insert(DataType.History, oHistory);
            // The closing parenthesis in the condition means it is placed inside a bracketed
            // subquery; the group 3 match removes the event 501 entry.
            m_oDatabase.DeleteRecord(DataType.HistoryView, List(" WHERE GroupID = 3)"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.History, oHistory.HistoryID));
        }

        /// <summary>
        /// Activity type 11 is linked to category 2 by the seed row in ActivityLog, which the view
        /// delete there relies on.
        /// </summary>
        internal static CActivityData NewActivity(DateTime dCreateDate)
        {
            CActivityData oActivity = CActivityData.Create();
            oActivity.GUID = CTestDatabase.NewGuid();
            oActivity.CreateDate = dCreateDate;
            oActivity.ActivityTypeID = 11;
            oActivity.Category = "Login";
            oActivity.Group = "Operators";
            oActivity.Details = "logged in";
            oActivity.AccountNum = "ACT-1";
            return oActivity;
        }

        [Fact]
        public void ActivityLog()
        {
            // The log size row starts at 500, which the first read below expects.
            CTestDatabase.Run(null, "INSERT INTO ActivityTypes (ID, CategoryID, Status) VALUES (11, 2, 1)");
            CTestDatabase.Run(null, "INSERT INTO tblActivityLogSize (ActivityLogSize) VALUES (500)");
            CActivityData oActivity = NewActivity(new DateTime(2026, 12, 24, 9, 0, 0));
            CTestDatabase.Insert(DataType.Activity, oActivity);

            Assert.Equal("logged in", ((CActivityData)m_oDatabase.GetRecord(DataType.Activity, oActivity.GUID)).Details);
            Assert.Equal(new[] { oActivity.GUID }, Column(m_oDatabase.GetDataTable(TableType.Activity, ConditionType.List, " WHERE AccountNum = 'ACT-1'"), "KeyValue"));
            // The single-row query with key 1 must return exactly one row.
            Assert.Equal(1, m_oDatabase.GetDataTable(TableType.Activity_GetSingleRow, ConditionType.Key, "1").Rows.Count);
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.Activity, oActivity.GUID));
            CActivityType oType = new CActivityType();
            oType.ActivityTypeID = 11;
            oType.Status = 0;
            // The activity type update is addressed by ActivityTypeID and writes Status into
            // ActivityTypes.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.ActivityType, oType));
            Assert.Equal(0, CTestDatabase.Scalar("SELECT Status FROM ActivityTypes WHERE ID = 11"));
            Assert.Equal(500, ((CActivityLogSize)m_oDatabase.GetRecord(DataType.tblActivityLogSize, "")).ActivityLogSize);
            // The log size is set by passing the plain int, not a data object, and is read back as
            // 1000.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.tblActivityLogSize, 1000));
            Assert.Equal(1000, ((CActivityLogSize)m_oDatabase.GetRecord(DataType.tblActivityLogSize, "")).ActivityLogSize);

            // Each delete path is tried on a freshly inserted copy of the same entry, and each
            // must leave the GUID free.
            m_oDatabase.DeleteRecord(DataType.Activity, List(oActivity.GUID));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Activity, oActivity.GUID));
            CTestDatabase.Insert(DataType.Activity, oActivity);
            m_oDatabase.DeleteRecord(DataType.RestoreActivityData, List(oActivity.GUID));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Activity, oActivity.GUID));
            CTestDatabase.Insert(DataType.Activity, oActivity);
            // As with the history view, the condition ends with a closing parenthesis that
            // completes a subquery; category 2 comes from the activity type seed.
            m_oDatabase.DeleteRecord(DataType.ActivityView, List(" WHERE CategoryID = 2)"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Activity, oActivity.GUID));
            CTestDatabase.Insert(DataType.Activity, oActivity);
            // The second list item is a cutoff date as text, later than the entry's creation date,
            // so the entry counts as old and is removed.
            m_oDatabase.DeleteRecord(DataType.ActivityOldEntries, List("", "12/31/2026"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Activity, oActivity.GUID));
        }

        /// <summary>
        /// Enterprise 9 with one user, user group, schedule and holiday. It covers loads, updates,
        /// per-enterprise lists, scoped duplicate checks, assigning an account, and deletes.
        /// </summary>
        [Fact]
        public void EnterprisesUsersGroupsSchedulesAndHolidays()
        {
            CEnterpriseData oEnterprise = CEnterpriseData.Create();
            oEnterprise.EntID = 9;
            oEnterprise.Name = "Acme";
            CTestDatabase.Insert(DataType.Enterprise, oEnterprise);
            CUserData oUser = CUserData.Create();
            oUser.UserID = 5;
            oUser.EntID = 9;
            oUser.Name = "guard";
            oUser.PassCode = "1234";
            CTestDatabase.Insert(DataType.User, oUser);
            CUserGroupData oGroup = CUserGroupData.Create();
            oGroup.UserGroupID = 3;
            oGroup.EntID = 9;
            oGroup.Name = "night shift";
            oGroup.Authority = 2;
            CTestDatabase.Insert(DataType.UserGroup, oGroup);
            CScheduleData oSchedule = CScheduleData.Create();
            oSchedule.ScheduleID = 4;
            oSchedule.EntID = 9;
            oSchedule.Name = "weekdays";
            oSchedule.MondayStartTime = DateTime.Today.AddHours(8);
            oSchedule.SingleSlot = true;
            CTestDatabase.Insert(DataType.Schedule, oSchedule);
            CHolidayData oHoliday = CHolidayData.Create();
            oHoliday.HolidayID = 2;
            oHoliday.EntID = 9;
            oHoliday.Name = "New Year";
            oHoliday.Date = new DateTime(2027, 1, 1);
            oHoliday.YearlyRecursion = true;
            CTestDatabase.Insert(DataType.Holiday, oHoliday);
            // Links holiday 2 to schedule 4; the Schedule_Holiday list below looks it up by
            // schedule ID 4.
            CTestDatabase.Insert(DataType.Schedule_Holiday, List(2, 4));

            Assert.Equal("Acme", ((CEnterpriseData)m_oDatabase.GetRecord(DataType.Enterprise, 9)).Name);
            // Enterprise and schedule are loaded by a plain ID, but user, user group and holiday
            // take a WHERE clause as the key.
            Assert.Equal("1234", ((CUserData)m_oDatabase.GetRecord(DataType.User, "WHERE UserId = 5")).PassCode);
            Assert.Equal(2, ((CUserGroupData)m_oDatabase.GetRecord(DataType.UserGroup, "WHERE UserGrpId = 3")).Authority);
            Assert.Equal("night shift", ((CUserGroupData)m_oDatabase.GetRecord(DataType.User_UserGrp, "WHERE UserGrpId = 3")).Name);
            CScheduleData oLoadedSchedule = (CScheduleData)m_oDatabase.GetRecord(DataType.Schedule, 4);
            // The Monday start is compared by time of day only, and SingleSlot must keep its
            // boolean value.
            Assert.Equal(new TimeSpan(8, 0, 0), oLoadedSchedule.MondayStartTime.TimeOfDay);
            Assert.True(oLoadedSchedule.SingleSlot);
            CHolidayData oLoadedHoliday = (CHolidayData)m_oDatabase.GetRecord(DataType.Holiday, "WHERE HolidayId = 2");
            Assert.Equal(new DateTime(2027, 1, 1), oLoadedHoliday.Date);
            Assert.True(oLoadedHoliday.YearlyRecursion);

            oEnterprise.Description = "head office";
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Enterprise, oEnterprise));
            oUser.Description = "gate";
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.User, oUser));
            oGroup.Authority = 4;
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.UserGroup, oGroup));
            oLoadedSchedule.SingleSlot = false;
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Schedule, oLoadedSchedule));
            Assert.False(((CScheduleData)m_oDatabase.GetRecord(DataType.Schedule, 4)).SingleSlot);
            oLoadedHoliday.YearlyRecursion = false;
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Holiday, oLoadedHoliday));
            Assert.False(((CHolidayData)m_oDatabase.GetRecord(DataType.Holiday, "WHERE HolidayId = 2")).YearlyRecursion);

            // Each per-enterprise list takes the enterprise ID as text. The updated description
            // must show through EnterpriseSelection.
            Assert.Contains("Acme", Column(m_oDatabase.GetDataTable(TableType.Enterprise, ConditionType.List, ""), "Name"));
            Assert.Equal(new[] { "head office" }, Column(m_oDatabase.GetDataTable(TableType.EnterpriseSelection, ConditionType.Key, "9"), "Description"));
            Assert.Equal(new[] { "guard" }, Column(m_oDatabase.GetDataTable(TableType.EnterpriseUsers, ConditionType.Key, "9"), "Name"));
            Assert.Equal(new[] { "night shift" }, Column(m_oDatabase.GetDataTable(TableType.EnterpriseUserGroups, ConditionType.Key, "9"), "Name"));
            Assert.Equal(new[] { "weekdays" }, Column(m_oDatabase.GetDataTable(TableType.EnterpriseSchedules, ConditionType.Key, "9"), "Name"));
            Assert.Equal(new[] { "New Year" }, Column(m_oDatabase.GetDataTable(TableType.EnterpriseHolidays, ConditionType.Key, "9"), "Name"));
            // For Holiday the condition string carries its own FROM and WHERE text.
            Assert.Equal(new[] { "New Year" }, Column(m_oDatabase.GetDataTable(TableType.Holiday, ConditionType.List, "FROM Holiday WHERE EntId = 9"), "Name"));
            Assert.Equal(new[] { "New Year" }, Column(m_oDatabase.GetDataTable(TableType.Schedule_Holiday, ConditionType.Key, "4"), "Name"));
            // Each of the four tables is checked in the same two ways, so one loop covers them.
            foreach (TableType eTable in new[] { TableType.User, TableType.UserGroup, TableType.Schedule, TableType.Holiday })
            {
                // The nested conditional picks the name inserted for that table. With enterprise 9
                // it must count as taken, and an unused name with the same enterprise must count
                // as free.
                Assert.False(m_oDatabase.CheckDuplicateRecord(eTable, List(eTable == TableType.User ? "guard" : eTable == TableType.UserGroup ? "night shift" : eTable == TableType.Schedule ? "weekdays" : "New Year", 9)));
                Assert.True(m_oDatabase.CheckDuplicateRecord(eTable, List("unused", 9)));
            }
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.Enterprise, "Acme"));

            // The account is inserted before EntID is set, so only the SetRecord call below writes
            // the enterprise link.
            CAccountData oAccount = NewAccount("entpanel", "U");
            CTestDatabase.Insert(DataType.Account, oAccount);
            oAccount.EntID = 9;
            // EnterpriseAccounts can be loaded by a WHERE clause on Panel.EntId and listed by
            // enterprise ID.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.EnterpriseAccounts, oAccount));
            Assert.Equal("entpanel", ((CAccountData)m_oDatabase.GetRecord(DataType.EnterpriseAccounts, "WHERE Panel.EntId = 9")).Name);
            Assert.Equal(new[] { "entpanel" }, Column(m_oDatabase.GetDataTable(TableType.EnterpriseAccounts, ConditionType.Key, "9"), "Name"));
            Assert.Equal(new[] { "19" }, Column(m_oDatabase.GetDataTable(TableType.EnterpriseAccountsAll, ConditionType.Key, "9"), "PanelType"));
            // Once an account is assigned, the test expects Acme to drop out of the plain
            // enterprise list.
            Assert.DoesNotContain("Acme", Column(m_oDatabase.GetDataTable(TableType.Enterprise, ConditionType.List, ""), "Name"));
            m_oDatabase.DeleteRecord(DataType.Account, List(oAccount.GUID));

            // The schedule-holiday link is removed first, then holiday, schedule, group, user and
            // enterprise, each by its own ID.
            m_oDatabase.DeleteRecord(DataType.Schedule_Holiday, List(4));
            m_oDatabase.DeleteRecord(DataType.Holiday, List(2));
            m_oDatabase.DeleteRecord(DataType.Schedule, List(4));
            m_oDatabase.DeleteRecord(DataType.UserGroup, List(3));
            m_oDatabase.DeleteRecord(DataType.User, List(5));
            m_oDatabase.DeleteRecord(DataType.Enterprise, List(9));
            // The sum is zero only if all six tables are empty for these keys, so a single
            // leftover row fails the test.
            Assert.Equal(0, Count("Holiday_Skd_Relation", "SkdId = 4") + Count("Holiday", "EntId = 9") + Count("Schedule", "EntId = 9")
                + Count("UserGroup", "EntId = 9") + Count("Users", "EntId = 9") + Count("Enterprise", "EntId = 9"));
            // The enterprise is inserted again so the delete by name has a row to remove.
            CTestDatabase.Insert(DataType.Enterprise, oEnterprise);
            m_oDatabase.DeleteRecord(DataType.EnterpriseByName, List("Acme"));
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Enterprise, "Acme"));
        }

        /// <summary>
        /// Access control relations for group 30 in enterprise 31. The links are copied into temp
        /// tables, edited there, copied back, and then taken apart step by step.
        /// </summary>
        [Fact]
        public void AccessControlLinksAndEditCopies()
        {
            CUserGroupData oGroup = CUserGroupData.Create();
            oGroup.UserGroupID = 30;
            oGroup.EntID = 31;
            oGroup.Name = "group30";
            CTestDatabase.Insert(DataType.UserGroup, oGroup);
            CScheduleData oSchedule = CScheduleData.Create();
            oSchedule.ScheduleID = 40;
            oSchedule.EntID = 31;
            oSchedule.Name = "s40";
            CTestDatabase.Insert(DataType.Schedule, oSchedule);
            CAccountData oAccount = NewAccount("acpanel", "U");
            oAccount.EntID = 31;
            CTestDatabase.Insert(DataType.Account, oAccount);
            string sPanel = oAccount.GUID;

            // The list order is group ID then user ID here, and holiday then schedule for
            // Schedule_Holiday. Group-to-schedule and panel-link-to-schedule lists put the group
            // or link first.
            CTestDatabase.Insert(DataType.User_UserGrp, List(30, 50));
            CTestDatabase.Insert(DataType.Schedule_Holiday, List(60, 40));
            CTestDatabase.Insert(DataType.UserGrp_Skd, List(30, 40));
            // A panel link list holds link ID, group, panel GUID, area number and an enable flag.
            // Link 70 is area 1 enabled, and link 71 is area 2 disabled.
            CTestDatabase.Insert(DataType.UserGrp_PnlActs, List(70, 30, sPanel, 1, "Yes"));
            CTestDatabase.Insert(DataType.UserGrp_PnlActs, List(71, 30, sPanel, 2, "No"));
            CTestDatabase.Insert(DataType.UserGrp_PnlActs_Skd, List(70, 40));
            // These lookups take enterprise 31 plus group 30, so the relations are read within the
            // enterprise.
            Assert.Equal(new[] { "50" }, Column(m_oDatabase.GetDataTable(TableType.UserGrp_User, ConditionType.List, List(31, 30)), "UserId"));
            // For these list queries the condition string supplies the selected column and the
            // FROM clause itself.
            Assert.Equal(new[] { "30" }, Column(m_oDatabase.GetDataTable(TableType.User_UserGrp, ConditionType.List, "UserGrpId FROM Users_UserGrp_Relation WHERE UserId = 50"), "UserGrpId"));
            Assert.Equal(new[] { "40" }, Column(m_oDatabase.GetDataTable(TableType.UserGrp_Schedule, ConditionType.List, List(31, 30)), "SkdId"));
            // Looking up by enterprise, panel and area 1 finds link 70. Link 70 joins to schedule
            // 40, whose name is expected in the next line.
            Assert.Equal(new[] { "70" }, Column(m_oDatabase.GetDataTable(TableType.Area_UserGrp, ConditionType.List, List(31, sPanel, 1)), "UsergrpPnlAcctsId"));
            Assert.Equal(new[] { "s40" }, Column(m_oDatabase.GetDataTable(TableType.Area_Schedule, ConditionType.Key, "70"), "Name"));
            Assert.Equal(new[] { "40" }, Column(m_oDatabase.GetDataTable(TableType.UserGrp_Skd, ConditionType.List, "SkdId FROM UserGrp_Skd_Relation WHERE UserGrpId = 30"), "SkdId"));
            Assert.Equal(new[] { "8" }, Column(m_oDatabase.GetDataTable(TableType.NoOfAreas, ConditionType.List, List("acpanel", 31)), "NoOfAreas"));
            Assert.Equal(new[] { sPanel }, Column(m_oDatabase.GetDataTable(TableType.PanelID, ConditionType.List, List("acpanel", 31)), "GUID"));
            Assert.Equal(new[] { "group30" }, Column(m_oDatabase.GetDataTable(TableType.UserGrp_PnlActs, ConditionType.List, List(sPanel, 1)), "Name"));
            // Both area links of the panel count here, so two rows are expected.
            Assert.Equal(2, m_oDatabase.GetDataTable(TableType.AreaCount_For_Panel, ConditionType.Key, sPanel).Rows.Count);
            // Only area 1, whose link was inserted with Yes, is expected back, even though the
            // panel has two links.
            Assert.Equal(new[] { "1" }, Column(m_oDatabase.GetDataTable(TableType.AreaCount_For_UserGroup, ConditionType.List, List(sPanel, "")), "AreaNumber"));

            // Copies group 30's schedule links, panel links and link schedules into the temp
            // tables, and the next checks read the copies.
            CTestDatabase.Insert(DataType.Temp_UserGrp_Skd, 30);
            CTestDatabase.Insert(DataType.Temp_UserGrp_PnlActs, 30);
            CTestDatabase.Insert(DataType.Temp_UserGrp_PnlActs_Skd, 30);
            Assert.Equal(new[] { "70" }, Column(m_oDatabase.GetDataTable(TableType.Temp_UserGrp_PnlActs_Skd, ConditionType.List, "UsergrpPnlAcctsId FROM Temp_UserGrp_PnlActs_Skd WHERE SkdId = 40"), "UsergrpPnlAcctsId"));
            // One schedule link (40) plus two panel links (70 and 71) gives 3.
            Assert.Equal(3, Count("Temp_UserGrp_Skd", "UserGrpId = 30") + Count("Temp_UserGrp_PnlActs", "UserGrpId = 30"));
            // Adds schedule 41, link 72 for area 3, and a link from 72 to 41 in the temp tables
            // only.
            CTestDatabase.Insert(DataType.Update_Temp_UserGrp_Skd, List(30, 41));
            CTestDatabase.Insert(DataType.Update_Temp_UserGrp_PnlActs, List(72, 30, sPanel, 3, "Yes"));
            CTestDatabase.Insert(DataType.Update_Temp_UserGrp_PnlActs_Skd, List(72, 41));
            // Sets the temp copy of link 71 to enabled; the live relation keeps No until the
            // copy-back.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Update_Temp_UserGrp_PnlActs, List(71, "Yes")));
            Assert.Equal(true, CTestDatabase.Scalar("SELECT Enable FROM Temp_UserGrp_PnlActs WHERE UsergrpPnlAcctsId = 71"));

            // These deletes clear the live relations for group 30. The next line expects all three
            // live tables to be empty for this group and link.
            m_oDatabase.DeleteRecord(DataType.Delete_UserGrp_PnlActs_Skd_For_UserGrp, List(30));
            m_oDatabase.DeleteRecord(DataType.Delete_UserGrp_PnlActs_For_UserGrp, List(30));
            m_oDatabase.DeleteRecord(DataType.UserGrp_PnlActs_Skd, List(70, 40));
            Assert.Equal(0, Count("UserGrp_Skd_Relation", "UserGrpId = 30") + Count("UserGrp_PnlActs_Relation", "UserGrpId = 30") + Count("UserGrp_PnlActs_Skd_Relation", "UsergrpPnlAcctsId = 70"));
            // Copying back from the temp tables gives 2 schedule links (40 and 41), 3 panel links
            // (70, 71 and 72) and 2 link schedules (70-40 and 72-41), which the next assertion
            // expects.
            CTestDatabase.Insert(DataType.Update_From_Temp_UserGrp_Skd, 30);
            CTestDatabase.Insert(DataType.Update_From_Temp_UserGrp_PnlActs, 30);
            CTestDatabase.Insert(DataType.Update_From_Temp_UserGrp_PnlActs_Skd, 30);
            Assert.Equal(new[] { 2, 3, 2 }, new[] { Count("UserGrp_Skd_Relation", "UserGrpId = 30"), Count("UserGrp_PnlActs_Relation", "UserGrpId = 30"), Count("UserGrp_PnlActs_Skd_Relation", "SkdId IN (40, 41)") });

            // Removing 72-41 leaves only 70-40 in the temp link schedules. The group-and-schedule
            // delete then clears that last one.
            m_oDatabase.DeleteRecord(DataType.Update_Temp_UserGrp_PnlActs_Skd, List(72, 41));
            Assert.Equal(1, Count("Temp_UserGrp_PnlActs_Skd", "SkdId IN (40, 41)"));
            m_oDatabase.DeleteRecord(DataType.Delete_Temp_UserGrp_PnlActs_Skd_For_UserGrp_And_Skd, List(30, 40));
            Assert.Equal(0, Count("Temp_UserGrp_PnlActs_Skd", "SkdId = 40"));
            // Removing schedule 41 leaves only 40 in the temp schedule links for group 30; the
            // group delete then empties them.
            m_oDatabase.DeleteRecord(DataType.Update_Temp_UserGrp_Skd, List(30, 41));
            Assert.Equal(1, Count("Temp_UserGrp_Skd", "UserGrpId = 30"));
            m_oDatabase.DeleteRecord(DataType.Temp_UserGrp_Skd, List(30));
            Assert.Equal(0, Count("Temp_UserGrp_Skd", "UserGrpId = 30"));
            // Removing link 72 leaves 70 and 71; the group delete then empties the temp panel
            // links.
            m_oDatabase.DeleteRecord(DataType.Update_Temp_UserGrp_PnlActs, List(72));
            Assert.Equal(2, Count("Temp_UserGrp_PnlActs", "UserGrpId = 30"));
            m_oDatabase.DeleteRecord(DataType.Delete_Temp_UserGrp_PnlActs_For_UserGrp, List(30));
            Assert.Equal(0, Count("Temp_UserGrp_PnlActs", "UserGrpId = 30"));

            // The live tables still hold the copied-back rows. Removing schedule 40 leaves 41, and
            // removing link 72 leaves 70 and 71.
            m_oDatabase.DeleteRecord(DataType.UserGrp_Skd, List(30, 40));
            Assert.Equal(1, Count("UserGrp_Skd_Relation", "UserGrpId = 30"));
            m_oDatabase.DeleteRecord(DataType.UserGrp_PnlActs, List(72));
            Assert.Equal(2, Count("UserGrp_PnlActs_Relation", "UserGrpId = 30"));
            // Deleting by panel GUID removes every remaining panel link of group 30 on that panel.
            m_oDatabase.DeleteRecord(DataType.UserGrp_PnlActs_Delete_For_Panel, List(sPanel));
            Assert.Equal(0, Count("UserGrp_PnlActs_Relation", "UserGrpId = 30"));
            // User links are removed by user ID here. User 51 is added and then removed by group
            // ID, so both delete keys are covered.
            m_oDatabase.DeleteRecord(DataType.User_UserGrp, List(50));
            CTestDatabase.Insert(DataType.User_UserGrp, List(30, 51));
            m_oDatabase.DeleteRecord(DataType.UserGrp_User, List(30));
            m_oDatabase.DeleteRecord(DataType.Schedule_Holiday, List(40));
            Assert.Equal(0, Count("Users_UserGrp_Relation", "UserGrpId = 30") + Count("Holiday_Skd_Relation", "SkdId = 40"));
            m_oDatabase.DeleteRecord(DataType.Account, List(sPanel));
        }

        /// <summary>
        /// Single-table settings (security levels, data locks, encryption key, lottery, modem
        /// strings, UOM settings, time adjustment, version), each written through SetRecord and
        /// checked directly.
        /// </summary>
        [Fact]
        public void SystemSettings()
        {
            CSecurity oSecurity = new CSecurity();
            oSecurity.SecurityID = 1;
            oSecurity.SecurityName = "Delete panels";
            oSecurity.MinimumLevel = 3;
            // MinimumLevel is stored in the MinLevel column, which the check below reads.
            CTestDatabase.Insert(DataType.Security, oSecurity);
            oSecurity.MinimumLevel = 5;
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Security, oSecurity));
            Assert.Equal(5, CTestDatabase.Scalar("SELECT MinLevel FROM tSecurity WHERE ID = 1"));
            m_oDatabase.DeleteRecord(DataType.Security, List(1));
            Assert.Equal(0, Count("tSecurity", "ID = 1"));

            CDatalock oDatalock = new CDatalock();
            oDatalock.ID = 2;
            oDatalock.Type = 1;
            oDatalock.Value = 77;
            oDatalock.Name = "lock";
            CTestDatabase.Insert(DataType.Datalock, oDatalock);
            oDatalock.Value = 88;
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Datalock, oDatalock));
            Assert.Equal(88, CTestDatabase.Scalar("SELECT [Value] FROM tblDataLock WHERE ID = 2"));
            m_oDatabase.DeleteRecord(DataType.Datalock, List(2));
            Assert.Equal(0, Count("tblDataLock", "ID = 2"));

            // The key row is seeded with raw SQL. SetRecord then overwrites name and value for ID
            // 1 and must report one row.
            CTestDatabase.Run(null, "INSERT INTO tblEncryptionKey (ID, Name, [Value]) VALUES (1, 'old', 'v1')");
            CEncryptionData oKey = new CEncryptionData();
            oKey.ID = 1;
            oKey.Name = "new";
            oKey.Value = "v2";
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.EncryptionData, oKey));
            Assert.Equal("v2", CTestDatabase.Scalar("SELECT [Value] FROM tblEncryptionKey WHERE ID = 1"));
            // The seeded row gives the update something to change. Afterwards a row with operator
            // 5 and holiday 18 is expected.
            CTestDatabase.Run(null, "INSERT INTO tblLottery (OperatorID, HolidayID) VALUES (0, 0)");
            CLottery oLottery = new CLottery();
            oLottery.OperatorID = 5;
            oLottery.HolidayID = 18;
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.Lottery, oLottery));
            Assert.Equal(18, CTestDatabase.Scalar("SELECT HolidayID FROM tblLottery WHERE OperatorID = 5"));
            // Modem strings live in a separate Local.mdb file. Run and Query take that file name
            // here, while null selects the main database.
            CTestDatabase.Run("Local.mdb", "INSERT INTO ModemStrings (ID, InitString, ResetString) VALUES (19, 'a', 'b')");
            CPanelModemData oModem = new CPanelModemData();
            oModem.PanelTypeID = 19;
            oModem.InitString = "AT&F";
            oModem.ResetString = "ATZ";
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.PanelModemData, oModem));
            // The init string is read from Local.mdb, so the panel modem update must write to that
            // file.
            Assert.Equal("AT&F", CTestDatabase.Query("Local.mdb", "SELECT InitString FROM ModemStrings WHERE ID = 19").Rows[0][0]);

            CUOMData oUOM = CUOMData.Create();
            oUOM.GUID = CTestDatabase.NewGuid();
            oUOM.ActionMask = 3;
            oUOM.PanelID = 19;
            CTestDatabase.Insert(DataType.UOM_PanelSettings, oUOM);
            CUOMData oLoaded = (CUOMData)m_oDatabase.GetRecord(DataType.UOM_PanelSettings, oUOM.GUID);
            Assert.Equal(3, oLoaded.ActionMask);
            oLoaded.ActionMask = 7;
            // SetRecord with UOM_PanelSettings and with UOM_PanelSettingsAll each report one row
            // here; the reload must show the second value, 9.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.UOM_PanelSettings, oLoaded));
            oLoaded.ActionMask = 9;
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.UOM_PanelSettingsAll, oLoaded));
            Assert.Equal(9, ((CUOMData)m_oDatabase.GetRecord(DataType.UOM_PanelSettings, oUOM.GUID)).ActionMask);
            m_oDatabase.DeleteRecord(DataType.UOM_PanelSettings, List(oUOM.GUID));
            Assert.Equal(0, Count("UOM_PnlSettings", "PanelID = 19"));

            // This account gives the time adjustment update a panel row to change.
            CAccountData oAccount = NewAccount("uompanel", "U");
            CTestDatabase.Insert(DataType.Account, oAccount);
            // The adjustment is written as the string "-5" under the current user's registry key
            // before the call; the update reads nothing else from the test.
            using (Microsoft.Win32.RegistryKey oRegistry = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\BRATEZA\UOM"))
            {
                oRegistry.SetValue("PanelTimeAdjustment", "-5");
            }
            // The update takes null and applies to every panel, so only at least one row is
            // required; this panel's ZoneOffset must become -5.
            Assert.True(m_oDatabase.SetRecord(DataType.UOM_PanelTimeAdjustments, null) >= 1);
            Assert.Equal(-5, CTestDatabase.Scalar("SELECT ZoneOffset FROM Panel WHERE GUID = '" + oAccount.GUID + "'"));
            m_oDatabase.DeleteRecord(DataType.Account, List(oAccount.GUID));

            // The version is read through GetRecord with an empty key, so it comes from the one
            // row seeded here.
            CTestDatabase.Run(null, "INSERT INTO tblVersion (Version) VALUES ('4.2')");
            Assert.Equal("4.2", ((CVersionData)m_oDatabase.GetRecord(DataType.tblVersion, "")).Version);
        }
    }
}
