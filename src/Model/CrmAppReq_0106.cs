/*
 * Request model for app 0106: a bill id plus a card list, written under bfcrm_req with app and
 * session_id as attributes.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0106
    {
        [XmlAttribute]
        public string app = "0106";              //从Pos机启动时的标志

        [XmlAttribute]
        public string session_id;               //登录会话ID

        public string server_bill_id;           //求会员交易号

        /// <summary>
        /// The field is named cart but serializes as card_list, with each entry written as a card
        /// element.
        /// </summary>
        [XmlArray("card_list")]
        public card[] cart;                //输入的卡种类+输入的卡卷序列号
        
    }
}
