/*
 * Drives the client classes CrmOpClaUtil, CrmAppUtil and CrmOpUtil against the local server that
 * ServerTest starts, covering card reads, member checks, point rebates, vouchers, a sale opened
 * with 0103 and paid with 0104, refunds, gifted points, rebate records and the raw framed
 * exchange. Most tests change server data and then read it back through a separate query, often
 * today's point changes from Changes, so both the reply and the stored effect are checked.
 * Refusals show as a null or false result, with the reason in the inherited rMsg field, which
 * every call assigns through its out parameter.
 */
using System;
using System.Net;
using System.Net.Sockets;
using CrmProj.BLL;
using CrmProj.Common;
using CrmProj.Model;
using Xunit;

namespace CrmProj.Tests
{
    /// <summary>
    /// The sale at the till, points, rebates and the framed exchange itself.
    /// </summary>
    public class SaleTests : ServerTest
    {
        /// <summary>
        /// Asks for point changes from today to today, so only entries made by the running test are
        /// listed; the base balances come from the data file the server loads.
        /// </summary>
        private CrmAppResp_0304 Changes(string vip)
        {
            return new CrmOpClaUtil(config).GetList_JiFenBianDong(vip, Today(), Today());
        }

        [Fact]
        public void RebateThroughFacade()
        {
            CrmOpClaUtil util = new CrmOpClaUtil(config);
            // Redeeming 300 points yields 3.00, and RebateApp0123 turns 1000 points into 10.00, so
            // both tests expect 100 points per unit of money.
            CrmAppResp_0122 resp = util.JiFenFanLi("10001", "300", "茶叶");
            Assert.Equal("300", resp.jf_used);
            Assert.Equal("3.00", resp.flje);

            CrmAppResp_0304 changes = Changes("10001");
            // Member 10001 has 1200 valid points in the data file, as the refund test confirms, so
            // 1200 - 300 leaves 900.
            Assert.Equal("900", changes.oBalance.valid_cent);
            Assert.Equal("-300", Assert.Single(changes.oItemList).valid_cent);
            CrmAppReq_0346 req = new CrmAppReq_0346();
            req.cond.vip_id = "10001";
            req.cond.date1 = Today();
            req.cond.date2 = Today();
            // The record that 0346 lists for today must carry the same jlbh that the rebate reply
            // returned.
            Assert.Equal(resp.jlbh, Assert.Single(Util().GetCrmApp0346(req, out rMsg).itemArr).jlbh);
        }

        [Fact]
        public void RebateWithTooFewPointsIsRefused()
        {
            CrmOpClaUtil util = new CrmOpClaUtil(config);
            // Member 10002 holds 50 points, fewer than the 100 asked for, so the call yields null
            // and the balance is left unchanged.
            Assert.Null(util.JiFenFanLi("10002", "100", "茶叶"));
            Assert.Contains("积分不足", util.rMsg);
            Assert.Equal("50", Changes("10002").oBalance.valid_cent);
        }

        [Fact]
        public void RebateApp0123()
        {
            CrmAppReq_0123 req = new CrmAppReq_0123();
            // 8800001 is a card code, not a member id; the balance check reads member 10001,
            // leaving 1200 - 1000 = 200.
            req.memberid = "8800001";
            req.fljf = "1000";
            CrmAppResp_0123 resp = Util().GetCrmApp0123(req, out rMsg);
            Assert.Equal("10.00", resp.flje);
            Assert.Equal("200", Util().GetCrmBalance("10001", "01", out rMsg).Valid_Cent);
        }

