using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BRATEZA.GlobalSettings;
using BRATEZA.ResourceHandler;

namespace BRATEZA
{
	/// <summary>
	/// Dialog that lets the user enter a comment.
	/// </summary>
	public class CComment : System.Windows.Forms.Form
	{
        private string m_sComment="";
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtComment;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        CResourceManger oResourceManger = CResourceManger.GetInstance();

		public CComment()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
        private void InitalizeScreenText() 
        {
            btnOK.Text=oResourceManger.GetResourceString("R5M_COMMON_1","Ok");
            btnCancel.Text=oResourceManger.GetResourceString("R5M_COMMON_2","&Cancel");
            this.Text=oResourceManger.GetResourceString("R5M_COMMENT_1","Comment");
        }
        public void DisplayDialog()
        {
			this.Icon = CGlobalSettings.GetProjectIcon();
            InitalizeScreenText();
			
			HelpProvider oHelpProvider = new HelpProvider();
			oHelpProvider.HelpNamespace = CGlobalSettings.HelpNamespace;
			oHelpProvider.SetHelpNavigator(this,HelpNavigator.KeywordIndex);
			oHelpProvider.SetHelpKeyword(this,oResourceManger.GetResourceString("R5M_HELP_3","Unknown"));
			
            this.txtComment.Text = m_sComment;
            this.ShowDialog();
        }

        public string Comment
        {
            get
            {
                return m_sComment;
            }
            set
            {
                m_sComment = value;
            }
        }
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtComment = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtComment
			// 
			this.txtComment.Location = new System.Drawing.Point(8, 8);
			this.txtComment.MaxLength = 255;
			this.txtComment.Multiline = true;
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(416, 80);
			this.txtComment.TabIndex = 0;
			this.txtComment.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(264, 96);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(352, 96);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// CComment
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(434, 127);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOK,
																		  this.txtComment,
																		  this.btnCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CComment";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Comment";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
            m_sComment = this.txtComment.Text;
		}
	}
}
