/*
 * Request model for app 0312, the points redemption history. In its cond, vip_id is an attribute
 * but date1 and date2 are child elements, unlike 0304, where all three are attributes.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 积分兑换历史记录
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0312
    {
        [XmlAttribute]
        public string app = "0312";                  //返回CRM标志
        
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