        [Fact]
        public void CardReadAndMemberCheck()
        {
            CrmAppReq_0101 read = new CrmAppReq_0101();
            read.track_data = "8800002=2912";
            // The card number comes before the '=' in the track data, and the server resolves card
            // 8800002 to member 10002.
            CrmAppResp_0101 card = (CrmAppResp_0101)Util().GetCrmAppObj(read, typeof(CrmAppResp_0101), out rMsg);
            Assert.Equal("10002", card.oMember.id);
            Assert.Equal("李四", card.oMember.name);

            CrmAppReq_0105 check = new CrmAppReq_0105();
            check.memeber_code = "8800001";
            check.member_password = "111111";
            CrmAppResp_0105 member = (CrmAppResp_0105)Util().GetCrmAppObj(check, typeof(CrmAppResp_0105), out rMsg);
            Assert.Equal(350.5m, member.balance);
            Assert.Equal(new DateTime(2028, 12, 31), member.date_valid);

            check.member_password = "000000";
            // A wrong password yields a null object rather than a reply with a failure flag, and
            // the reason is left in rMsg.
            Assert.Null(Util().GetCrmAppObj(check, typeof(CrmAppResp_0105), out rMsg));
            Assert.Equal("会员密码错误", rMsg);
        }

        /// <summary>
        /// Spends voucher 501 of member 10001 for the given amount in one cart line, returning null
        /// when the server refuses.
        /// </summary>
        private CrmAppResp_0106 UseVoucher(decimal amount)
        {
            CrmAppReq_0106 req = new CrmAppReq_0106();
            voucher v = new voucher();
            v.id = "501";
            v.amount = amount;
            req.cart = new[] { new card() };
            req.cart[0].member_id = "10001";
            req.cart[0].voucherList = new[] { v };
            return (CrmAppResp_0106)Util().GetCrmAppObj(req, typeof(CrmAppResp_0106), out rMsg);
        }

        [Fact]
        public void VouchersUsedOnASale()
        {
            Assert.NotEmpty(UseVoucher(15m).server_transaction_id);
            // Voucher 501 starts with a balance of 20, as VouchersUsableOnASale shows, so 20 - 15
            // leaves 5 and a second spend of 15 is refused.
            Assert.Equal(5m, Util().GetAllCrmVoucher("10001", out rMsg)[0].Balance);
            Assert.Null(UseVoucher(15m));
            Assert.Contains("余额不足", rMsg);
        }

        /// <summary>
        /// Opens a bill with one article, two units of code 6902 for 88.8, and returns the server's
        /// bill id, which PaySale needs next.
        /// </summary>
        private string StartSale(string member)
        {
            CrmAppReq_0103 req = new CrmAppReq_0103();
            req.member_id = member;
            req.oBill.id = "P02";
            article a = new article();
            a.inx = 1;
            a.code = "6902";
            a.quantity = 2;
            a.amount = 88.8m;
            req.oBill.articles = new[] { a };
            return Util().GetCrmApp0103(req, out rMsg).server_bill_id;
        }

        /// <summary>
        /// Pays the whole 88.8 with a single payment line of type 1.
        /// </summary>
        private CrmAppResp_0104 PaySale(string bill)
        {
            CrmAppReq_0104 req = new CrmAppReq_0104();
            req.server_bill_id = bill;
            pay p = new pay();
            p.inx = 1;
            p.type = 1;
            p.amount = 88.8m;
            req.payList = new[] { p };
            return Util().GetCrmApp0104(req, out rMsg);
        }

        [Fact]
        public void WholeSaleShowsInQueries()
        {
            string bill = StartSale("10001");
            CrmAppResp_0104 paid = PaySale(bill);
            // The server credits 88 points for the 88.8 sale, and 1200 + 88 gives the 1288 total.
            Assert.Equal("88", paid.cent_gain);
            Assert.Equal("1288", paid.total_cent_valid);

            CrmAppResp_0304 changes = Changes("10001");
            Assert.Equal("88", Assert.Single(changes.oItemList).valid_cent);
            Assert.Equal("5688", changes.oBalance.total_cent);
            CrmAppResp_0302 goods = new CrmOpClaUtil(config).GetList_HuiYuanXiaoFeiShangPin("10001", Today(), Today());
            Assert.Equal(bill, Assert.Single(goods.oItemList).bill_id);
            Assert.Equal("6902", goods.oItemList[0].prod_code);

            // Paying the same bill twice is refused because the bill has already left the state
            // that accepts payment.
            Assert.Null(PaySale(bill));
            Assert.Contains("状态不符", rMsg);
        }

