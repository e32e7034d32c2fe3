using DataAccessLayer;
using System.Data;

namespace BusinessLogicLayer
{
    /// <summary>
    /// Hands the job's reads on to the data layer.
    /// </summary>
    public class EventTransactionBL
    {
        /// <summary>
        /// The configured call-centre accounts: Tables[0] has one row per account with GUID,
        /// API_KEY, XAPI_KEY and MAPPING_KEY.
        /// </summary>
        public DataSet GetCallConfigDetails()
        {
            return new EventTransactionDL().GetCallConfigDetails();
        }
    }
}
