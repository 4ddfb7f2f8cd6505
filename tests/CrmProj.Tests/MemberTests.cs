/*
 * Runs member queries and changes against the server named by the inherited config. It calls
 * through the inherited Util() and reads failures from the inherited rMsg field, which serves as
 * the out target. The asserted values depend on the server's stored members, among them ids 10001
 * and 10002 with codes 8800001 and 8800002, and on their dated records. Tests that change data
 * read it back through a different app code, so each one checks that a write is visible to a later
 * query.
 */
using System;
using System.Collections.Generic;
using CrmProj.Model;
using Xunit;

namespace CrmProj.Tests
{
    /// <summary>
    /// The member queries and changes, through CrmOpClaUtil and CrmAppUtil as callers use them.
    /// </summary>
    public class MemberTests : ServerTest
    {
        [Fact]
        public void PointsChangesBetweenTwoDates()
        {
            CrmOpClaUtil util = new CrmOpClaUtil(config);
            // The reply carries the balance and the list of changes. Member 10001 is expected to
            // have exactly two changes in 2026: a gain of 120, then an exchange of -200, in that
            // order. The values are strings and are compared as text.
            CrmAppResp_0304 resp = util.GetList_JiFenBianDong("10001", "2026-01-01", "2026-12-31");
            Assert.Equal("1200", resp.oBalance.valid_cent);
            Assert.Equal(new[] { "120", "-200" }, Array.ConvertAll(resp.oItemList, i => i.valid_cent));
            Assert.Equal("积分兑换", resp.oItemList[1].type_name);
        }

        [Fact]
        public void GiftExchangesBetweenTwoDates()
        {
            CrmAppResp_0312 resp = new CrmOpClaUtil(config).GetList_JiFenDuiHuanLiShi("10001", "2026-01-01", "2026-12-31");
            // Assert.Single fails unless exactly one exchange falls in the range, and it hands
            // that one back for the name check.
            Assert.Equal("保温杯", Assert.Single(resp.oItem).gift_name);
        }

        [Fact]
        public void GoodsBoughtBetweenTwoDates()
        {
            CrmAppResp_0302 resp = new CrmOpClaUtil(config).GetList_HuiYuanXiaoFeiShangPin("10001", "2026-01-01", "2026-12-31");
            // The goods reply has one entry per article bought, and each entry carries its
            // bill_id, so the second good's bill can be checked.
            Assert.Equal(new[] { "大米", "酱油" }, Array.ConvertAll(resp.oItemList, i => i.prod_name));
            Assert.Equal("20260305001", resp.oItemList[1].bill_id);
        }

        [Fact]
        public void UnknownMemberReachesRMsg()
        {
            CrmOpClaUtil util = new CrmOpClaUtil(config);
            Assert.Null(util.GetList_JiFenBianDong("99999", "2026-01-01", "2026-12-31"));
            // This uses Contains rather than Equal because the server's text may carry more than
            // the fixed phrase.
            Assert.Contains("会员不存在", util.rMsg);
        }

        [Fact]
        public void SignInChecksUserAndPassword()
        {
            // Two sign-ins must give different session ids, and CURRENT_TIEM must parse to today's
            // date.
            CrmAppResp_0000 resp = Util().GetCrmApp_0000(out rMsg);
            Assert.NotEmpty(resp.SESSION_ID);
            Assert.Equal(DateTime.Today, DateTime.Parse(resp.CURRENT_TIEM).Date);
            Assert.NotEqual(resp.SESSION_ID, Util().GetCrmApp_0000(out rMsg).SESSION_ID);

            // The change to the shared config reaches the next Util() call. That sign-in therefore
            // sends the wrong password and must fail with the server's message.
            config.CRM_PASSWORD = "wrong";
            Assert.Null(Util().GetCrmApp_0000(out rMsg));
            Assert.Equal("用户名或密码错误", rMsg);
        }

