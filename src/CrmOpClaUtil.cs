/*
 * Wraps CRM queries in an instance API whose error text lands in the public rMsg field instead of
 * an out parameter. Each method fills a request model from its string arguments, hands it to a new
 * CrmAppUtil built from the instance's qzjConfig, and returns the response model. qzjConfig must
 * be set, by the constructor or directly, before any call. If it is missing, each method returns
 * null with a fixed message in rMsg. Apart from qzjConfig and rMsg, nothing carries over between
 * calls.
 */
using CrmProj.Common;
using CrmProj.Model;
using CrmProj.BLL;

namespace CrmProj
{
    /// <summary>
    /// CRM 便于VBA操作的工具类
    /// </summary>
    public class CrmOpClaUtil
    {
        public QZJCONFIG qzjConfig;

        /// <summary>
        /// Overwritten by every call. It gets either the missing-config message or whatever
        /// CrmAppUtil assigns to its out parameter.
        /// </summary>
        public string rMsg;

        /// <summary>
        /// Leaves qzjConfig null, so it must be assigned before any method is called.
        /// </summary>
        public CrmOpClaUtil()
        {

        }

        public CrmOpClaUtil(QZJCONFIG qzjConfig)
        {
            this.qzjConfig = qzjConfig;
        }

        /// <summary>
        /// 积分变动明细
        /// </summary>
        /// <param name="hyid">卡号</param>
        /// <param name="kssj"></param>
        /// <param name="jssj"></param>
        /// <returns></returns>
        public CrmAppResp_0304 GetList_JiFenBianDong(string hyid, string kssj, string jssj)
        {
            CrmAppReq_0304 req = new CrmAppReq_0304();
            CrmAppReq_0304.cond cond = new CrmAppReq_0304.cond();

            #region 参数赋值
            // Checked before CrmAppUtil is created, so CrmAppUtil is never built without settings.
            if (qzjConfig == null)
            {
                rMsg = "前置机相关参数未初始化";
                return null;
            }
            CrmAppUtil apputil = new CrmAppUtil(qzjConfig);
            // kssj and jssj pass through unchanged as date1 and date2. Their format is not checked
            // here.
            cond.vip_id = hyid;
            cond.date1 = kssj;
            cond.date2 = jssj;

            req.oCond = cond;
            #endregion

            return apputil.GetCrmApp0304(req, out rMsg);
        }

        /// <summary>
        /// 积分兑换历史
        /// </summary>
        /// <param name="hyid">卡号</param>
        /// <param name="kssj"></param>
        /// <param name="jssj"></param>
        /// <returns></returns>
        public CrmAppResp_0312 GetList_JiFenDuiHuanLiShi(string hyid, string kssj, string jssj)
        {
            CrmAppReq_0312 req = new CrmAppReq_0312();
            CrmAppReq_0312.cond cond = new CrmAppReq_0312.cond();

            #region 参数赋值
            if (qzjConfig == null)
            {
                rMsg = "前置机相关参数未初始化";
                return null;
            }
            CrmAppUtil apputil = new CrmAppUtil(qzjConfig);
            cond.vip_id = hyid;
            cond.date1 = kssj;
            cond.date2 = jssj;

            req.oCond = cond;
            #endregion

            return apputil.GetCrmApp0312(req, out rMsg);
        }

        /// <summary>
        /// 会员消费商品
        /// </summary>
        /// <param name="hyid">卡号</param>
        /// <param name="kssj"></param>
        /// <param name="jssj"></param>
        /// <returns></returns>
        public CrmAppResp_0302 GetList_HuiYuanXiaoFeiShangPin(string hyid, string kssj, string jssj)
        {
            CrmAppReq_0302 req = new CrmAppReq_0302();
            CrmAppReq_0302.cond cond = new CrmAppReq_0302.cond();

            #region 参数赋值
            // Same guard as the other methods: without settings, this returns null and only rMsg
            // explains why.
            if (qzjConfig == null)
            {
                rMsg = "前置机相关参数未初始化";
                return null;
            }

            CrmAppUtil apputil = new CrmAppUtil(qzjConfig);

            cond.vip_id = hyid;
            cond.date1 = kssj;
            cond.date2 = jssj;

            req.oCond = cond;
            #endregion

            return apputil.GetCrmApp0302(req, out rMsg);
        }

        /// <summary>
        /// 积分返利
        /// </summary>
        /// <param name="hyid">卡号</param>
        /// <param name="fljf">返利积分</param>
        /// <param name="skymc">商品名称</param>
        /// <returns></returns>
        public CrmAppResp_0122 JiFenFanLi(string hyid, string fljf, string skymc)
        {
            // This request has no cond wrapper, so the three arguments go straight onto the
            // request object.
            CrmAppReq_0122 req = new CrmAppReq_0122();
            #region 参数赋值
            if (qzjConfig == null)
            {
                rMsg = "前置机相关参数未初始化";
                return null;
            }
            CrmAppUtil apputil = new CrmAppUtil(qzjConfig);
            // Rebate points are passed as text, not parsed into a number.
            req.fljf = fljf;
            req.memberid = hyid;
            req.skymc = skymc;

            #endregion

            return apputil.GetCrmApp0122(req, out rMsg);
        }


    }


}
