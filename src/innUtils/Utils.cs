/*
 * Two stored-procedure lookups on a connection the caller supplies. get_ClientDetails returns the
 * whole get_client_details DataSet. userAllowedFunctions returns only the first table of
 * get_user_functions and throws when no result set comes back.
 */
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace innUtils
{
    public class Utils
    {
        public static DataSet get_ClientDetails(int clientID, SqlConnection connCaldevo)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@ClientID", SqlDbType.Int); param[0].Value = clientID;
            return SqlHelper.ExecuteDataset(connCaldevo, CommandType.StoredProcedure, "get_client_details", param);
        }

        public static DataTable userAllowedFunctions(int userID, SqlConnection connCaldevo)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@UserID", SqlDbType.Int); param[0].Value = userID;
            return SqlHelper.ExecuteDataset(connCaldevo, CommandType.StoredProcedure, "get_user_functions", param).Tables[0];
        }
    }
}
