using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员卡取卡
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0101
    {
        /// <summary>
        /// app and session_id are written as attributes of the root element. app stays "0101"
        /// unless reassigned.
        /// </summary>
        [XmlAttribute]
        public string app = "0101";      //返回CRM标志

        [XmlAttribute]
        public string session_id;

        public string track_data;          //2磁道信息 为了保密 对磁道信息传送进行了加密 加密方式由 POS机和CRM系统互相协商

        public string flag;


    }
}
