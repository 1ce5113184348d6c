using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
using BRATEZA.ExceptionHandler;
using BRATEZA.ResourceHandler;
using BRATEZA.GlobalSettings;
using BRATEZA.Encryption;
using BRATEZA.DataStorage;
using System.Security.Cryptography;
using System.IO;

namespace BRATEZA.DataBaseManager
{
    /// <summary>
    /// Values are explicit and must stay unique; CheckDuplicateRecord switches on them.
    /// </summary>
    public enum TableType
    {
        Account=1,
        PanelAccount=2,
        PanelAccountAll=3,
        TemplateAccount=4,
        AllAccounts=5,
        History=6,
        Historys=7,
        Activity=8,
        TimeWindow=9,
        Operator=10,
        PanelType=11,
        SecuritySettings = 12,
        DatalockSettings = 13,
        HistoryGroupsEvent = 14,
        ActivityTypes=15,
        Lottery = 16,
        WorkList=17,
        ActivityTypeSettings=18,
        PanelModemStrings=19,
        ModemStrings=20,
        Links=21,
        PanelNotes=22,
        PanelAccounts=23,
        PanelAccountsDSF=24,
        Enterprise=25,
        User=26,
        UserGroup=27,
        Schedule=28,
        Holiday=29,
        AvailablePanels=30,
        EnterpriseAccounts=31,
        EnterpriseAccountsAll=32,
        EnterpriseUsers=33,
        EnterpriseUserGroups=34,
        EnterpriseSchedules=35,
        EnterpriseHolidays=36,
        UserGrp_User=37,
        UserGrp_Schedule=38,
        Area_UserGrp=39,
        Area_Schedule=40,
        Areas=41,
        User_UserGrp=42,
        Schedule_Holiday=43,
        UserGrp_Skd=44,
        UserGrp_PnlActs_Skd=45,
        NoOfAreas=46,
        PanelID=47,
        UserGrp_PnlActs=48,
        Temp_UserGrp_Skd=49,
        Temp_UserGrp_PnlActs=50,
        Temp_UserGrp_PnlActs_Skd=51,
        Update_From_Temp_UserGrp_Skd=52,
        Update_From_Temp_UserGrp_PnlActs=53,
        Update_From_Temp_UserGrp_PnlActs_Skd=54,
        EnterpriseSelection=55,
        AreaCount_For_Panel=56,
        AreaCount_For_UserGroup=57,
        EncryptionSettings=58,
        HistoryFilter_PanelName=59,
        ActivityFilter_PanelName=60,
        HistoryFilter_AcctNo=61,
        ActivityFilter_AcctNo=62,
        Unique_Records=63,
        BackUpOperator=64,
        BackUpActivity=65,
        BackUpHistory=66,
        BackUpTimeWindow=67,
        RestoreOperatorData=68,
        RestoreTimeWindow=69,
        WorkListAlerts=70,
        RAMIIPanelType=71,
        UOM_PanelSettings = 72,
        PanelFilter_PanelName = 73,
        PanelFilter_AcctNo =74,
        PanelFilter_PanelType=75,
        PanelAccountFilter=76,
        PanelType_TypeID=77,
        Activity_RowCount=78,
    	Activity_GetSingleRow=79,
        Panel_RowCount=80,
        NewAccount_ExistingInformation=81,
        PnlActs=82,
        PhoneNumbers=83,
        FamilyPanels=84
        
    }
    /// <summary>
    /// Members after Account are numbered implicitly (PanelByName is 2, and so on). Inserting a
    /// member in the middle shifts every later value.
    /// </summary>
    public enum DataType
    {
        Account=1,
        PanelByName,
        TemplateByName,
        History,
        HistoryView,
        Activity,
        ActivityView,
        ActivityOldEntries,
        TimeWindow,
        Operator,
        OperatorName,
        Security,
        AccountWorkList,
        Lottery,
        Datalock,
        WorkList,
        WorkListEdit,
        PnlActs,
        PanelNotes,
        WorkActions,
        ActivityType,
        SystemNotes,
        PanelModemData,
        Links,
        PanelWorkList,
        UnAttendedStatus,
        AuditLog,
        Enterprise,
        EnterpriseByName,
        EnterpriseAccounts,
        User,
        UserGroup,
        Schedule,
        Holiday,
        User_UserGrp,
        Schedule_Holiday,
        UserGrp_User,
        UserGrp_Skd,
        UserGrp_PnlActs,
        UserGrp_PnlActs_Skd,
        UserGrp_PnlActs_Delete_For_Panel,
        Temp_UserGrp_Skd,
        Temp_UserGrp_PnlActs,
        Temp_UserGrp_PnlActs_Skd,
        Update_From_Temp_UserGrp_Skd,
        Update_From_Temp_UserGrp_PnlActs,
        Update_From_Temp_UserGrp_PnlActs_Skd,
        Update_Temp_UserGrp_Skd,
        Update_Temp_UserGrp_PnlActs,
        Update_Temp_UserGrp_PnlActs_Skd,
        Delete_Temp_UserGrp_PnlActs_For_UserGrp,
        Delete_UserGrp_PnlActs_Skd_For_UserGrp,
        Delete_UserGrp_PnlActs_For_UserGrp,
        Delete_Temp_UserGrp_PnlActs_Skd_For_UserGrp_And_Skd,
        EncryptionData,
        RestoreActivityData,
        RestoreHistoryData,
        RestoreOperatorData,
        RestoreTimeWindowData,
        WorkListAlert,
        RestoreWorkList,
        UOM_PanelSettings,
	UOM_PanelSettingsAll,
	UOM_PanelTimeAdjustments,
    tblVersion,
    tblActivityLogSize
    }
    public enum ConditionType
    {
        Key,
        List
    }
    
