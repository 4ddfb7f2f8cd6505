/*
 * Response model for app 0322. The password change reports back only the success attribute.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 在线会员密码修改返回实体
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0322
    {
        [XmlAttribute]
        public string success;
    }
}
