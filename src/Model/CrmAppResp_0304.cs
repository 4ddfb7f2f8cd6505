/*
 * Response model for app 0304, returned through CrmOpClaUtil.GetList_JiFenBianDong. It has two
 * parts: a balance element whose attributes hold the member's current point totals, and a
 * change_list wrapper with one item per point change. Unlike in 0301 and 0302, the items sit
 * inside a wrapper, and XmlSerializer names each one item after the nested class. All values are
 * strings.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 会员积分变动历史
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0304
    {
        [XmlAttribute]
        public string success;

        /// <summary>
        /// 会员当前积分
        /// </summary>
        [XmlElement("balance")]
        public balance oBalance;

        /// <summary>
        /// 积分变化列表
        /// </summary>

        [XmlArray("change_list")]
        public item[] oItemList;

        public class balance
        {
            [XmlAttribute]
            public string valid_cent;

            [XmlAttribute]
            public string year_cent;

            [XmlAttribute]
            public string stage_cent;

            [XmlAttribute]
            public string total_cent;
        }
        public class item
        {
            [XmlAttribute]
            public string time_proc;//处理时间

            [XmlAttribute]
            public string type_name;//变化类型描述

            [XmlAttribute]
            public string valid_cent;//变化积分值

            [XmlAttribute]
            public string year_cent;//年积分

            [XmlAttribute]
            public string stage_cent;//阶段积分
            
        }
    }
}
