/*
 * A modal error dialog, kept as one shared instance, that shows an exception's message, lists its
 * inner exception messages under a Details toggle, and lets the user attach a comment. ShowMessage
 * is the entry point: it loads the screen texts, fills the label and details, shows the form
 * modally, and after it closes writes an audit-log record of severity 5 through the database
 * manager if one already exists. Set UserName beforehand, because it is copied into that record.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BRATEZA.ResourceHandler;
using BRATEZA.GlobalSettings;
using BRATEZA.DataStorage;

namespace BRATEZA.DataBaseManager
{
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
        /// Private, so the form is obtained through GetInstance.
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
            // Replaces the designer texts with resource strings; the same Details key serves both
            // the button and the group box, although clicking the button later sets its text to
            // fixed strings.
            this.Text=m_oResourceManger.GetResourceString("R5M_ERRORLOG_1","Error");
            lblErrorMessage.Text=m_oResourceManger.GetResourceString("R5M_ERRORLOG_2","Error Message");
            btnOK.Text=m_oResourceManger.GetResourceString("R5M_ERRORLOG_3","Ok");
            btnDetails.Text  = m_oResourceManger.GetResourceString("R5M_ERRORLOG_4","Details");
            btnComments.Text = m_oResourceManger.GetResourceString("R5M_ERRORLOG_5","Comments");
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
        /// Creates the form on first call; if construction throws, the field is reset to null and
        /// the exception rethrown, so a later call tries again.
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
        private void btnDetails_Click(object oSender,EventArgs oEventArgs)
        {
            // Switches the form between a collapsed height of 232, which hides the details box
            // starting at y 208, and an expanded height of 376.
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

        private void btnComments_Click(object oSender,EventArgs oEventArgs)
        {
            // The comment dialog is made at most once per ShowMessage, because ShowMessage resets
            // m_oComment to null; a comment is logged only if the user opened it during this
            // showing.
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
        public void ShowMessage(Exception oException)
        {      
            m_oResourceManger = CResourceManger.GetInstance();
            CUtility.SetUniCodeFont(this.Controls);
            this.InitializeScreenText();
            
            string strDetails = "";
            string strInnerMessages = "";
            m_oComment = null;
            
            Exception ex = oException;
            // The outer message goes to the label, and only the inner exceptions go to the details
            // box. Each message is prepended, so the chain A→B→C yields "C\r\nB\r\n", innermost
            // first.
            if(ex != null)
                ex = ex.InnerException;
            while(ex != null)
            {
                strInnerMessages = ex.Message + "\r\n" + strInnerMessages;
                ex = ex.InnerException;
            }
            if(strInnerMessages == ""){
                strInnerMessages = m_oResourceManger.GetResourceString("R5M_ERRORLOG_6","No additional details available");
            }
            // The stack trace is stored for the log record but not shown; this line dereferences
            // oException, so the argument must not be null.
            strDetails = oException.StackTrace;
            gbDetails.Visible = false;
            this.lblErrorMessage.Text = oException.Message ;
            this.txtDetails.Text = strInnerMessages;
            this.Height = 232;
            // ShowDialog blocks until the user closes the form, so the comment is read only after
            // it.
            this.ShowDialog();

            string strComment = "";
            if(m_oComment != null)
            {
                strComment = m_oComment.Comment;
            }
            // GetDatabaseObject does not create the manager, so errors raised before any database
            // use are shown but not logged.
            if(CDatabaseManager.GetDatabaseObject() != null)
            {
                CAuditLogData oLogData = CAuditLogData.Create();
                oLogData.Severity = 5;
                oLogData.DatailedDescription = strDetails;
                oLogData.UserComment = strComment;
                oLogData.UserDescription = oException.Message;
                oLogData.UserName = this.m_sUserName;
                oLogData.WorkStation = System.Windows.Forms.SystemInformation.ComputerName;
                oLogData.ApplicationName = m_oResourceManger.GetResourceString("R5M_SPLASH_8","RPS");
                oLogData.Version = CGlobalSettings.GetFolderValue(FolderType.VERSION);
                CDatabaseManager.GetInstance().InsertRecord(DataType.AuditLog,oLogData);
            }
        }
        private string m_sUserName = "";
    }
}
