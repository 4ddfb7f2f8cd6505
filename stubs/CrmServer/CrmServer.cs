// Stand-in for the CRM front-end server, which can't be had here. A small working replacement,
// written from the callers in src/: it listens on 127.0.0.1, speaks the framing of Socket_Fc, keeps
// members, points, sales, vouchers and rebates in memory from crmdata.xml beside it, and computes
// each reply from the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace CrmProj.Stubs
{
    /// <summary>
    /// Stand-in CRM server: one framed request per connection, answered under bfcrm_resp.
    /// </summary>
    public class CrmServer
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly XmlDocument data = new XmlDocument();
        private readonly Dictionary<string, string> status = new Dictionary<string, string>();
        private TcpListener listener;
        private int seq = 1000;

        public CrmServer(string dataFile)
        {
            data.Load(dataFile);
        }

        /// <summary>
        /// Listens on 127.0.0.1; port 0 takes a free one. Returns the port.
        /// </summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        public static void Main(string[] args)
        {
            CrmServer server = new CrmServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crmdata.xml"));
            Console.WriteLine("CRM stand-in listening on 127.0.0.1:" + server.Start(args.Length > 0 ? int.Parse(args[0]) : 0));
            Thread.Sleep(Timeout.Infinite);
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    using (client)
                    {
                        NetworkStream stream = client.GetStream();
                        // Header: tag, trailer length (2 digits), payload length in bytes (8 digits).
                        string head = Read(stream, 18);
                        string request = Read(stream, int.Parse(head.Substring(10, 8)));
                        Read(stream, int.Parse(head.Substring(8, 2)));
                        string reply;
                        lock (data)
                        {
                            reply = Answer(request);
                        }
                        byte[] frame = Encoding.Default.GetBytes("BFCRMXML08"
                            + Encoding.Default.GetByteCount(reply).ToString("D8") + reply + "12345678");
                        stream.Write(frame, 0, frame.Length);
                    }
                }
                catch (Exception)
                {
                    // A broken connection or frame ends that connection only.
                }
            }
        }

        private static string Read(Stream stream, int size)
        {
            byte[] buf = new byte[size];
            for (int got = 0, n; got < size; got += n)
            {
                n = stream.Read(buf, got, size - got);
                if (n == 0)
                {
                    throw new IOException("closed");
                }
            }
            return Encoding.Default.GetString(buf);
        }

        /// <summary>
        /// success="Y" with the app's children, or success="N" with code and msg.
        /// </summary>
        private string Answer(string request)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement resp = doc.CreateElement("bfcrm_resp");
            resp.SetAttribute("success", "Y");
            try
            {
                XmlDocument req = new XmlDocument();
                req.LoadXml(request);
                Handle(req.DocumentElement, resp);
            }
            catch (Exception e)
            {
                resp.RemoveAll();
                resp.SetAttribute("success", "N");
                Text(resp, "code", "1");
                Text(resp, "msg", e.Message);
            }
            return resp.OuterXml;
        }

        private void Handle(XmlElement q, XmlElement r)
        {
            string app = q.GetAttribute("app");
            XmlElement m;
            switch (app)
            {
                case "0000":
                    if (V(q, "bfcrm_user") != Root.GetAttribute("user") || V(q, "password") != Root.GetAttribute("password"))
                    {
                        throw new Exception("用户名或密码错误");
                    }
                    Text(r, "session_id", "S" + (++seq));
                    Text(r, "current_tiem", Now());
                    break;
                case "0101":
                    m = Member(V(q, "track_data"));
                    Texts(Add(r, "oMember", "id", m.GetAttribute("id")), m, "code", "code", "name", "name", "type_code", "type_code", "type_name", "type_name",
                        "date_valid", "date_valid", "cent_ljjf", "total_cent", "czkye", "balance", "sr", "birthday", "xb", "sex_type");
                    break;
                case "0103":
                    m = Member(Pick(V(q, "member_id"), V(q, "member_code")));
                    XmlElement order = Add(Root, "order", "server_bill_id", "B" + (++seq), "vip_id", m.GetAttribute("id"), "state", "open");
                    order.AppendChild(data.ImportNode(q.SelectSingleNode("bill"), true));
                    Text(r, "server_bill_id", order.GetAttribute("server_bill_id"));
                    break;
                case "0104":
                    Pay(q, r);
                    break;
                case "0105":
                    m = Member(Pick(V(q, "member_id"), V(q, "memeber_code"), V(q, "track_data")));
                    if (V(q, "member_password") != m.GetAttribute("password"))
                    {
                        throw new Exception("会员密码错误");
                    }
                    Texts(r, m, "member_id", "id", "memeber_code", "code", "balance", "balance", "bottom", "bottom", "date_valid", "date_valid");
                    break;
                case "0106":
                    UseVouchers(q, r);
                    break;
                case "0107":
                    m = Member(Pick(V(q, "member_id"), V(q, "track_data"),
                        V(q, "server_bill_id") != "" ? Order(V(q, "server_bill_id"), null).GetAttribute("vip_id") : ""));
                    Texts(r, m, "member_id", "id", "member_code", "code");
                    XmlElement list = Add(r, "voucher_list");
                    foreach (XmlElement v in Records("voucher", m, null, "", ""))
                    {
                        if (Dec(v.GetAttribute("balance")) > 0 && DateTime.Parse(v.GetAttribute("valid_date"), Inv) >= DateTime.Today)
                        {
                            XmlElement item = Add(list, "voucher", "id", v.GetAttribute("voucher_id"),
                                "date_valid", DateTime.Parse(v.GetAttribute("valid_date"), Inv).ToString("yyyyMMdd"));
                            Texts(item, v, "name", "voucher_name", "balance", "balance");
                        }
                    }
                    Text(r, "payable_self_member", list.HasChildNodes ? "1" : "0");
                    Text(r, "payable_all_member", "0");
                    break;
                case "0108":
                    order = Order(V(q, "server_bill_id"), "paid");
                    decimal gain = Dec(order.GetAttribute("cent"));
                    Points(Member(order.GetAttribute("vip_id")), -gain, "退货扣分", "valid_cent", "year_cent", "stage_cent", "total_cent");
                    order.SetAttribute("state", "refunded");
                    Text(r, "server_transaction_id", "T" + (++seq));
                    break;
                case "0109":
                    string id = V(q, "server_transaction_id"), before;
                    string[] steps = { "waiting", "process", "finish" };
                    int step = int.Parse(V(q, "step")) - 1;
                    if (step < 0 || step >= steps.Length)
                    {
                        throw new Exception("step无效: " + V(q, "step"));
                    }
                    Text(r, "status_before_perform", status.TryGetValue(id, out before) ? before : "disable");
                    status[id] = steps[step];
                    break;
                case "0122":
                case "0123":
                    Rebate(q, r);
                    break;
                case "0301":
                case "0302":
                    m = Member(V(q, "cond/@vip_id"));
                    foreach (XmlElement s in Records("sale", m, "time_shopping", V(q, "cond/date1") + V(q, "cond/@date1"), V(q, "cond/date2") + V(q, "cond/@date2")))
                    {
                        if (app == "0301")
                        {
                            Copy(s, Add(r, "item"));
                            continue;
                        }
                        foreach (XmlElement g in s.ChildNodes)
                        {
                            XmlElement item = Add(r, "item", "seq_id", s.GetAttribute("seq_id"), "shop_name", s.GetAttribute("shop_name"),
                                "pos_id", s.GetAttribute("pos_id"), "bill_id", s.GetAttribute("bill_id"), "time_shopping", s.GetAttribute("time_shopping"));
                            Copy(g, item);
                        }
                    }
                    break;
                case "0304":
                    m = Member(V(q, "cond/@vip_id"));
                    Balance(m, Add(r, "balance"));
                    list = Add(r, "change_list");
                    foreach (XmlElement c in Records("change", m, "time_proc", V(q, "cond/@date1"), V(q, "cond/@date2")))
                    {
                        Copy(c, Add(list, "item"));
                    }
                    break;
                case "0305":
                case "0343":
                    foreach (XmlElement v in Records("voucher", Member(V(q, "cond/@vip_id")), null, "", ""))
                    {
                        Copy(v, Add(r, app == "0305" ? "item" : "voucher"));
                    }
                    break;
                case "0312":
                    foreach (XmlElement g in Records("gift", Member(V(q, "cond/@vip_id")), "time_proc", V(q, "cond/date1"), V(q, "cond/date2")))
                    {
                        Copy(g, Add(r, "item"));
                    }
                    break;
                case "0320":
                    m = Member(V(q, "cond/@vip_id"));
                    XmlElement info = Add(r, "vip_info");
                    foreach (string a in new[] { "sex_type", "idcard_code", "birthday", "address", "post_code", "e_mail", "phone", "mobile", "job_type",
                        "income_type", "ways_of_receive_info", "kinds_of_info", "kinds_of_activity", "xx", "contact_time", "hyhd_yk", "ygjl_yk", "others" })
                    {
                        if (m.HasAttribute(a))
                        {
                            info.SetAttribute(a, m.GetAttribute(a));
                        }
                    }
                    break;
                case "0321":
                case "0345":
                    XmlElement change = (XmlElement)q.SelectSingleNode("vip_info");
                    m = Member(change.GetAttribute("vip_id"));
                    foreach (XmlAttribute a in change.Attributes)
                    {
                        if (a.Name != "vip_id")
                        {
                            m.SetAttribute(a.Name == "csrq" ? "birthday" : a.Name, a.Value);
                        }
                    }
                    break;
                case "0322":
                    m = Member(V(q, "vip/@vip_id"));
                    if (V(q, "vip/@old_password") != m.GetAttribute("password"))
                    {
                        throw new Exception("原密码错误");
                    }
                    m.SetAttribute("password", V(q, "vip/@new_password"));
                    break;
                case "0323":
                    Points(Member(V(q, "cond/@vip_id")), Dec(V(q, "cond/@gift_cent")), V(q, "cond/@bz") != "" ? V(q, "cond/@bz") : "赠送积分",
                        "valid_cent", "year_cent", "stage_cent", "total_cent");
                    Text(r, "bill_id", "G" + (++seq));
                    break;
                case "0324":
                    NewMember((XmlElement)q.SelectSingleNode("vip_info"), r);
                    break;
                case "0342":
                    m = Member(V(q, "cond/@vip_id"));
                    if (q.SelectSingleNode("cond/@company") != null)
                    {
                        Balance(m, Add(r, "balance"));
                        break;
                    }
                    foreach (XmlElement p in Records("promotion", m, null, "", ""))
                    {
                        // A promotion counts when its own period meets the asked one.
                        if (In(p.GetAttribute("kssj"), "", V(q, "cond/date2")) && In(p.GetAttribute("jssj"), V(q, "cond/date1"), ""))
                        {
                            Copy(p, Add(r, "oItemList"));
                        }
                    }
                    break;
                case "0344":
                    Vip(q, r);
                    break;
                case "0346":
                    foreach (XmlElement f in Records("rebate", Member(V(q, "cond/@vip_id")), "flrq", V(q, "cond/@date1"), V(q, "cond/@date2")))
                    {
                        Copy(f, Add(r, "item"));
                    }
                    break;
                case "0347":
                    foreach (XmlElement f in Records("rebate", Member(V(q, "cond/@vip_id")), null, "", ""))
                    {
                        if (f.GetAttribute("jlbh") == V(q, "cond/@jlbh") && Dec(f.GetAttribute("flje")) == Dec(V(q, "cond/@flje"))
                            && Dec(f.GetAttribute("cljf")) == Dec(V(q, "cond/@cljf")))
                        {
                            return;
                        }
                    }
                    throw new Exception("返利记录不符");
                default:
                    throw new Exception("不支持的app: " + app);
            }
        }

        /// <summary>
        /// 0104: pays an open bill; one point per whole yuan paid.
        /// </summary>
        private void Pay(XmlElement q, XmlElement r)
        {
            XmlElement order = Order(V(q, "server_bill_id"), "open");
            XmlElement m = Member(order.GetAttribute("vip_id"));
            decimal paid = 0;
            foreach (XmlNode p in q.SelectNodes("pay_list/pay/amount"))
            {
                paid += Dec(p.InnerText);
            }
            decimal gain = Math.Floor(paid);
            Points(m, gain, "消费积分", "valid_cent", "year_cent", "stage_cent", "total_cent");
            order.SetAttribute("state", "paid");
            order.SetAttribute("cent", Num(gain));
            XmlElement sale = Add(Root, "sale", "vip_id", m.GetAttribute("id"), "seq_id", (++seq).ToString(), "shop_name", Root.GetAttribute("shop_name"),
                "pos_id", V(order, "bill/@id"), "bill_id", order.GetAttribute("server_bill_id"),
                "time_shopping", V(q, "time_shopping") != "" ? V(q, "time_shopping") : Now(), "sale_m", Num(paid), "disc_m", "0", "cent", Num(gain));
            foreach (XmlElement a in order.SelectNodes("bill/article_list/article"))
            {
                Add(sale, "goods", "prod_code", V(a, "code"), "prod_name", V(a, "code"), "sale_num", V(a, "quantity"),
                    "sale_m", V(a, "amount"), "disc_m", "0", "cent", Num(Math.Floor(Dec(V(a, "amount")))));
            }
            Text(r, "cent_gain", Num(gain));
            Text(r, "total_cent_valid", m.GetAttribute("valid_cent"));
        }

        /// <summary>
        /// 0106: every voucher of every card is checked first, then each balance drops by its amount.
        /// </summary>
        private void UseVouchers(XmlElement q, XmlElement r)
        {
            List<KeyValuePair<XmlElement, decimal>> uses = new List<KeyValuePair<XmlElement, decimal>>();
            foreach (XmlElement card in q.SelectNodes("card_list/card"))
            {
                XmlElement m = Member(Pick(card.GetAttribute("member_id"), card.GetAttribute("member_code")));
                foreach (XmlElement v in card.SelectNodes("voucherList/voucher"))
                {
                    XmlElement held = null;
                    foreach (XmlElement h in Records("voucher", m, null, "", ""))
                    {
                        if (h.GetAttribute("voucher_id") == v.GetAttribute("id"))
                        {
                            held = h;
                        }
                    }
                    decimal amount = Dec(V(v, "amount"));
                    if (held == null || amount > Dec(held.GetAttribute("balance")))
                    {
                        throw new Exception("券" + v.GetAttribute("id") + "不存在或余额不足");
                    }
                    uses.Add(new KeyValuePair<XmlElement, decimal>(held, amount));
                }
            }
            foreach (KeyValuePair<XmlElement, decimal> use in uses)
            {
                use.Key.SetAttribute("balance", Num(Dec(use.Key.GetAttribute("balance")) - use.Value));
            }
            Text(r, "server_transaction_id", "T" + (++seq));
        }

        /// <summary>
        /// 0122 and 0123: fljf comes off the valid points; flje follows the rebate_rate of the data file.
        /// </summary>
        private void Rebate(XmlElement q, XmlElement r)
        {
            XmlElement m = Member(V(q, "memberid"));
            decimal fljf = Dec(V(q, "fljf"));
            if (fljf <= 0 || fljf > Dec(m.GetAttribute("valid_cent")))
            {
                throw new Exception("积分不足,可用积分" + m.GetAttribute("valid_cent"));
            }
            Points(m, -fljf, "积分返利", "valid_cent");
            XmlElement rebate = Add(Root, "rebate", "vip_id", m.GetAttribute("id"), "flrq", Now(), "cljf", Num(fljf),
                "flje", (fljf * Dec(Root.GetAttribute("rebate_rate"))).ToString("0.00", Inv), "jlbh", "F" + (++seq), "skymc", V(q, "skymc"));
            Texts(r, rebate, "jf_used", "cljf", "flje", "flje", "jlbh", "jlbh");
        }

        /// <summary>
        /// 0324: a new member with the next id and a code made from it.
        /// </summary>
        private void NewMember(XmlElement info, XmlElement r)
        {
            if (info.GetAttribute("hy_name") == "")
            {
                throw new Exception("会员名称不能为空");
            }
            int id = 0;
            foreach (XmlElement e in Root.SelectNodes("member"))
            {
                id = Math.Max(id, int.Parse(e.GetAttribute("id")));
            }
            XmlElement m = Add(Root, "member", "id", (++id).ToString(), "code", "M" + id, "valid_cent", "0", "year_cent", "0", "stage_cent", "0",
                "total_cent", "0", "balance", "0", "bottom", "0", "date_valid", DateTime.Today.AddYears(3).ToString("yyyy-MM-dd"));
            foreach (XmlAttribute a in info.Attributes)
            {
                m.SetAttribute(a.Name == "hy_name" ? "name" : a.Name == "hyktype" ? "type_code" : a.Name, a.Value);
            }
            Texts(r, m, "member_id", "id", "member_code", "code");
        }

        /// <summary>
        /// 0344: the first member that matches every criterion given (code, name, id-card number).
        /// </summary>
        private void Vip(XmlElement q, XmlElement r)
        {
            string code = V(q, "vip/@code"), name = V(q, "vip/@name"), zjhm = V(q, "vip/@zjhm");
            foreach (XmlElement m in Root.SelectNodes("member"))
            {
                if (code + name + zjhm != "" && (code == "" || code == m.GetAttribute("code")) && (name == "" || name == m.GetAttribute("name"))
                    && (zjhm == "" || zjhm == m.GetAttribute("idcard_code")))
                {
                    Add(r, "vip", "id", m.GetAttribute("id"), "type_name", m.GetAttribute("type_name"), "name", m.GetAttribute("name"),
                        "sjhm", m.GetAttribute("mobile"), "dhhm", m.GetAttribute("phone"), "e_mail", m.GetAttribute("e_mail"), "csrq", m.GetAttribute("birthday"));
                    return;
                }
            }
            throw new Exception("会员不存在");
        }

        private static void Balance(XmlElement m, XmlElement balance)
        {
            foreach (string a in new[] { "valid_cent", "year_cent", "stage_cent", "total_cent" })
            {
                balance.SetAttribute(a, m.GetAttribute(a));
            }
        }

        /// <summary>
        /// Adds n to the member's named point totals and records the change for 0304.
        /// </summary>
        private void Points(XmlElement m, decimal n, string what, params string[] totals)
        {
            foreach (string a in totals)
            {
                m.SetAttribute(a, Num(Dec(m.GetAttribute(a)) + n));
            }
            string year = Array.IndexOf(totals, "year_cent") >= 0 ? Num(n) : "0";
            Add(Root, "change", "vip_id", m.GetAttribute("id"), "time_proc", Now(), "type_name", what, "valid_cent", Num(n), "year_cent", year, "stage_cent", year);
        }

        private XmlElement Root
        {
            get { return data.DocumentElement; }
        }

        /// <summary>
        /// The member whose id, code or card track data is key.
        /// </summary>
        private XmlElement Member(string key)
        {
            foreach (XmlElement m in Root.SelectNodes("member"))
            {
                if (key != "" && (m.GetAttribute("id") == key || m.GetAttribute("code") == key || m.GetAttribute("track_data") == key))
                {
                    return m;
                }
            }
            throw new Exception("会员不存在: " + key);
        }

        private XmlElement Order(string id, string state)
        {
            foreach (XmlElement o in Root.SelectNodes("order"))
            {
                if (o.GetAttribute("server_bill_id") == id && (state == null || o.GetAttribute("state") == state))
                {
                    return o;
                }
            }
            throw new Exception("交易" + id + "不存在或状态不符");
        }

        /// <summary>
        /// The member's records of one kind, whose date attribute falls between the two dates (an empty one leaves that end open).
        /// </summary>
        private List<XmlElement> Records(string kind, XmlElement m, string dateAttr, string from, string to)
        {
            List<XmlElement> found = new List<XmlElement>();
            foreach (XmlElement e in Root.SelectNodes(kind))
            {
                if (e.GetAttribute("vip_id") == m.GetAttribute("id") && (dateAttr == null || In(e.GetAttribute(dateAttr), from, to)))
                {
                    found.Add(e);
                }
            }
            return found;
        }

        private static bool In(string when, string from, string to)
        {
            DateTime day = DateTime.Parse(when, Inv).Date;
            return (from == "" || day >= DateTime.Parse(from, Inv).Date) && (to == "" || day <= DateTime.Parse(to, Inv).Date);
        }

        private static string V(XmlNode q, string path)
        {
            XmlNode n = q.SelectSingleNode(path);
            return n == null ? "" : n.InnerText;
        }

        private static string Pick(params string[] values)
        {
            return Array.Find(values, v => v != "") ?? "";
        }

        private static decimal Dec(string s)
        {
            return s == "" ? 0 : decimal.Parse(s, Inv);
        }

        private static string Num(decimal n)
        {
            return n.ToString("0.##", Inv);
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", Inv);
        }

        /// <summary>
        /// Copies a record's attributes, all but vip_id, onto a reply element.
        /// </summary>
        private static void Copy(XmlElement from, XmlElement to)
        {
            foreach (XmlAttribute a in from.Attributes)
            {
                if (a.Name != "vip_id")
                {
                    to.SetAttribute(a.Name, a.Value);
                }
            }
        }

        private static XmlElement Add(XmlElement parent, string name, params string[] attrs)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            for (int i = 0; i < attrs.Length; i += 2)
            {
                e.SetAttribute(attrs[i], attrs[i + 1]);
            }
            parent.AppendChild(e);
            return e;
        }

        private static void Text(XmlElement parent, string name, string value)
        {
            Add(parent, name).InnerText = value;
        }

        /// <summary>
        /// Pairs of (element name, attribute of source): one text child each.
        /// </summary>
        private static void Texts(XmlElement parent, XmlElement source, params string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                Text(parent, pairs[i], source.GetAttribute(pairs[i + 1]));
            }
        }
    }
}