        [Fact]
        public void VouchersUsableOnASale()
        {
            CrmAppReq_0107 req = new CrmAppReq_0107();
            // The sale is opened with a card code, and 0107 reports the member id it maps to.
            req.server_bill_id = StartSale("8800001");
            CrmAppResp_0107 resp = Util().GetCrmApp0107(req, out rMsg);
            Assert.Equal("10001", resp.member_id);
            Assert.Equal("501", Assert.Single(resp.voucherList).id);
            Assert.Equal(20m, resp.voucherList[0].balance);
            Assert.Equal("1", resp.payable_self_member);
        }

        [Fact]
        public void RefundTakesPointsBack()
        {
            string bill = StartSale("10001");
            PaySale(bill);
            CrmAppReq_0108 req = new CrmAppReq_0108();
            req.type = "J";
            req.server_bill_id = bill;
            Assert.NotEmpty(Util().GetCrmApp0108(req, out rMsg).server_transaction_id);
            // The refund removes the 88 points the sale earned, so 1288 - 88 returns the balance
            // to 1200; a second refund of the same bill yields null.
            Assert.Equal("1200", Util().GetCrmBalance("10001", "01", out rMsg).Valid_Cent);
            Assert.Null(Util().GetCrmApp0108(req, out rMsg));
        }

        [Fact]
        public void StatusStepsAnswerTheStatusBefore()
        {
            CrmAppReq_0109 req = new CrmAppReq_0109();
            req.server_transaction_id = "T1";
            req.step = "1";
            // Each step reports the status the transaction had before that step, so step 2 sees
            // what step 1 left and step 3 sees what step 2 left.
            Assert.Equal("disable", Util().GetCrmApp0109(req, out rMsg).status_before_perform);
            req.step = "2";
            Assert.Equal("waiting", Util().GetCrmApp0109(req, out rMsg).status_before_perform);
            req.step = "3";
            Assert.Equal("process", Util().GetCrmApp0109(req, out rMsg).status_before_perform);
        }

        /// <summary>
        /// Gives the tests a way to call GetCrmApp0323 through a class derived from CrmAppUtil.
        /// </summary>
        private class GiftUtil : CrmAppUtil
        {
            public GiftUtil(QZJCONFIG config) : base(config)
            {
            }

            public bool Gift(string vip, string jf, string bz, out string rMsg)
            {
                return GetCrmApp0323(vip, jf, bz, out rMsg);
            }
        }

        [Fact]
        public void GiftPointsFromSubclass()
        {
            Assert.True(new GiftUtil(config).Gift("10002", "30", "生日赠分", out rMsg));
            CrmAppResp_0304 changes = Changes("10002");
            // The gift adds 30 to the 50 points of member 10002, and its remark appears as the
            // type name of the change.
            Assert.Equal("80", changes.oBalance.valid_cent);
            Assert.Equal("生日赠分", Assert.Single(changes.oItemList).type_name);

            // A remark typed by staff reaches the server as written.
            Assert.True(new GiftUtil(config).Gift("10002", "5", "店长\"补\"<赠>&", out rMsg));
            // This is the second change of the day, so it sits at index 1 after the birthday gift.
            Assert.Equal("店长\"补\"<赠>&", Changes("10002").oItemList[1].type_name);

            // Once the server is stopped, the gift fails at connect time rather than returning a
            // refusal from the server.
            server.Stop();
            Assert.False(new GiftUtil(config).Gift("10002", "30", "生日赠分", out rMsg));
            Assert.Equal(Socket_Fc.Error_Connect, rMsg);
        }

