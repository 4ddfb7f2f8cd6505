/*
 * Sends one request string to the CRM server over a new TCP connection and returns the XML body of
 * the reply. Host and port come from the static qzjConfig, which must be set first. Socket_Fc
 * handles the steps in order: connect, framed send, framed receive, close. A failure at any step
 * leaves the result empty and sets rMsg to that step's Socket_Fc error text.
 */
using System;
using CrmProj;
using CrmProj.Common;
using CrmProj.Model;


using System.Net.Sockets;


namespace CrmProj.Common
{
    /// <summary>
    /// CRM 通信的工具类,主要指push,rec数据
    /// </summary>
    public class CrmOpUtil
    {
        public static QZJCONFIG qzjConfig
        {
            get { return _qzjConfig;  }
            set{ _qzjConfig=value; }
        }

        /// <summary>
        /// Static, so one setting serves every caller in the process. A null value makes RecCrmStr
        /// throw when it reads CRMIP.
        /// </summary>
        private static QZJCONFIG _qzjConfig;

        /// <summary>
        /// 共用函数
        /// </summary>
        /// <param name="sendstr">传给服务器的字符串</param>
        /// <param name="rMsg">错误信息</param>
        /// <returns></returns>
        public static string RecCrmStr(string sendstr, out string rMsg)
        {
            string strXmlData = "";
            rMsg = "";

            Socket_Fc sockClient = new Socket_Fc();
            // CRMPORT is parsed here, outside any try, so a non-numeric value throws out of this
            // method instead of setting rMsg.
            if (sockClient.Socket_Connet(qzjConfig.CRMIP, Convert.ToInt32(qzjConfig.CRMPORT)))
            {
                if (sockClient.Socket_Send(sendstr))
                {
                    if (sockClient.Socket_Receive())
                    {
                        // Closing before reading the body is fine, because Get_Receive_Xml returns
                        // text that Socket_Receive already stored.
                        sockClient.Socket_Close();
                        strXmlData = sockClient.Get_Receive_Xml();
                    }
                    else
                    {
                        rMsg = Socket_Fc.Error_Recieve;
                    }
                }
                else
                {
                    rMsg = Socket_Fc.Error_Send;
                }
            }
            else
            {
                rMsg = Socket_Fc.Error_Connect;
            }

            // Runs on every path, so a failed connect or send also releases the socket.
            sockClient.Socket_Close();

            // Empty on any failure. An empty result with an empty rMsg means the server sent an
            // empty body.
            return strXmlData;
        }

    }
}
