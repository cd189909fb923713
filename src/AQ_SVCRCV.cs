/*
 * Carries the outcome of one service call: a header with an error flag, a message id and a message
 * type, then a message text and two DataTables. Each property is a plain get/set over its private
 * field with no checks, so any value, including null, is stored as given.
 */
using System;
using System.Data;

namespace QuaveNex
{
    /// <summary>
    /// AQUA FrameWork - 표준 Service 응답 정의 
    /// </summary>
    public class AQ_SVCRCV
    {
        #region - 표준 헤더정의(최상위 단위 헤더)
        // ------------------------------------------------------------
        // 업무 서비스 처리여부
        // ------------------------------------------------------------
        private bool    isError;
        /// <summary>
        /// The launcher checks this before it reads ResultSet, and stops when it is true.
        /// </summary>
        public  bool    IsError
        {
            get { return isError; }
            set { isError = value; }
        }
        // ------------------------------------------------------------
        // Log Message Id
        // ------------------------------------------------------------
        private string  messageId;
        public  string  MessageId
        {
            get { return messageId; }
            set { messageId = value; }
        }
        // ------------------------------------------------------------
        // Log Message Type
        // ------------------------------------------------------------
        private string  messageType;
        public  string  MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }
        #endregion

        #region - 기능별 응답 Parameter 정의 
        // ------------------------------------------------------------
        // 메세지(일반메세지, 오류메세지)
        // ------------------------------------------------------------
        private string  messageText;
        /// <summary>
        /// When IsError is set, the launcher shows this text in a message box.
        /// </summary>
        public  string  MessageText
        {
            get { return messageText; }
            set { messageText = value; }
        }
        // ------------------------------------------------------------
        // 업무서비스 결과 Data 
        // ------------------------------------------------------------
        private DataTable resultSet;
        /// <summary>
        /// The launcher reads named columns such as Filename or key from these rows, so they must
        /// be non-null whenever IsError is false.
        /// </summary>
        public  DataTable ResultSet
        {
            get { return resultSet; }
            set { resultSet = value; }
        }
        // ------------------------------------------------------------
        // 업무서비스 출력 Data - 다건입력[INOUT]
        // ------------------------------------------------------------
        private DataTable outputSet;
        /// <summary>
        /// Output rows for multi-row input calls are kept apart from ResultSet.
        /// </summary>
        public  DataTable OutputSet
        {
            get { return outputSet; }
            set { outputSet = value; }
        }
        #endregion
    }
}
