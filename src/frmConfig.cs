/*
 * Lets the user enter or confirm the service root address and logs each step in a read-only text
 * area. The caller passes an AQAPPINFO to edit in place, and reads DialogResult to learn whether
 * to continue. Closing the window by the user is blocked, so the dialog ends only through Install
 * or Cancel.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using QuaveNex;
using Microsoft.Win32;

namespace QuaveNex
{
    public partial class frmConfig : Form
    {
        #region Field
        // 실행모드(Prompt:환경정보설정)
        string RunMode = "";                

        // 앱정보
        AQAPPINFO appInfo               = null;

        #endregion

        #region Constructor
        public frmConfig(AQAPPINFO appInfo)
        {
            InitializeComponent();

            this.richTextBox1.ScrollBars = RichTextBoxScrollBars.Vertical;
            RunMode = "SHELL";
            // A non-null appInfo switches to PROMPT mode and is edited in place. With null, a
            // fresh AQAPPINFO is created and the mode stays SHELL.
            if (appInfo != null) { RunMode = "PROMPT"; }

            if (RunMode == "PROMPT")
            {
                this.appInfo = appInfo;
                RptMsg("물리서버설정파일정보 있음");

            }
            else
            {
                RptMsg("물리서버설정파일정보 없음");
                this.appInfo = new AQAPPINFO();

            }

            // The text box starts with the current root, which may be empty for a fresh AQAPPINFO.
            this.txtServiceRoot.Text = this.appInfo.ServiceRoot;
        }

        #endregion

        #region User Function

        //로그출력
        void RptMsg(string log)
        {
            log = log + System.Environment.NewLine;

            this.richTextBox1.AppendText(log);

            // The caret is moved to the end and scrolled into view so the newest line is visible.
            // DoEvents repaints it at once.
            this.richTextBox1.SelectionStart    = this.richTextBox1.Text.Length;
            this.richTextBox1.ScrollToCaret();
            Application.DoEvents();
        }

        #endregion

        #region Control Event


        private void frmConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Closing from the title bar or with Alt+F4 is cancelled, so only the buttons set
                // the result.
                e.Cancel = true;
            }

        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input keeps the dialog open and returns focus to the text
            // box.
            if (this.txtServiceRoot.Text.Trim() == "")
            {
                this.txtServiceRoot.Select();
                this.txtServiceRoot.Focus();

                return;
            }

            this.groupBox1.Enabled  = false;
            this.btnCancel.Enabled  = false;
            this.btnInstall.Enabled = false;

            // The untrimmed text is stored in the caller's appInfo before OK closes the dialog.
            this.appInfo.ServiceRoot    = this.txtServiceRoot.Text;

            this.DialogResult           = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.groupBox1.Enabled  = false;
            this.btnCancel.Enabled  = false;
            this.btnInstall.Enabled = false;

            // Cancel leaves appInfo unchanged. RunNormal exits the program on any result other
            // than OK from its setup dialog.
            this.DialogResult       = DialogResult.Cancel;
        }

        #endregion
    }
}
