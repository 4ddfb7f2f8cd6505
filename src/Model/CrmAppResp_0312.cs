/*
 * Response model for app 0312, returned through CrmOpClaUtil.GetList_JiFenDuiHuanLiShi. Each
 * redemption is an item element placed directly under bfcrm_resp. Every detail, from bill id and
 * time to gift code, counts and deducted points, is an attribute kept as a string. Callers compare
 * status as received text and parse the point and count fields themselves.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员积分兑换历史记录
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0312
    {
        [XmlAttribute]
        public string success;


        [XmlElement("item")]
        public item[] oItem;

        public class item
        {
            [XmlAttribute]
            public string bill_id;
            //交易单号

            [XmlAttribute]
            public string time_proc;
            //兑换时间

            [XmlAttribute]
            public string status;
            //状态（已交易 处理中 已冻结 待领取 已领取 已过期 已取消

            [XmlAttribute]
            public string location_code;
            //领取地点

            [XmlAttribute]
            public string gift_code;
            //礼品编码

            [XmlAttribute]
            public string gift_name;
            //礼品名称

            [XmlAttribute]
            public string gift_cent;
            //礼品兑换积分

            [XmlAttribute]
            public string gift_num;
            //礼品兑换数量

            [XmlAttribute]
            public string dec_cent;
            //兑换扣除积分

            [XmlAttribute]
            public string dec_cent_year;
            //兑换扣除年积分


        }
    }
}
