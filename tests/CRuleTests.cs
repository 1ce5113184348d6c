/*
 * Tests CDatabaseManager rules against the test database. Each test inserts its own rows through
 * CTestDatabase, checks how the manager reads, compares, deletes or updates them, and removes what
 * it added. In these tests CheckDuplicateRecord answers true when no row matches the value and
 * false when one exists.
 */
using System;
using System.Collections;
using System.Data;
using BRATEZA.DataBaseManager;
using BRATEZA.DataStorage;
using BRATEZA.ExceptionHandler;
using Xunit;

namespace BRATEZA.Tests
{
    /// <summary>
    /// The rules and branches the data jobs rest on.
    /// </summary>
    public class CRuleTests
    {
        /// <summary>
        /// xunit builds a new instance for each test, so this runs before every test.
        /// </summary>
        private readonly CDatabaseManager m_oDatabase = CTestDatabase.Get();

        [Fact]
        public void DuplicateCheckDoublesTheQuoteOfAName()
        {
            // True here: the name is not yet in the table.
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Enterprise, "O'Brien"));
            CEnterpriseData oEnterprise = CEnterpriseData.Create();
            oEnterprise.EntID = 77;
            oEnterprise.Name = "O'Brien";
            CTestDatabase.Insert(DataType.Enterprise, oEnterprise);
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.Enterprise, "O'Brien"));
            // A name that differs by a single letter is still free, so the match is on the whole
            // name.
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Enterprise, "O'Brian"));
            m_oDatabase.DeleteRecord(DataType.EnterpriseByName, new ArrayList { "O'Brien" });
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Enterprise, "O'Brien"));
            CTestDatabase.Insert(DataType.Operator, CDataJobTests.NewOperator("casey"));
            // "Casey" finds "casey", so the operator-name check ignores case.
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.Operator, "Casey"));
        }

        [Fact]
        public void GetRecordThrowsNoRecordWhenNothingMatchesAndDBChangeFailedWhenTheQueryFails()
        {
            Assert.Throws<NoRecordException>(() => m_oDatabase.GetRecord(DataType.Operator, CTestDatabase.NewGuid()));
            // The condition text goes into the query as written; an unknown column makes the query
            // fail, and the cause is kept as InnerException.
            DBChangeFailedException oFailed = Assert.Throws<DBChangeFailedException>(() => m_oDatabase.GetRecord(DataType.User, "WHERE NoSuchColumn = 1"));
            Assert.NotNull(oFailed.InnerException);
            // The condition is appended after the key value, so the extra clause reaches the SQL
            // and breaks it.
            Assert.Throws<DBChangeFailedException>(() => m_oDatabase.GetDataTable(TableType.EnterpriseUsers, ConditionType.Key, "1 AND NoSuchColumn = 1"));
        }

        [Fact]
        public void ActivityDatesCompareAndSortAsDatesAcrossAYearEnd()
        {
            // Emptying the table first means the single-row query can only pick between the two
            // rows below.
            CTestDatabase.Run(null, "DELETE FROM Activity");
            // The newer row goes in first, and the two dates straddle a year end. Compared as
            // month-first text, "01.02.2027" sorts before "12.30.2026", so only a real date
            // comparison picks the 2026 row as the oldest.
            CActivityData oNewYear = CDataJobTests.NewActivity(new DateTime(2027, 1, 2, 10, 0, 0));
            CActivityData oOldYear = CDataJobTests.NewActivity(new DateTime(2026, 12, 30, 10, 0, 0));
            CTestDatabase.Insert(DataType.Activity, oNewYear);
            CTestDatabase.Insert(DataType.Activity, oOldYear);

            DataTable oOldest = m_oDatabase.GetDataTable(TableType.Activity_GetSingleRow, ConditionType.Key, "1");
            Assert.Equal(oOldYear.CreateDate, oOldest.Rows[0]["CreateDate"]);
            // Rows older than 12.31.2026 go: the 30 December row is removed and the 2 January row
            // stays.
            m_oDatabase.DeleteRecord(DataType.ActivityOldEntries, new ArrayList { "", "12.31.2026" });
            Assert.True(m_oDatabase.CheckDuplicateRecord(TableType.Activity, oOldYear.GUID));
            Assert.False(m_oDatabase.CheckDuplicateRecord(TableType.Activity, oNewYear.GUID));
            m_oDatabase.DeleteRecord(DataType.Activity, new ArrayList { oNewYear.GUID });
        }

        [Fact]
        public void BuiltinOperatorIsStoredAsYesAndOtherwiseNo()
        {
            COperatorData oBuiltin = CDataJobTests.NewOperator("builtin1");
            oBuiltin.Builtin = true;
            COperatorData oOther = CDataJobTests.NewOperator("builtin2");
            CTestDatabase.Insert(DataType.Operator, oBuiltin);
            CTestDatabase.Insert(DataType.Operator, oOther);
            // The flag is read back after the round trip, so it has to come back as stored.
            Assert.True(((COperatorData)m_oDatabase.GetRecord(DataType.Operator, oBuiltin.GUID)).Builtin);
            Assert.False(((COperatorData)m_oDatabase.GetRecord(DataType.Operator, oOther.GUID)).Builtin);
            m_oDatabase.DeleteRecord(DataType.Operator, new ArrayList { oBuiltin.GUID });
            m_oDatabase.DeleteRecord(DataType.Operator, new ArrayList { oOther.GUID });
        }

        [Fact]
        public void SetRecordAnswersTheRowsItChanged()
        {
            // This operator was never inserted, so the update changes zero rows.
            Assert.Equal(0, m_oDatabase.SetRecord(DataType.Operator, CDataJobTests.NewOperator("nobody")));
        }

        [Fact]
        public void WeeklyWindowProcessesOnItsDayOfWeek()
        {
            // Three days ahead, so that weekday's next date is dDay itself and not today.
            DateTime dDay = DateTime.Today.AddDays(3);
            CTimeWindowData oWindow = CDataJobTests.NewTimeWindow("weekly", 1, (int)dDay.DayOfWeek);
            CAccountData oAccount = CDataJobTests.NewAccount("weeklypanel", "U");
            oAccount.TimeWindowAssignment = oWindow.GUID;
            CTestDatabase.Insert(DataType.AccountWorkList, oAccount);

            // The one work-list row of the account assigned to this window is updated.
            Assert.Equal(1, m_oDatabase.SetRecord(DataType.WorkListEdit, oWindow));
            // The expected process time is dDay at 22:00.
            Assert.Equal(dDay.AddHours(22), CTestDatabase.Scalar("SELECT ProcessDate FROM WorkList WHERE PanelGUID = '" + oAccount.GUID + "'"));
            m_oDatabase.DeleteRecord(DataType.WorkList, new ArrayList { oAccount.GUID });
        }
    }
}
