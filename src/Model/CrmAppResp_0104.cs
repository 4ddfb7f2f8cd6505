/*
 * Response model for app 0104, deserialized from bfcrm_resp. Point totals arrive as strings, so
 * callers must parse them. The four lists map from pay_voucher_list, pay_voucher_article_list,
 * grant_voucher_list and article_list. Each array field starts null, so callers should check for
 * null before iterating.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0104
    {
        [XmlAttribute]
        public string success;

        public string cent_gain;//获得积分

        public string total_cent_valid;//不团购的积分

        public string total_cent_period;//团购积分

        public string total_cent_bh;//不活动积分

        public string total_cent_cs;//获取积分

        public string company_cent;//单位

        public string bRequire_buy_jf;//兑换积分，如果=1则需要回传须兑换

        /// <summary>
        /// 卡券信息
        /// </summary>
        [XmlArray("pay_voucher_list")]
        public card[] cartList;

        [XmlArray("pay_voucher_article_list")]
        public voucher_article[] voucher_article_list;

        /// <summary>
        /// 优惠券列表
        /// </summary>
        [XmlArray("grant_voucher_list")]
        public voucher[] voucherList;

        /// <summary>
        /// 使用积分兑换商品列表
        /// </summary>
        [XmlArray("article_list")]
        public article[] articleList;

       

    }
}
