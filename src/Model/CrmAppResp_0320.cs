using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 在线会员资料查询返回实体
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0320
    {
        [XmlAttribute]
        public string success;

        [XmlElement("vip_info")]
        public vip_info oVip_info;

        /// <summary>
        /// Every detail is an attribute of one vip_info element. All are kept as text, so birthday
        /// is not parsed as a date and phone numbers keep their leading zeros.
        /// </summary>
        public class vip_info
        {
            [XmlAttribute]
            public string sex_type;

            [XmlAttribute]
            public string idcard_code;

            [XmlAttribute]
            public string birthday;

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
            public string xx;
            //近视，散光，无

            [XmlAttribute]
            public string contact_time;

            [XmlAttribute]
            public string hyhd_yk;
            //参与会员活动

            [XmlAttribute]
            public string ygjl_yk;
            //会员卡轻松游

            [XmlAttribute]
            public string others;
            //其它的告知

        }
    }
}
