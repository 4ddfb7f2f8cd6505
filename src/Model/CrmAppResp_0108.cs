/*
 * Response model for app 0108, the refund. It returns only the success attribute and a transaction
 * id, both as text.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 退款
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0108
    {
        [XmlAttribute]
        public string success;                  //"1":可以使用券,"0":不可使用卷

        public string server_transaction_id;    //使用卡券的唯一标识
        
    }
}