        [Fact]
        public void AllVouchers()
        {
            IList<Crm_Voucher> list = Util().GetAllCrmVoucher("10001", out rMsg);
            // The reply is mapped into typed fields: Voucher_id is compared as an int, Balance as
            // a decimal and Valid_date as a DateTime. Because 20.00m equals 20m, the scale of the
            // amount sent does not matter.
            Assert.Equal(2, list.Count);
            Assert.Equal(501, list[0].Voucher_id);
            Assert.Equal(20.00m, list[0].Balance);
            Assert.Equal(new DateTime(2030, 6, 30), list[0].Valid_date);
            Assert.Equal("生日券", list[1].Voucher_name);
        }

        [Fact]
        public void PromotionsBetweenTwoDates()
        {
            CrmAppReq_0342 req = new CrmAppReq_0342();
            req.oCond = new CrmAppReq_0342.cond();
            req.oCond.vip_id = "10001";
            // 0342 takes its dates as DateTime, unlike 0301 below, which takes strings.
            req.oCond.date1 = new DateTime(2026, 1, 1);
            req.oCond.date2 = new DateTime(2026, 12, 31);
            CrmAppResp_0342 resp = Util().GetCrmApp0342(req, out rMsg);
            // Only one promotion of member 10001 is expected to overlap 2026.
            Assert.Equal("春季双倍积分", Assert.Single(resp.oItemList).gzmc);
        }

        [Fact]
        public void SalesBetweenTwoDates()
        {
            CrmAppReq_0301 req = new CrmAppReq_0301();
            req.oCond = new CrmAppReq_0301.cond();
            // Here vip_id carries the member code 8800001 rather than a numeric id, and the server
            // is expected to resolve it all the same.
            req.oCond.vip_id = "8800001";
            req.oCond.date1 = "2025-01-01";
            req.oCond.date2 = "2025-12-31";
            CrmAppResp_0301 resp = Util().GetCrmApp0301(req, out rMsg);
            Assert.Equal("20251120001", Assert.Single(resp.oItemList).bill_id);
            // sale_m is compared as a string, so the reply must give "80", not for example
            // "80.00".
            Assert.Equal("80", resp.oItemList[0].sale_m);
        }

        [Fact]
        public void Assets()
        {
            CrmAppReq_0305 req = new CrmAppReq_0305();
            req.oCond = new CrmAppReq_0305.cond();
            req.oCond.vip_id = "10002";
            CrmAppResp_0305 resp = Util().GetCrmApp0305(req, out rMsg);
            Assert.Equal("新会员券", Assert.Single(resp.itemArr).voucher_name);
            // Here balance is the raw string "10.00", unlike Crm_Voucher.Balance in AllVouchers,
            // which is a decimal.
            Assert.Equal("10.00", resp.itemArr[0].balance);
        }

        private CrmAppResp_0320 Profile(string vip)
        {
            CrmAppReq_0320 req = new CrmAppReq_0320();
            req.oCond = new CrmAppReq_0320.cond();
            req.oCond.vip_id = vip;
            return Util().GetCrmApp0320(req, out rMsg);
        }

        [Fact]
        public void ProfileChangeShowsInProfile()
        {
            // Reading the mobile first proves that the later value comes from the update, not from
            // the stored data.
            Assert.Equal("13800000001", Profile("10001").oVip_info.mobile);
            CrmAppReq_0321 req = new CrmAppReq_0321();
            req.oVip_info = new CrmAppReq_0321.vip_info();
            req.oVip_info.vip_id = "10001";
            req.oVip_info.mobile = "13811112222";
            req.oVip_info.address = "北京市海淀区中关村3号";
            Assert.Equal("Y", Util().GetCrmApp0321(req, out rMsg).success);

            CrmAppResp_0320.vip_info info = Profile("10001").oVip_info;
            Assert.Equal("13811112222", info.mobile);
            Assert.Equal("北京市海淀区中关村3号", info.address);
            // sex_type was not sent, so finding it unchanged shows that the update overwrites only
            // the fields given.
            Assert.Equal("男", info.sex_type);
        }

