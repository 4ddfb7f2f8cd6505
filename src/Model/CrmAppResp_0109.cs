/*
 * Response model for app 0109, giving the success attribute, the prior status text and a list of
 * articles.
 */
using System.Xml.Serialization;

namespace CrmProj.Model
{
    /// <summary>
    /// 交易状态修改
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0109
    {
        [XmlAttribute]
        public string success;

        public string status_before_perform;            //Step为2的时候返回前一个step的时候的状态，Step1的时候返回disable（服务器上没有值），Step3的时候返回‘waiting、disable、process三个状态之一

        /// <summary>
        /// A plain XmlArray takes the field name, so the wrapper element is article and each entry
        /// inside it is also an article element.
        /// </summary>
        [XmlArray]
        public article[] article;                  //Step1的时候返回目前有效的优惠券

    }
}
