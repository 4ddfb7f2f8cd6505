/*
 * Request model for app 0302, shaped like 0301 except that vip_id, date1 and date2 are all
 * attributes of cond. CrmOpClaUtil.GetList_HuiYuanXiaoFeiShangPin fills it.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员消费历史商品
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0302
    {
        [XmlAttribute]
        public string app = "0302";                  //返回CRM标志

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
