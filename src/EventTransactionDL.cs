/*
 * Reads the configured call-centre accounts and stores single calls, each through its own stored
 * procedure. Each method builds a new connection and command, and disposes them before it returns,
 * so nothing is shared between calls and the two methods can run in any order.
 */
using MySqlConnector;
using System;
using System.Configuration;
using System.Data;

namespace DataAccessLayer
{
    /// <summary>
    /// Calls the database's stored procedures, over the connection string named CallCenter in the
    /// program's App.config.
    /// </summary>
    public class EventTransactionDL
    {
        /// <summary>
        /// If App.config has no CallCenter entry, the indexer yields null and this getter throws a
        /// NullReferenceException on first use.
        /// </summary>
        private static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["CallCenter"].ConnectionString; }
        }

        /// <summary>
        /// Reads the configured accounts through the stored procedure GetCallConfigDetails.
        /// </summary>
        public DataSet GetCallConfigDetails()
        {
            // Created outside the using blocks so it outlives them; a filled DataSet keeps its
            // rows without the connection.
            DataSet ds = new DataSet();
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand("GetCallConfigDetails", con))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // Fill opens the closed connection itself and closes it again, so this method
                // needs no Open call. Each result set the procedure returns becomes one table.
                new MySqlDataAdapter(cmd).Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// Stores one call through the stored procedure SynchronizeCallData_API, which keeps one row
        /// per Taskid.
        /// </summary>
        public void SynchronizeCallData_API(string CenterNo, string Authkey, string Calltype, string partyphone, string cType, DateTime dt, string Taskid,
            int Duration, string PartyName, string CallerID, string Provider, string EndTime, string RecordingURL,
            string CallNotConnectedReason, string TimeZone, string Finalrecord, int Assigned, int EnquiryID)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand("SynchronizeCallData_API", con))
            {
                // Parameter names must match the procedure's declared names. AddWithValue takes
                // each type from the .NET value, so dt goes as a date-time, EndTime as text, and
                // Duration, Assigned and EnquiryID as integers.
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("p_CenterNo", CenterNo);
                cmd.Parameters.AddWithValue("p_Authkey", Authkey);
                cmd.Parameters.AddWithValue("p_Calltype", Calltype);
                cmd.Parameters.AddWithValue("p_PartyPhone", partyphone);
                cmd.Parameters.AddWithValue("p_CType", cType);
                cmd.Parameters.AddWithValue("p_CallTime", dt);
                cmd.Parameters.AddWithValue("p_Taskid", Taskid);
                cmd.Parameters.AddWithValue("p_Duration", Duration);
                cmd.Parameters.AddWithValue("p_PartyName", PartyName);
                cmd.Parameters.AddWithValue("p_CallerID", CallerID);
                cmd.Parameters.AddWithValue("p_Provider", Provider);
                cmd.Parameters.AddWithValue("p_EndTime", EndTime);
                cmd.Parameters.AddWithValue("p_RecordingURL", RecordingURL);
                cmd.Parameters.AddWithValue("p_CallNotConnectedReason", CallNotConnectedReason);
                cmd.Parameters.AddWithValue("p_TimeZone", TimeZone);
                cmd.Parameters.AddWithValue("p_Finalrecord", Finalrecord);
                cmd.Parameters.AddWithValue("p_Assigned", Assigned);
                cmd.Parameters.AddWithValue("p_EnquiryID", EnquiryID);
                // Unlike Fill, ExecuteNonQuery needs an open connection. A database error reaches
                // the caller, and the using blocks still close the connection.
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
