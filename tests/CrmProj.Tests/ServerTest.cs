using System;
using System.IO;
using CrmProj.BLL;
using CrmProj.Common;
using CrmProj.Stubs;
using Xunit;

// CrmOpUtil.qzjConfig is static, so tests that talk to a server must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CrmProj.Tests
{
    /// <summary>
    /// Each test gets its own stand-in server, with the data file as shipped, on a free loopback port.
    /// </summary>
    public abstract class ServerTest : IDisposable
    {
        protected readonly CrmServer server = new CrmServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crmdata.xml"));
        protected readonly QZJCONFIG config = new QZJCONFIG();
        protected string rMsg;

        protected ServerTest()
        {
            config.CRMIP = "127.0.0.1";
            config.CRMPORT = server.Start(0).ToString();
            config.CRM_BFCRM_USER = "admin";
            config.CRM_PASSWORD = "123456";
            config.CRM_LOCALTION_CODE = "01";
        }

        protected CrmAppUtil Util()
        {
            return new CrmAppUtil(config);
        }

        protected static string Today(int days = 0)
        {
            return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
        }

        public void Dispose()
        {
            server.Stop();
        }
    }
}
