/*
 * Shows a progress window with a job label, a count label and a bar drawn as an inner panel inside
 * a bordered track. Callers call SetWorkingInit once, then a SetWorkingLog overload for each step,
 * and every call repaints at once.
 */
using QuaveNex.Properties;
using System;
using System.Windows.Forms;

namespace QuaveNex
{
    public partial class ABNaM020 : Form
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ABNaM020()
        {
            InitializeComponent();
            // Switches to the wait cursor as soon as the monitor is built.
            Cursor.Current = Cursors.WaitCursor;
        }
        /// <summary>
        /// 프로그램 시작시 호출되는 메서드
        ///  - 작업명, 작업건수 초기화
        ///  - 프로그래스바 초기화 
        /// </summary>
        public void SetWorkingInit()
        {
            lblJobTarget.Text   = "";
            lblJobCount.Text    = "";

            // The designer docks the bar with Fill, so docking it Left lets Width alone decide how
            // much of the track is coloured.
            plnPrgValue.Dock    = DockStyle.Left;
            plnPrgValue.Width   = 0;

            // Refresh repaints right away, even while the caller keeps the UI thread busy in its
            // own loop.
            Refresh();
        }
        /// <summary>
        /// Set Working Log(Status Message)
        /// </summary>
        /// <param name="logmsg"></param>
        public void SetWorkingLog(string logmsg)
        {
            lblJobTarget.Text = logmsg;

            Refresh();
        }
        /// <summary>
        /// 진행상태 표시
        /// </summary>
        /// <param name="MaxValue">최대값</param>
        /// <param name="prgValue">표시값</param>
        /// <param name="FileName">진행중인 파일명</param>
        /// <param name="status">상태</param>
        public void SetWorkingLog(int MaxValue, int prgValue, string FileName, string status="")
        {
            int prgWidth = 0;

            if (prgValue == MaxValue)
            {
                // A finished run fills the track less four times the left padding: 461 - 4*1 = 457
                // pixels with the designer sizes.
                prgWidth = plnPrgMax.Width - (plnPrgMax.Padding.Left * 4);
            }
            else
            {
                // Otherwise the width is the fraction done times the track width, in floating
                // point: 3 of 10 on 461 pixels gives 138.3, rounded to 138.
                prgWidth = Convert.ToInt32(((prgValue * 1.0) / (MaxValue * 1.0)) * plnPrgMax.Width);
            }

            plnPrgValue.Width = prgWidth;
            // The status, when given, is appended after a dashed separator in parentheses.
            lblJobTarget.Text = FileName + (status == "" ? "" : " -------(" + status + ")");
            lblJobCount.Text = "(" + prgValue.ToString() + "/" + MaxValue.ToString() + ")";

            Refresh();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

    }
}
