/*
 * Request model for app 0320, the online member profile query. It sends only vip_id, as an
 * attribute of cond, and the reply maps to CrmAppResp_0320.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 在线会员资料查询
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0320
    {
        [XmlAttribute]
        public string app = "0320";                  //返回CRM标志
        
        [XmlElement("cond")]
        public cond oCond;

        public class cond
        {
            [XmlAttribute]
            public string vip_id;
        }
        
    }
}
