/*
 * Request model for app 0103, serialized as bfcrm_req. The app and session_id values are
 * attributes, and the member fields and a bill element are children.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 交易开始
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0103
    {
        [XmlAttribute]
        public string app = "0103";      //返回CRM标志

        [XmlAttribute]
        public string session_id;

        public string member_id;//会员ID

        public string member_code;//会员号码

        [XmlElement("bill")]
        public bill oBill;

        /// <summary>
        /// A new request already holds an empty bill, so callers can fill oBill without a null
        /// check.
        /// </summary>
        public CrmAppReq_0103() {
            oBill = new bill();
        }

    }
}
