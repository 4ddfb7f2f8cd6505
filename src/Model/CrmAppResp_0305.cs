/*
 * Response model for app 0305, member assets. Item elements sit directly under bfcrm_resp, and
 * each is read into a CardItem with voucher id, name, valid date and balance as attribute strings.
 * The element name comes from the XmlElement attribute, not the CardItem class name.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员资产列表
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0305
    {
        [XmlAttribute]
        public string success;

        [XmlElement("item")]
        public CardItem[] itemArr;

        public class CardItem
        {
            [XmlAttribute]
            public string voucher_id;

            [XmlAttribute]
            public string voucher_name;

            [XmlAttribute]
            public string valid_date;

            [XmlAttribute]
            public string balance;
        }
    }
}
