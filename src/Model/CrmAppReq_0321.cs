/*
 * Request model for app 0321, the online profile update. Every editable detail is an attribute of
 * one vip_info element, so the whole record goes as a single tag, and a null field is left out
 * rather than sent empty. Apart from vip_id, its attributes are a subset of
 * CrmAppResp_0320.vip_info. Fields such as sex_type, idcard_code and birthday can be read through
 * 0320 but are not sent here.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 在线会员资料修改
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0321
    {
        [XmlAttribute]
        public string app = "0321";  //返回CRM标志

        [XmlElement("vip_info")]
        public vip_info oVip_info;

        public class vip_info
        {
            [XmlAttribute] 
            public string vip_id;

            [XmlAttribute]
            public string address;

            [XmlAttribute]
            public string post_code;

            [XmlAttribute]
            public string e_mail;

            [XmlAttribute]
            public string phone;

            [XmlAttribute]
            public string mobile;

            [XmlAttribute]
            public string job_type;

            [XmlAttribute]
            public string income_type;

            [XmlAttribute]
            public string ways_of_receive_info;

            [XmlAttribute]
            public string kinds_of_info;

            [XmlAttribute]
            public string kinds_of_activity;

            [XmlAttribute]
            public string contact_time;

        }
        
    }
}
