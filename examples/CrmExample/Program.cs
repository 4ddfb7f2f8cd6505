/*
 * Command-line sample of the CRM facade. It points a config at the host and port given as the
 * first two arguments, then asks for one member's point changes, gift exchanges and bought goods
 * between two dates, and prints each list. Each query returns null on failure, and the facade's
 * rMsg is then printed in place of the results.
 */
using System;
using CrmProj;
using CrmProj.Common;
using CrmProj.Model;

namespace CrmProj.Example
{
    /// <summary>
    /// Does what a macro does: CrmExample HOST PORT MEMBER DATE1 DATE2
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Expects five arguments in order: host, port, member, start date, end date. The port
        /// stays a string because config.CRMPORT is assigned one.
        /// </summary>
        public static void Main(string[] args)
        {
            QZJCONFIG config = new QZJCONFIG();
            config.CRMIP = args[0];
            config.CRMPORT = args[1];
            CrmOpClaUtil util = new CrmOpClaUtil(config);

            CrmAppResp_0304 changes = util.GetList_JiFenBianDong(args[2], args[3], args[4]);
            // On success the header line shows the available points from the reply's balance,
            // ahead of the list of changes.
            Console.WriteLine("积分变动: " + (changes == null ? util.rMsg : "可用积分 " + changes.oBalance.valid_cent));
            if (changes != null && changes.oItemList != null)
            {
                foreach (CrmAppResp_0304.item item in changes.oItemList)
                {
                    Console.WriteLine("  " + item.time_proc + " " + item.type_name + " " + item.valid_cent);
                }
            }

            CrmAppResp_0312 gifts = util.GetList_JiFenDuiHuanLiShi(args[2], args[3], args[4]);
            Console.WriteLine("积分兑换: " + (gifts == null ? util.rMsg : ""));
            if (gifts != null && gifts.oItem != null)
            {
                foreach (CrmAppResp_0312.item item in gifts.oItem)
                {
                    Console.WriteLine("  " + item.time_proc + " " + item.gift_name + " " + item.dec_cent);
                }
            }

            CrmAppResp_0302 goods = util.GetList_HuiYuanXiaoFeiShangPin(args[2], args[3], args[4]);
            Console.WriteLine("消费商品: " + (goods == null ? util.rMsg : ""));
            // A reply can come back without an item list, so the loop has its own guard as well as
            // the null check on the reply itself.
            if (goods != null && goods.oItemList != null)
            {
                foreach (CrmAppResp_0302.item item in goods.oItemList)
                {
                    Console.WriteLine("  " + item.time_shopping + " " + item.prod_name + " x" + item.sale_num + " " + item.sale_m);
                }
            }
        }
    }
}
