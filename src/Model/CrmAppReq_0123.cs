/*
 * Request model for app 0123, the points rebate. It holds member number, rebate points and product
 * name as text elements under bfcrm_req, with app and session_id as attributes.
 */
using System.Xml.Serialization;


namespace CrmProj.Model
{
    /// <summary>
    /// 积分返利
    /// 1.当memberid为空时为按照商品返利

    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0123
    {
        [XmlAttribute]
        public string app = "0123";              //返回CRM标志

        [XmlAttribute]
        public string session_id;               //登录会话ID

        public string memberid;                //会员编号

        public string fljf;                     //返利积分
        
        public string skymc;                    //商品名称

        
    }
}
