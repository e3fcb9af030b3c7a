// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper (the SQL Server data access block), which cannot be had
// here. It holds only the overload that the code calls and runs each stored procedure as the PostgreSQL function of
// the same name through Npgsql, on the connection string of the SqlConnection it is given. The parameters are
// passed in order, without their names.
using System;
using System.Data;
using System.Data.SqlClient;
using Npgsql;

namespace Microsoft.ApplicationBlocks.Data
{
    public sealed class SqlHelper
    {
        private SqlHelper() { }

        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(connection.ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand(commandText, conn))
            {
                cmd.CommandType = commandType;
                foreach (SqlParameter p in commandParameters)
                {
                    cmd.Parameters.Add(new NpgsqlParameter { DbType = p.DbType, Value = p.Value ?? DBNull.Value });
                }
                DataSet ds = new DataSet();
                new NpgsqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }
    }
}
