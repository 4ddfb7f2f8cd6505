/*
 * Request model for app 0104, serialized as bfcrm_req. The app and session_id values are
 * attributes, the step, bill, voucher and time values are text elements, and the payments are
 * wrapped in pay_list.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0104
    {
        [XmlAttribute]
        public string app = "0104";      //返回CRM标志

        [XmlAttribute]
        public string session_id;

        public string step;

        public string server_bill_id;

        public string member_id_return_voucher;

        public string time_shopping;

        /// <summary>
        /// A null payList leaves pay_list out of the XML.
        /// </summary>
        [XmlArray("pay_list")]
        public pay[] payList;



        public string pgryid;

       
        
    }
}
