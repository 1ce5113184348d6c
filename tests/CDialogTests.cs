/*
 * Tests for the comment and error dialogs. Each test gives WhenShown a call that opens a dialog
 * and an action to run on it. WhenShown queues both onto one background STA thread, so every
 * window lives on that thread, and re-throws any failure on the test's own thread. The helpers
 * reach private controls by reflection and press buttons through PerformClick. Tests that log an
 * error put a fresh GUID into the message, so LogRow can then find the single tblLog row that the
 * dialog wrote.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BRATEZA.DataBaseManager;
using BRATEZA.DataStorage;
using BRATEZA.GlobalSettings;
using Xunit;

namespace BRATEZA.Tests
{
    /// <summary>
    /// Drives the real comment and error dialogs (run under Xvfb): a timer started before a dialog
    /// opens finds it among the open forms, types into it and clicks its buttons; then reads back
    /// what the error dialog wrote to tblLog of the audit-log database.
    /// </summary>
    public class CDialogTests
    {
        /// <summary>
        /// Work items for the window thread, run strictly one after another, so tests that open
        /// windows never overlap even when xunit runs them in parallel.
        /// </summary>
        private static readonly BlockingCollection<Action> sm_oUiWork = new BlockingCollection<Action>();
        /// <summary>
        /// Started by the static initializer on first use of the class; WhenShown compares against
        /// it to tell whether it already runs on the window thread.
        /// </summary>
        private static readonly Thread sm_oUiThread = StartUiThread();

        /// <summary>
        /// One thread owns every window, as in the program, whichever thread xunit runs a test on.
        /// </summary>
        private static Thread StartUiThread()
        {
            Thread oThread = new Thread(() =>
            {
                // Blocks while the queue is empty; the collection is never completed, so the loop
                // lasts for the whole process, and IsBackground lets the process exit anyway.
                foreach (Action oWork in sm_oUiWork.GetConsumingEnumerable())
                {
                    // Items queued by WhenShown catch their own exceptions, so a failing test does
                    // not end this loop for the tests after it.
                    oWork();
                }
            });
            oThread.IsBackground = true;
            // Windows Forms dialogs need a single-threaded apartment, and it has to be set before
            // Start.
            oThread.SetApartmentState(ApartmentState.STA);
            oThread.Start();
            return oThread;
        }

        /// <summary>
        /// Runs oShow, which opens a dialog, on the window thread; when a form of type T shows, does
        /// oAction to it once. Fails if none showed, if oAction failed, if it showed again, or if it
        /// was still open 10 s after oAction (then it is closed, so a broken dialog cannot hang the run).
        /// </summary>
        private static void WhenShown<T>(Action<T> oAction, Action oShow) where T : Form
        {
            // A test thread queues the whole call and blocks until it has run. A nested call, such
            // as Answer opening the comment dialog from inside an action, is already on the window
            // thread and runs directly, so it does not wait on its own busy thread.
            if (Thread.CurrentThread != sm_oUiThread)
            {
                Exception oThrown = null;
                using (ManualResetEventSlim oDone = new ManualResetEventSlim())
                {
                    sm_oUiWork.Add(() =>
                    {
                        try { WhenShown(oAction, oShow); } catch (Exception e) { oThrown = e; }
                        oDone.Set();
                    });
                    oDone.Wait();
                }
                if (oThrown != null)
                {
                    // Re-throws on the test thread and keeps the original stack trace.
                    ExceptionDispatchInfo.Capture(oThrown).Throw();
                }
                return;
            }
            int iShown = 0;
            T oOpen = null;
            // MaxValue means there is no deadline until a form of type T has first been seen.
            DateTime dDeadline = DateTime.MaxValue;
            Exception oError = null;
            using (System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer())
            {
                // Ticks arrive only while the thread pumps messages, that is, inside the modal
                // loop that oShow enters, so polling every 100 ms costs nothing outside a dialog.
                oTimer.Interval = 100;
                oTimer.Tick += (oSender, oArgs) =>
                {
                    // Only visible forms count. During a nested comment dialog, the outer error
                    // dialog's timer keeps ticking, still finds its own form, and leaves it alone.
                    T oForm = Application.OpenForms.OfType<T>().FirstOrDefault(o => o.Visible);
                    // Fires only for the form already handled that is still visible more than 10 s
                    // after it was first seen. Closing it lets oShow return instead of hanging the
                    // run.
                    if (oForm != null && oForm == oOpen && DateTime.Now > dDeadline)
                    {
                        oError = oError ?? new Exception(typeof(T).Name + " did not close");
                        oForm.Close();
                    }
                    // Setting oOpen back to null once no form is visible means the same instance
                    // shown again later counts as a new showing.
                    if (oForm == null || oForm == oOpen)
                    {
                        oOpen = oForm;
                        return;
                    }
                    oOpen = oForm;
                    dDeadline = DateTime.Now.AddSeconds(10);
                    // Post-increment: the first sighting sees 0 and goes on to act; any later
                    // sighting of a new showing is reported as an error.
                    if (iShown++ > 0)
                    {
                        oError = oError ?? new Exception(typeof(T).Name + " was shown again");
                        oForm.Close();
                        return;
                    }
                    // The timer is stopped because oAction may open a nested modal dialog whose
                    // message loop would otherwise re-enter this handler. Restarting it afterwards
                    // keeps watching for a re-show or the deadline.
                    oTimer.Stop();
                    // Closing the form on failure ends the modal loop in oShow, so the error can
                    // surface.
                    try { oAction(oForm); } catch (Exception e) { oError = e; oForm.Close(); }
                    oTimer.Start();
                };
                oTimer.Start();
                // Returns only once the dialog's modal loop ends; the timer is disposed right
                // after.
                oShow();
            }
            // This assertion runs on the window thread; the queued wrapper catches it and
            // WhenShown re-throws it to the test.
            Assert.True(iShown > 0, typeof(T).Name + " was not shown");
            if (oError != null)
            {
                ExceptionDispatchInfo.Capture(oError).Throw();
            }
        }

        private static TControl Get<TControl>(Form oForm, string sField)
        {
            // Reads a private instance field of the form by its name; a wrong name makes GetField
            // return null and the call throw.
            return (TControl)oForm.GetType().GetField(sField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oForm);
        }

        private static void Click(Form oForm, string sButton)
        {
            Get<Button>(oForm, sButton).PerformClick();
        }

        /// <summary>
        /// Answers the shown error dialog: types sComment through Comments unless it is null, then OK.
        /// </summary>
        private static void Answer(CErrorLog oDialog, string sComment)
        {
            // Passing null skips the comment dialog altogether, so nothing new is typed for this
            // error.
            if (sComment != null)
            {
                // A nested WhenShown on the window thread: clicking btnComments opens CComment
                // modally inside the error dialog's loop.
                WhenShown<CComment>(oComment =>
                {
                    Get<TextBox>(oComment, "txtComment").Text = sComment;
                    Click(oComment, "btnOK");
                }, () => Click(oDialog, "btnComments"));
            }
            Click(oDialog, "btnOK");
        }

        /// <summary>
        /// The one tblLog row whose UserDescription is sMessage.
        /// </summary>
        private static DataRow LogRow(string sMessage)
        {
            DataTable oTable = CTestDatabase.Query("AuditLog.mdb", "SELECT Severity, AppVersion, UserComment, UserDescription FROM tblLog");
            // Assert.Single fails on zero or on several matching rows. Convert.ToString turns
            // DBNull into an empty string, so a missing description never matches.
            return Assert.Single(oTable.Rows.Cast<DataRow>(), o => Convert.ToString(o["UserDescription"]) == sMessage);
        }

        private static byte[] Bytes(System.Drawing.Icon oIcon)
        {
            using (MemoryStream oStream = new MemoryStream())
            {
                // Icons are compared by their saved bytes because Icon has no value equality.
                oIcon.Save(oStream);
                return oStream.ToArray();
            }
        }

        [Fact]
        public void CommentOkKeepsTheTextAndCancelDoesNot()
        {
            // One instance is shown twice, so the second showing reveals what the first one kept.
            CComment oComment = new CComment();
            WhenShown<CComment>(oDialog =>
            {
                Assert.Equal(Bytes(CGlobalSettings.GetProjectIcon()), Bytes(oDialog.Icon));
                Get<TextBox>(oDialog, "txtComment").Text = "it's typed";
                Click(oDialog, "btnOK");
            }, () => oComment.DisplayDialog());
            Assert.Equal("it's typed", oComment.Comment);

            WhenShown<CComment>(oDialog =>
            {
                // The text box opens pre-filled with the last comment accepted with OK.
                Assert.Equal("it's typed", Get<TextBox>(oDialog, "txtComment").Text);
                Get<TextBox>(oDialog, "txtComment").Text = "thrown away";
                Click(oDialog, "btnCancel");
            }, () => oComment.DisplayDialog());
            // Cancel leaves Comment as it was, even though the text box was changed.
            Assert.Equal("it's typed", oComment.Comment);
        }

        [Fact]
        public void ErrorDialogShowsTheExceptionAndLogsTheComment()
        {
            CTestDatabase.Get();
            string sMessage = "outer " + CTestDatabase.NewGuid();
            // The apostrophe has to survive the round trip into tblLog unchanged.
            string sComment = "O'Brien's comment " + CTestDatabase.NewGuid();
            WhenShown<CErrorLog>(oDialog =>
            {
                GroupBox oDetails = Get<GroupBox>(oDialog, "gbDetails");
                Assert.Equal(sMessage, Get<Label>(oDialog, "lblErrorMessage").Text);
                // The details list the inner exceptions innermost first and leave out the outer
                // message; splitting on CR and LF drops the blank lines.
                Assert.Equal(new[] { "inner", "middle" }, Get<TextBox>(oDialog, "txtDetails").Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                Assert.False(oDetails.Visible);
                Click(oDialog, "btnDetails");
                Assert.True(oDetails.Visible);
                Click(oDialog, "btnDetails");
                Assert.False(oDetails.Visible);
                Answer(oDialog, sComment);
            }, () => CErrorLog.GetInstance().ShowMessage(new Exception(sMessage, new Exception("middle", new Exception("inner")))));

            DataRow oRow = LogRow(sMessage);
            Assert.Equal(sComment, oRow["UserComment"]);
            Assert.Equal(5, Convert.ToInt32(oRow["Severity"]));
            Assert.Equal("9.8.7", oRow["AppVersion"]);
        }

        [Fact]
        public void CommentOfAnEarlierErrorIsNotLoggedWithTheNext()
        {
            CTestDatabase.Get();
            string sFirst = "first " + CTestDatabase.NewGuid();
            string sSecond = "second " + CTestDatabase.NewGuid();
            // GetInstance hands out the same dialog object both times, which is why a leftover
            // comment could leak into the second row.
            WhenShown<CErrorLog>(oDialog => Answer(oDialog, "comment on the first"), () => CErrorLog.GetInstance().ShowMessage(new Exception(sFirst)));
            WhenShown<CErrorLog>(oDialog => Answer(oDialog, null), () => CErrorLog.GetInstance().ShowMessage(new Exception(sSecond)));

            Assert.Equal("comment on the first", LogRow(sFirst)["UserComment"]);
            // The second error was answered without comments, so its row has to hold an empty
            // string.
            Assert.Equal("", LogRow(sSecond)["UserComment"]);
        }

        [Fact]
        public void FailingInsertShowsTheErrorDialogInsteadOfThrowing()
        {
            CDatabaseManager oDatabase = CTestDatabase.Get();
            COperatorData oOperator = COperatorData.Create();
            oOperator.GUID = CTestDatabase.NewGuid();
            // The null name makes the insert fail; InsertRecord has to report this through the
            // error dialog. If it threw instead, oShow would throw and WhenShown would fail with
            // the dialog never shown.
            oOperator.Name = null;
            string sShown = null;
            WhenShown<CErrorLog>(oDialog =>
            {
                sShown = Get<Label>(oDialog, "lblErrorMessage").Text;
                Answer(oDialog, null);
            }, () => oDatabase.InsertRecord(DataType.Operator, oOperator));

            // This is the standard NullReferenceException message text under an English culture.
            Assert.StartsWith("Object reference not set", sShown);
        }

        [Fact]
        public void DisplayShowsTheErrorDialog()
        {
            WhenShown<CErrorLog>(oDialog =>
            {
                // Display shows the dialog without any exception to report.
                Assert.True(oDialog.Visible);
                Click(oDialog, "btnOK");
            }, () => CErrorLog.GetInstance().Display());
        }
    }
}