        [Fact]
        public void PasswordChangeNeedsTheOldOne()
        {
            CrmAppReq_0322 req = new CrmAppReq_0322();
            req.oVip = new CrmAppReq_0322.vip();
            req.oVip.vip_id = "10001";
            req.oVip.old_password = "111111";
            req.oVip.new_password = "654321";
            Assert.NotNull(Util().GetCrmApp0322(req, out rMsg));

            // The same request must now fail: the password is 654321, so old_password 111111 no
            // longer matches.
            Assert.Null(Util().GetCrmApp0322(req, out rMsg));
            Assert.Equal("原密码错误", rMsg);
        }

        /// <summary>
        /// Builds a 0344 lookup from any of code, name and id-card number. A null leaves that
        /// criterion unused, which FindMember relies on.
        /// </summary>
        private CrmAppResp_0344 Find(string code, string name, string zjhm)
        {
            CrmAppReq_0344 req = new CrmAppReq_0344();
            req.oVip = new CrmAppReq_0344.vip();
            req.oVip.code = code;
            req.oVip.name = name;
            req.oVip.zjhm = zjhm;
            return Util().GetCrmApp0344(req, out rMsg);
        }

        [Fact]
        public void NewMemberIsFound()
        {
            CrmAppReq_0324 req = new CrmAppReq_0324();
            req.oVipInfo = new CrmAppReq_0324.vip_info();
            req.oVipInfo.hy_name = "王五";
            req.oVipInfo.hyktype = "01";
            req.oVipInfo.mobile = "13700000003";
            req.oVipInfo.password = "333333";
            CrmAppResp_0324 resp = Util().GetCrmApp0324(req, out rMsg);
            // The new member is expected to get id 10003. The code returned with it is then used
            // to look the member up.
            Assert.Equal("10003", resp.Id);

            CrmAppResp_0344 found = Find(resp.Code, null, null);
            Assert.Equal("王五", found.oVip_info.name);
            // The lookup reply names the mobile sjhm, so the mobile sent at creation comes back
            // under that name.
            Assert.Equal("13700000003", found.oVip_info.sjhm);
        }

        [Fact]
        public void Balance()
        {
            // The four point totals are compared as strings. The valid points match the 1200 that
            // PointsChangesBetweenTwoDates sees in its balance.
            CrmBalance balance = Util().GetCrmBalance("10001", "01", out rMsg);
            Assert.Equal("1200", balance.Valid_Cent);
            Assert.Equal("800", balance.Year_Cent);
            Assert.Equal("300", balance.Stage_Cent);
            Assert.Equal("5600", balance.Total_Cent);
        }

        [Fact]
        public void FindMember()
        {
            Assert.Equal("10002", Find(null, null, "310101199002020022").oVip_info.id);
            Assert.Equal("银卡", Find(null, "李四", null).oVip_info.type_name);
            // Every criterion given must match. Code 8800001 together with name 李四 finds nobody,
            // so the call returns null with "会员不存在" in rMsg.
            Assert.Null(Find("8800001", "李四", null));
            Assert.Equal("会员不存在", rMsg);
        }

        [Fact]
        public void ContactChangeShowsWhenFound()
        {
            CrmAppReq_0345 req = new CrmAppReq_0345();
            req.oVip_info = new CrmAppReq_0345.vip_info();
            req.oVip_info.vip_id = "10002";
            req.oVip_info.e_mail = "li.si@example.com";
            // csrq is written through 0345 and read back from 0344 under the same name. sjhm was
            // not sent and keeps its stored value.
            req.oVip_info.csrq = "1990-03-03";
            Assert.NotNull(Util().GetCrmApp0345(req, out rMsg));

            // Looking up code 8800002 returns the data just written for id 10002, so that code and
            // that id refer to the same member.
            CrmAppResp_0344.vip_info info = Find("8800002", null, null).oVip_info;
            Assert.Equal("li.si@example.com", info.e_mail);
            Assert.Equal("1990-03-03", info.csrq);
            Assert.Equal("13900000002", info.sjhm);
        }
    }
}
