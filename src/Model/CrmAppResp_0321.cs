/*
 * Response model for app 0321. Only the success attribute of bfcrm_resp is read.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 在线会员资料修改返回实体
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0321
    {
        [XmlAttribute]
        public string success;
    }
}
