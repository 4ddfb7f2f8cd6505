using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员卡取卡
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0101
    {
        [XmlAttribute]
        public string success;

        /// <summary>
        /// The XmlElement has no name, so the child is read under the field name oMember, and
        /// renaming the field changes the expected element.
        /// </summary>
        [XmlElement]
        public member oMember;

        public class member
        {
            /// <summary>
            /// id is an attribute of member and every other field is a child element. All are text,
            /// so nothing is parsed or range-checked here.
            /// </summary>
            [XmlAttribute]
            public string id;//会员ID
            
            public string code;//会员号码

            public string name;//会员姓名

            public string type_code;//会员类型编码

            public string type_name;//会员类型名称

            public string date_valid;//会员卡有效期

            public string discount_method;//会员折扣方式

            public string lastdate_shopping;//最近购物时间

            public string save_shopping_detail;//是否保存小票明细

            public string permit_voucher;//能否使用代金券

            public string permit_valuedcard;//能否使用储值卡

            public string cumulate_cent;//是否参与积分累计

            public string cent_ljjf;//积分累计

            public string cent_bh;//积分变化

            public string cent_cs;//车速积分

            public string czkye;//储值卡余额

            public string yhqye;//优惠券余额

            public string hello;//帅哥美女

            public string sr;//生日

            public string xb;//性别

            public string csrq;//最近消费日期

            public string cld;//消费的门店名

            public string company_cent;//单位
            
        }
    }
}
