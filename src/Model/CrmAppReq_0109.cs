/*
 * Request model for app 0109, which changes a transaction's state. Everything except total_amount
 * is a string.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 交易状态修改
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0109
    {
        [XmlAttribute]
        public string app = "0109";      //返回CRM标志

        [XmlAttribute]
        public string session_id;       //登录会话ID

        public string step;              //传送给服务器的要进行操作标志

        public string server_transaction_id;  //0101传送的是直接交易时间戳，其他都是传送返回的交易id

        /// <summary>
        /// A decimal rather than a string, so it is always written, as 0 when unset.
        /// </summary>
        public decimal total_amount;         //购物总额
        
    }
}
