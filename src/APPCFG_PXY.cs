namespace QuaveNex
{
    public class APPCFG_PXY
    {
        /// <summary>
        /// This is read when the proxy is constructed, so ShelperEx.SVCPath must already be set.
        /// Later changes do not reach existing instances.
        /// </summary>
        string ServiceHost  = ShelperEx.SVCPath;
        string ServiceName  = "APPCFG.svc";

        /// <summary>
        /// Client Application 실행화일 업데이트 정보
        /// </summary>
        /// <returns></returns>
        public AQ_SVCRCV GetClientSetupFiles(params object[] ServiceParam)
        {
            // The operation name is passed as a string and must match the service method name.
            return UhelperEx.CallSVC(ServiceHost, ServiceName, "GetClientSetupFiles", ServiceParam);
        }
        /// <summary>
        /// Client 업무 실행파일정의
        /// </summary>
        /// <returns></returns>
        public AQ_SVCRCV GetAppFiles(params object[] ServiceParam)
        {
            return UhelperEx.CallSVC(ServiceHost, ServiceName, "GetAppFiles", ServiceParam);
        }
    }
}
