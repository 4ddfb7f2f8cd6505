/*
 * Holds the front-end server settings as plain public strings. CrmOpUtil reads CRMIP and CRMPORT
 * from it, and CRMPORT must parse as an integer there.
 */
namespace CrmProj.Common
{
    /// <summary>
    /// 系统配置差数.
    /// 前置机服务器相关参数
    /// </summary>
    public class QZJCONFIG
    {
        public string CRMIP;
        public string CRMPORT;
        public string CRMPOSTYPE;
        public string CRMPOSNO;
        public string CRMSHDM;
        public string CRMMDDM;
        public string CRM_LOCALTION_CODE;
        public string CRMHYKTYPE;
        public string B2CVIPTYPE;
        public string CRM_BFCRM_USER;
        public string CRM_PASSWORD;
    }

}
