/*
 * Request model for app 0105, carrying member id, code, password and track data as child elements
 * under bfcrm_req.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0105
    {
        [XmlAttribute]
        public string app = "0105";              //从Pos机启动时的标志

        [XmlAttribute]
        public string session_id;               //登录会话ID

        public string member_id;          //会员ID

        /// <summary>
        /// The element name on the wire follows the field's spelling, memeber_code, so renaming the
        /// field changes the XML.
        /// </summary>
        public string memeber_code;       //会员号码
        
        public string member_password;    //会员密码

        public string track_data;         //当有会员磁卡时，要帮会员磁卡的2磁道信息传送给服务器

        public string verify_code;
        
        /// <summary>
        /// Defaults to "1", so it is sent unless the caller clears it.
        /// </summary>
        public string bj_web="1";

        
    }
}