        [Fact]
        public void RefusalOfBalanceAndGiftReachesRMsg()
        {
            // Refusals for an unknown member carry the server's text, member id included, for both
            // the balance query and the gift.
            Assert.Null(Util().GetCrmBalance("77777", "01", out rMsg));
            Assert.Equal("会员不存在: 77777", rMsg);
            Assert.False(new GiftUtil(config).Gift("55555", "12", "生日赠分", out rMsg));
            Assert.Equal("会员不存在: 55555", rMsg);
        }

        [Fact]
        public void RebateRecordsBetweenTwoDates()
        {
            CrmAppReq_0346 req = new CrmAppReq_0346();
            req.cond.vip_id = "10001";
            req.cond.date1 = "2026-04-01";
            req.cond.date2 = "2026-04-30";
            // Fixed dates pick out record F900 from the data file, not a record made by the test.
            CardItem item = Assert.Single(Util().GetCrmApp0346(req, out rMsg).itemArr);
            Assert.Equal("F900", item.jlbh);
            Assert.Equal("5.00", item.flje);
        }

        [Fact]
        public void ConfirmRebateRecordMustMatch()
        {
            CrmAppReq_0347 req = new CrmAppReq_0347();
            req.oVip_info = new CrmAppReq_0347.vip_info();
            req.oVip_info.vip_id = "10001";
            req.oVip_info.jlbh = "F900";
            // 500 points for 5 matches F900, whose amount the previous test reads as 5.00, so the
            // 100-to-1 rate holds here too.
            req.oVip_info.flje = "5";
            req.oVip_info.cljf = "500";
            Assert.Equal("Y", Util().GetCrmApp0347(req, out rMsg).success);
            req.oVip_info.jlbh = "F901";
            // Changing only the record id makes the server refuse, so the record id, member and
            // amounts are checked together.
            Assert.Null(Util().GetCrmApp0347(req, out rMsg));
            Assert.Equal("返利记录不符", rMsg);
        }

        [Fact]
        public void FramedExchangeAndItsErrors()
        {
            // RecCrmStr reads its settings from this static field, which is why the assembly turns
            // off parallel test runs.
            CrmOpUtil.qzjConfig = config;
            string reply = CrmOpUtil.RecCrmStr("<bfcrm_req app=\"0320\"><cond vip_id=\"10002\"/></bfcrm_req>", out rMsg);
            Assert.StartsWith("<bfcrm_resp success=\"Y\"><vip_info", reply);
            Assert.Contains("上海市黄浦区南京路2号", reply);
            Assert.Equal("", rMsg);

            // An empty request makes the send fail, so nothing reaches the server and an empty
            // string comes back.
            Assert.Equal("", CrmOpUtil.RecCrmStr("", out rMsg));
            Assert.Equal(Socket_Fc.Error_Send, rMsg);

            // A peer that reads the request and closes without a reply.
            TcpListener mute = new TcpListener(IPAddress.Loopback, 0);
            mute.Start();
            config.CRMPORT = ((IPEndPoint)mute.LocalEndpoint).Port.ToString();
            // The accept runs asynchronously, so the peer is ready while RecCrmStr blocks on the
            // test thread; it reads one chunk of up to 4096 bytes and disposes the client, closing
            // the connection without a reply.
            mute.BeginAcceptTcpClient(ar =>
            {
                using (TcpClient c = mute.EndAcceptTcpClient(ar))
                {
                    c.GetStream().Read(new byte[4096], 0, 4096);
                }
            }, null);
            // The send succeeds, but the closed connection makes the receive fail, so the error
            // reported is the receive one.
            Assert.Equal("", CrmOpUtil.RecCrmStr("<bfcrm_req app=\"0320\"/>", out rMsg));
            Assert.Equal(Socket_Fc.Error_Recieve, rMsg);
            mute.Stop();
        }
    }
}
