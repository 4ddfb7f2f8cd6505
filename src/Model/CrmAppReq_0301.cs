/*
 * Request model for app 0301. Its single cond element carries vip_id as an attribute and date1 and
 * date2 as child elements, under a bfcrm_req root that has no session_id.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员消费历史记录
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0301
    {
        [XmlAttribute]
        public string app = "0301";                  //返回CRM标志
        
        [XmlElement("cond")]
        public cond oCond;

        public class cond
        {
            [XmlAttribute]
            public string vip_id;

            public string date1;

            public string date2;
        }
        
    }
}
