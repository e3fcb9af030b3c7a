    /*
     * Exposes an ASMX SOAP web service. Each web method logs its inputs, builds a PBXReservation
     * from the "dbstring" app setting, hands its arguments to a matching PBXReservation method,
     * and logs and converts the integer result. Most methods return a Boolean that is true only
     * when that result equals innConstants.DEFAULTIDZERO, and false on any other result or on any
     * caught exception. Four methods (PosPostRequestDataEvents, PostCallCharge, Post and
     * PosPostRequest) receive a userAuthentication SOAP header into the consumer field and pass it
     * through checkAuthinticationProcess first; a non-zero result there stops the call before any
     * PBXReservation is created. The two int-returning methods hand back a code kept in the
     * checkAuthProcess field: the credential-check result, the PBXReservation result, or -1.
     */
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Diagnostics;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using innUtils;

    namespace alteZa.innPBXWebService
    {
        /// <summary>
        /// Names the binding that PosPostRequestDataEvents and PostCallCharge join through
        /// SoapDocumentMethod(Binding = ...). Web methods without that attribute stay on the
        /// class's default binding. The Description text is what ASP.NET shows on the service help
        /// page.
        /// </summary>
        [System.Web.Services.WebServiceBindingAttribute(Name = "zenraLixService")]
        [WebService(Namespace = "http://localhost/alteZa/innPBXWebService/", Description = "caldeVo PBX WebService")]
        public class innPBXWebService : System.Web.Services.WebService
        {
            /// <summary>
            /// Receives the deserialized SOAP header on the four methods marked
            /// [SoapHeader("consumer")]. The attribute finds this member by name, so it has to stay
            /// public and keep this exact name. checkAuthinticationProcess reads clientCode,
            /// loginID and Pwd from it and treats a null value as an unauthenticated caller. The
            /// methods without the attribute never read it.
            /// </summary>
            public userAuthentication consumer;
            /// <summary>
            /// Result code for the two int-returning methods. It starts at 2, so if something
            /// throws before the credential check assigns it, the outer catch still returns the
            /// not-authenticated code. Those methods overwrite it with the check result, and then
            /// with the PBXReservation result or -1. Post and PosPostRequest never touch it.
            /// </summary>
            private int checkAuthProcess = 2;
            /// <summary>
            /// A single static log4net logger, named after this type, is shared by every instance
            /// and every request. All entry, parameter, return-value and exception lines in this
            /// class go through it.
            /// </summary>
            private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(innPBXWebService));

            /// <summary>
            /// Runs once per service instance. InitializeComponent is empty, so the only real work
            /// here is the log4net setup that follows it.
            /// </summary>
            public innPBXWebService()
            {

                //CODEGEN: This call is required by the ASP.NET Web Services Designer
                InitializeComponent();
                // Reads log4net settings from the application configuration each time an instance
                // is constructed. The static logger above was created before this runs, and
                // log4net applies the loaded settings to existing loggers.
                log4net.Config.XmlConfigurator.Configure();
            }

            #region Component Designer generated code

            //Required by the Web Services Designer 
            private IContainer components = null;

            /// <summary> 
            /// Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
            }

            /// <summary> 
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // The empty InitializeComponent never assigns components, so on this path the
                // check is false and only the base WebService cleanup runs.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                // Always reached, whether disposing is true or false, so the base class releases
                // its own resources either way.
                base.Dispose(disposing);
            }

            #endregion


            /// <summary>
            /// Forwards a DataSet of request data, plus room and property identifiers, to
            /// PBXReservation.PosPostRequestDataEvents, but only after the header credentials pass
            /// checkAuthinticationProcess. Unlike the Boolean methods, it returns an int: the
            /// credential code when that is non-zero, otherwise the database layer's own result, or
            /// -1 if that call throws. Example: valid credentials and a PBXReservation result of 7
            /// give the caller 7. A check result of 1 gives the caller 1, and nothing is posted.
            /// </summary>
            [WebMethod(EnableSession = true)]
            [SoapHeader("consumer", Required = true)]
            [System.Web.Services.Protocols.SoapDocumentMethod(Binding = "zenraLixService")]
            public int PosPostRequestDataEvents(DataSet pRequestDataDataset, string pRoomNo, string pPropertyID)
            {

                // The outer try guards the logging and the credential check. The inner try guards
                // only the database work, so the two kinds of failure leave different codes in
                // checkAuthProcess.
                try
                {
                    log.Info("PosPostRequestDataEvents WebMethod Started at : " + DateTime.Now.ToString());
                    log.Info("RoomNo : " + pRoomNo +
                        " | PropertyID : " + pPropertyID);
                    // Replaces the field's starting value of 2 with the check result, which is
                    // also this method's return value unless the authorized branch replaces it.
                    checkAuthProcess = checkAuthinticationProcess("PosPostRequestDataEvents");
                    // Only 0 reaches the database. Codes 1 and 2 are logged below. Any other code
                    // matches no branch, is not logged here, and is returned to the caller as it
                    // is.
                    if (checkAuthProcess == 0)
                    {
                        try
                        {
                            log.Info("ClientID :" + consumer.clientCode + " LoginID :" + consumer.loginID);
                            // A new PBXReservation is built for each call from the "dbstring" app
                            // setting. If that key is absent, the indexer yields null and ToString
                            // throws, which the inner catch turns into -1.
                            PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                            int retClass = PBXReservationTran.PosPostRequestDataEvents(pRequestDataDataset, pRoomNo, pPropertyID);
                            log.Info("PosPostRequestDataEvents Method Return Value : " + retClass.ToString());
                            // Overwrites the credential code with the database result, so a
                            // successful call returns whatever PBXReservation returned rather than
                            // a fixed success value.
                            checkAuthProcess = retClass;

                        }
                        catch (Exception e)
                        {
                            log.Error("PosPostRequestDataEvents(PMS):Exception Occured -- Exception : " + e.StackTrace);
                            // -1 marks a failure inside the authorized path. The log receives only
                            // the stack trace, not the exception's message or type.
                            checkAuthProcess = -1;
                        }
                    }
                    else if (checkAuthProcess == 1)
                    {
                        // IsErrorEnabled guards the string concatenation, so no message is built
                        // when error logging is off. The code 1 stays in checkAuthProcess and goes
                        // back to the caller.
                        if (log.IsErrorEnabled)
                            log.Error(consumer.loginID + " is a Authenticated but Not Authorized");
                    }
                    else if (checkAuthProcess == 2)
                    {
                        // checkAuthinticationProcess also returns 2 when consumer is null or
                        // validation throws, so this branch covers a missing header as well as
                        // rejected credentials.
                        if (log.IsErrorEnabled)
                            log.Error(consumer.loginID + " is not a Authenticated user");

                    }
                }
                catch (Exception e)
                {
                    // Failures in logging or in the credential check end up here. The method still
                    // returns the field's current value, which is 2 if the check had not yet
                    // assigned it.
                    log.Error("PosPostRequestDataEvents:Exception Occured -- Exception : " + e.StackTrace);
                }
                finally
                {
                    // Runs on every path, including after the outer catch, so each call writes a
                    // matching end line to the log.
                    log.Info("PosPostRequestDataEvents WebMethod Ended at : " + DateTime.Now.ToString());
                }
                // Returns whatever the steps above left in the field: a credential-check code, the
                // PBXReservation result, or -1.
                return (checkAuthProcess);
            }

            /// <summary>
            /// Posts one telephone call charge through PBXReservation.PostCallChargeEventFolioItem.
            /// It uses the same credential check and int-return scheme as PosPostRequestDataEvents.
            /// The argument order differs between the two signatures: the station number comes
            /// first in the database call, and the date string is converted to a DateTime before it
            /// is passed on, while pTime stays a raw string.
            /// </summary>
            [WebMethod(EnableSession = true)]
            [SoapHeader("consumer", Required = true)]
            [System.Web.Services.Protocols.SoapDocumentMethod(Binding = "zenraLixService")]
            public int PostCallCharge( string pDMM, string pPhoneNumber, double pChargeAmount, string pStationNumber,
                string pDateTime, string pTime, string pDuration, string pCallType, string pPropertyID)
            {
                try
                {
                    log.Info("PostCallChargeEvent WebMethod Started at : " + DateTime.Now.ToString());
                    // ToString is called on each logged string parameter except pPropertyID, so a
                    // null argument throws a NullReferenceException here, before the credential
                    // check runs. The outer catch then returns the field's current value (2 on a
                    // new instance), and nothing is posted.
                    log.Info("pDMM : " + pDMM.ToString() +
                        " | pPhoneNumber : " + pPhoneNumber.ToString() +
                        " | pChargeAmount : " + pChargeAmount.ToString() +
                        " | pStationNumber : " + pStationNumber.ToString() +
                        " | pDateTime : " + pDateTime.ToString() +
                        " | pDuration : " + pDuration.ToString() +
                        " | pCallType : " + pCallType.ToString() +
                        " | PropertyID : " + pPropertyID);
                    // The label passed here appears only in checkAuthinticationProcess's exception
                    // log. The returned code drives the branches below exactly as in
                    // PosPostRequestDataEvents.
                    checkAuthProcess = checkAuthinticationProcess("PosPostRequestDataEvents");
                    if (checkAuthProcess == 0)
                    {
                        try
                        {
                            log.Info("ClientID :" + consumer.clientCode + " LoginID :" + consumer.loginID);
                            PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                            // The phone number is trimmed of surrounding whitespace. pDateTime is
                            // parsed by Convert.ToDateTime under the current culture; text that
                            // does not parse throws a FormatException, which the catch below
                            // reports as -1. Example: a string that is not a date in the server's
                            // format yields -1, even with valid credentials.
                            int retClass = PBXReservationTran.PostCallChargeEventFolioItem(pStationNumber, pPhoneNumber.ToString().Trim(), pChargeAmount,
                                System.Convert.ToDateTime(pDateTime), pTime, pDuration, pCallType, pDMM, pPropertyID);
                            log.Info("PostCallCharge Method Return Value : " + retClass.ToString());
                            checkAuthProcess = retClass;

                        }
                        catch (Exception e)
                        {
                            log.Error("PostCallCharge(PMS):Exception Occured -- Exception : " + e.StackTrace);
                            // -1 covers both a date that fails to parse and any failure in
                            // constructing or calling PBXReservation; the caller cannot tell these
                            // apart.
                            checkAuthProcess = -1;
                        }
                    }
                    else if (checkAuthProcess == 1)
                    {
                        if (log.IsErrorEnabled)
                            log.Error(consumer.loginID + " is a Authenticated but Not Authorized");
                    }
                    else if (checkAuthProcess == 2)
                    {
                        if (log.IsErrorEnabled)
                            log.Error(consumer.loginID + " is not a Authenticated user");

                    }
                }
                catch (Exception e)
                {
                    // Reached when a parameter is null during logging or when the credential
                    // branches throw. The return value is then whatever checkAuthProcess held at
                    // that moment.
                    log.Error("PostCallCharge:Exception Occured -- Exception : " + e.StackTrace);
                }
                finally
                {
                    // Writes the end line on every path, including the early failure paths above.
                    log.Info("PostCallChargeEvent WebMethod Ended at : " + DateTime.Now.ToString());
                }
                return (checkAuthProcess);
            }


            /// <summary>
            /// Passes a room's unread, read and urgent message counts and its status to
            /// PBXReservation.MessageCount. It reports true only when the result equals
            /// innConstants.DEFAULTIDZERO. This method declares no SOAP header and makes no
            /// credential check. Any exception, including one caused by a missing "dbstring"
            /// setting, is logged and turns into false.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean MessageCount(string pRoomNo, string pStationNo, string pStatus, string pAccountNo,
                int pUnReadCount, int pReadCount, int pUrgentMessageCount, int pTranID, int pSequenceNo, string pPropertyID)
            {
                // Defaults to false, so every path except an exact DEFAULTIDZERO match reports
                // failure, including caught exceptions.
                Boolean retValue = false;
                log.Info("MessageCount WebMethod Started at : " + DateTime.Now.ToString());
                // The string parameters are joined by plain concatenation, so a null value appears
                // as empty text in the log rather than throwing.
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | Status : " + pStatus +
                    " | AccountNo : " + pAccountNo +
                    " | UnReadCount : " + pUnReadCount.ToString() +
                    " | pReadCount : " + pReadCount.ToString() +
                    " | UrgentMessageCount : " + pUrgentMessageCount.ToString() +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    // Each call builds its own PBXReservation from the "dbstring" connection
                    // setting; nothing is cached between requests.
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.MessageCount(pRoomNo, pStationNo, pStatus, pAccountNo, pUnReadCount,
                        pReadCount, pUrgentMessageCount, pTranID, pSequenceNo, pPropertyID);
                    log.Info("MessageCount Method Return Value : " + retClass.ToString());
                    // The end line is logged only on the success path. When an exception is
                    // caught, the log shows the start line and the error but no end line.
                    log.Info("MessageCount WebMethod Ended at : " + DateTime.Now.ToString());
                    // Any non-matching code, positive or negative, becomes false, so callers
                    // cannot tell different PBXReservation failures apart.
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    // Only the stack trace is written; the exception's message and type are not,
                    // so this line alone may not show what failed.
                    log.Error("MessageCount:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards a guest message request for a room and account to
            /// PBXReservation.GuestMessageRequest. pTranID and pSequenceNo are carried through as
            /// received. It returns true only on a DEFAULTIDZERO result. No credential check is
            /// made, and the message number stays a string all the way to the database layer.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean GuestMessageRequest(string pRoomNo, string pAccountNo, string pGuestMessageNo, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("GuestMessageRequest WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | AccountNo : " + pAccountNo +
                    " | GuestMessageNo : " + pGuestMessageNo +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.GuestMessageRequest(pRoomNo, pAccountNo, pGuestMessageNo, pTranID, pSequenceNo, pPropertyID);
                    log.Info("GuestMessageRequest Method Return Value : " + retClass.ToString());
                    log.Info("MessageCount WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    // A caught exception leaves retValue false. The SOAP caller receives an
                    // ordinary false response, not a SOAP fault, because the exception never
                    // leaves the method.
                    log.Error("GuestMessageRequest:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Relays a status change for a room and station to PBXReservation.RoomStatus. A true
            /// result means the call returned innConstants.DEFAULTIDZERO. A false result means any
            /// other return value or a caught exception.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean RoomStatus(string pRoomNo, string pStationNo, string pStatus, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("RoomStatus WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | Status : " + pStatus +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    // Arguments are passed in the order they arrive, so this web signature and the
                    // PBXReservation signature must change together; several neighbouring
                    // parameters are strings and would swap without a compile error.
                    int retClass = PBXReservationTran.RoomStatus(pRoomNo, pStationNo, pStatus, pTranID, pSequenceNo, pPropertyID);
                    log.Info("RoomStatus Method Return Value : " + retClass.ToString());
                    log.Info("RoomStatus WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("RoomStatus:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Asks PBXReservation to handle a folio information request for a room, station and
            /// account. The Boolean only confirms that the call returned DEFAULTIDZERO; this method
            /// returns no folio data to the SOAP caller.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean RequestFolioInformation(string pRoomNo, string pStationNo, string pAccountNo, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("RequestFolioInformation WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | AccountNo : " + pAccountNo +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.RequestFolioInformation(pRoomNo, pStationNo, pAccountNo, pTranID, pSequenceNo, pPropertyID);
                    log.Info("RequestFolioInformation Method Return Value : " + retClass.ToString());
                    log.Info("RequestFolioInformation WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    // Exceptions from building PBXReservation and from the call itself both land
                    // here, and both produce the same false.
                    log.Error("RequestFolioInformation:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Passes an express checkout request, including the balance as a double, to
            /// PBXReservation.ExpressCheckoutRequest. The balance is forwarded without rounding or
            /// range checks, so a negative or zero balance reaches the database layer unchanged.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean ExpressCheckoutRequest(string pRoomNo, string pStationNo, string pAccountNo, double pBalanceAmount,
                int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("ExpressCheckoutRequest WebMethod Started at : " + DateTime.Now.ToString());
                // pBalanceAmount.ToString() formats with the server's current culture, so the
                // decimal separator written to the log depends on that setting.
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | AccountNo : " + pAccountNo +
                    " | BalanceAmount : " + pBalanceAmount.ToString() +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.ExpressCheckoutRequest(pRoomNo, pStationNo, pAccountNo, pBalanceAmount, pTranID, pSequenceNo, pPropertyID);
                    log.Info("ExpressCheckoutRequest Method Return Value : " + retClass.ToString());
                    log.Info("ExpressCheckoutRequest WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("ExpressCheckoutRequest:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards a request for folio line items to PBXReservation.RequestFolioItems. Like
            /// RequestFolioInformation, it sends back only a success flag, not the items.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean RequestFolioItems(string pRoomNo, string pStationNo, string pAccountNo, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("RequestFolioItems WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | AccountNo : " + pAccountNo +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.RequestFolioItems(pRoomNo, pStationNo, pAccountNo, pTranID, pSequenceNo, pPropertyID);
                    log.Info("RequestFolioItems Method Return Value : " + retClass.ToString());
                    log.Info("RequestFolioItems WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("RequestFolioItems:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Records a link description (device name, port number, system time text and pDMM)
            /// through PBXReservation.LodgingLinkDescribe. pSystemTime is kept as raw text and not
            /// parsed, so this layer enforces no date format. pPortNo arrives as an int, so
            /// non-numeric values are rejected during SOAP deserialization before this body runs.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean LodgingLinkDescribe(string pDeviceName, int pPortNo, string pSystemTime, string pDMM,
                int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("LodgingLinkDescribe WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("DeviceName : " + pDeviceName +
                    " | pPortNo : " + pPortNo.ToString() +
                    " | pSystemTime : " + pSystemTime +
                    " | DMM : " + pDMM +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.LodgingLinkDescribe(pDeviceName, pPortNo, pSystemTime, pDMM, pTranID, pSequenceNo, pPropertyID);
                    log.Info("LodgingLinkDescribe Method Return Value : " + retClass.ToString());
                    log.Info("LodgingLinkDescribe WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("LodgingLinkDescribe:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards a key link status, with pDMM and the transaction identifiers, to
            /// PBXReservation.KeyLink. It returns true only on a DEFAULTIDZERO result. No header or
            /// credential check applies.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean KeyLink(string pStatus, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("KeyLink WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Status : " + pStatus +
                    " | DMM : " + pDMM +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.KeyLink(pStatus, pDMM, pTranID, pSequenceNo, pPropertyID);
                    log.Info("KeyLink Method Return Value : " + retClass.ToString());
                    log.Info("KeyLink WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("KeyLink:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Reports the outcome of a key creation to PBXReservation.KeyCreate: the encoder
            /// stations, the number of keys, the response codes, a free-text string, the card
            /// serial number and the RFID identifier. pNumberOfKeysCreated is an int, so a
            /// non-numeric value fails SOAP deserialization before this body runs, and a zero or
            /// negative count is passed on without checks.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean KeyCreate(
                string pStatus,
                string pToEncoderStation,
                string pFromEncoderStation,
                int pNumberOfKeysCreated,
                string pGeneralResponseCode,
                string pDetailedResponseCode,
                string pString,
            int pTranID,
            int pSequenceNo,
                string pCardSerialNumber,
                string pRFIDIdentifier,
                string pPropertyID
            )
            {
                Boolean retValue = false;
                log.Info("KeyCreate WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Status : " + pStatus +
                    " | ToEncoderStation : " + pToEncoderStation +
                    " | FromEncoderStation : " + pFromEncoderStation +
                    " | NumberOfKeysCreated : " + pNumberOfKeysCreated.ToString() +
                    " | GeneralResponseCode : " + pGeneralResponseCode +
                    " | DetailedResponseCode : " + pDetailedResponseCode +
                    " | pString : " + pString +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | CardSerialNumber : " + pCardSerialNumber +
                    " | RFIDIdentifier : " + pRFIDIdentifier +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    // Twelve arguments are passed by position. Several neighbouring ones are
                    // strings, so reordering either signature would still compile and silently
                    // swap values.
                    int retClass = PBXReservationTran.KeyCreate(pStatus, pToEncoderStation, pFromEncoderStation, pNumberOfKeysCreated,
                        pGeneralResponseCode, pDetailedResponseCode, pString, pTranID, pSequenceNo, pCardSerialNumber, pRFIDIdentifier, pPropertyID);
                    log.Info("KeyCreate Method Return Value : " + retClass.ToString());
                    log.Info("KeyCreate WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("KeyCreate:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Single-item point-of-sale posting. It passes the charge, tip, service charge, tax
            /// and discount as separate doubles, plus item and tender details, to
            /// PBXReservation.PosPostRequestDataEvent. Unlike the plural PosPostRequestDataEvents
            /// above, it takes no SOAP header, makes no credential check, and returns a Boolean
            /// rather than a code.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean PosPostRequestDataEvent(
                double pChargeAmount,
                double pTipAmount,
                string pTerminalNumber,
                string pCategory,
                double pServiceCharge,
                double pTaxAmount,
                double pDiscount,
                string pSelectedItemDescription,
                string pSelectedItemNumber,
                string pTenderKeyNumber,
            int pTranID,
            int pSequenceNo,
                string pPropertyID
            )
            {
                Boolean retValue = false;
                log.Info("PosPostRequestDataEvent WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("ChargeAmount : " + pChargeAmount.ToString() +
                    " | TipAmount : " + pTipAmount.ToString() +
                    " | TerminalNumber : " + pTerminalNumber +
                    " | pCategory : " + pCategory +
                    " | ServiceCharge : " + pServiceCharge.ToString() +
                    " | TaxAmount : " + pTaxAmount.ToString() +
                    " | Discount : " + pDiscount.ToString() +
                    " | SelectedItemDescription : " + pSelectedItemDescription +
                    " | TenderKeyNumber : " + pTenderKeyNumber +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    // Amounts are passed exactly as received. This layer does no totalling,
                    // rounding or sign checks, so a negative discount or charge reaches the
                    // database layer unchanged.
                    int retClass = PBXReservationTran.PosPostRequestDataEvent(pChargeAmount, pTipAmount, pTerminalNumber, pCategory,
                        pServiceCharge, pTaxAmount, pDiscount, pSelectedItemDescription, pSelectedItemNumber,
                        pTenderKeyNumber, pTranID, pSequenceNo, pPropertyID);
                    log.Info("PosPostRequestDataEvent Method Return Value : " + retClass.ToString());
                    log.Info("PosPostRequestDataEvent WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("PosPostRequestDataEvent:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }


            /// <summary>
            /// Reports a link start status to PBXReservation.LodgingLinkStart. The status string is
            /// passed through without validation.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean LodgingLinkStart(string pStatus, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("LodgingLinkStart WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Status : " + pStatus +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.LodgingLinkStart(pStatus, pTranID, pSequenceNo, pPropertyID);
                    log.Info("LodgingLinkStart Method Return Value : " + retClass.ToString());
                    log.Info("LodgingLinkStart WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("LodgingLinkStart:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }


            /// <summary>
            /// Counterpart of LodgingLinkStart for a link stop, with the same logging, database
            /// call and DEFAULTIDZERO success test. Nothing here checks that a start came first.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean LodgingLinkStop(string pStatus, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("LodgingLinkStop WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Status : " + pStatus +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.LodgingLinkStop(pStatus, pTranID, pSequenceNo, pPropertyID);
                    log.Info("LodgingLinkStop Method Return Value : " + retClass.ToString());
                    log.Info("LodgingLinkStop WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("LodgingLinkStop:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Sends a housekeeping status for a station to PBXReservation.MaidCode. Unlike most
            /// room-related methods, it takes no room number; the station number is the only
            /// location it passes on.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean MaidCode(string pStationNo, string pStatus, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("MaidCode WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("StationNo : " + pStationNo +
                    " | Status : " + pStatus +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.MaidCode(pStationNo, pStatus, pTranID, pSequenceNo, pPropertyID);
                    log.Info("MaidCode Method Return Value : " + retClass.ToString());
                    log.Info("MaidCode WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("MaidCode:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards a do-not-disturb status change for a room, station and account to
            /// PBXReservation.DoNotDistrub. The guest PIN is masked as **** in the log line, but it
            /// is passed unmasked to the database layer.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean DoNotDistrub(string pRoomNo, string pStationNo, string pStatus, string pGuestPin, int pTranID, int pSequenceNo, string pAccountNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("DoNotDistrub WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | pStatus : " + pStatus +
                    " | GuestPin : ****" +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | AccountNo : " + pAccountNo +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.DoNotDistrub(pRoomNo, pStationNo, pStatus, pGuestPin, pTranID, pSequenceNo, pAccountNo, pPropertyID);
                    log.Info("DoNotDistrub Method Return Value : " + retClass.ToString());
                    log.Info("DoNotDistrub WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("DoNotDistrub:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Relays an error report that points back to an earlier message through pErrorTransID
            /// and pErrorSequenceNumber, alongside this message's own pTranID and pSequenceNo.
            /// Inside the body, log.Error still refers to the log4net method, because the call goes
            /// through the log field.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean Error(int pErrorTransID, int pErrorSequenceNumber, string pErrorCode, string pDMM, string pString, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("Error WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("ErrorTransID : " + pErrorTransID.ToString() +
                    " | ErrorSequenceNumber : " + pErrorSequenceNumber.ToString() +
                    " | ErrorCode : " + pErrorCode +
                    " | DMM : " + pDMM +
                    " | pString : " + pString +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.Error(pErrorTransID, pErrorSequenceNumber, pErrorCode, pDMM, pString, pTranID, pSequenceNo, pPropertyID);
                    log.Info("Error Method Return Value : " + retClass.ToString());
                    log.Info("Error WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("Error:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Passes a message delivery confirmation to PBXReservation.GuestMessageDelivered, with
            /// the date and time as separate unparsed strings. It returns true only on a
            /// DEFAULTIDZERO result.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean GuestMessageDelivered(string pGuestMessageStatus, string pAccountNumber, string pMessageNumber, string pMessageDate,
                string pMessageTime, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("GuestMessageDelivered WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("GuestMessageStatus : " + pGuestMessageStatus +
                    " | AccountNumber : " + pAccountNumber +
                    " | MessageNumber : " + pMessageNumber +
                    " | MessageDate : " + pMessageDate +
                    " | MessageTime : " + pMessageTime +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.GuestMessageDelivered(pGuestMessageStatus, pAccountNumber, pMessageNumber,
                        pMessageDate, pMessageTime, pTranID, pSequenceNo, pPropertyID);
                    log.Info("Error Method Return Value : " + retClass.ToString());
                    log.Info("Error WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("Error:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards a room status query to PBXReservation.RequestRoomStatus. Only the success
            /// flag comes back to the SOAP caller; any status produced by the database layer is not
            /// returned from this method.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean RequestRoomStatus(string pRoomNo, string pStationNo, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("RequestRoomStatus WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.RequestRoomStatus(pRoomNo, pStationNo, pTranID, pSequenceNo, pPropertyID);
                    log.Info("RequestRoomStatus Method Return Value : " + retClass.ToString());
                    log.Info("RequestRoomStatus WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("RequestRoomStatus:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards the unread, read and urgent message counts for a room to
            /// PBXReservation.NewMessageNotification. The three counts are ints with no range
            /// checks, so a negative count is not rejected here.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean NewMessageNotification(string pRoomNo, string pStationNo, string pStatus, int pUnreadMessageCount,
                int pReadMessageCount, int pUrgentMessageCount, int pTranID, int pSequenceNo, string pAccountNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("NewMessageNotification WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | Status : " + pStatus +
                    " | UnreadMessageCount : " + pUnreadMessageCount.ToString() +
                    " | ReadMessageCount : " + pReadMessageCount.ToString() +
                    " | UrgentMessageCount : " + pUrgentMessageCount.ToString() +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | AccountNo : " + pAccountNo +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.NewMessageNotification(pRoomNo, pStationNo, pStatus, pUnreadMessageCount,
                        pReadMessageCount, pUrgentMessageCount, pTranID, pSequenceNo, pAccountNo, pPropertyID);
                    log.Info("NewMessageNotification Method Return Value : " + retClass.ToString());
                    log.Info("NewMessageNotification WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("NewMessageNotification:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Posts a charge through PBXReservation.Post, but only for callers whose SOAP header
            /// passes checkAuthinticationProcess. The charge covers the amount, description,
            /// revenue code, folio transaction code, time, duration, agent ID, transaction ID and
            /// revenue center. Unlike the int-returning methods, a rejected caller gets a plain
            /// false, which looks the same as a database failure.
            /// </summary>
            [WebMethod(EnableSession = true)]
            [SoapHeader("consumer", Required = true)]
            public Boolean Post(string pRoomNo, string pStationNo, string pAccountNo, double pChargeAmount,
                string pDescription, string pRevenueCode, string pFolioTransCode, string pTime, string pDuration,
                string pAgentID, int pTranID, int pSequenceNo, string pTransactionID, string pRevenueCenter, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("Post WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | StationNo : " + pStationNo +
                    " | AccountNo : " + pAccountNo +
                    " | ChargeAmount : " + pChargeAmount.ToString() +
                    " | Description : " + pDescription +
                    " | RevenueCode : " + pRevenueCode +
                    " | FolioTransCode : " + pFolioTransCode +
                    " | Time : " + pTime +
                    " | Duration : " + pDuration +
                    " | AgentID : " + pAgentID +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | TransactionID : " + pTransactionID +
                    " | RevenueCenter : " + pRevenueCenter +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    // Any non-zero code (1, 2 or any other value) returns false at once, before a
                    // PBXReservation is created. This exit skips the end log line; the code
                    // appears only in checkAuthinticationProcess's own return line.
                    if (checkAuthinticationProcess("Post") != 0)
                        return (retValue);
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.Post(pRoomNo, pStationNo, pAccountNo, pChargeAmount, pDescription,
                        pRevenueCode, pFolioTransCode, pTime, pDuration, pAgentID, pTranID, pSequenceNo, pTransactionID, pRevenueCenter, pPropertyID);
                    log.Info("Post Method Return Value : " + retClass.ToString());
                    log.Info("Post WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("Post:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards an unrecognized message string (pszString), with its transaction
            /// identifiers, to PBXReservation.UnKnown. It returns true only on a DEFAULTIDZERO
            /// result.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean UnKnown(string pszString, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("UnKnown WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("pString : " + pszString +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);


                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.UnKnown(pszString, pTranID, pSequenceNo, pPropertyID);
                    log.Info("UnKnown Method Return Value : " + retClass.ToString());
                    log.Info("UnKnown WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("UnKnown:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// The fullest point-of-sale posting. It sends room, guest and account details, the
            /// charge, prepayment and tip amounts, table, covers, server, check and tender data,
            /// and card Track2 data to PBXReservation.PosPostRequest. The same credential gate as
            /// Post applies. Track2 is logged only as ****, but it is forwarded unmasked.
            /// </summary>
            [WebMethod(EnableSession = true)]
            [SoapHeader("consumer", Required = true)]
            public Boolean PosPostRequest(string pRoomNo, string pStatus, string pAccountNo, string pGuestID, string pTime, string pDuration, 
                string pExpirationDate, string pChargeDescription, double pTotalChargeAmount, double pPrepaymentAmount, double pTipAmount,
                string pRevenueCode, string pFolioPostingTransCode, string pTerminalNumber, string pPOSTransactionIDNumber, 
                string pAgentID, string pTableID, int pNumberOfCovers, string pMealTimePeriod, string pServerID, string pCheckNumber, string pChargeNumber, string pTenderKeyNumber, Boolean pSplitIndicator, string pFullName,
            string pTrack2, string pPOSIdentifier, string pAccountType, string pPMSIdentifier, int pNumberOfChildCovers, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("PosPostRequest WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | Status : " + pStatus +
                    " | AccountNo : " + pAccountNo +
                    " | GuestID : " + pGuestID +
                    " | Time : " + pTime +
                    " | Duration : " + pDuration +
                    " | ExpirationDate : " + pExpirationDate +
                    " | ChargeDescription : " + pChargeDescription +
                    " | TotalChargeAmount : " + pTotalChargeAmount.ToString() +
                    " | PrepaymentAmount : " + pPrepaymentAmount.ToString() +
                    " | TipAmount : " + pTipAmount.ToString() +
                    " | RevenueCode : " + pRevenueCode +
                    " | FolioPostingTransCode : " + pFolioPostingTransCode +
                    " | TerminalNumber : " + pTerminalNumber +
                    " | POSTransactionIDNumber : " + pPOSTransactionIDNumber +
                    " | AgentID : " + pAgentID +
                    " | TableID : " + pTableID +
                    " | NumberOfCovers : " + pNumberOfCovers.ToString() +
                    " | MealTimePeriod : " + pMealTimePeriod +
                    " | ServerID : " + pServerID +
                    " | CheckNumber : " + pCheckNumber +
                    " | ChargeNumber : " + pChargeNumber +
                    " | TenderKeyNumber : " + pTenderKeyNumber +
                    " | SplitIndicator : " + pSplitIndicator.ToString() +
                    " | FullName : " + pFullName +
                    " | Track2 : ****" +
                    " | pPOSIdentifier : " + pPOSIdentifier +
                    " | AccountType : " + pAccountType +
                    " | pPMSIdentifier : " + pPMSIdentifier +
                    " | NumberOfChildCovers : " + pNumberOfChildCovers +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);


                try
                {
                    // A failed credential check returns false before any database work. This early
                    // return leaves the try block without writing the end log line.
                    if (checkAuthinticationProcess("PosPostRequest") != 0)
                        return (retValue);
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    // Thirty-three arguments are passed by position in declared order;
                    // pSplitIndicator is the only Boolean and the three amounts the only doubles,
                    // so most mix-ups among the many strings would not be caught by the compiler.
                    int retClass = PBXReservationTran.PosPostRequest(pRoomNo, pStatus, pAccountNo, pGuestID, pTime, pDuration, pExpirationDate,
                    pChargeDescription, pTotalChargeAmount, pPrepaymentAmount, pTipAmount, pRevenueCode, pFolioPostingTransCode, pTerminalNumber,
                    pPOSTransactionIDNumber, pAgentID, pTableID, pNumberOfCovers, pMealTimePeriod, pServerID, pCheckNumber, pChargeNumber,
                    pTenderKeyNumber, pSplitIndicator, pFullName, pTrack2, pPOSIdentifier, pAccountType, pPMSIdentifier,
                    pNumberOfChildCovers, pTranID, pSequenceNo, pPropertyID);
                    log.Info("PosPostRequest Method Return Value : " + retClass.ToString());
                    log.Info("PosPostRequest WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("PosPostRequest:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Relays a wake-up status for a room and station to PBXReservation.WakeUpStatus. The
            /// date, time and duration are passed as unparsed strings, along with the response
            /// codes and group number. The guest PIN is masked in the log and forwarded as
            /// received.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean WakeUpStatus(string pStatus, string pStationNo, string pRoomNo, string pGuestPin,
                string pDate, string pTime, string pDuration, string pGeneralResponseCode, string pDetailedResponseCode,
                int pTranID, int pSequenceNo, string pAccountNo, string pGroupNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("WakeUpStatus WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Status : " + pStatus +
                    " | StationNo : " + pStationNo +
                    " | RoomNo : " + pRoomNo +
                    " | GuestPin : ****" +
                    " | Date : " + pDate +
                    " | Time : " + pTime +
                    " | Duration : " + pDuration +
                    " | GeneralResponseCode : " + pGeneralResponseCode +
                    " | DetailedResponseCode : " + pDetailedResponseCode +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | AccountNo : " + pAccountNo +
                    " | GroupNo : " + pGroupNo +
                    " | PropertyID : " + pPropertyID);
 
                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.WakeUpStatus(pStatus, pStationNo, pRoomNo, pGuestPin, pDate, pTime, pDuration,
                        pGeneralResponseCode, pDetailedResponseCode, pTranID, pSequenceNo, pAccountNo, pGroupNo, pPropertyID);
                    log.Info("WakeUpStatus Method Return Value : " + retClass.ToString());
                    log.Info("WakeUpStatus WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("WakeUpStatus:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards a free-text directed message (pString) with pDMM to
            /// PBXReservation.DirectedMessage. The text is logged in full before it is forwarded.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean DirectedMessage(string pDMM, string pString, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("DirectedMessage WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("DMM : " + pDMM +
                    " | pString : " + pString +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.DirectedMessage(pDMM, pString, pTranID, pSequenceNo, pPropertyID);
                    log.Info("DirectedMessage Method Return Value : " + retClass.ToString());
                    log.Info("DirectedMessage WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("DirectedMessage:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Passes the movie, billing and game access settings for a room and account to
            /// PBXReservation.RestrictMovie. Each setting is a separate string, so all three travel
            /// in one call.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean RestrictMovie(string pRoomNo, string pAccountNo, string pMovieAccess, string pBillingAccess, string pGameAccess, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("RestrictMovie WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("RoomNo : " + pRoomNo +
                    " | AccountNo : " + pAccountNo +
                    " | MovieAccess : " + pMovieAccess +
                    " | BillingAccess : " + pBillingAccess +
                    " | GameAccess : " + pGameAccess +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.RestrictMovie(pRoomNo, pAccountNo, pMovieAccess, pBillingAccess, pGameAccess, pTranID, pSequenceNo, pPropertyID);
                    log.Info("RestrictMovie Method Return Value : " + retClass.ToString());
                    log.Info("RestrictMovie WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("RestrictMovie:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Carries one resync record to PBXReservation.ResyncData. The record holds arrival
            /// data, names, VIP status, restriction limit, balance, station and room, access
            /// settings, maid and DND status, group data, music preference and wake-up count.
            /// ResyncStart, ResyncData and ResyncEnd are separate web calls, and nothing in this
            /// class checks that they arrive in that order.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean ResyncData(
                string pArrivalDate,
                string pFullName,
                string pBusinessName,
                string pVIPStatus,
                double pRestrictionLimit,
                string pAccountNo,
                string pGenericStatus,
                double pBalanceAmount,
                string pMessageWaiting,
                string pGuestID,
                string pLanguage,
                string pVoiceDID,
                string pDataDID,
                string pStationNo,
                string pRoomNo,
                Boolean pInhibit,
                string pDMM,
                string pPassword,
                string pAccessLevel,
                string pRate,
                string pArrivalTime,
                string pGuestPin,
                string pMovieAccess,
                string pBillingAccess,
                string pGameAccess,
                string pMaidStatus,
                string pDNDStatus,
            int pTranID,
            int pSequenceNo,
                string pGroupNumber,
                string pGroupName,
                string pGroupStatus,
                string pMusicPreference,
                string pWakeUpCount,
                string pPropertyID
            )
            {
                Boolean retValue = false;
                log.Info("ResyncData WebMethod Started at : " + DateTime.Now.ToString());
                // The password and guest PIN appear as **** in the log. Every other field,
                // including the full name and business name, is written in clear text.
                log.Info("ArrivalDate : " + pArrivalDate +
                    " | FullName : " + pFullName +
                    " | pBusinessName : " + pBusinessName +
                    " | pVIPStatus : " + pVIPStatus +
                    " | pRestrictionLimit : " + pRestrictionLimit.ToString() +
                    " | AccountNo : " + pAccountNo +
                    " | GenericStatus : " + pGenericStatus +
                    " | BalanceAmount : " + pBalanceAmount.ToString() +
                    " | pMessageWaiting : " + pMessageWaiting +
                    " | GuestID : " + pGuestID +
                    " | Language : " + pLanguage +
                    " | VoiceDID : " + pVoiceDID +
                    " | pDataDID : " + pDataDID +
                    " | StationNo : " + pStationNo +
                    " | RoomNo : " + pRoomNo +
                    " | pInhibit : " + pInhibit.ToString() +
                    " | DMM : " + pDMM +
                    " | Password : ****" +
                    " | AccessLevel : " + pAccessLevel +
                    " | Rate : " + pRate +
                    " | ArrivalTime : " + pArrivalTime +
                    " | GuestPin : ****" +
                    " | MovieAccess : " + pMovieAccess +
                    " | BillingAccess : " + pBillingAccess +
                    " | GameAccess : " + pGameAccess +
                    " | MaidStatus : " + pMaidStatus +
                    " | DNDStatus : " + pDNDStatus +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | GroupNumber : " + pGroupNumber +
                    " | GroupName : " + pGroupName +
                    " | GroupStatus : " + pGroupStatus +
                    " | MusicPreference : " + pMusicPreference +
                    " | WakeUpCount : " + pWakeUpCount +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    // Thirty-five arguments are passed by position. pInhibit is the only Boolean,
                    // and pRestrictionLimit and pBalanceAmount the only doubles, so the many
                    // adjacent strings must stay in the same order on both sides.
                    int retClass = PBXReservationTran.ResyncData(pArrivalDate, pFullName, pBusinessName, pVIPStatus, 
                        pRestrictionLimit, pAccountNo, pGenericStatus, pBalanceAmount, pMessageWaiting, pGuestID, 
                        pLanguage, pVoiceDID, pDataDID, pStationNo, pRoomNo, pInhibit, pDMM, pPassword, pAccessLevel, 
                        pRate, pArrivalTime, pGuestPin, pMovieAccess, pBillingAccess, pGameAccess, pMaidStatus, pDNDStatus,
                    pTranID, pSequenceNo, pGroupNumber, pGroupName, pGroupStatus, pMusicPreference, pWakeUpCount, pPropertyID);
                    log.Info("ResyncData Method Return Value : " + retClass.ToString());
                    log.Info("ResyncData WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("ResyncData:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// The web method name ends in Event, but it calls PBXReservation.ResyncDataResponse.
            /// SOAP clients use the longer name, while the database layer uses the shorter one.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean ResyncDataResponseEvent(string pText, string pGenericStatus, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("ResyncDataResponse WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Text : " + pText +
                    " | GenericStatus : " + pGenericStatus +
                    " | DMM : " + pDMM +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.ResyncDataResponse(pText, pGenericStatus, pDMM, pTranID, pSequenceNo, pPropertyID);
                    log.Info("ResyncDataResponse Method Return Value : " + retClass.ToString());
                    log.Info("ResyncDataResponse WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("ResyncDataResponse:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Marks the end of a resync through PBXReservation.ResyncEnd, identified only by pDMM
            /// and the transaction identifiers.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean ResyncEnd(string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("ResyncEnd WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("DMM : " + pDMM +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.ResyncEnd(pDMM, pTranID, pSequenceNo, pPropertyID);
                    log.Info("ResyncEnd Method Return Value : " + retClass.ToString());
                    log.Info("ResyncEnd WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("ResyncEnd:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards a response text and generic status for a resync end to
            /// PBXReservation.ResyncEndResponse. It has the same shape as the other two resync
            /// response methods and differs only in the PBXReservation method it calls.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean ResyncEndResponseEvent(string pText, string pGenericStatus, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("ResyncDataResponse WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Text : " + pText +
                    " | GenericStatus : " + pGenericStatus +
                    " | DMM : " + pDMM +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.ResyncEndResponse(pText, pGenericStatus, pDMM, pTranID, pSequenceNo, pPropertyID);
                    log.Info("ResyncEndResponse Method Return Value : " + retClass.ToString());
                    log.Info("ResyncEndResponse WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("ResyncEndResponse:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Opens a resync for an account, station and room through PBXReservation.ResyncStart.
            /// The guest PIN is masked in the log and forwarded as received.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean ResyncStart(string pAccountNo, string pGenericStatus, string pStationNo, string pRoomNo, string pDMM, string pGuestPin,
                int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("ResyncStart WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("AccountNo : " + pAccountNo +
                    " | GenericStatus : " + pGenericStatus +
                    " | RoomNo : " + pRoomNo +
                    " | DMM : " + pDMM +
                    " | GuestPin : ****" +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.ResyncStart(pAccountNo, pGenericStatus, pStationNo, pRoomNo, pDMM, pGuestPin, pTranID, pSequenceNo, pPropertyID);
                    log.Info("ResyncStart Method Return Value : " + retClass.ToString());
                    log.Info("ResyncStart WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("ResyncStart:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Forwards a response text and generic status for a resync start to
            /// PBXReservation.ResyncStartResponse, with the same DEFAULTIDZERO success test as the
            /// other resync methods.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean ResyncStartResponseEvent(string pText, string pGenericStatus, string pDMM, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("ResyncStartResponse WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Text : " + pText +
                    " | GenericStatus : " + pGenericStatus +
                    " | DMM : " + pDMM +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.ResyncStartResponse(pText, pGenericStatus, pDMM, pTranID, pSequenceNo, pPropertyID);
                    log.Info("ResyncStartResponse Method Return Value : " + retClass.ToString());
                    log.Info("ResyncStartResponse WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("ResyncStartResponse:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }
            /// <summary>
            /// Passes the guest and reservation data from an RFID read to
            /// PBXReservation.RFIDReadResponse: dates, names, the room and up to three additional
            /// rooms, encoder station, access level, expiry, response codes, operator ID and
            /// reservation ID. pArrivalTime comes after pSequenceNo in both signatures, so the
            /// positional order has to be kept in step rather than grouped by meaning.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean RFIDReadResponse(
                string pArrivalDate,
                string pDepartureDate,
                string pVIPStatus,
                string pFirstName,
                string pLastName,
                string pAccountNo,
                string pRoomNo,
                string pPMSTerminalNo,
                string pEncoderStation,
                string pAccessLevel,
                string pExpirationDate,
                string pExpirationTime,
                string pGeneralResponseCode,
                string pDetailedResponseCode,
                string pDuration,
                string pAdditionalRoom1,
                string pAdditionalRoom2,
                string pAdditionalRoom3,
                string pOperatorID,
                string pReservationID,
                string pRFIDIdentifier,
            int pTranID,
            int pSequenceNo,
                string pArrivalTime,

                string pPropertyID
            )
            {
                Boolean retValue = false;
                log.Info("RFIDReadResponse WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("ArrivalDate : " + pArrivalDate +
                    " | DepartureDate : " + pDepartureDate +
                    " | VIPStatus : " + pVIPStatus +
                    " | FirstName : " + pFirstName +
                    " | LastName : " + pLastName +
                    " | AccountNo : " + pAccountNo +
                    " | RoomNo : " + pRoomNo +
                    " | PMSTerminalNo : " + pPMSTerminalNo +
                    " | EncoderStation : " + pEncoderStation +
                    " | AccessLevel : " + pAccessLevel +
                    " | ExpirationDate : " + pExpirationDate +
                    " | ExpirationTime : " + pExpirationTime +
                    " | GeneralResponseCode : " + pGeneralResponseCode +
                    " | DetailedResponseCode : " + pDetailedResponseCode +
                    " | Duration : " + pDuration +
                    " | AdditionalRoom1 : " + pAdditionalRoom1 +
                    " | AdditionalRoom2 : " + pAdditionalRoom2 +
                    " | AdditionalRoom3 : " + pAdditionalRoom3 +
                    " | OperatorID : " + pOperatorID +
                    " | ReservationID : " + pReservationID +
                    " | RFIDIdentifier : " + pRFIDIdentifier +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | ArrivalTime : " + pArrivalTime +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.RFIDReadResponse(pArrivalDate, pDepartureDate, pVIPStatus, pFirstName, pLastName, pAccountNo, pRoomNo, pPMSTerminalNo,
                        pEncoderStation, pAccessLevel, pExpirationDate, pExpirationTime, pGeneralResponseCode, pDetailedResponseCode, pDuration,
                        pAdditionalRoom1, pAdditionalRoom2, pAdditionalRoom3, pOperatorID, pReservationID, pRFIDIdentifier, pTranID, pSequenceNo, pArrivalTime, pPropertyID);
                    log.Info("RFIDReadResponse Method Return Value : " + retClass.ToString());
                    log.Info("RFIDReadResponse WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    // A caught exception here yields false, and no end line is logged; first and
                    // last names already appear in clear text in the start log.
                    log.Error("RFIDReadResponse:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Reports the result of an RFID write (terminal, encoder station, response codes and
            /// RFID identifier) to PBXReservation.RFIDWriteResponse. It returns true only on a
            /// DEFAULTIDZERO result.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean RFIDWriteResponse(string pPMSTerminalNo, string pEncoderStation, string pGeneralResponseCode,
                string pDetailedResponseCode, string pRFIDIdentifier, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("RFIDWriteResponse WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("PMSTerminalNo : " + pPMSTerminalNo +
                    " | EncoderStation : " + pEncoderStation +
                    " | pGeneralResponseCode : " + pGeneralResponseCode +
                    " | DetailedResponseCode : " + pDetailedResponseCode +
                    " | RFIDIdentifier : " + pRFIDIdentifier +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.RFIDWriteResponse(pPMSTerminalNo, pEncoderStation, pGeneralResponseCode, pDetailedResponseCode,
                        pRFIDIdentifier, pTranID, pSequenceNo, pPropertyID);
                    log.Info("RFIDWriteResponse Method Return Value : " + retClass.ToString());
                    log.Info("RFIDWriteResponse WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("RFIDWriteResponse:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }

            /// <summary>
            /// Passes a point-of-sale payment to PBXReservation.POSPaymentNotification: category,
            /// amount, revenue code, terminal, table, meal period, server, payment type, check
            /// number and check total. pChargeAmount and pCheckTotal are separate doubles and are
            /// not compared here, so a payment that differs from the check total is forwarded as
            /// is.
            /// </summary>
            [WebMethod(EnableSession = true)]
            public Boolean POSPaymentNotification(string pCategory, double pChargeAmount, string pRevenueCode,
                string pTerminalNo, string pTableID, string pMealTimePeriod, string pServerID, string pPOSIdentifier, string pPaymentType,
                string pCheckNumber, double pCheckTotal, int pTranID, int pSequenceNo, string pPropertyID)
            {
                Boolean retValue = false;
                log.Info("POSPaymentNotification WebMethod Started at : " + DateTime.Now.ToString());
                log.Info("Category : " + pCategory +
                    " | ChargeAmount : " + pChargeAmount.ToString() +
                    " | RevenueCode : " + pRevenueCode +
                    " | TerminalNo : " + pTerminalNo +
                    " | TableID : " + pTableID +
                    " | MealTimePeriod : " + pMealTimePeriod +
                    " | ServerID : " + pServerID +
                    " | POSIdentifier : " + pPOSIdentifier +
                    " | PaymentType : " + pPaymentType +
                    " | CheckNumber : " + pCheckNumber +
                    " | pCheckTotal : " + pCheckTotal.ToString() +
                    " | TranID : " + pTranID.ToString() +
                    " | SequenceNo : " + pSequenceNo.ToString() +
                    " | PropertyID : " + pPropertyID);

                try
                {
                    PBXReservation PBXReservationTran = new PBXReservation(ConfigurationSettings.AppSettings["dbstring"].ToString());
                    int retClass = PBXReservationTran.POSPaymentNotification(pCategory, pChargeAmount, pRevenueCode, pTerminalNo,
                        pTableID, pMealTimePeriod, pServerID, pPOSIdentifier, pPaymentType,
                        pCheckNumber, pCheckTotal, pTranID, pSequenceNo, pPropertyID);
                    log.Info("POSPaymentNotification Method Return Value : " + retClass.ToString());
                    log.Info("POSPaymentNotification WebMethod Ended at : " + DateTime.Now.ToString());
                    if (retClass == innConstants.DEFAULTIDZERO)
                        retValue = true;

                }
                catch (Exception e)
                {
                    log.Error("POSPaymentNotification:Exception Occured -- Exception : " + e.StackTrace);

                }
                return (retValue);
            }
            #region "checkAuthinticationProcess Method"
            /// <summary>
            /// Validates the header credentials by passing consumer's own clientCode, loginID and
            /// Pwd back into consumer.validateUserDetails and returning its code. Callers treat 0
            /// as allowed; the int methods log 1 as authenticated but not authorized and 2 as not
            /// authenticated. The default of 2 is returned when consumer is null or when validation
            /// throws, so a missing header and a failing validator both read as not authenticated.
            /// </summary>
            private int checkAuthinticationProcess(string pMethodName)
            {
                log.Info("checkAuthinticationProcess Method Started at : " + DateTime.Now.ToString());
                // Starts at 2 so that every path that skips or aborts validation yields the
                // not-authenticated code.
                int retClass = 2;
                try
                {
                    if (consumer != null)
                    {
                        // The validator's result is returned unchanged, including codes other than
                        // 0, 1 and 2. Callers treat those differently: the int methods return
                        // them, while Post and PosPostRequest return false.
                        retClass = consumer.validateUserDetails(consumer.clientCode, consumer.loginID, consumer.Pwd);
                    }
                }
                catch (Exception e)
                {
                    // Unlike the web methods, this logs the whole exception object, not just its
                    // stack trace, tagged with the caller's label. Execution then continues with
                    // retClass still 2.
                    log.Error("Exception occured checkAuthinticationProcess methods;webMethod Name: " + pMethodName + " Error :" + e);
                }
                // The code is logged on every path, so the log shows the check result even when a
                // caller such as Post writes nothing of its own about it.
                log.Info("checkAuthinticationProcess return : " + retClass.ToString());
                log.Info("checkAuthinticationProcess Method Ened at : " + DateTime.Now.ToString());
                return (retClass);
            }
            #endregion
        }
    }
