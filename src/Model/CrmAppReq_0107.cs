/*
 * Request model for app 0107, serialized as bfcrm_req with app and session_id as attributes and
 * every other field as a child text element. The caller decides which of member_id, track_data and
 * server_bill_id to fill. Null fields are left out of the XML, so unused lookup keys don't appear.
 * The remaining fields are sent as plain strings, and the server interprets their values.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员卡券查询
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0107
    {
        [XmlAttribute]
        public string app = "0107";              //返回CRM标志

        [XmlAttribute]
        public string session_id;               //登录会话ID

        public string member_id;                //会员ID，如果会员ID有值，就会用它去查处该记录对应的会员信息

        /// <summary>
        /// 当是前台刷卡时，调用0101获得的track_data,
        /// 当是后台系统录入时，该节点为空，server_bill_id，member_id有值
        /// </summary>
        public string track_data;              //磁道信息

        /// <summary>
        /// 当是后台录入时，server_bill_id有值，表明查询时哪张单子可以用的优惠券
        /// </summary>
        public string server_bill_id;           //pos交易的JSON的流号，对应0103的server_bill_id

        public string time_shopping;            //pos交易JSON的小票日期时间，对应0103的time_shopping

        public string get_payable_all_member;   //此消费交易号可用优惠券中非公共优惠券，即和会员相关；

        public string require_valid_date;       //返回的优惠券有效期类型；空为返回所有的优惠券，可以使用的优惠券只有

        
    }
}
