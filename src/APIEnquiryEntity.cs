/*
 * Carries one enquiry as a set of string properties, each a plain get/set over its own private
 * field. Nothing is checked, trimmed or converted, so a property returns exactly the string last
 * assigned to it, and null until something is assigned. Callers fill and read the properties
 * directly, and no property depends on or changes another.
 */
namespace CallCenterSchedular
{
    /// <summary>
    /// Every member is a string, so values such as Mobile, Portal_ID or Enquiry_Id are kept as
    /// text. A caller that needs one of them as a number must parse it itself and handle empty or
    /// null values.
    /// </summary>
    public class APIEnquiryEntity
    {
        /// <summary>
        /// There is no constructor or initializer, so each backing field starts as null, not as an
        /// empty string.
        /// </summary>
        private string _Name;
        private string _Email;
        private string _Mobile;
        private string _Site;
        private string _Source;
        private string _Subsource;
        private string _TypeOfUnit;
        private string _Keyword;
        private string _MatchType;
        private string _Creative;
        private string _Placement;
        private string _Model;
        private string _CampaignType;
        private string _UTM_Source;
        private string _UTM_Medium;
        private string _GCLID;
        private string _Remark;
        private string _Text1;
        private string _Text2;
        private string _Text3;
        private string _Text4;
        private string _Text5;
        /// <summary>
        /// Portal_ID and Enquiry_Id carry no uniqueness rule here, so two instances may hold the
        /// same value.
        /// </summary>
        private string _Portal_ID;
        private string _Enquiry_Id;

        /// <summary>
        /// Any string is accepted and stored as is, including null, an empty string or one with
        /// surrounding spaces.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        public string Mobile
        {
            get { return _Mobile; }
            set { _Mobile = value; }
        }
        public string Site
        {
            get { return _Site; }
            set { _Site = value; }
        }
        public string Source
        {
            get { return _Source; }
            set { _Source = value; }
        }
        public string Subsource
        {
            get { return _Subsource; }
            set { _Subsource = value; }
        }
        public string TypeOfUnit
        {
            get { return _TypeOfUnit; }
            set { _TypeOfUnit = value; }
        }
        public string Keyword
        {
            get { return _Keyword; }
            set { _Keyword = value; }
        }
        public string MatchType
        {
            get { return _MatchType; }
            set { _MatchType = value; }
        }

        public string Creative
        {
            get { return _Creative; }
            set { _Creative = value; }
        }
        public string Placement
        {
            get { return _Placement; }
            set { _Placement = value; }
        }
        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }
        public string CampaignType
        {
            get { return _CampaignType; }
            set { _CampaignType = value; }
        }
        public string UTM_Source
        {
            get { return _UTM_Source; }
            set { _UTM_Source = value; }
        }
        public string UTM_Medium
        {
            get { return _UTM_Medium; }
            set { _UTM_Medium = value; }
        }
        public string GCLID
        {
            get { return _GCLID; }
            set { _GCLID = value; }
        }
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        /// <summary>
        /// Text1 through Text5 are five independent slots that behave the same way; nothing here
        /// orders them, links them or fills one from another.
        /// </summary>
        public string Text1
        {
            get { return _Text1; }
            set { _Text1 = value; }
        }
        public string Text2
        {
            get { return _Text2; }
            set { _Text2 = value; }
        }
        public string Text3
        {
            get { return _Text3; }
            set { _Text3 = value; }
        }
        public string Text4
        {
            get { return _Text4; }
            set { _Text4 = value; }
        }
        public string Text5
        {
            get { return _Text5; }
            set { _Text5 = value; }
        }
        public string Portal_ID
        {
            get { return _Portal_ID; }
            set { _Portal_ID = value; }
        }
        public string Enquiry_Id
        {
            get { return _Enquiry_Id; }
            set { _Enquiry_Id = value; }
        }
    }
}
