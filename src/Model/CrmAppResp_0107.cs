/*
 * Response model for app 0107. Two separate arrays come back: voucherList from voucher_list and
 * payableVoucherList from payable_voucher_list. The two flag strings sit beside them as text, and
 * both arrays start null, so callers should check before iterating.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// CRM0107交易
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0107
    {
        [XmlAttribute]
        public string success;              //"1":可以使用券   "0":不可使用卷

        public string member_id;            //会员id

        public string member_code;          //会员号码

        [XmlArray("voucher_list")]
        public voucher[] voucherList;       //返回的优惠券列表

        public string payable_self_member;  //和会员相关的优惠券标志，1 存在，0不存在

        public string payable_all_member;   //非会员优惠券的标志，1，存在，0不存在

        [XmlArray("payable_voucher_list")]
        public voucher[] payableVoucherList;//和会员不相关的优惠券

        

    }
}
