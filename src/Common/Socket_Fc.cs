/*
 * Wraps one TCP socket for a length-framed text exchange with the CRM server. A caller connects
 * with one of the Socket_Connet overloads, then calls Socket_Send, then Socket_Receive, and reads
 * the parts through the getters. Socket_Close drops the socket, so an instance serves a single
 * connection. An outgoing frame is a fixed tag, an eight-digit byte count, the body and an
 * eight-character trailer. An incoming frame starts with an 18-character header that gives the
 * trailer and body sizes, and Receive reads exactly that many bytes, recording failure in
 * Flag_Receive.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace CrmProj.Common
{
    public class Socket_Fc
    {
        public const string Error_Connect = "服务器连接失败!";
        public const string Error_Send = "发送数据失败!";
        public const string Error_Recieve = "接收数据失败!";

        /// <summary>
        /// Header, body and trailer of the last reply, as decoded text. They stay empty until
        /// IsReceived and Socket_Receive fill them.
        /// </summary>
        private String Receive_Top = "";
        private String Receive_Xml = "";
        private String Receive_Check = "";
        /// <summary>
        /// Trailer and body lengths in bytes, parsed from the header by IsReceived.
        /// </summary>
        private Int32 Check_Size, Xml_Size;

        /// <summary>
        /// Created with the instance. Socket_Close sets it to null, so after closing, a
        /// Socket_Connet call hits a null reference inside its try and returns false.
        /// </summary>
        private Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        /// <summary>
        /// True after the last Receive met a closed connection or a socket error. Receive resets it
        /// on entry.
        /// </summary>
        private bool Flag_Receive = false;

        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="HostName">主机名</param>
        /// <param name="Port">端口</param>
        /// <returns></returns>
        public bool Socket_Connet(String HostName, Int32 Port)
        {
            // Any exception from Connect, such as an unresolvable host name or a refused
            // connection, becomes false. The other two overloads behave the same.
            try
            {
                socket.Connect(HostName, Port);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="Ip">主机IP</param>
        /// <param name="Port">端口</param>
        /// <returns></returns>
        public bool Socket_Connet(IPAddress Ip, Int32 Port)
        {
            try
            {
                socket.Connect(Ip, Port);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="HostEP">主机IP和端口</param>
        /// <returns></returns>
        public bool Socket_Connet(IPEndPoint HostEP)
        {
            try
            {
                socket.Connect(HostEP);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <returns></returns>
        public bool Socket_Close()
        {
            try
            {
                socket.Shutdown(SocketShutdown.Both);
                socket.Close();
                GC.Collect();
                // From here the instance holds no socket. A further Socket_Close throws on the
                // null inside the try and returns false.
                socket = null;
                return true;
            }
            catch (Exception)
            {
                // Shutdown throws on a socket that never connected or was reset; Close still
                // releases it.
                if (socket != null)
                {
                    socket.Close();
                }
                return false;
            }
        }
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="SendConnect">字符串参数</param>
        /// <returns></returns>
        public bool Socket_Send(string SendConnect)
        {
            try
            {
                // The length counts bytes in Encoding.Default, the same encoding the frame is sent
                // in, so a character that encodes to two bytes counts as two. For example, the
                // 4-byte body <a/> gives the prefix BFCRMXML0800000004.
                string strXmlSize = System.Text.Encoding.Default.GetBytes(SendConnect).Length.ToString();
                // The 08 after the tag is the trailer length and matches the eight characters
                // appended after the body. PadLeft does not cut a count longer than eight digits,
                // so such a header would be longer than 18 characters.
                string strSendXml = "BFCRMXML08" + strXmlSize.PadLeft(8, '0') + SendConnect + "12345678";
                // Checked after the frame is built but before anything is sent, so an empty body
                // sends nothing and returns false. A null body makes GetBytes throw, which also
                // ends in false.
                if (SendConnect == "")
                {
                    return false;
                }
                byte[] sent_data = System.Text.Encoding.Default.GetBytes(strSendXml);
                socket.Send(sent_data, sent_data.Length, SocketFlags.None);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 是否成功接收数据
        /// </summary>
        /// <returns>成功返回真,失败反之</returns>
        public bool IsReceived()
        {
            // The 18 bytes are an 8-character tag, a 2-digit trailer size and an 8-digit body
            // size. For example, BFCRMXML0800000120 gives Check_Size 8 and Xml_Size 120.
            Receive_Top = this.Receive(18);
            if (Flag_Receive)//判断接收是否出错
            {
                return false;
            }
            // Non-digit size fields make Convert.ToInt32 throw, and nothing here or in
            // Socket_Receive catches it.
            if (Receive_Top.Substring(0, 8) == "BFCRMXML")
            {
                Check_Size = Convert.ToInt32(Receive_Top.Substring(8, 2));
                Xml_Size = Convert.ToInt32(Receive_Top.Substring(10, 8));
                return true;
            }
            return false;
        }
        /// <summary>
        /// 接收(内部Private函数,请不要调用)
        /// </summary>
        /// <param name="target_size">接收字符串长度</param>
        /// <returns></returns>
        private string Receive(Int32 target_size)
        {
            Flag_Receive = false;//判断接收是否出错
            // Bytes is a scratch buffer for each socket.Receive call. received_data collects the
            // chunks in order, and Receidx is its next free slot.
            Byte[] received_data = new Byte[target_size];
            byte[] Bytes = new byte[target_size];
            Int32 Received_Length = 0;
            Int32 Received_All_Length = 0;
            Int32 i = 0;
            Int32 Receidx = 0;
            // A target_size of zero skips the loop and returns an empty string.
            while (Received_All_Length < target_size)
            {
                try
                {
                    // Asks only for the bytes still missing, so a read never runs past this part
                    // of the frame into the next one.
                    Received_Length = socket.Receive(Bytes, target_size - Received_All_Length, SocketFlags.None);
                    // Zero bytes means the peer closed the connection. The loop stops, and the
                    // returned text still spans target_size bytes, with zero bytes in the unfilled
                    // tail.
                    if (Received_Length == 0)
                    {
                        Flag_Receive = true;//连接已关闭
                        break;
                    }
                    Received_All_Length += Received_Length;
                    i = 0;
                    while (i < Received_Length)
                    {
                        received_data[Receidx] = Bytes[i];
                        Receidx++;
                        i++;
                    }
                }
                catch (Exception ex)
                {
                    // Socket errors set the flag but are rethrown, so callers see an exception
                    // rather than a false return.
                    Flag_Receive = true;//判断接收是否出错
                    throw (ex);
                }
            }
            return System.Text.Encoding.Default.GetString(received_data, 0, target_size);
        }
        /// <summary>
        /// 接收数据
        /// </summary>
        /// <returns>成功返回真,失败反之</returns>
        public bool Socket_Receive()
        {

            if (IsReceived())
            {
                // Body first, then trailer, in the order they follow the header. A body size of
                // zero gives an empty Receive_Xml.
                Receive_Xml = Receive(Xml_Size);
                if (Flag_Receive)//判断接收是否出错
                {
                    return false;
                }
                Receive_Check = Receive(Check_Size);
                if (Flag_Receive)//判断接收是否出错
                {
                    return false;
                }
                return true;
            }
            // Only a header that passes IsReceived leads to reading the body and the trailer; a
            // closed connection or a wrong tag is a failed receive.
            return false;
        }
        /// <summary>
        /// 返回全部收到的信息
        /// </summary>
        /// <returns>返回一字符串</returns>
        public String Get_Receive_Str()
        {
            // Rebuilds the whole reply as text, header first.
            return (Receive_Top + Receive_Xml + Receive_Check);
        }
        /// <summary>
        /// 返回顶部收到的信息(长度信息)
        /// </summary>
        /// <returns>返回一字符串</returns>
        public String Get_Receive_Top()
        {
            return Receive_Top;
        }
        /// <summary>
        /// 返回XML收到的信息
        /// </summary>
        /// <returns> 返回一字符串</returns>
        public String Get_Receive_Xml()
        {
            return Receive_Xml;
        }
        /// <summary>
        /// 返回校验收到的信息
        /// </summary>
        /// <returns> 返回一字符串</returns>
        public String Get_Receive_Check()
        {
            return Receive_Check;
        }

    }

}
