/*
 * Calls the PBX web service over SOAP and checks what it answers and what it leaves in the room,
 * folio_item and pbx_event tables. Rows are told apart from earlier runs' rows by random tags in
 * text fields and by a fresh transaction number per test, so the database need not be emptied
 * between runs. Most calls go through Pbx; postings go through Linked, which signs in as pbxlink,
 * while PostCallCharge takes its credentials as arguments. Answers are "true" or "false", or a
 * numeric code as text.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using Xunit;
using static alteZa.Tests.Soap;

namespace alteZa.Tests
{
    public class PbxTests
    {
        /// <summary>
        /// Eight lowercase hex digits from a new Guid, enough that a LIKE on them finds only this
        /// run's rows.
        /// </summary>
        static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The defaults give station 2102 and a time that parses; the amount is always 1.25, so
        /// checks can match on it.
        /// </summary>
        static Task<string> PostCallCharge(string login, string pwd, string phone, string station = "2102", string dateTime = "2026-12-13T10:00:00") =>
            Call(PbxPath, PbxNs, "PostCallCharge", Header(login, pwd), "pDMM", "D", "pPhoneNumber", phone, "pChargeAmount", 1.25,
                "pStationNumber", station, "pDateTime", dateTime, "pTime", "10:00", "pDuration", "00:02:00",
                "pCallType", "LOCAL", "pPropertyID", "P1");

        /// <summary>
        /// Post and PosPostRequest are expected to succeed only through this signed-in form.
        /// FolioPostings expects "false" for the same calls made with Pbx.
        /// </summary>
        static Task<string> Linked(string method, params object[] args) => Call(PbxPath, PbxNs, method, Header("pbxlink", "link2026"), args);

        [Fact]
        public async Task PostCallChargePostsOnTheRoomOfTheStation()
        {
            string phone = Tag();
            Assert.Equal("0", await PostCallCharge("pbxlink", "link2026", phone));
            // Station 2102 is expected to post to room 102. The phone tag is found inside the
            // description because the service builds it from call type, "call", number and
            // duration.
            Assert.Equal(1, Count("SELECT count(*) FROM folio_item WHERE roomno = '102' AND amount = 1.25 AND description LIKE '%' || $1 || '%'", phone));
        }

        /// <summary>
        /// Expected codes: a wrong password gives 2, a correct sign-in other than pbxlink gives 1,
        /// an unknown station gives 1, and a date that does not parse gives -1.
        /// </summary>
        [Theory]
        [InlineData("pbxlink", "wrong", "2102", "2026-12-13T10:00:00", "2")]
        [InlineData("frontdesk", "desk2026", "2102", "2026-12-13T10:00:00", "1")]
        [InlineData("pbxlink", "link2026", "9999", "2026-12-13T10:00:00", "1")]
        [InlineData("pbxlink", "link2026", "2102", "not a date", "-1")]
        public async Task PostCallChargeRefusedPostsNothing(string login, string pwd, string station, string dateTime, string expected)
        {
            string phone = Tag();
            Assert.Equal(expected, await PostCallCharge(login, pwd, phone, station, dateTime));
            // Whatever the reason for refusal, no folio row may carry this call's phone tag.
            Assert.Equal(0, Count("SELECT count(*) FROM folio_item WHERE description LIKE '%' || $1 || '%'", phone));
        }

        [Fact]
        public async Task RoomAndHousekeepingStatus()
        {
            // The three calls share t, so their events can be counted together; status is random,
            // so a row left by an earlier run cannot satisfy the check.
            int t = NewTranID(); string status = Tag();
            Assert.Equal("true", await Pbx("RoomStatus", "pRoomNo", "101", "pStationNo", "2101", "pStatus", status, "pTranID", t, "pPropertyID", "P1"));
            // MaidCode names only station 2101, yet the check below expects maidstatus on room
            // 101.
            Assert.Equal("true", await Pbx("MaidCode", "pStationNo", "2101", "pStatus", "M" + status, "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("RequestRoomStatus", "pRoomNo", "101", "pStationNo", "2101", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal(1, Count("SELECT count(*) FROM room WHERE roomno = '101' AND roomstatus = $1 AND maidstatus = $2", status, "M" + status));
            // RequestRoomStatus changes nothing, so its pbx_event row is the only trace it leaves.
            Assert.Equal(1, Events(t, "RequestRoomStatus"));
        }

        [Fact]
        public async Task GuestMessages()
        {
            // unread follows t, so t = 123456 gives 456; the count written now is unlikely to
            // match one left by an earlier run.
            int t = NewTranID(), unread = t % 1000;
            Assert.Equal("true", await Pbx("MessageCount", "pRoomNo", "101", "pUnReadCount", unread, "pReadCount", 2, "pUrgentMessageCount", 1, "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal(1, Count("SELECT count(*) FROM room WHERE roomno = '101' AND unreadcount = $1 AND readcount = 2 AND urgentcount = 1", unread));
            // NewMessageNotification must overwrite what MessageCount set: unread + 1, 3 and 0
            // replace unread, 2 and 1.
            Assert.Equal("true", await Pbx("NewMessageNotification", "pRoomNo", "101", "pUnreadMessageCount", unread + 1, "pReadMessageCount", 3, "pUrgentMessageCount", 0, "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal(1, Count("SELECT count(*) FROM room WHERE roomno = '101' AND unreadcount = $1 AND readcount = 3 AND urgentcount = 0", unread + 1));
            Assert.Equal("true", await Pbx("GuestMessageRequest", "pRoomNo", "101", "pGuestMessageNo", "7", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("GuestMessageDelivered", "pGuestMessageStatus", "D", "pMessageNumber", "7", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("DirectedMessage", "pDMM", "D", "pString", "hello", "pTranID", t, "pPropertyID", "P1"));
            // Each of the five calls, including the three that change nothing, must leave exactly
            // one event row under t.
            foreach (string e in new[] { "MessageCount", "NewMessageNotification", "GuestMessageRequest", "GuestMessageDelivered", "DirectedMessage" })
                Assert.Equal(1, Events(t, e));
        }

        [Fact]
        public async Task GuestServicesKeepNoGuestPin()
        {
            // pin is random, so finding it anywhere in the details would mean it was stored.
            int t = NewTranID(); string status = Tag(), pin = Tag();
            Assert.Equal("true", await Pbx("DoNotDistrub", "pRoomNo", "102", "pStatus", status, "pGuestPin", pin, "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("WakeUpStatus", "pStatus", "SET", "pRoomNo", "102", "pGuestPin", pin, "pTime", "06:30", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("RestrictMovie", "pRoomNo", "102", "pMovieAccess", "N", "pBillingAccess", "Y", "pGameAccess", status, "pTranID", t, "pPropertyID", "P1"));
            // gameaccess reuses the status tag, so one row check covers both DoNotDistrub and
            // RestrictMovie.
            Assert.Equal(1, Count("SELECT count(*) FROM room WHERE roomno = '102' AND dndstatus = $1 AND movieaccess = 'N' AND billingaccess = 'Y' AND gameaccess = $1", status));
            Assert.Equal(1, Events(t, "WakeUpStatus"));
            // Three calls must give exactly three rows: one per call, none from the room
            // procedures.
            Assert.Equal(3, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1", t));
            Assert.Equal(0, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1 AND details LIKE '%' || $2 || '%'", t, pin));
        }

        [Fact]
        public async Task FolioPostings()
        {
            int t = NewTranID(); string tag = Tag();
            // Without the pbxlink sign-in, both posting calls answer "false" and leave no folio
            // row.
            Assert.Equal("false", await Pbx("Post", "pRoomNo", "101", "pChargeAmount", 7, "pDescription", "Unsigned " + tag, "pPropertyID", "P1"));
            Assert.Equal("false", await Pbx("PosPostRequest", "pRoomNo", "101", "pChargeDescription", "Unsigned " + tag, "pTotalChargeAmount", 7, "pSplitIndicator", false, "pPropertyID", "P1"));
            Assert.Equal(0, Count("SELECT count(*) FROM folio_item WHERE description = $1", "Unsigned " + tag));
            Assert.Equal("true", await Linked("Post", "pRoomNo", "101", "pAccountNo", "A1", "pChargeAmount", 12.5, "pDescription", "Minibar " + tag, "pRevenueCode", "MB", "pTranID", t, "pPropertyID", "P1"));
            // pTrack2 carries the tag, so the last check can show it stayed out of pbx_event.
            Assert.Equal("true", await Linked("PosPostRequest", "pRoomNo", "101", "pAccountNo", "A1", "pChargeDescription", "Dinner " + tag, "pTotalChargeAmount", 40, "pRevenueCode", "FB",
                "pTrack2", "TRACK" + tag, "pSplitIndicator", false, "pTranID", t, "pPropertyID", "P1"));
            // These two only record an event and post nothing to room 101.
            Assert.Equal("true", await Pbx("PosPostRequestDataEvent", "pChargeAmount", 3, "pSelectedItemDescription", "Coffee", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("POSPaymentNotification", "pCategory", "F", "pChargeAmount", 3, "pPaymentType", "CASH", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal(1, Count("SELECT count(*) FROM folio_item WHERE roomno = '101' AND accountno = 'A1' AND amount = 12.5 AND revenuecode = 'MB' AND description = $1", "Minibar " + tag));
            Assert.Equal(1, Count("SELECT count(*) FROM folio_item WHERE roomno = '101' AND accountno = 'A1' AND amount = 40 AND revenuecode = 'FB' AND description = $1", "Dinner " + tag));
            // Four rows under t: the two signed-in postings and the two record-only calls. The
            // unsigned calls passed no pTranID, so they are not counted.
            Assert.Equal(4, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1", t));
            Assert.Equal(0, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1 AND details LIKE '%' || $2 || '%'", t, "TRACK" + tag));
        }

        [Fact]
        public async Task FolioRequestsAndExpressCheckout()
        {
            int t = NewTranID();
            // Folio requests and express checkout only record events, so the test checks pbx_event
            // rather than folio data.
            Assert.Equal("true", await Pbx("RequestFolioInformation", "pRoomNo", "101", "pAccountNo", "A1", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("RequestFolioItems", "pRoomNo", "101", "pAccountNo", "A1", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("ExpressCheckoutRequest", "pRoomNo", "101", "pAccountNo", "A1", "pBalanceAmount", 99.5, "pTranID", t, "pPropertyID", "P1"));
            // The balance must appear as text in the details, written 99.5.
            Assert.Equal(1, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1 AND eventname = 'ExpressCheckoutRequest' AND details LIKE '%99.5%'", t));
            // The property id is expected on all three rows.
            Assert.Equal(3, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1 AND propertyid = 'P1'", t));
        }

        [Fact]
        public async Task LinkControlAndErrors()
        {
            int t = NewTranID();
            // Sequence numbers 1 to 6 follow the order of the calls, so each row can be matched to
            // its call by sequenceno.
            Assert.Equal("true", await Pbx("LodgingLinkDescribe", "pDeviceName", "PBX", "pPortNo", 4, "pTranID", t, "pSequenceNo", 1, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("LodgingLinkStart", "pStatus", "UP", "pTranID", t, "pSequenceNo", 2, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("KeyLink", "pStatus", "UP", "pTranID", t, "pSequenceNo", 3, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("Error", "pErrorTransID", 9, "pErrorCode", "E1", "pTranID", t, "pSequenceNo", 4, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("UnKnown", "pszString", "???", "pTranID", t, "pSequenceNo", 5, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("LodgingLinkStop", "pStatus", "DOWN", "pTranID", t, "pSequenceNo", 6, "pPropertyID", "P1"));
            // An Error row's details start with the failed transaction number, 9, with the code E1
            // further on.
            Assert.Equal(1, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1 AND eventname = 'Error' AND sequenceno = 4 AND details LIKE '9 |%E1%'", t));
            // Six distinct names under t means each link-control call was recorded under its own
            // name.
            Assert.Equal(6, Count("SELECT count(DISTINCT eventname) FROM pbx_event WHERE tranid = $1", t));
        }

        [Fact]
        public async Task KeyEncoding()
        {
            int t = NewTranID();
            // All three key calls carry RF1 as the RFID identifier, which ends up in each row's
            // details.
            Assert.Equal("true", await Pbx("KeyCreate", "pStatus", "OK", "pNumberOfKeysCreated", 2, "pRFIDIdentifier", "RF1", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("RFIDReadResponse", "pFirstName", "Ada", "pRoomNo", "101", "pRFIDIdentifier", "RF1", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("RFIDWriteResponse", "pEncoderStation", "E1", "pRFIDIdentifier", "RF1", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal(3, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1 AND details LIKE '%RF1%'", t));
        }

        [Fact]
        public async Task ResyncKeepsNoPasswordOrGuestPin()
        {
            // The same random value is sent as guest PIN and as password, so one LIKE check covers
            // both.
            int t = NewTranID(); string secret = Tag();
            Assert.Equal("true", await Pbx("ResyncStart", "pRoomNo", "101", "pGuestPin", secret, "pTranID", t, "pPropertyID", "P1"));
            // The response web methods are called with an Event suffix, yet the loop below expects
            // rows named without it.
            Assert.Equal("true", await Pbx("ResyncStartResponseEvent", "pText", "started", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("ResyncData", "pFullName", "Ada Lovelace", "pRoomNo", "101", "pInhibit", false, "pPassword", secret, "pGuestPin", secret, "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("ResyncDataResponseEvent", "pText", "data", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("ResyncEnd", "pDMM", "D", "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("true", await Pbx("ResyncEndResponseEvent", "pText", "ended", "pTranID", t, "pPropertyID", "P1"));
            foreach (string e in new[] { "ResyncStart", "ResyncStartResponse", "ResyncData", "ResyncDataResponse", "ResyncEnd", "ResyncEndResponse" })
                Assert.Equal(1, Events(t, e));
            // Neither the PIN nor the password may appear in any resync row.
            Assert.Equal(0, Count("SELECT count(*) FROM pbx_event WHERE tranid = $1 AND details LIKE '%' || $2 || '%'", t, secret));
        }

        [Fact]
        public async Task PosPostRequestDataEventsPostsEachRow()
        {
            string tag = Tag();
            // Two priced rows in a table named Item; the service reads ChargeAmount and
            // SelectedItemDescription from the first table.
            DataSet ds = new DataSet("PosData");
            DataTable table = ds.Tables.Add("Item");
            table.Columns.Add("ChargeAmount", typeof(double));
            table.Columns.Add("SelectedItemDescription", typeof(string));
            table.Rows.Add(4.5, "Tea " + tag);
            table.Rows.Add(6.0, "Cake " + tag);
            // Both rows post to room 102, and the call answers "0", the result of the last row's
            // posting.
            Assert.Equal("0", await Linked("PosPostRequestDataEvents",
                "pRequestDataDataset", ds, "pRoomNo", "102", "pPropertyID", "P1"));
            Assert.Equal(2, Count("SELECT count(*) FROM folio_item WHERE roomno = '102' AND eventname = 'PosPostRequestDataEvents' AND description LIKE '%' || $1", tag));
            // 4.5 + 6.0 = 10.5; the sum comes back as a decimal, hence 10.5m.
            Assert.Equal(10.5m, Scalar("SELECT sum(amount) FROM folio_item WHERE description LIKE '%' || $1", tag));
            // Room 999 is not known, so the last posting answers 1, and that is what the call
            // returns.
            Assert.Equal("1", await Linked("PosPostRequestDataEvents",
                "pRequestDataDataset", ds, "pRoomNo", "999", "pPropertyID", "P1"));
            // A null ChargeAmount is stored as DBNull and cannot be converted to a double, so the
            // call answers -1. The two priced rows are posted again before that row is reached.
            table.Rows.Add(null, "Unpriced " + tag);
            Assert.Equal("-1", await Linked("PosPostRequestDataEvents",
                "pRequestDataDataset", ds, "pRoomNo", "102", "pPropertyID", "P1"));
        }

        [Fact]
        public async Task UnknownRoomReturnsFalseAndChangesNothing()
        {
            // Room 999 and station 9999 are not known, so each call must answer "false".
            int t = NewTranID(); string tag = Tag();
            Assert.Equal("false", await Pbx("RoomStatus", "pRoomNo", "999", "pStatus", tag, "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("false", await Pbx("MaidCode", "pStationNo", "9999", "pStatus", tag, "pTranID", t, "pPropertyID", "P1"));
            Assert.Equal("false", await Linked("Post", "pRoomNo", "999", "pChargeAmount", 5, "pDescription", tag, "pTranID", t, "pPropertyID", "P1"));
            // Neither the room table nor the folio may hold the tag afterwards.
            Assert.Equal(0, Count("SELECT count(*) FROM room WHERE roomstatus = $1 OR maidstatus = $1", tag));
            Assert.Equal(0, Count("SELECT count(*) FROM folio_item WHERE description = $1", tag));
        }
    }
}
