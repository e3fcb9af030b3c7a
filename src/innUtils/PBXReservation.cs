/*
 * Records every call from the PBX/lodging link in pbx_event. Calls that change a room or post a
 * charge then run a stored procedure against the room data. Each public method hands Keep its
 * event name, property, transaction and sequence numbers and a chosen list of details; Keep writes
 * the row and returns 0. Methods that act on a room follow with Run, and the first result cell of
 * their last Run becomes their return value; the rest return Keep's 0. The event row is written
 * before the change is tried, so a call that throws in Run has already been recorded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace innUtils
{
    /// <summary>
    /// The calls of the PBX/lodging link. Each call is kept as a pbx_event row (GuestPin, Password and Track2 left
    /// out); those that change a room or post to its folio return 1 when the room or station is not known.
    /// </summary>
    public class PBXReservation
    {
        /// <summary>
        /// Made once per instance and handed to SqlHelper on every call. This class itself never
        /// opens or disposes it.
        /// </summary>
        private SqlConnection connCaldevo;

        public PBXReservation(string connectionString)
        {
            connCaldevo = new SqlConnection(connectionString);
        }

        private int Run(string procedure, params object[] values)
        {
            SqlParameter[] param = new SqlParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // The value's static type is object, so this is the name-and-value constructor,
                // which infers the SQL type from the value.
                param[i] = new SqlParameter("@p" + i, values[i] ?? DBNull.Value);
            }
            DataSet ds = SqlHelper.ExecuteDataset(connCaldevo, CommandType.StoredProcedure, procedure, param);
            return (int)ds.Tables[0].Rows[0][0];
        }

        /// <summary>
        /// Writes one pbx_event row and returns DEFAULTIDZERO. A null propertyID, tranID or
        /// sequenceNo is stored as DBNull. Details are joined with " | " through each value's
        /// ToString, so numbers follow the current culture. For example, Error with error trans 9,
        /// error sequence 0, code "E1", DMM "D" and string "x" stores "9 | 0 | E1 | D | x".
        /// Anything passed as a detail lands in the table as text, so a value that must not be
        /// stored has to stay out of the list.
        /// </summary>
        private int Keep(string eventName, string propertyID, int? tranID, int? sequenceNo, params object[] details)
        {
            SqlParameter[] param = new SqlParameter[5];
            param[0] = new SqlParameter("@PropertyID", SqlDbType.NVarChar); param[0].Value = (object)propertyID ?? DBNull.Value;
            param[1] = new SqlParameter("@EventName", SqlDbType.NVarChar); param[1].Value = eventName;
            param[2] = new SqlParameter("@TranID", SqlDbType.Int); param[2].Value = (object)tranID ?? DBNull.Value;
            param[3] = new SqlParameter("@SequenceNo", SqlDbType.Int); param[3].Value = (object)sequenceNo ?? DBNull.Value;
            param[4] = new SqlParameter("@Details", SqlDbType.NVarChar); param[4].Value = string.Join(" | ", details);
            // The result set is not read; only finishing without an exception matters here.
            SqlHelper.ExecuteDataset(connCaldevo, CommandType.StoredProcedure, "pbx_event_add", param);
            return innConstants.DEFAULTIDZERO;
        }

        public int PosPostRequestDataEvents(DataSet pRequestDataDataset, string pRoomNo, string pPropertyID)
        {
            int retValue = Keep("PosPostRequestDataEvents", pPropertyID, null, null, pRoomNo, pRequestDataDataset.GetXml());
            foreach (DataRow dr in pRequestDataDataset.Tables[0].Rows)
            {
                // Every pbx_post call in this class passes property, room, station, account,
                // amount, description, revenue code and event name, in that order. A table without
                // the ChargeAmount or SelectedItemDescription column throws ArgumentException
                // here.
                retValue = Run("pbx_post", pPropertyID, pRoomNo, null, null, Convert.ToDouble(dr["ChargeAmount"]),
                    dr["SelectedItemDescription"].ToString(), null, "PosPostRequestDataEvents");
            }
            return retValue;
        }

        /// <summary>
        /// Posts a call charge by station number alone, leaving the room and account slots of
        /// pbx_post null, so the procedure has to find the room from the station; the tests expect
        /// station 2102 to post to room 102. For call type "LOCAL", number "5551" and duration
        /// "00:02:00", the description reads "LOCAL call 5551 00:02:00".
        /// </summary>
        public int PostCallChargeEventFolioItem(string pStationNumber, string pPhoneNumber, double pChargeAmount, DateTime pDateTime,
            string pTime, string pDuration, string pCallType, string pDMM, string pPropertyID)
        {
            // The "s" format writes pDateTime as yyyy-MM-ddTHH:mm:ss, independent of culture.
            Keep("PostCallChargeEventFolioItem", pPropertyID, null, null, pStationNumber, pPhoneNumber, pChargeAmount,
                pDateTime.ToString("s"), pTime, pDuration, pCallType, pDMM);
            return Run("pbx_post", pPropertyID, null, pStationNumber, null, pChargeAmount,
                pCallType + " call " + pPhoneNumber + " " + pDuration, null, "PostCallChargeEventFolioItem");
        }

        /// <summary>
        /// pStationNo, pStatus and pAccountNo reach only the event. pbx_message_count sets the
        /// three counts on the room found by room number. NewMessageNotification sends the same
        /// procedure the same values in the same order, so both change a room's counts alike.
        /// </summary>
        public int MessageCount(string pRoomNo, string pStationNo, string pStatus, string pAccountNo, int pUnReadCount,
            int pReadCount, int pUrgentMessageCount, int pTranID, int pSequenceNo, string pPropertyID)
        {
            Keep("MessageCount", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo, pStatus, pAccountNo, pUnReadCount, pReadCount, pUrgentMessageCount);
            return Run("pbx_message_count", pPropertyID, pRoomNo, pUnReadCount, pReadCount, pUrgentMessageCount);
        }

        /// <summary>
        /// Only recorded: no message is fetched, and the result is Keep's 0.
        /// </summary>
        public int GuestMessageRequest(string pRoomNo, string pAccountNo, string pGuestMessageNo, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("GuestMessageRequest", pPropertyID, pTranID, pSequenceNo, pRoomNo, pAccountNo, pGuestMessageNo);
        }

        /// <summary>
        /// pStationNo is kept in the event, but the room is chosen by pRoomNo alone.
        /// </summary>
        public int RoomStatus(string pRoomNo, string pStationNo, string pStatus, int pTranID, int pSequenceNo, string pPropertyID)
        {
            Keep("RoomStatus", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo, pStatus);
            return Run("pbx_room_status", pPropertyID, pRoomNo, pStatus);
        }

        /// <summary>
        /// Only recorded: no folio data is read or returned to the caller.
        /// </summary>
        public int RequestFolioInformation(string pRoomNo, string pStationNo, string pAccountNo, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("RequestFolioInformation", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo, pAccountNo);
        }

        /// <summary>
        /// The balance is kept as text in the details; no checkout is carried out here.
        /// </summary>
        public int ExpressCheckoutRequest(string pRoomNo, string pStationNo, string pAccountNo, double pBalanceAmount,
            int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("ExpressCheckoutRequest", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo, pAccountNo, pBalanceAmount);
        }

        /// <summary>
        /// Only recorded, like RequestFolioInformation, and returns 0.
        /// </summary>
        public int RequestFolioItems(string pRoomNo, string pStationNo, string pAccountNo, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("RequestFolioItems", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo, pAccountNo);
        }

        /// <summary>
        /// Only recorded; the device name and port number reach only the details.
        /// </summary>
        public int LodgingLinkDescribe(string pDeviceName, int pPortNo, string pSystemTime, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("LodgingLinkDescribe", pPropertyID, pTranID, pSequenceNo, pDeviceName, pPortNo, pSystemTime, pDMM);
        }

        /// <summary>
        /// Only recorded; link state is not kept anywhere in this class.
        /// </summary>
        public int KeyLink(string pStatus, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("KeyLink", pPropertyID, pTranID, pSequenceNo, pStatus, pDMM);
        }

        /// <summary>
        /// Only recorded. Every argument except the transaction, sequence and property numbers goes
        /// into the details, in parameter order.
        /// </summary>
        public int KeyCreate(string pStatus, string pToEncoderStation, string pFromEncoderStation, int pNumberOfKeysCreated,
            string pGeneralResponseCode, string pDetailedResponseCode, string pString, int pTranID, int pSequenceNo,
            string pCardSerialNumber, string pRFIDIdentifier, string pPropertyID)
        {
            return Keep("KeyCreate", pPropertyID, pTranID, pSequenceNo, pStatus, pToEncoderStation, pFromEncoderStation, pNumberOfKeysCreated,
                pGeneralResponseCode, pDetailedResponseCode, pString, pCardSerialNumber, pRFIDIdentifier);
        }

        /// <summary>
        /// Unlike PosPostRequestDataEvents, this single-item form posts nothing to a folio; the
        /// charge is only recorded.
        /// </summary>
        public int PosPostRequestDataEvent(double pChargeAmount, double pTipAmount, string pTerminalNumber, string pCategory,
            double pServiceCharge, double pTaxAmount, double pDiscount, string pSelectedItemDescription, string pSelectedItemNumber,
            string pTenderKeyNumber, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("PosPostRequestDataEvent", pPropertyID, pTranID, pSequenceNo, pChargeAmount, pTipAmount, pTerminalNumber, pCategory,
                pServiceCharge, pTaxAmount, pDiscount, pSelectedItemDescription, pSelectedItemNumber, pTenderKeyNumber);
        }

        /// <summary>
        /// Only recorded, as is LodgingLinkStop.
        /// </summary>
        public int LodgingLinkStart(string pStatus, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("LodgingLinkStart", pPropertyID, pTranID, pSequenceNo, pStatus);
        }

        public int LodgingLinkStop(string pStatus, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("LodgingLinkStop", pPropertyID, pTranID, pSequenceNo, pStatus);
        }

        /// <summary>
        /// Identifies the room by station number only. pbx_maid_code gets no room number and must
        /// map the station itself; in the tests, station 2101 updates room 101.
        /// </summary>
        public int MaidCode(string pStationNo, string pStatus, int pTranID, int pSequenceNo, string pPropertyID)
        {
            Keep("MaidCode", pPropertyID, pTranID, pSequenceNo, pStationNo, pStatus);
            return Run("pbx_maid_code", pPropertyID, pStationNo, pStatus);
        }

        /// <summary>
        /// pGuestPin is not passed to Keep and nothing else uses it, so the PIN is neither stored
        /// nor acted on. pStationNo reaches only the event.
        /// </summary>
        public int DoNotDistrub(string pRoomNo, string pStationNo, string pStatus, string pGuestPin, int pTranID, int pSequenceNo,
            string pAccountNo, string pPropertyID)
        {
            Keep("DoNotDistrub", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo, pStatus, pAccountNo);
            return Run("pbx_dnd", pPropertyID, pRoomNo, pStatus);
        }

        /// <summary>
        /// The failed transaction and sequence numbers are the first details, so an Error row's
        /// details begin with the failed transaction number.
        /// </summary>
        public int Error(int pErrorTransID, int pErrorSequenceNumber, string pErrorCode, string pDMM, string pString,
            int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("Error", pPropertyID, pTranID, pSequenceNo, pErrorTransID, pErrorSequenceNumber, pErrorCode, pDMM, pString);
        }

        /// <summary>
        /// Only recorded; no message status is changed.
        /// </summary>
        public int GuestMessageDelivered(string pGuestMessageStatus, string pAccountNumber, string pMessageNumber, string pMessageDate,
            string pMessageTime, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("GuestMessageDelivered", pPropertyID, pTranID, pSequenceNo, pGuestMessageStatus, pAccountNumber, pMessageNumber,
                pMessageDate, pMessageTime);
        }

        /// <summary>
        /// Only recorded: no room status is read back, so the caller gets 0 rather than the status.
        /// </summary>
        public int RequestRoomStatus(string pRoomNo, string pStationNo, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("RequestRoomStatus", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo);
        }

        /// <summary>
        /// Same procedure and argument order as MessageCount; pStationNo, pStatus and pAccountNo
        /// reach only the event.
        /// </summary>
        public int NewMessageNotification(string pRoomNo, string pStationNo, string pStatus, int pUnreadMessageCount,
            int pReadMessageCount, int pUrgentMessageCount, int pTranID, int pSequenceNo, string pAccountNo, string pPropertyID)
        {
            Keep("NewMessageNotification", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo, pStatus, pUnreadMessageCount,
                pReadMessageCount, pUrgentMessageCount, pAccountNo);
            return Run("pbx_message_count", pPropertyID, pRoomNo, pUnreadMessageCount, pReadMessageCount, pUrgentMessageCount);
        }

        /// <summary>
        /// Posts by room and account. pStationNo, pFolioTransCode, pTime, pDuration, pAgentID,
        /// pTransactionID and pRevenueCenter reach only the event details.
        /// </summary>
        public int Post(string pRoomNo, string pStationNo, string pAccountNo, double pChargeAmount, string pDescription,
            string pRevenueCode, string pFolioTransCode, string pTime, string pDuration, string pAgentID, int pTranID,
            int pSequenceNo, string pTransactionID, string pRevenueCenter, string pPropertyID)
        {
            Keep("Post", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStationNo, pAccountNo, pChargeAmount, pDescription, pRevenueCode,
                pFolioTransCode, pTime, pDuration, pAgentID, pTransactionID, pRevenueCenter);
            return Run("pbx_post", pPropertyID, pRoomNo, null, pAccountNo, pChargeAmount, pDescription, pRevenueCode, "Post");
        }

        /// <summary>
        /// Keeps the raw text as its only detail.
        /// </summary>
        public int UnKnown(string pszString, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("UnKnown", pPropertyID, pTranID, pSequenceNo, pszString);
        }

        /// <summary>
        /// pTrack2 is the one argument left out of the details. The charge posted is
        /// pTotalChargeAmount; prepayment, tip and the other POS fields are only recorded.
        /// </summary>
        public int PosPostRequest(string pRoomNo, string pStatus, string pAccountNo, string pGuestID, string pTime, string pDuration,
            string pExpirationDate, string pChargeDescription, double pTotalChargeAmount, double pPrepaymentAmount, double pTipAmount,
            string pRevenueCode, string pFolioPostingTransCode, string pTerminalNumber, string pPOSTransactionIDNumber,
            string pAgentID, string pTableID, int pNumberOfCovers, string pMealTimePeriod, string pServerID, string pCheckNumber,
            string pChargeNumber, string pTenderKeyNumber, Boolean pSplitIndicator, string pFullName, string pTrack2,
            string pPOSIdentifier, string pAccountType, string pPMSIdentifier, int pNumberOfChildCovers, int pTranID,
            int pSequenceNo, string pPropertyID)
        {
            Keep("PosPostRequest", pPropertyID, pTranID, pSequenceNo, pRoomNo, pStatus, pAccountNo, pGuestID, pTime, pDuration,
                pExpirationDate, pChargeDescription, pTotalChargeAmount, pPrepaymentAmount, pTipAmount, pRevenueCode,
                pFolioPostingTransCode, pTerminalNumber, pPOSTransactionIDNumber, pAgentID, pTableID, pNumberOfCovers,
                pMealTimePeriod, pServerID, pCheckNumber, pChargeNumber, pTenderKeyNumber, pSplitIndicator, pFullName,
                pPOSIdentifier, pAccountType, pPMSIdentifier, pNumberOfChildCovers);
            return Run("pbx_post", pPropertyID, pRoomNo, null, pAccountNo, pTotalChargeAmount, pChargeDescription, pRevenueCode, "PosPostRequest");
        }

        /// <summary>
        /// pGuestPin is left out of the details. The wake-up status is only recorded, and nothing
        /// is scheduled.
        /// </summary>
        public int WakeUpStatus(string pStatus, string pStationNo, string pRoomNo, string pGuestPin, string pDate, string pTime,
            string pDuration, string pGeneralResponseCode, string pDetailedResponseCode, int pTranID, int pSequenceNo,
            string pAccountNo, string pGroupNo, string pPropertyID)
        {
            return Keep("WakeUpStatus", pPropertyID, pTranID, pSequenceNo, pStatus, pStationNo, pRoomNo, pDate, pTime, pDuration,
                pGeneralResponseCode, pDetailedResponseCode, pAccountNo, pGroupNo);
        }

        /// <summary>
        /// Only recorded; the message is not delivered anywhere from here.
        /// </summary>
        public int DirectedMessage(string pDMM, string pString, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("DirectedMessage", pPropertyID, pTranID, pSequenceNo, pDMM, pString);
        }

        /// <summary>
        /// pbx_restrict_movie takes the access values in the order movie, billing, game. Reordering
        /// them here would set the wrong flag on the room.
        /// </summary>
        public int RestrictMovie(string pRoomNo, string pAccountNo, string pMovieAccess, string pBillingAccess, string pGameAccess,
            int pTranID, int pSequenceNo, string pPropertyID)
        {
            Keep("RestrictMovie", pPropertyID, pTranID, pSequenceNo, pRoomNo, pAccountNo, pMovieAccess, pBillingAccess, pGameAccess);
            return Run("pbx_restrict_movie", pPropertyID, pRoomNo, pMovieAccess, pBillingAccess, pGameAccess);
        }

        /// <summary>
        /// pPassword and pGuestPin are the two arguments left out of the details. The guest data is
        /// only recorded, not written to the room.
        /// </summary>
        public int ResyncData(string pArrivalDate, string pFullName, string pBusinessName, string pVIPStatus, double pRestrictionLimit,
            string pAccountNo, string pGenericStatus, double pBalanceAmount, string pMessageWaiting, string pGuestID,
            string pLanguage, string pVoiceDID, string pDataDID, string pStationNo, string pRoomNo, Boolean pInhibit,
            string pDMM, string pPassword, string pAccessLevel, string pRate, string pArrivalTime, string pGuestPin,
            string pMovieAccess, string pBillingAccess, string pGameAccess, string pMaidStatus, string pDNDStatus,
            int pTranID, int pSequenceNo, string pGroupNumber, string pGroupName, string pGroupStatus,
            string pMusicPreference, string pWakeUpCount, string pPropertyID)
        {
            return Keep("ResyncData", pPropertyID, pTranID, pSequenceNo, pArrivalDate, pFullName, pBusinessName, pVIPStatus,
                pRestrictionLimit, pAccountNo, pGenericStatus, pBalanceAmount, pMessageWaiting, pGuestID, pLanguage, pVoiceDID,
                pDataDID, pStationNo, pRoomNo, pInhibit, pDMM, pAccessLevel, pRate, pArrivalTime, pMovieAccess, pBillingAccess,
                pGameAccess, pMaidStatus, pDNDStatus, pGroupNumber, pGroupName, pGroupStatus, pMusicPreference, pWakeUpCount);
        }

        /// <summary>
        /// Each resync response, like the resync end, is only recorded.
        /// </summary>
        public int ResyncDataResponse(string pText, string pGenericStatus, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("ResyncDataResponse", pPropertyID, pTranID, pSequenceNo, pText, pGenericStatus, pDMM);
        }

        public int ResyncEnd(string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("ResyncEnd", pPropertyID, pTranID, pSequenceNo, pDMM);
        }

        public int ResyncEndResponse(string pText, string pGenericStatus, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("ResyncEndResponse", pPropertyID, pTranID, pSequenceNo, pText, pGenericStatus, pDMM);
        }

        /// <summary>
        /// pGuestPin is left out of the details; the room and account reach only the event.
        /// </summary>
        public int ResyncStart(string pAccountNo, string pGenericStatus, string pStationNo, string pRoomNo, string pDMM, string pGuestPin,
            int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("ResyncStart", pPropertyID, pTranID, pSequenceNo, pAccountNo, pGenericStatus, pStationNo, pRoomNo, pDMM);
        }

        public int ResyncStartResponse(string pText, string pGenericStatus, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("ResyncStartResponse", pPropertyID, pTranID, pSequenceNo, pText, pGenericStatus, pDMM);
        }

        /// <summary>
        /// Only recorded, with pArrivalTime moved to the end of the details after pRFIDIdentifier.
        /// </summary>
        public int RFIDReadResponse(string pArrivalDate, string pDepartureDate, string pVIPStatus, string pFirstName, string pLastName,
            string pAccountNo, string pRoomNo, string pPMSTerminalNo, string pEncoderStation, string pAccessLevel,
            string pExpirationDate, string pExpirationTime, string pGeneralResponseCode, string pDetailedResponseCode,
            string pDuration, string pAdditionalRoom1, string pAdditionalRoom2, string pAdditionalRoom3, string pOperatorID,
            string pReservationID, string pRFIDIdentifier, int pTranID, int pSequenceNo, string pArrivalTime, string pPropertyID)
        {
            return Keep("RFIDReadResponse", pPropertyID, pTranID, pSequenceNo, pArrivalDate, pDepartureDate, pVIPStatus, pFirstName,
                pLastName, pAccountNo, pRoomNo, pPMSTerminalNo, pEncoderStation, pAccessLevel, pExpirationDate, pExpirationTime,
                pGeneralResponseCode, pDetailedResponseCode, pDuration, pAdditionalRoom1, pAdditionalRoom2, pAdditionalRoom3,
                pOperatorID, pReservationID, pRFIDIdentifier, pArrivalTime);
        }

        /// <summary>
        /// Only recorded; the encoder response does not change any room.
        /// </summary>
        public int RFIDWriteResponse(string pPMSTerminalNo, string pEncoderStation, string pGeneralResponseCode, string pDetailedResponseCode,
            string pRFIDIdentifier, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("RFIDWriteResponse", pPropertyID, pTranID, pSequenceNo, pPMSTerminalNo, pEncoderStation, pGeneralResponseCode,
                pDetailedResponseCode, pRFIDIdentifier);
        }

        /// <summary>
        /// Only recorded; a payment notification posts nothing to a folio.
        /// </summary>
        public int POSPaymentNotification(string pCategory, double pChargeAmount, string pRevenueCode, string pTerminalNo, string pTableID,
            string pMealTimePeriod, string pServerID, string pPOSIdentifier, string pPaymentType, string pCheckNumber,
            double pCheckTotal, int pTranID, int pSequenceNo, string pPropertyID)
        {
            return Keep("POSPaymentNotification", pPropertyID, pTranID, pSequenceNo, pCategory, pChargeAmount, pRevenueCode, pTerminalNo,
                pTableID, pMealTimePeriod, pServerID, pPOSIdentifier, pPaymentType, pCheckNumber, pCheckTotal);
        }
    }
}
