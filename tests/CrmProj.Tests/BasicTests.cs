/*
 * Checks the failure paths that need no running server: a facade built without a config, a config
 * pointing at a loopback port nobody listens on, and null requests to CrmAppUtil. Each case
 * expects a null result and a message, read from the facade's rMsg field or from CrmAppUtil's out
 * parameter.
 */
using System.Net;
using System.Net.Sockets;
using CrmProj.BLL;
using CrmProj.Common;
using CrmProj.Model;
using Xunit;

namespace CrmProj.Tests
{
    public class BasicTests
    {
        [Fact]
        public void FacadeWithoutConfigAnswersNull()
        {
            CrmOpClaUtil util = new CrmOpClaUtil();
            Assert.Null(util.GetList_JiFenBianDong("10001", "2026-01-01", "2026-12-31"));
            Assert.Equal("前置机相关参数未初始化", util.rMsg);
            // rMsg is cleared between calls so that each assertion proves the call just made set
            // the message, and not the call before it.
            util.rMsg = null;
            Assert.Null(util.GetList_JiFenDuiHuanLiShi("10001", "2026-01-01", "2026-12-31"));
            Assert.Equal("前置机相关参数未初始化", util.rMsg);
            util.rMsg = null;
            Assert.Null(util.GetList_HuiYuanXiaoFeiShangPin("10001", "2026-01-01", "2026-12-31"));
            Assert.Equal("前置机相关参数未初始化", util.rMsg);
            util.rMsg = null;
            Assert.Null(util.JiFenFanLi("10001", "10", "茶叶"));
            Assert.Equal("前置机相关参数未初始化", util.rMsg);
        }

        [Fact]
        public void NoServerGivesConnectError()
        {
            // Binding port 0 lets the system pick a free port. Stopping the listener at once
            // leaves that port closed, so connecting to it is refused.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            QZJCONFIG config = new QZJCONFIG();
            config.CRMIP = "127.0.0.1";
            config.CRMPORT = port.ToString();
            CrmOpClaUtil util = new CrmOpClaUtil(config);

            Assert.Null(util.GetList_JiFenBianDong("10001", "2026-01-01", "2026-12-31"));
            Assert.Equal(Socket_Fc.Error_Connect, util.rMsg);
            string rMsg;
            // CrmAppUtil reports the same Socket_Fc.Error_Connect text, but through its out
            // parameter instead of a field.
            Assert.Null(new CrmAppUtil(config).GetAllCrmVoucher("10001", out rMsg));
            Assert.Equal(Socket_Fc.Error_Connect, rMsg);
        }

        [Fact]
        public void NullRequestAnswersNull()
        {
            // An empty config is enough here: for a null request the asserted message is the
            // null-request text, not a connection error.
            CrmAppUtil util = new CrmAppUtil(new QZJCONFIG());
            string rMsg;
            Assert.Null(util.GetCrmApp0304(null, out rMsg));
            Assert.Equal("appObj对象为空", rMsg);
            Assert.Null(util.GetCrmAppObj(null, typeof(CrmAppResp_0101), out rMsg));
            Assert.Equal("appObj对象为空", rMsg);
        }
    }
}
