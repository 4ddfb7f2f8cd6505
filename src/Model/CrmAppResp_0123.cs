/*
 * Response model for app 0123, the rebate result: points actually used, rebate amount and record
 * number, all as text.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0123
    {
        [XmlAttribute]
        public string success;              //"1":可以使用券   "0":不可使用卷

        public string jf_used;//实际返利多少

        public string flje;//返利的金额

        public string jlbh;//返利编号
    }
}
