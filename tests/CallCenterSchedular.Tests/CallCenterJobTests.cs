/*
 * Runs the call-log job end to end against a real database and a local HTTP call-log server. For
 * each test, the constructor empties CallData and CallConfig, writes a JSON file of two accounts
 * and five calls, and serves that file; Dispose shuts the server and removes the file. Each test
 * inserts the CallConfig rows whose accounts the job should query, runs the job, and compares
 * CallData read back as bar-joined strings.
 */
using CallLogApi;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using Quartz.Impl;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace CallCenterSchedular.Tests
{
    /// <summary>
    /// Runs the jobs against the MariaDB database of App.config and the call-log stand-in, which
    /// each test starts with its own accounts and calls. The tests share the database, so they
    /// run one after another in this one class.
    /// </summary>
    public class CallCenterJobTests : IDisposable
    {
        private readonly string dataFile = Path.GetTempFileName();
        private readonly HttpListener server;

        public CallCenterJobTests()
        {
            // xUnit builds a new instance for each test, so these deletes give each test empty
            // tables.
            Sql("DELETE FROM CallData");
            Sql("DELETE FROM CallConfig");
            // Call times are relative to now so they land in or out of the job's window whenever
            // the tests run. u-old, three hours back, is expected to be skipped, while u-3, five
            // minutes ahead, is expected to be kept.
            DateTime now = DateTime.Now;
            JObject data = new JObject(new JProperty("accounts", new JArray(
                Account("x1", "a1",
                    Call(1, "u-1", "+914842000000", 0, now, "Ravi#+919800000000", "http://rec/u-1.mp3"),
                    Call(2, "u-2", "+919876543210", 1, now.AddMinutes(-30), "na", ""),
                    Call(3, "u-old", "+919876543210", 1, now.AddHours(-3), "NA", "")),
                Account("x2", "a2",
                    Call(4, "u-3", "+919123456789", 0, now.AddMinutes(5), "Busy#1", ""),
                    Call(5, "u-4", "", 0, now.AddMinutes(-5), "NO_ANSWER", "")))));
            File.WriteAllText(dataFile, data.ToString());
            Uri api = new Uri(ConfigurationManager.AppSettings["CallLogApiUrl"]);
            // HttpListener prefixes must end in a slash, so only the scheme, host and port of the
            // configured URL are kept.
            server = CallLogServer.Start(api.GetLeftPart(UriPartial.Authority) + "/", dataFile);
        }

        public void Dispose()
        {
            // Closing the listener makes its pending GetContext throw, which ends the server's
            // background thread.
            server.Close();
            File.Delete(dataFile);
        }

        [Fact]
        public async Task ExecuteStoresEachAccountsCallsInTheWindowOnce()
        {
            Sql("INSERT INTO CallConfig VALUES ('101', 'a1', 'x1', 'm1'), ('102', 'a2', 'x2', 'm2')");

            // The second run covers the same window, so four rows rather than eight show that it
            // adds no second copy of a call.
            await new CallCenterJob().Execute(null);
            await new CallCenterJob().Execute(null);

            // The expected rows show the mapping: +914842000000 becomes 04842000000, +919876543210
            // loses its +91, Call_Type 0 gives Incoming and 1 gives Outgoing, na and NO_ANSWER
            // give Call Missed, Busy#1 gives Busy, and EnquiryID holds the account's first
            // CallConfig column.
            List<string> rows = Rows("SELECT Taskid, PartyPhone, CType, PartyName, CallNotConnectedReason, EnquiryID FROM CallData ORDER BY Taskid");
            Assert.Equal(new[]
            {
                "u-1|04842000000|Incoming|Ravi||101",
                "u-2|9876543210|Outgoing||Call Missed|101",
                "u-3|9123456789|Incoming||Busy|102",
                "u-4||Incoming||Call Missed|102",
            }, rows);
        }

        [Fact]
        public async Task ExecuteLogsARefusedAccountWithTheTimeOfDayAndGoesOnToTheNext()
        {
            // The account with wrong keys comes first, so this shows that its 403 does not stop
            // the job from reaching account 102.
            Sql("INSERT INTO CallConfig VALUES ('103', 'wrong', 'keys', 'm3'), ('102', 'a2', 'x2', 'm2')");
            string folder = Path.Combine("C:\\inetpub\\wwwroot\\HighriseWeb\\CallCenterSchedular", "CallCenterLog");
            Directory.CreateDirectory(folder);
            string logFile = Path.Combine(folder, string.Format("{0:yyyy-MM-dd}", DateTime.Now) + "CallCenterLog.log");
            // The file is named by today's date and deleted first, so Single sees only this run's
            // line.
            File.Delete(logFile);

            // A second of slack on each side allows for the log time being cut to whole seconds.
            DateTime before = DateTime.Now.AddSeconds(-1);
            await new CallCenterJob().Execute(null);
            DateTime after = DateTime.Now.AddSeconds(1);

            string line = File.ReadAllLines(logFile).Single();
            Assert.EndsWith("__ Message : The remote server returned an error: (403) Forbidden.", line);
            DateTime written = DateTime.ParseExact(line.Substring(0, 19), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.InRange(written, before, after);
            Assert.Equal(new[] { "u-3", "u-4" }, Rows("SELECT Taskid FROM CallData ORDER BY Taskid"));
        }

        [Fact]
        public async Task SchedulerStartStoresTheFirstTicksCalls()
        {
            Sql("INSERT INTO CallConfig VALUES ('101', 'a1', 'x1', 'm1')");

            JobScheduler.Start();
            try
            {
                // Polls up to 50 times at 200 ms each, about ten seconds, until the first tick has
                // stored account x1's two in-window calls.
                for (int i = 0; i < 50 && Rows("SELECT Taskid FROM CallData").Count < 2; i++)
                {
                    await Task.Delay(200);
                }
                Assert.Equal(new[] { "u-1", "u-2" }, Rows("SELECT Taskid FROM CallData ORDER BY Taskid"));
            }
            finally
            {
                // Shutdown(true) waits for running jobs to finish, so no job is still writing when
                // the next test clears the tables.
                await (await StdSchedulerFactory.GetDefaultScheduler()).Shutdown(true);
            }
        }

        private static JObject Account(string xApiKey, string authorization, params JObject[] calls)
        {
            return new JObject(new JProperty("x-api-key", xApiKey), new JProperty("Authorization", authorization), new JProperty("calls", new JArray(calls)));
        }

        private static JObject Call(int id, string uuid, string customer, int callType, DateTime start, string agent, string recording)
        {
            return new JObject(
                new JProperty("id", id), new JProperty("uuid", uuid), new JProperty("knowlarity_number", "+918000000001"),
                new JProperty("business_call_type", "Phone"), new JProperty("customer_number", customer),
                new JProperty("Call_Type", callType), new JProperty("start_time", start.ToString("yyyy-MM-dd HH:mm:ss") + "+05:30"),
                new JProperty("call_duration", 65), new JProperty("agent_number", agent),
                new JProperty("call_recording", recording), new JProperty("timezone_offset", "+05:30"));
        }

        private static void Sql(string text)
        {
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["CallCenter"].ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(text, con))
            {
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private static List<string> Rows(string query)
        {
            List<string> rows = new List<string>();
            using (MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["CallCenter"].ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(query, con))
            {
                con.Open();
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // DBNull prints as an empty string, so a null column and an empty one both
                        // appear as nothing between two bars.
                        rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
                    }
                }
            }
            return rows;
        }
    }
}
