/*
 * Response model for app 0105. Member id and code are text, but balance, bottom and date_valid are
 * typed, so malformed content in those elements makes XmlSerializer fail the whole read.
 */
using System;
using System.Xml.Serialization;

namespace CrmProj.Model
{
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0105
    {
        [XmlAttribute]
        public string success;                //显示成功，没有返回值则为失败     

        public string member_id;              //会员ID用于json交易的验证

        public string memeber_code;           //会员号码

        public decimal balance;

        public decimal bottom;

        public DateTime date_valid;

    }
}
