/*
 * A SOAP header that carries client code, login ID and password, and checks them against the
 * database. validateUserDetails reads a key from appKeyFile.xml, encrypts the password with it,
 * and queries get_user_client_exists. For a matching user it looks up the allowed functions to
 * choose the status.
 */
using System;
using Microsoft.ApplicationBlocks.Data;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using log4net;
using innUtils;
using System.Xml;
using System.Web;

namespace alteZa
{
    /// <summary>
    /// The header fields are passed to validateUserDetails, which returns 0 (interface allowed), 1
    /// (authenticated but not authorized) or 2 (no match).
    /// </summary>
    public class userAuthentication : System.Web.Services.Protocols.SoapHeader
    {

	// Credentials sent in the SOAP header
		public string clientCode;
		public string loginID;
		public string Pwd;
        
        /// <summary>
        /// A new connection is built from Global.strDBcaldeVo per header instance and reused by
        /// every query in validateUserDetails.
        /// </summary>
        protected SqlConnection connCaldevo = new SqlConnection(Global.strDBcaldeVo);
		string strClientCode, strLoginID, strUserPassword;
        public userAuthentication() { }
        
        #region getKey
        public string GetKeyFromXmlFile()
        {
            string strReadFromXML = string.Empty;

            // The file path is resolved through HttpContext.Current, so this only works while a
            // web request is being handled.
            XmlTextReader reader = new XmlTextReader(HttpContext.Current.Server.MapPath("appKeyFile.xml"));
            if (reader != null)
            {
                // With no resolver, the reader does not fetch external resources such as
                // referenced DTDs.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // When several newKey elements exist the last one wins, and the result is
                        // empty if there are none.
                        if (reader.Name == "newKey")
                            strReadFromXML = reader.ReadString();
                    }
                }
                reader.Close();
             }
            return strReadFromXML;
        }
        #endregion

        public int validateUserDetails(string clientCode, string loginID, string Pwd)
        {
            // Stays 1 when the account exists but lacks the interface function.
            int validateStatus = 1;
            try
            {
                strClientCode = clientCode;
				strLoginID = loginID;
                string strKey = GetKeyFromXmlFile();
                // The stored password is matched in encrypted form, so it must have been encrypted
                // with the same key file content.
                strUserPassword = innUtils.cryptography.Encrypt(Pwd, strKey);
                DataSet dsUserClient = new DataSet();

                SqlParameter[] param = new SqlParameter[3];

                param[0] = new SqlParameter("@ClientCode", SqlDbType.NVarChar); param[0].Value = strClientCode;
                param[1] = new SqlParameter("@LoginID", SqlDbType.Char); param[1].Value = strLoginID;
                param[2] = new SqlParameter("@UserPassword", SqlDbType.NVarChar, 50); param[2].Value = strUserPassword;

                dsUserClient = SqlHelper.ExecuteDataset(connCaldevo, CommandType.StoredProcedure, "get_user_client_exists", param);

                // Only the first returned row's userID and clientID are used, even if several rows
                // match.
                if (dsUserClient.Tables[0].Rows.Count > 0)
                {
                    int intLoginID = (int)dsUserClient.Tables[0].Rows[0]["userID"];
                    int clientID = (int)dsUserClient.Tables[0].Rows[0]["clientID"];
                    DataTable dtClientDetails = Utils.get_ClientDetails(clientID, connCaldevo).Tables[0];
                    DataTable dtAllowedFunctions = Utils.userAllowedFunctions(intLoginID, connCaldevo);
                    foreach (DataRow dr in dtAllowedFunctions.Rows)
                    {
                        // An exact, case-sensitive string match on functionid decides whether the
                        // interface is allowed.
                        if (dr["functionid"].ToString() == "fncComtrolInterface")
                        {
                            validateStatus = 0; break;
                        }
                    }

                }
                else validateStatus = 2;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
            return validateStatus;
        }
    }
}
