/*
 * Response model for app 0106: the success attribute and the transaction id for the card use.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0106
    {
        [XmlAttribute]
        public string success;              //"1":可以使用券   "0":不可使用卷

        public string server_transaction_id;//使用卡券的唯一标识
        
    }
}
