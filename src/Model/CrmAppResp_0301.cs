/*
 * Response model for app 0301. Because of XmlElement on the array, each transaction is an item
 * element placed directly under bfcrm_resp with no wrapper. Every detail is an attribute kept as a
 * string, so callers must parse amounts, points and times themselves.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员消费交易记录
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0301
    {
        [XmlAttribute]
        public string success;

        [XmlElement("item")]
        public item[] oItemList;

        public class item
        {
            [XmlAttribute]
            public string seq_id;//序列号

            [XmlAttribute]
            public string shop_name;//商店名称

            [XmlAttribute]
            public string pos_id;//机器号             

            [XmlAttribute]
            public string bill_id;//交易编号

            [XmlAttribute]
            public string time_shopping;//惠消费日期时间

            [XmlAttribute]
            public string sale_m;//消费金额

            [XmlAttribute]
            public string disc_m;//折扣金额

            [XmlAttribute]
            public string cent;//产生积分

            
        }
    }
}
