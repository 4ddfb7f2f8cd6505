/*
 * Request model for app 0108, the refund. It holds a type code, the bill id and a card list
 * wrapped in card_list, all under bfcrm_req with app and session_id as attributes.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 退款
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0108
    {
        [XmlAttribute]
        public string app = "0108";      //返回CRM标志

        [XmlAttribute]
        public string session_id;        //登录会话ID

        public string type;              //'J'表示退积分 'S'表示返货退积分

        public string server_bill_id;         //求会员交易号

        [XmlArray("card_list")]
        public card[] cardList;           // 输入是的卡种类+输入的卡卷序列号
    
    }
}
