/*
 * Response model for app 0302, returned through CrmOpClaUtil.GetList_HuiYuanXiaoFeiShangPin. Each
 * product line is an item element placed directly under bfcrm_resp with no wrapper. Each item
 * carries its transaction, product, quantity, amounts and points as attributes. All values stay
 * strings, so callers must parse sale_num, sale_m, disc_m and cent.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员消费历史交易记录
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0302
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
            public string prod_code;//商品编码

            [XmlAttribute]
            public string prod_name;//商品名称

            [XmlAttribute]
            public string sale_num;//数量

            [XmlAttribute]
            public string sale_m;//消费金额

            [XmlAttribute]
            public string disc_m;//折扣金额

            [XmlAttribute]
            public string cent;//产生积分

            
        }
    }
}
