/*
 * Request model for app 0305, member assets. Its only condition is the vip_id attribute of the
 * cond element.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员资产
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0305
    {
        [XmlAttribute]
        public string app = "0305";                  //返回CRM标志
        
        [XmlElement("cond")]
        public cond oCond;

        public class cond
        {
            [XmlAttribute]
            public string vip_id;
        }
        
    }
}
