/*
 * Exercises the service-answer parser, the JSON-to-table helper and a service call with no server
 * listening. GetSVCRCV reads named child elements of the root into fields, and the JSON arrays in
 * ResultSet and OutputSet become row tables. A call that cannot connect comes back as an error
 * result and does not throw.
 */
using Xunit;

namespace QuaveNex.Tests
{
    public class UhelperExTests
    {
        [Fact]
        public void GetSVCRCV_ReadsTheAnswer()
        {
            AQ_SVCRCV rcv = UhelperEx.GetSVCRCV(
                "<R><MessageId>M1</MessageId><MessageType>I</MessageType><MessageText>done</MessageText><IsError>True</IsError>"
                + "<ResultSet>[{\"Filename\":\"a.txt\",\"LastMaintDate\":\"1\"},{\"Filename\":\"b.txt\",\"LastMaintDate\":\"2\"}]</ResultSet>"
                + "<OutputSet>[{\"n\":\"x\"}]</OutputSet></R>");

            Assert.Equal("M1", rcv.MessageId);
            Assert.Equal("I", rcv.MessageType);
            Assert.Equal("done", rcv.MessageText);
            // "True" with a capital letter is read as false here, while the lowercase "true" below
            // gives true.
            Assert.False(rcv.IsError);
            Assert.Equal(2, rcv.ResultSet.Rows.Count);
            Assert.Equal("b.txt", rcv.ResultSet.Rows[1]["Filename"]);
            Assert.Equal("x", rcv.OutputSet.Rows[0]["n"]);

            Assert.True(UhelperEx.GetSVCRCV("<R><MessageId/><MessageType/><MessageText/><IsError>true</IsError><ResultSet>[]</ResultSet><OutputSet>[]</OutputSet></R>").IsError);
            // Empty input gives null instead of an answer object.
            Assert.Null(UhelperEx.GetSVCRCV(""));
        }

        [Fact]
        public void ToDataTable_TurnsAJsonArrayOfObjectsIntoRows()
        {
            var dt = AQFuncEx.ToDataTable("[{\"key\":\"AQAPM\",\"Enable\":\"Y\"},{\"key\":\"AQRPT\",\"Enable\":\"N\"}]");

            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("AQRPT", dt.Rows[1]["key"]);
            Assert.Equal("N", dt.Rows[1]["Enable"]);
        }

        [Fact]
        public void CallSVC_WithNothingListening_GivesAnErrorResult()
        {
            // FreePort releases the port right away, so nothing is listening there and the
            // connection is refused.
            int port = LauncherJobTests.FreePort();

            AQ_SVCRCV rcv = UhelperEx.CallSVC("http://127.0.0.1:" + port + "/SVC", "APPCFG.svc", "GetAppFiles");

            Assert.True(rcv.IsError);
            // The failed call is reported with this MessageId, spelled exactly as the code sets
            // it.
            Assert.Equal("Excpetion", rcv.MessageId);
        }
    }
}