    public partial class CDatabaseManager
    {
        #region Check Duplicate Record

        //Check condition required : record duplication not allowed
        public Boolean CheckDuplicateRecord(TableType eTableType, object oCondition)
        {
	        DataSet oDataSet = new DataSet("DataSet");
	        string sCommandText="";

            // Multiple entries may be passed... Hence this used to check the records.
            ArrayList al=null; 
            // Any TableType without a case here leaves sCommandText as "" and still runs it.
            switch(eTableType)
            {
                case TableType.PanelAccount:
                    // The SQL Server branch prefixes the literal with N so names with non-ASCII
                    // characters are compared as Unicode. Doubling single quotes keeps a name
                    // inside the literal: O'Brien is sent as 'O''Brien'.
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
                case TableType.User:
                    // Names here only need to be unique within one enterprise, so EntId is part of
                    // the match. Casting anything other than an ArrayList throws, and al[1] must
                    // convert to Int64.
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
                case TableType.RestoreOperatorData:
                    if (CGlobalSettings.DBTypeSQL == true)
                        sCommandText = "SELECT Count(GUID) As TotalRecords from Operator where UserName = N'" + oCondition.ToString().Replace("'", "''") + "'";
                    else
                        sCommandText = "SELECT Count(GUID) As TotalRecords from Operator where UserName = '" + oCondition.ToString().Replace("'", "''") + "'";
                    break;
                case TableType.Activity:
                    // GUIDs are compared as plain literals in both database types, so there is no
                    // N prefix.
                    sCommandText = "SELECT Count(GUID) As TotalRecords from Activity where GUID = '" + oCondition.ToString().Replace("'", "''") + "'";
                    break;
                case TableType.History:
                    sCommandText = "SELECT Count(GUID) As TotalRecords from History where GUID = '" + oCondition.ToString().Replace("'", "''") + "'";
                    break;
                case TableType.RestoreTimeWindow:
                    if (CGlobalSettings.DBTypeSQL == true)
                        sCommandText = "Select Count(Name) As TotalRecords from TimeWindows where Name = N'" + oCondition.ToString().Replace("'", "''") + "'";
                    else
                        sCommandText = "Select Count(Name) As TotalRecords from TimeWindows where Name = '" + oCondition.ToString().Replace("'", "''") + "'";

                    break;
                case TableType.WorkList:
                    sCommandText = "SELECT Count(GUID) As TotalRecords from WorkList where GUID = '" + oCondition.ToString().Replace("'", "''") + "'";
                    break;
                case TableType.PanelType:
                    // ProductID is numeric, so the value goes through Convert.ToInt64 and is not
                    // quoted. A non-numeric condition throws before any query runs.
                    sCommandText = "SELECT Count(ProductID) As TotalRecords from PanelTypes where ProductID = " + Convert.ToInt64(oCondition);
                    break;

            }
            // The shared command and adapter members are reused by every call, so CommandText is
            // overwritten each time.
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
	        // The query is a single COUNT, so it always yields exactly one row. The (int) cast
	        // unboxes, so TotalRecords must arrive as Int32 or an InvalidCastException is thrown.
	        // A non-zero count returns false, so true means the value is not taken yet and may be
	        // saved.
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
            // Access databases use the PC's own date format. Every other database uses a fixed
            // month/day/year format. The quoted '/' and ':' are emitted literally, so a culture
            // whose date separator is '.' still produces slashes.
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
            // Each call adds eight new parameters, so a command must not already hold these names
            // when it is filled. @name is declared 32 characters long and @twguid 38, the length
            // of a braced GUID.
            SqlParameter param = ServerCommand.Parameters.Add("@name",SqlDbType.NVarChar,32);
            param.Value = oTimeWindowData.WindowName;
            SqlParameter param1 = ServerCommand.Parameters.Add("@description",SqlDbType.NText);
            param1.Value = oTimeWindowData.Description;
            // The value is text produced by TIME_FORMATTER, not a DateTime. It becomes a DateTime
            // only when the command runs, so the formatter's output must parse as a date/time.
            SqlParameter param2 = ServerCommand.Parameters.Add("@StartTime",SqlDbType.DateTime);
            param2.Value = oTimeWindowData.StartTime.ToString(TIME_FORMATTER);
            SqlParameter param3 = ServerCommand.Parameters.Add("@StopTime",SqlDbType.DateTime);
            param3.Value = oTimeWindowData.EndTime.ToString(TIME_FORMATTER);
            SqlParameter param4 = ServerCommand.Parameters.Add("@Type",SqlDbType.SmallInt);
            param4.Value = oTimeWindowData.Type;
            SqlParameter param5 = ServerCommand.Parameters.Add("@Status" ,SqlDbType.SmallInt);
            param5.Value = oTimeWindowData.Status;
            // TinyInt holds 0 to 255, so DayOfWeek must fit that range.
            SqlParameter param6 = ServerCommand.Parameters.Add("@dayoftheweek",SqlDbType.TinyInt);
            param6.Value = oTimeWindowData.DayOfWeek;
            SqlParameter param7 = ServerCommand.Parameters.Add("@twguid",SqlDbType.NVarChar,38);
            param7.Value = oTimeWindowData.GUID;
        }
        #endregion  Time Window
    }
    #region CErrorLog
    /// <summary>
    /// Single shared error dialog that shows an exception and then writes it to the audit log with
    /// an optional user comment.
    /// </summary>
    public class CErrorLog:Form
    {
        private Label   lblErrorMessage;
        private Button btnDetails;
        private Button btnComments;
        private Button btnOK;
        private System.ComponentModel.Container components =null;
        private GroupBox gbDetails;
        private TextBox txtDetails;
        private ArrayList m_oLogDataCollection;
        private static CErrorLog sm_oErrorLog = null;
        private PictureBox pictureBox1;
        private CComment m_oComment;
        private CResourceManger m_oResourceManger = null;
        /// <summary>
        /// Private so the only way to get the dialog is GetInstance.
        /// </summary>
        private CErrorLog()
        {
            m_oLogDataCollection = new ArrayList();
            InitializeComponent();
            m_oResourceManger = CResourceManger.GetInstance();
        }
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CErrorLog));
            this.lblErrorMessage = new System.Windows.Forms.Label();
            this.btnDetails = new System.Windows.Forms.Button();
            this.btnComments = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbDetails = new System.Windows.Forms.GroupBox();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.gbDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblErrorMessage
            // 
            this.lblErrorMessage.Location = new System.Drawing.Point(72, 24);
            this.lblErrorMessage.Name = "lblErrorMessage";
            this.lblErrorMessage.Size = new System.Drawing.Size(280, 120);
            this.lblErrorMessage.TabIndex = 7;
            this.lblErrorMessage.Text = "Error Message";
            // 
            // btnDetails
            // 
            this.btnDetails.Location = new System.Drawing.Point(24, 168);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(104, 23);
            this.btnDetails.TabIndex = 6;
            this.btnDetails.Text = "Details >>";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // btnComments
            // 
            this.btnComments.Location = new System.Drawing.Point(248, 168);
            this.btnComments.Name = "btnComments";
            this.btnComments.Size = new System.Drawing.Size(104, 23);
            this.btnComments.TabIndex = 5;
            this.btnComments.Text = "Comments";
            this.btnComments.Click += new System.EventHandler(this.btnComments_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(136, 168);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(104, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "Ok";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gbDetails
            // 
            this.gbDetails.Controls.Add(this.txtDetails);
            this.gbDetails.Location = new System.Drawing.Point(8, 208);
            this.gbDetails.Name = "gbDetails";
            this.gbDetails.Size = new System.Drawing.Size(352, 128);
            this.gbDetails.TabIndex = 8;
            this.gbDetails.TabStop = false;
            this.gbDetails.Text = "Details";
            this.gbDetails.Visible = false;
            // 
            // txtDetails
            // 
            this.txtDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDetails.Location = new System.Drawing.Point(3, 16);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.Size = new System.Drawing.Size(346, 109);
            this.txtDetails.TabIndex = 0;
            this.txtDetails.Text = "";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(24, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 32);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // CErrorLog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(370, 343);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.gbDetails);
            this.Controls.Add(this.lblErrorMessage);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.btnComments);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CErrorLog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error";
            this.gbDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public void InitializeScreenText() 
        {
            this.Text=m_oResourceManger.GetResourceString("R5M_ERRORLOG_1","Error");
            lblErrorMessage.Text=m_oResourceManger.GetResourceString("R5M_ERRORLOG_2","Error Message");
            btnOK.Text=m_oResourceManger.GetResourceString("R5M_ERRORLOG_3","Ok");
            btnDetails.Text  = m_oResourceManger.GetResourceString("R5M_ERRORLOG_4","Details");
            btnComments.Text = m_oResourceManger.GetResourceString("R5M_ERRORLOG_5","Comments");
            // The same resource key labels both the Details button and the group box.
            gbDetails.Text   = m_oResourceManger.GetResourceString("R5M_ERRORLOG_4","Details");
        }
        public void ClearExceptions() 
        {
            m_oLogDataCollection.Clear();
        }
        public void Display() 
        {
            this.ShowDialog();
        }
        /// <summary>
        /// Creates the dialog on first use. If construction throws, the field is left null so the
        /// next call tries again.
        /// </summary>
        public static CErrorLog GetInstance()
        {
            try
            {
                if (sm_oErrorLog == null) 
                {
                    sm_oErrorLog = new CErrorLog(); 
                }
            }
            catch (Exception e)
            {
                sm_oErrorLog = null;
                throw (e);
            }
            return sm_oErrorLog;
        }

        private void btnOK_Click(object oSender,EventArgs oEventArgs)
        {

           this.Close();
        }
        /// <summary>
        /// Toggles between the collapsed height (232) and the expanded height (376) that shows the
        /// details box.
        /// </summary>
        private void btnDetails_Click(object oSender,EventArgs oEventArgs)
        {
            if(gbDetails.Visible)
            {
                gbDetails.Visible = false; 
                this.Height = 232;
                btnDetails.Text="Details>>";
            }
            else
            {
                gbDetails.Visible = true; 
                this.Height =376;
                btnDetails.Text="Details<<";
            }
        }

        /// <summary>
        /// The same comment dialog is reused within one error, so text entered earlier is shown
        /// again on reopening.
        /// </summary>
        private void btnComments_Click(object oSender,EventArgs oEventArgs)
        {
            if(m_oComment == null)
            {
                m_oComment = new CComment();
            }
            m_oComment.DisplayDialog();
        }
        public string UserName
        {
            get
            {
                return m_sUserName;
            }
            set
            {
                m_sUserName = value;
            }
        }
        /// <summary>
        /// oException must not be null; its StackTrace and Message are read unconditionally. The
        /// call blocks until the dialog closes, and the audit record is written only after that, so
        /// a comment typed during the dialog is included.
        /// </summary>
        public void ShowMessage(Exception oException)
        {      
            m_oResourceManger = CResourceManger.GetInstance();
            CUtility.SetUniCodeFont(this.Controls);
            this.InitializeScreenText();
            
            string strDetails = "";
            string strDetails1 = "";
            // Dropping the previous comment dialog stops a comment from an earlier error being
            // logged with this one.
            m_oComment = null;
            
            Exception ex = oException;
            // Starts at the inner exception because the outer message is already shown in the
            // label.
            if(ex != null)
                ex = ex.InnerException;
            while(ex != null)
            {
                // Prepending puts the innermost message first. For outer A wrapping B wrapping C,
                // the details read "C", then "B".
                strDetails1 = ex.Message + "\r\n" + strDetails1;
                ex = ex.InnerException;
            }
            if(strDetails1 == ""){
                strDetails1 = m_oResourceManger.GetResourceString("R5M_ERRORLOG_6","No additional details available");
            }
            // The audit record's detailed description is the outer stack trace, not the inner
            // messages shown in the details box.
            strDetails = oException.StackTrace;
            gbDetails.Visible = false;
            this.lblErrorMessage.Text = oException.Message ;
            this.txtDetails.Text = strDetails1;
            // Always opens collapsed, whatever state the details box was left in last time.
            this.Height = 232;
            this.ShowDialog();

            string strComment = "";
            // A comment exists only if Comments was clicked during this showing. CComment updates
            // Comment only on OK, so Cancel leaves it empty.
            if(m_oComment != null)
            {
                strComment = m_oComment.Comment;
            }
            // The audit entry is written only when a database object exists; otherwise the error
            // is shown but not logged.
            if(CDatabaseManager.GetDatabaseObject() != null)
            {
                CAuditLogData oLogData = CAuditLogData.Create();
                // Every error shown through this dialog is logged at severity 5.
                oLogData.Severity = 5;
                oLogData.DatailedDescription = strDetails;
                oLogData.UserComment = strComment;
                oLogData.UserDescription = oException.Message;
                // UserName starts as "" and stays so unless a caller sets it before ShowMessage.
                oLogData.UserName = this.m_sUserName;
                oLogData.WorkStation = System.Windows.Forms.SystemInformation.ComputerName;
                oLogData.ApplicationName = m_oResourceManger.GetResourceString("R5M_SPLASH_8","RPS");
                oLogData.Version = CGlobalSettings.GetFolderValue(FolderType.VERSION);
                CDatabaseManager.GetInstance().InsertRecord(DataType.AuditLog,oLogData);
            }
        }
        private string m_sUserName = "";
    }
    #endregion CErrorLog
}
