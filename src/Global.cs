/*
 * Sends parameters to an HTTP service and turns its XML reply, or any exception, into an AQ_SVCRCV
 * result. CallSVC builds the URL and the request body, posts it, and passes the response text to
 * GetSVCRCV(string). That method reads the root element's children into a dictionary and
 * deserializes the ResultSet and OutputSet JSON into DataTables. Errors thrown anywhere in the try
 * block, including while parsing, are routed to GetSVCRCV(Exception). A small dialog edits the
 * ServiceRoot field of a caller-supplied AQAPPINFO, loading it into a text box and writing it back
 * on OK.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.XPath;
using Newtonsoft.Json;
using System.Net;
using System.Drawing;

namespace QuaveNex
{
    public static class UhelperEx
    {
        /// <summary>
        /// 서비스호출(최대11개까지) 라이브러리 JSON으로 전달(DSP 환경에서 정리)
        /// ServiceName : ClientLib,  SqlMethod : GetDataCmd
        /// ServiceParam
        ///     0.SqlTarget 
        ///     1.SqlCommand
        ///     2.CommandType
        ///     3.ParamSet  
        /// </summary>
        public static AQ_SVCRCV CallSVC(string ServiceHost, string ServiceName, string ServiceContract, params object[] ServiceParam)
        {
            // ServiceHost is concatenated without trimming, so a host ending in "/" produces a
            // double slash in the path.
            Uri uri = new Uri(ServiceHost + "/" + ServiceName + "/" + ServiceContract);
            HttpWebRequest httpWebRequest = WebRequest.Create(uri) as HttpWebRequest;

            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = false;
            httpWebRequest.ContentType = "text/json";
            httpWebRequest.Timeout = 3600000; // 60분타임아웃(1분60초=60000)

            string QueryString = "";

            for (int ix = 0; ix < ServiceParam.Length; ix++)
            {
                // Each parameter becomes its own object keyed p1, p2 and so on, and the objects
                // are joined with no separator, e.g. two parameters give {"p1":...}{"p2":...}
                // rather than a JSON array.
                QueryString += "{\"p" + (ix + 1) + "\":" + ServiceParam[ix].ToJson() + "}";
            }

            var param = Encoding.UTF8.GetBytes(QueryString);
            // The length is taken from the UTF-8 bytes, not the string, because Korean characters
            // take three bytes each.
            httpWebRequest.ContentLength = param.Length;

            try
            {
                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(param, 0, param.Length);
                }

                using (HttpWebResponse httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    string resultValue = streamReader.ReadToEnd();

                    // If the reply cannot be parsed, the exception falls to the catch below and
                    // becomes an error result.
                    return GetSVCRCV(resultValue);
                }
            }
            catch (Exception ex)
            {
                return GetSVCRCV(ex);
            }
        }

        /// <summary>
        /// 서비스 리턴 값 정리
        /// </summary>
        public static AQ_SVCRCV GetSVCRCV(string ResultValue)
        {
            // An empty reply yields null rather than an error object, so callers must check for
            // null.
            if(string.IsNullOrEmpty(ResultValue)) return null;

            XmlDocument xmlDocument = new XmlDocument();
            // Clearing the resolver stops the load from fetching external DTDs or entities.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(ResultValue);
            XmlNodeList xmlNodeList = xmlDocument.DocumentElement.ChildNodes;

            Dictionary<string, string> resultObj = new Dictionary<string, string>();

            for (int ix = 0; ix < xmlNodeList.Count; ix++)
            {
                // Add throws on a repeated element name, which CallSVC then reports as an
                // exception result.
                resultObj.Add(xmlNodeList[ix].Name, xmlNodeList[ix].InnerText);
            }

            AQ_SVCRCV rcv = new AQ_SVCRCV();
            // The indexer throws KeyNotFoundException if the reply lacks any of these six
            // elements.
            rcv.MessageId = resultObj["MessageId"];
            rcv.MessageType = resultObj["MessageType"];
            rcv.MessageText = resultObj["MessageText"];
            // Only the exact lowercase text "true" sets the flag; "True" reads as false.
            rcv.IsError = resultObj["IsError"] == "true";

            rcv.ResultSet = JsonConvert.DeserializeObject<DataTable>(resultObj["ResultSet"]);
            rcv.OutputSet = JsonConvert.DeserializeObject<DataTable>(resultObj["OutputSet"]);

            return rcv;
        }


        /// <summary>
        /// 서비스 Exception 값 정리
        /// </summary>
        public static AQ_SVCRCV GetSVCRCV(Exception ex)
        {
            AQ_SVCRCV rcv = new AQ_SVCRCV();
            // Callers can recognise a transport or parse failure by this fixed MessageId with type
            // "E".
            rcv.MessageId = "Excpetion";
            rcv.MessageType = "E";
            rcv.IsError =  true;
            rcv.MessageText = ex.Message;
            rcv.ResultSet = null;

            return rcv;
        }

    }

    /// <summary>
    /// AquaStd(C#2005)용 통합 실행보조자(ShelperEx) 
    /// </summary>
    public static class ShelperEx
    {
        public static string ServiceRoot;
        public static string SVCPath;
    }

    public partial class frmABNaM010 : Form
    {
        AQAPPINFO AppInfo;
        private Panel panel1;
        private TextBox txtServiceRootName;
        private Label label1;
        private Button btnClose;
        private Button btnOk;

        public frmABNaM010(AQAPPINFO appi)
        {
            InitializeComponent();

            // The form keeps the caller's object rather than a copy, so OK changes it directly.
            AppInfo = appi;
        }

        private void frmABNaM010_Load(object sender, EventArgs e)
        {
            txtServiceRootName.Text = AppInfo.ServiceRoot;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk has DialogResult OK, so the dialog closes after this assignment. btnClose
            // returns No and leaves AppInfo unchanged.
            AppInfo.ServiceRoot = txtServiceRootName.Text;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            
        }
    }

    partial class frmABNaM010
    {
        /// <summary>
        /// Windows Form Designer가 필요합니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtServiceRootName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.txtServiceRootName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(488, 272);
            this.panel1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(398, 64);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 30);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "연결(&G)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtServiceRootName
            // 
            this.txtServiceRootName.Location = new System.Drawing.Point(26, 68);
            this.txtServiceRootName.Name = "txtServiceRootName";
            this.txtServiceRootName.Size = new System.Drawing.Size(340, 21);
            this.txtServiceRootName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(126, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "AQUA 서비스 도메인 :";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnClose.Location = new System.Drawing.Point(398, 229);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "종료(&X)";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmABNaM010
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 296);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmABNaM010";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AQUA 서비스 연결 설정";
            this.Load += new System.EventHandler(this.frmABNaM010_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }

    public class AQAPPINFO
    {
        public AQAPPINFO()
        {
        }
        public string ServiceRoot;
    }
}
