/*
 * Request model for app 0322, the online password change. It sends vip_id, old_password and
 * new_password as attributes of a single vip element under bfcrm_req. The model applies no
 * encoding, so both passwords appear as plain text in the XML.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 在线会员密码修改
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0322
    {
        [XmlAttribute]
        public string app = "0322";                  //返回CRM标志
        
        [XmlElement("vip")]
        public vip oVip;

        public class vip
        {
            [XmlAttribute] 
            public string vip_id;

            [XmlAttribute] 
            public string old_password;

            [XmlAttribute]
            public string new_password;
        }
        
    }
}
