/*
 * Quartz job that, for each account row returned by GetCallConfigDetails, reads calls from the API
 * at the CallLogApiUrl setting and passes each call to SynchronizeCallData_API. The request window
 * runs from one hour ago to one day ahead. The row's keys go into the x-api-key and Authorization
 * headers, and the Authorization value is also passed to the store call. The JSON "objects" array
 * becomes a DataTable, which is handled in descending id order. Errors are logged through the
 * Logger singleton and are not rethrown.
 */
using BusinessLogicLayer;
using DataAccessLayer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quartz;
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace CallCenterSchedular
{
    /// <summary>
    /// Quartz does not start a new run of this job while one is still executing, so runs do not
    /// overlap even though the trigger fires every ten seconds.
    /// </summary>
    [DisallowConcurrentExecution]
    public class CallCenterJob : IJob
    {
        /// <summary>
        /// All HTTP and database work runs synchronously on the calling thread, and the task that
        /// is returned is already complete.
        /// </summary>
        public Task Execute(IJobExecutionContext context)
        {
            
            Logger serviceLogInstance = Logger.GetInstance;
            EventTransactionBL transBL = new EventTransactionBL();
            EventTransactionDL transdl = new EventTransactionDL();
            try
            {

                // If loading the configuration throws, the outer catch logs the error and the run
                // ends with no account handled.
                DataSet dsDetails = transBL.GetCallConfigDetails();

                // One request per configured account row; an exception ends only that account's
                // part of the run and is logged, and the loop goes on with the next account.
                foreach (DataRow dr in dsDetails.Tables[0].Rows)
                {
                    try
                    {
                        string Message = string.Empty; string Authorization = dr["API_KEY"].ToString(); string xkey = dr["XAPI_KEY"].ToString();
                        // Example: a run at 10:00 local time asks for 09:00 today through 10:00
                        // tomorrow. The "+5:30" suffix is added as text to the machine's local
                        // clock values, with no time-zone conversion.
                        string Mappingkey = dr["MAPPING_KEY"].ToString(); DateTime starttime = DateTime.Now.AddHours(-1);
                        DateTime endtime = DateTime.Now.AddDays(1);
                        string strTime = starttime.ToString("yyyy-MM-dd HH:mm:ss") + "+5:30";
                        string endTime = endtime.ToString("yyyy-MM-dd HH:mm:ss") + "+5:30";
                        // limit=400 caps the number of calls asked for per account in each run.
                        string Eurl = ConfigurationManager.AppSettings["CallLogApiUrl"] + "?start_time=" + strTime + "&end_time=" + endTime + "&limit=400";

                        // GetResponse throws a WebException on an error status, which lands in the
                        // per-account catch and skips this account.
                        HttpWebRequest objRequest = (HttpWebRequest)WebRequest.Create(Eurl);
                        objRequest.Method = "GET";
                        objRequest.ContentType = "application/json";
                        objRequest.Headers.Add("x-api-key", xkey);
                        objRequest.Headers.Add("Authorization", Authorization);

                        using HttpWebResponse objResponse = (HttpWebResponse)objRequest.GetResponse();
                        Encoding enc = Encoding.GetEncoding("utf-8");
                        using StreamReader loResponseStream = new StreamReader(objResponse.GetResponseStream(), enc);

                        string Results = loResponseStream.ReadToEnd();
                        JObject callLog = JObject.Parse(Results);

                        // If the response has no "objects" key, the indexer yields null and
                        // ToString throws, which ends this account's part of the run.
                        DataTable dtobjects = JsonConvert.DeserializeObject<DataTable>(callLog["objects"].ToString());

                        if (dtobjects.Rows.Count > 0)
                        {

                            DataView dv = dtobjects.DefaultView;

                            // The sort needs an "id" column in the returned objects and puts the
                            // highest id first.
                            dv.Sort = "id desc";
                            DataTable sortedDT = dv.ToTable();

                            for (int i = 0; i <= sortedDT.Rows.Count - 1; i++)
                            {
                                string CenterNo = sortedDT.Rows[i]["knowlarity_number"].ToString();
                                string Calltype = sortedDT.Rows[i]["business_call_type"].ToString();
                                string Phone = sortedDT.Rows[i]["customer_number"].ToString();
                                // The first three characters of the number are dropped. If the fourth
                                // is below '5' a leading 0 is added. Example: "+91484..." gives
                                // "0484...", "+919876..." gives "9876...". Numbers shorter than four
                                // characters, such as a hidden caller's, are kept as they are.
                                string partyphone = Phone;
                                if (Phone.Length > 3)
                                {
                                    char firstDigit = Phone[3];
                                    if (firstDigit < '5')
                                    {

                                        partyphone = "0" + Phone.Remove(0, 3);
                                    }
                                    else
                                    {
                                        partyphone = Phone.Remove(0, 3);
                                    }
                                }
                                string cType = "";
                                // A Call_Type of 1 maps to "Outgoing" and 0 to "Incoming". Any
                                // other number leaves cType empty, and a non-numeric value throws.
                                if (Convert.ToInt32(sortedDT.Rows[i]["Call_Type"]) == 1)
                                    cType = "Outgoing";
                                else if (Convert.ToInt32(sortedDT.Rows[i]["Call_Type"]) == 0)
                                    cType = "Incoming";
                                DateTime dt = Convert.ToDateTime(sortedDT.Rows[i]["start_time"]);
                                string Taskid = sortedDT.Rows[i]["uuid"].ToString();

                                int Duration = Convert.ToInt32(sortedDT.Rows[i]["call_duration"]);
                                string CallNotConnectedReason = "";
                                string PartyName = "";
                                string AgentNo = sortedDT.Rows[i]["agent_number"].ToString();
                                // agentsplit[0] is the text before the first '#', or the whole
                                // value when there is none. Example: "NA#123" gives "NA".
                                string[] agentsplit = AgentNo.Split(new Char[] { '#' });
                                // CallerID, Provider and, below, Assigned are the same for every
                                // call.
                                string CallerID = "1477";
                                string Provider = "konnect";
                                // Example: a start of 10:00:00 with call_duration 95 gives
                                // 10:01:35, written in the current culture's default date format.
                                string EndTime = Convert.ToString(dt.AddSeconds(Duration));
                                string RecordingURL = sortedDT.Rows[i]["call_recording"].ToString();
                                string Finalrecord = "";
                                // A non-empty recording link marks the call as connected, so the
                                // agent part becomes PartyName and no reason is set. Otherwise
                                // PartyName is empty and the agent part becomes the reason.
                                if (RecordingURL != "")
                                {

                                    CallNotConnectedReason = "";

                                    PartyName = agentsplit[0];
                                    Finalrecord = "";

                                }
                                else
                                {
                                    RecordingURL = "";
                                    Finalrecord = "";
                                    // NA or NO_ANSWER, in any letter case, becomes "Call Missed".
                                    // The single | evaluates both sides but gives the same result
                                    // as ||.
                                    if(agentsplit[0].ToUpper().Equals("NA") | agentsplit[0].ToUpper().Equals("NO_ANSWER"))
                                        CallNotConnectedReason = "Call Missed";
                                    else
                                        CallNotConnectedReason = agentsplit[0];
                                    PartyName = "";

                                }

                                string TimeZone = sortedDT.Rows[i]["timezone_offset"].ToString();
                                int Assigned = 1;
                                // The account's GUID column must be an integer string, or the
                                // conversion throws and ends this account's part of the run.
                                int EnquiryID = Convert.ToInt32(dr["GUID"].ToString());

                                // Called once per returned call. Because each window reaches back
                                // an hour, runs within that hour pass the same call again with the
                                // same Taskid.
                                transdl.SynchronizeCallData_API(CenterNo, Authorization, Calltype, partyphone, cType, dt, Taskid, 
                                    Duration, PartyName, CallerID, Provider, EndTime, RecordingURL, 
                                    CallNotConnectedReason, TimeZone, Finalrecord, Assigned, EnquiryID);

                            }

                            Message = "Synchronization has been completed successfully, please search/refresh to get updated call details.";
                        }

                        // The response and its reader are also closed when this account throws, as
                        // the using declarations above dispose them on leaving the try block.
                        objResponse.Close();
                    }
                    catch (Exception ex)
                    {
                        // Only the message of ex is logged, not its stack trace or which account
                        // row failed.
                        serviceLogInstance.Log(LogType.Message, ex.Message);
                        if (ex.InnerException != null)
                            serviceLogInstance.Log(LogType.Message, ex.InnerException.ToString());
                    }
                }

            }

            catch (Exception ex)
            {
                serviceLogInstance.Log(LogType.Message, ex.Message);
                if (ex.InnerException != null)
                    serviceLogInstance.Log(LogType.Message, ex.InnerException.ToString());
            }

            // Returned after errors too, so Quartz records every run as finished.
            return Task.CompletedTask;
        }

    }

  
}
