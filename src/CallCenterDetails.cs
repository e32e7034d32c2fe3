/*
 * Holds a set of string values as public properties, each reading and writing its own private
 * field with no checks or conversions. Each property name matches its field's spelling, including
 * the lowercase and underscore forms, so a reflection-based reader sees these exact names and
 * renaming one changes what it sees. A property returns null until it is set, and after that it
 * returns exactly the last string assigned.
 */
namespace CallCenterSchedular
{
    public class CallCenterDetails
    {
        /// <summary>
        /// There is no constructor, so all fields start as null.
        /// </summary>
        private string _action;
        private string _access_key;
        private string _contenqname;
        private string _contenqlname;
        private string _mobile_phone;
        private string _primary_email;
        private string _Project_Name;
        /// <summary>
        /// Budget is free text, so a range, a currency sign or an empty value is stored unchanged,
        /// and any comparison must parse it first.
        /// </summary>
        private string _Budget;
        /// <summary>
        /// Area_From and Area_To are separate strings, so nothing here keeps the first at or below
        /// the second or checks that either is numeric.
        /// </summary>
        private string _Area_From;
        private string _Area_To;
        private string _BHK;
        private string _description;
        private string _Bank_Loan;
        private string _Car_Park;
        private string _location;
        /// <summary>
        /// enq_no is text, so leading zeros and non-digit characters are kept as given.
        /// </summary>
        private string _enq_no;
        /// <summary>
        /// reference, subreference and subsubreference are three independent strings, and setting
        /// one never fills or clears another.
        /// </summary>
        private string _reference;
        private string _subreference;
        private string _subsubreference;
        private string _keyword;
        private string _txt_ad;
        private string _city_name;
     

        public string action
        {
            get { return _action; }
            set { _action = value; }
        }
        public string access_key
        {
            get { return _access_key; }
            set { _access_key = value; }
        }
        public string contenqname
        {
            get { return _contenqname; }
            set { _contenqname = value; }
        }
        public string contenqlname
        {
            get { return _contenqlname; }
            set { _contenqlname = value; }
        }
        public string mobile_phone
        {
            get { return _mobile_phone; }
            set { _mobile_phone = value; }
        }
        public string primary_email
        {
            get { return _primary_email; }
            set { _primary_email = value; }
        }
        public string Project_Name
        {
            get { return _Project_Name; }
            set { _Project_Name = value; }
        }
        public string Budget
        {
            get { return _Budget; }
            set { _Budget = value; }
        }
        public string Area_From
        {
            get { return _Area_From; }
            set { _Area_From = value; }
        }
        public string Area_To
        {
            get { return _Area_To; }
            set { _Area_To = value; }
        }
        public string BHK
        {
            get { return _BHK; }
            set { _BHK = value; }
        }
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string Bank_Loan
        {
            get { return _Bank_Loan; }
            set { _Bank_Loan = value; }
        }
        public string Car_Park
        {
            get { return _Car_Park; }
            set { _Car_Park = value; }
        }
        public string location
        {
            get { return _location; }
            set { _location = value; }
        }
        public string enq_no
        {
            get { return _enq_no; }
            set { _enq_no = value; }
        }
        public string reference
        {
            get { return _reference; }
            set { _reference = value; }
        }
        public string subreference
        {
            get { return _subreference; }
            set { _subreference = value; }
        }
        public string subsubreference
        {
            get { return _subsubreference; }
            set { _subsubreference = value; }
        }
        public string keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }
        public string txt_ad
        {
            get { return _txt_ad; }
            set { _txt_ad = value; }
        }
        public string city_name
        {
            get { return _city_name; }
            set { _city_name = value; }
        }
    }
}
