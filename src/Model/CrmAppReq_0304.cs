/*
 * Request model for app 0304, the points change history: a cond element with vip_id, date1 and
 * date2 all as attributes. CrmOpClaUtil.GetList_JiFenBianDong fills it from its three arguments.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员积分变动历史
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0304
    {
        [XmlAttribute]
        public string app = "0304";                  //返回CRM标志
        
        [XmlElement("cond")]
        public cond oCond;

        public class cond
        {
            [XmlAttribute]
            public string vip_id;

            [XmlAttribute]
            public string date1;

            [XmlAttribute]
            public string date2;
        }
        
    }
}
