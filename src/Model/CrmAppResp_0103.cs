/*
 * Response model for app 0103, read from a bfcrm_resp root. It carries a success attribute, bill
 * ids and point fields as text, and vouchers from grant_voucher_list.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0103
    {
        [XmlAttribute]
        public string success;

        public string server_bill_id;

        public string server_bill_id_old;

        public string thjf;

        public string member_code_cent;

        /// <summary>
        /// 优惠券列表
        /// </summary>
        [XmlArray("grant_voucher_list")]
        public voucher[] voucherList;
    
    }
}
