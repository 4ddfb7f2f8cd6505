/*
 * Builds GBK XML requests for numbered CRM apps, passes each one to CrmOpUtil.RecCrmStr, and turns
 * the XML reply into a response model, a voucher list, a balance or a flag. Requests come from one
 * of two places: XmlSerializer over a request model, with namespace declarations suppressed and
 * gb2312 relabelled GBK, or strings assembled by hand with SecurityElement.Escape around each
 * value. Each reply is loaded into an XmlDocument with no resolver, and its bfcrm_resp root must
 * carry success as its first attribute. A value of Y leads to reading the payload; any other value
 * copies the root's second child text into rMsg. An empty reply ends a call early. The constructor
 * puts the configuration into static CrmOpUtil.qzjConfig, which the hand-built requests read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Security;
using CrmProj.Model;
using CrmProj.Common;

namespace CrmProj.BLL
{
    /// <summary>
    /// Crm通讯报文处理
    /// </summary>
    public class CrmAppUtil
    {
        /// <summary>
        /// Per-instance buffer for request text assembled by hand. It is created on first use and
        /// emptied by setting Length to 0 at the start of each method that touches it, so text from
        /// an earlier call never runs into the next request.
        /// </summary>
        private StringBuilder tp_xml = null;
        /// <summary>
        /// Configuration given to the constructor. The request builders read CrmOpUtil.qzjConfig
        /// instead, which refers to this same object until another instance is constructed.
        /// </summary>
        private QZJCONFIG _qzjConfig;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="oQzjConfig"></param>
        public CrmAppUtil(QZJCONFIG oQzjConfig)
        {
            this._qzjConfig = oQzjConfig;
            // CrmOpUtil.qzjConfig is reached through the class name, so it is static and shared by
            // every CrmAppUtil. The most recently constructed instance decides which location
            // code, company, store, machine and credentials all hand-built requests carry.
            CrmOpUtil.qzjConfig = _qzjConfig;
        }

        #region 公用方法

        /// <summary>
        /// 获得请求报文模型，发送请求报文，获得应答报文，返回应答报文模型
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public object GetCrmAppObj(Object appObj, Type returnObjType, out string rMsg)
        {
            // Generic form of the numbered GetCrmApp methods. The request is serialized by its
            // runtime type, and on a success reply the whole reply is deserialized as
            // returnObjType. The caller therefore gets an object and must cast it.
            Object t = null;
            // A null appObj gives a null type here, but the check below returns before the type is
            // used.
            Type type = appObj != null ? appObj.GetType() : null;
            if (appObj == null)
            {
                // A null request never reaches RecCrmStr; the caller gets null together with this
                // fixed message.
                rMsg = "appObj对象为空";
                return t;
            }

            // Starts the out value empty, which satisfies the out rule on this path; RecCrmStr's
            // own out value replaces it at the send.
            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            // Setting Length to 0 empties the reused buffer while keeping its allocated capacity.
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // usual xmlns:xsi and xmlns:xsd declarations to the request root. The root then
            // carries only what the model maps.
            sn.Add("", ""); 

            // Built from appObj's runtime type, so any model XmlSerializer can handle may be sent.
            // A type it cannot map throws here, before anything is sent.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
            MemoryStream memStream = new MemoryStream();
            // GetEncoding throws if the runtime has no GBK code page available, so the call fails
            // before any request is built.
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            // The writer encodes into the memory stream with GBK and opens the output with an XML
            // declaration that names the encoding it was given.
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            // ToArray copies every byte written, from position 0. The next line decodes them with
            // the same GBK encoding, and Replace then rewrites every gb2312 in the whole text, in
            // the declaration or in data alike, to GBK.
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // RecCrmStr takes the request text, returns the reply text and sets rMsg. An empty
            // reply returns null and leaves whatever message RecCrmStr produced.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                // With no resolver, LoadXml does not fetch any external DTD or entity that the
                // reply refers to.
                xmlOut.XmlResolver = null;
                // Reply text that is not well-formed XML makes LoadXml throw. The exception leaves
                // this method after the finally block has run.
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                // The XPath is evaluated from the document node, so it matches only a root element
                // named bfcrm_resp. Any other root gives null, and the method returns null with
                // rMsg from RecCrmStr.
                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // The flag is looked for only as the root's first attribute. For <bfcrm_resp
                    // success="Y"> the LocalName is success and the Value is Y. If another
                    // attribute came first, neither branch runs and the result stays null.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            // The reply string is turned back into bytes with Encoding.Default,
                            // the process default code page. It is then deserialized from a fresh
                            // stream rather than from the already parsed document.
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            // returnObjType must map to a root element named bfcrm_resp, or
                            // Deserialize rejects the document with an InvalidOperationException.
                            // By default XmlSerializer skips reply elements and attributes the
                            // type does not map.
                            serializer = new System.Xml.Serialization.XmlSerializer(returnObjType);
                            t = serializer.Deserialize(stream);
                        }
                        else
                        {
                            // For any value other than Y the error text is read from the root's
                            // second child, index 1, so a failure reply is expected to have at
                            // least two children. InnerText joins all text below that child.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                // Null unless the reply reported success. rMsg then holds either RecCrmStr's
                // message or the reply's error text.
                return t;
            }
            finally
            {
                // xmlReader is still null if LoadXml threw before the reader was created, hence
                // the guard before Close.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        #endregion
        /// <summary>
        /// 获取所有的抵价券
        /// </summary>
        /// <param name="vip_id"></param>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public IList<Crm_Voucher> GetAllCrmVoucher(string vip_id, out string rMsg)
        {
            // Stays null until the first voucher is read, so a success reply with no children
            // returns null rather than an empty list.
            IList<Crm_Voucher> lisVou = null;
            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            this.tp_xml.Length = 0;
            // The request is raw text whose declaration names GBK directly, so no gb2312 rewrite
            // is needed as it is for the serialized requests.
            this.tp_xml.Append("<?xml version=\"1.0\" encoding=\"GBK\"?>");
            // App code 0343 is carried as the root's app attribute, like every request built by
            // hand here.
            this.tp_xml.Append("<bfcrm_req app=\"0343\">");
            // SecurityElement.Escape turns <, >, &, double quote and apostrophe into entity
            // references, so a vip_id containing a quote cannot end the attribute early. The
            // location code comes from the static configuration that the constructor set.
            this.tp_xml.Append("<cond vip_id=\"" + SecurityElement.Escape(vip_id) + "\" location_code=\"" + SecurityElement.Escape(CrmOpUtil.qzjConfig.CRM_LOCALTION_CODE) + "\"/>");
            this.tp_xml.Append("</bfcrm_req>");      
            // rMsg is not set to empty first. Its value comes entirely from RecCrmStr unless the
            // reply reports a failure below.
            string sRespMsg = CrmOpUtil.RecCrmStr(this.tp_xml.ToString(), out rMsg);
            if (sRespMsg == "")
            {
                return lisVou;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                // Same root and flag checks as the model-based methods, but the payload is read
                // attribute by attribute instead of through XmlSerializer.
                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            // Each child of the root becomes one voucher, in document order. Every
                            // child must carry voucher_id, voucher_name, valid_date and balance,
                            // because a missing attribute makes the indexer return null and
                            // reading Value throws.
                            for (int i = 0; i < node.ChildNodes.Count; i++)
                            {
                                Crm_Voucher vouCur = new Crm_Voucher();

                                XmlNode CurNode = node.ChildNodes[i];
                                // int.Parse, DateTime.Parse and decimal.Parse follow the current
                                // culture. voucher_id="12" gives 12, and balance="15.50" gives
                                // 15.50m where the decimal separator is a dot. A value that does
                                // not parse throws and ends the whole call.
                                vouCur.Voucher_id = int.Parse(CurNode.Attributes["voucher_id"].Value);
                                vouCur.Voucher_name = CurNode.Attributes["voucher_name"].Value;
                                vouCur.Valid_date = DateTime.Parse(CurNode.Attributes["valid_date"].Value);
                                vouCur.Balance = decimal.Parse(CurNode.Attributes["balance"].Value);

                                if (lisVou == null)
                                {
                                    // Created on the first voucher only, which is why an empty
                                    // success reply returns null.
                                    lisVou = new List<Crm_Voucher>();
                                }
                                lisVou.Add(vouCur);
                            }
                        }
                        else
                        {
                            // The failure text replaces RecCrmStr's message, and the list stays
                            // null.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                // Null for an empty reply, an unrecognised root, a failure, or a success with no
                // children; otherwise one entry per child.
                return lisVou;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// 处理session_id操作，crm签到
        /// </summary>
        /// <param name="rMsg"></param>
        /// <returns></returns>
        public CrmAppResp_0000 GetCrmApp_0000(out string rMsg)
        {
            //定义响应对象
            CrmAppResp_0000 appResp = null;
            // Sign-in builds its request by hand and does not check any argument, so it needs only
            // the static configuration.
            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;
            // Every value in the sign-in request comes from CrmOpUtil.qzjConfig, so the
            // constructor must have run on some instance first.
            this.tp_xml.Append("<?xml version=\"1.0\" encoding=\"GBK\"?>");
            // App code 0000 marks the sign-in request whose reply carries the session id.
            this.tp_xml.Append("<bfcrm_req app=\"0000\">");
            // The company, store and machine codes go in as element content, each escaped so an &
            // or < cannot break the XML.
            this.tp_xml.Append("<company>" + SecurityElement.Escape(CrmOpUtil.qzjConfig.CRMSHDM) + "</company>");
            this.tp_xml.Append("<store>" + SecurityElement.Escape(CrmOpUtil.qzjConfig.CRMMDDM) + "</store>");
            this.tp_xml.Append("<machine>" + SecurityElement.Escape(CrmOpUtil.qzjConfig.CRMPOSNO) + "</machine>");
            this.tp_xml.Append("<bfcrm_user>" + SecurityElement.Escape(CrmOpUtil.qzjConfig.CRM_BFCRM_USER) + "</bfcrm_user>");
            // Escape keeps characters such as & or < in the password from breaking the XML. It
            // does not alter ordinary characters.
            this.tp_xml.Append("<password>" + SecurityElement.Escape(CrmOpUtil.qzjConfig.CRM_PASSWORD) + "</password>");
            // The system element is sent empty.
            this.tp_xml.Append("<system></system>");
            this.tp_xml.Append("</bfcrm_req>");
    
            // rMsg comes from RecCrmStr here, with no empty reset first.
            string sRespMsg = CrmOpUtil.RecCrmStr(this.tp_xml.ToString(), out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            // The fields are read by position. A success reply with fewer than two
                            // children returns null, and the object is created only when both
                            // positions exist.
                            if (node.ChildNodes.Count >= 2)
                            {
                                appResp = new CrmAppResp_0000();
                                // Names are compared after upper-casing, so session_id and
                                // SESSION_ID both match. If the children arrive as current_tiem
                                // then session_id, neither test passes and the object is returned
                                // with both fields unset.
                                if (node.ChildNodes[0].Name.ToUpper() == "SESSION_ID")
                                {
                                    appResp.SESSION_ID = node.ChildNodes[0].InnerText;
                                }
                                // Matches the spelling CURRENT_TIEM, in any case, at the second
                                // position only.
                                if (node.ChildNodes[1].Name.ToUpper() == "CURRENT_TIEM")
                                {
                                    appResp.CURRENT_TIEM = node.ChildNodes[1].InnerText;
                                }
                            }
                        }
                        else
                        {
                            // A failed sign-in returns null with the reply's second child text as
                            // the message.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                // Null for an empty reply, a failure or too few children; otherwise an object
                // whose fields are set only where names matched.
                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        /// <summary>
        /// crm0103接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0103 GetCrmApp0103(CrmAppReq_0103 appObj, out string rMsg)
        {
            // Pattern followed by each numbered model-based method below: serialize the request
            // model, send it, check the flag, then deserialize the whole reply into the fixed
            // response type.
            CrmAppResp_0103 appResp = null;
            // A null request returns at once with a fixed message, before any buffer or serializer
            // work.
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // With the empty prefix mapped to the empty namespace, the request root carries no xsi
            // or xsd declarations.
            sn.Add("", ""); 

            // Fixed to the declared request type. With this constructor, XmlSerializer generates
            // its serialization code on the first use of a type and reuses it on later calls.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0103));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            // The writer's XML declaration names the encoding it was given; the Replace below
            // relabels that name as GBK.
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            // The root element name and the layout of fields and attributes come from
            // CrmAppReq_0103's XML mapping.
            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply returns null, and rMsg then holds RecCrmStr's message.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // The flag must be the first attribute, and LocalName ignores any prefix, so
                    // both success and x:success match.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        // The comparison is exact and case-sensitive, so success="y" counts as a
                        // failure and the second child's text is read.
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0103));
                            // The cast applies to the object Deserialize returns. CrmAppResp_0103
                            // must map to the bfcrm_resp root, or Deserialize throws.
                            appResp = (CrmAppResp_0103)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The error text overwrites RecCrmStr's message, and appResp stays
                            // null.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        /// <summary>
        /// crm0104接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0104 GetCrmApp0104(CrmAppReq_0104 appObj, out string rMsg)
        {
            CrmAppResp_0104 appResp = null;
            if (appObj == null)
            {
                // A null request model gives null and this fixed message; nothing is sent.
                rMsg = "appObj对象为空";
                return appResp;
            }

            // rMsg is overwritten by RecCrmStr before any use, so on success it may still hold
            // text RecCrmStr reported alongside a non-null result.
            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0104));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            // Same GBK writer setup as above; the bytes it produces are decoded again with GBK
            // right after serialization.
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // Request text goes out after the gb2312 label has been rewritten to GBK; an empty
            // reply ends the call with null.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                // A root with a different name yields null without touching rMsg further.
                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // An attribute named Success, capitalised, does not match this case-sensitive
                    // test, and the result is null with RecCrmStr's message.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0104));
                            // Elements in the reply that CrmAppResp_0104 does not map are skipped,
                            // and mapped ones that are missing leave their members at default
                            // values.
                            appResp = (CrmAppResp_0104)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // Failure text is taken from the second child's InnerText, which joins
                            // all text beneath it.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        /// <summary>
        /// crm0107接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0107 GetCrmApp0107(CrmAppReq_0107 appObj, out string rMsg)
        {
            // Null request, empty reply, unrecognised root and failure flag all give null; only a
            // success flag of Y gives an object.
            CrmAppResp_0107 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Suppresses the default xsi and xsd namespace declarations on the serialized request
            // root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0107));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            // The stream holds the GBK bytes of the whole serialized request, declaration
            // included.
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // The out value from RecCrmStr replaces the empty string set above.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                // Without a resolver, no external DTD or entity referenced by the reply is fetched
                // while it loads.
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // With no attributes on the root, the position-0 lookup does not find the flag
                    // and the method cannot continue normally.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            // The reply is parsed a second time: the XmlDocument above only reads
                            // the flag, and XmlSerializer reads the payload from these bytes.
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0107));
                            appResp = (CrmAppResp_0107)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // On failure appResp stays null and rMsg carries the reply's own
                            // message.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        /// <summary>
        /// crm0108接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0108 GetCrmApp0108(CrmAppReq_0108 appObj, out string rMsg)
        {
            // Follows the same serialize, send, check and deserialize pattern, with CrmAppReq_0108
            // and CrmAppResp_0108.
            CrmAppResp_0108 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // An empty prefix bound to an empty namespace leaves only the model's own mapping on
            // the root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0108));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            // Serialize writes through the GBK writer into memStream; ToArray on the next line
            // captures everything written.
            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply stops the call before any XML parsing.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                // Only a root named bfcrm_resp is examined; nested elements of that name are not
                // searched for.
                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        // Only the exact string Y reads the payload; any other flag value is
                        // treated as a failure.
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0108));
                            // The serializer is rebuilt for the response type; the request
                            // serializer is not reused for reading.
                            appResp = (CrmAppResp_0108)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The failure message is read by position, index 1, not by element
                            // name.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        /// <summary>
        /// crm0109接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0109 GetCrmApp0109(CrmAppReq_0109 appObj, out string rMsg)
        {
            // A null request returns null with a fixed message and never calls RecCrmStr.
            CrmAppResp_0109 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Keeps the xsi and xsd declarations off the serialized request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0109));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            // The writer encodes with GBK, matching the GBK decode of the buffer that follows.
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply returns null with RecCrmStr's message kept in rMsg.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                // LoadXml throws on a reply that is not well-formed, and the finally block still
                // runs.
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            // Encoding.Default is the platform's default code page, chosen here
                            // independently of the GBK used for the request.
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0109));
                            // CrmAppResp_0109 must map to bfcrm_resp as its root element, or
                            // Deserialize throws InvalidOperationException.
                            appResp = (CrmAppResp_0109)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The reply's error text becomes rMsg, and the result stays null.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        /// <summary>
        /// crm0323接口调用
        /// </summary>
        /// <param name="crmHyid"></param>
        /// <param name="jf"></param>
        /// <param name="bz"></param>
        /// <param name="rMsg">执行状态</param>
        /// <returns></returns>
        protected bool GetCrmApp0323(string crmHyid, string jf, string bz, out string rMsg)
        {
            // Becomes true only for a success reply whose first child is a bill_id element.
            bool bFind = false;

            // Uses a local builder rather than the shared tp_xml buffer.
            StringBuilder sXML = new StringBuilder();
            sXML.Append("<?xml version=\"1.0\" encoding=\"GBK\"?>");
            // App code 0323 is carried as the root's app attribute.
            sXML.Append("<bfcrm_req app=\"0323\">");
            // jf is sent as the gift_cent attribute and bz as bz, each escaped, along with the
            // member id and the configured location code, all as attributes of one cond element.
            sXML.Append("<cond vip_id=\"" + SecurityElement.Escape(crmHyid) + "\" gift_cent=\"" + SecurityElement.Escape(jf) + "\" location_code=\"" + SecurityElement.Escape(CrmOpUtil.qzjConfig.CRM_LOCALTION_CODE) + "\" bz=\"" + SecurityElement.Escape(bz) + "\"/>");
            sXML.Append("</bfcrm_req>");
        
            // An empty reply gives false, with rMsg from RecCrmStr. A failed reply's error text is
            // handed back in rMsg.
            string sRespMsg = CrmOpUtil.RecCrmStr(sXML.ToString(), out rMsg);
            if (sRespMsg == "")
            {
                return bFind;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                // The root must be bfcrm_resp for any further reading.
                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            // Success alone is not enough: the first child must be an element
                            // named bill_id, compared after lower-casing, so BILL_ID also counts.
                            // The bill id value itself is not returned.
                            XmlNode CurNode = node.ChildNodes[0];
                            if(CurNode.Name.ToLower() == "bill_id")
                            {
                                bFind = true;
                            }
                        }
                        else
                        {
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }

                // False on any path other than a bill_id confirmation.
                return bFind;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0123接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0123 GetCrmApp0123(CrmAppReq_0123 appObj, out string rMsg)
        {
            // Null in every case except a reply flagged success="Y" that deserializes.
            CrmAppResp_0123 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Only the model's own attributes and elements appear on the request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0123));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            // The request's root name comes from CrmAppReq_0123's XML mapping.
            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // RecCrmStr's empty reply ends the call with null.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                // The same bfcrm_resp root check as every other method in this class.
                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0123));
                            // The reply is read through XmlSerializer from the Encoding.Default
                            // bytes built on the line above.
                            appResp = (CrmAppResp_0123)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The message from the second child replaces RecCrmStr's message.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                // Guards against closing a reader that was never created because LoadXml threw.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0342接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0342 GetCrmApp0342(CrmAppReq_0342 appObj, out string rMsg)
        {
            // GetCrmBalance below sends a hand-built request with app 0342 and reads four
            // attributes itself; this method relies on the mappings of CrmAppReq_0342 and
            // CrmAppResp_0342 instead.
            CrmAppResp_0342 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Namespace declarations are suppressed as in every serialized request here.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0342));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            // Writes the model through the GBK writer; the following lines decode it and relabel
            // gb2312 as GBK.
            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply leaves the result null.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // The flag is taken only from the root's first attribute.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0342));
                            // Unmapped reply content is skipped by XmlSerializer, and missing
                            // mapped content leaves defaults.
                            appResp = (CrmAppResp_0342)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // A failure leaves appResp null and puts the reply's error text in
                            // rMsg.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0304接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0304 GetCrmApp0304(CrmAppReq_0304 appObj, out string rMsg)
        {
            // Null request, empty reply or failure flag each give null.
            CrmAppResp_0304 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Empty prefix to empty namespace, so no xsi or xsd declarations appear on the request
            // root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0304));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // RecCrmStr supplies both the reply and rMsg.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                // Loading happens with the resolver cleared just above.
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        // The flag must be exactly Y; a lower-case y counts as a failure.
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0304));
                            // Deserialized from a second pass over the reply text rather than from
                            // the loaded XmlDocument.
                            appResp = (CrmAppResp_0304)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The error text is read by position from the second child.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0312接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0312 GetCrmApp0312(CrmAppReq_0312 appObj, out string rMsg)
        {
            // Same pattern as the other model-based calls, with the 0312 request and response
            // models.
            CrmAppResp_0312 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // The request root carries no xsi or xsd namespace declarations.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0312));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            // The writer opens with an XML declaration naming its encoding, which is relabelled
            // GBK before sending.
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply gives null.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // A namespace prefix on the flag attribute is ignored, because only LocalName
                    // is compared.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0312));
                            // CrmAppResp_0312 must map to the bfcrm_resp root element.
                            appResp = (CrmAppResp_0312)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The failure text comes from the second child of the root.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0301接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0301 GetCrmApp0301(CrmAppReq_0301 appObj, out string rMsg)
        {
            // Null request, empty reply, unrecognised root or failure flag all leave the result
            // null.
            CrmAppResp_0301 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Suppresses the default namespace declarations on the serialized request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0301));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            // The layout of the serialized request follows CrmAppReq_0301's XML mapping.
            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // rMsg from RecCrmStr replaces the empty string set earlier.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                // Any root name other than bfcrm_resp gives null.
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0301));
                            // Elements of the reply that are not mapped are skipped when
                            // deserializing.
                            appResp = (CrmAppResp_0301)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The second child's InnerText becomes the message on failure.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        /// <summary>
        /// crm0302接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0302 GetCrmApp0302(CrmAppReq_0302 appObj, out string rMsg)
        {
            // Follows the same serialize, send, check and deserialize flow for the 0302 models.
            CrmAppResp_0302 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // No xsi or xsd declarations appear on the request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0302));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            // ToArray copies all the GBK bytes of the request; they are decoded with GBK and
            // relabelled right after.
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply returns null before parsing.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // The position-0 attribute decides the outcome; a flag placed elsewhere is not
                    // seen.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0302));
                            // The cast is from Deserialize's object result into the 0302 response
                            // model.
                            appResp = (CrmAppResp_0302)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // On failure the message comes from the reply and the result stays
                            // null.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }


        /// <summary>
        /// crm0320接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0320 GetCrmApp0320(CrmAppReq_0320 appObj, out string rMsg)
        {
            // Null request, empty reply or failure each return null.
            CrmAppResp_0320 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Keeps the default namespace declarations off the serialized request.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0320));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // The request text, with gb2312 rewritten to GBK, is passed to RecCrmStr.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                // The resolver is cleared before loading, as in every method here.
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        // Only the exact value Y counts as success.
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0320));
                            // CrmAppResp_0320 must map to a bfcrm_resp root, or Deserialize
                            // throws.
                            appResp = (CrmAppResp_0320)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // Error text is read from the second child of the root.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0122接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0122 GetCrmApp0122(CrmAppReq_0122 appObj, out string rMsg)
        {
            // Same pattern, with the 0122 request and response models.
            CrmAppResp_0122 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // The request root carries only what the 0122 model maps.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0122));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            // Serializes through the GBK writer into the memory stream.
            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply ends the call with null.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // The flag attribute's name is compared case-sensitively as success.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0122));
                            // Reply content that CrmAppResp_0122 does not map is ignored; mapped
                            // content that is missing stays at defaults.
                            appResp = (CrmAppResp_0122)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // On failure, the message from the second child replaces RecCrmStr's
                            // message.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0321接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0321 GetCrmApp0321(CrmAppReq_0321 appObj, out string rMsg)
        {
            // Null request, empty reply, other root or failure flag all give null.
            CrmAppResp_0321 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Suppresses the xsi and xsd declarations on the request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0321));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            // The GBK writer's declaration is relabelled from gb2312 to GBK once the bytes are
            // decoded.
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply from RecCrmStr returns null.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                // Only a bfcrm_resp root is examined further.
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0321));
                            // Deserialized from Encoding.Default bytes of the reply text.
                            appResp = (CrmAppResp_0321)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // Second child text becomes the message on failure.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0322接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0322 GetCrmApp0322(CrmAppReq_0322 appObj, out string rMsg)
        {
            // Same pattern for the 0322 models; null on every path but a Y flag.
            CrmAppResp_0322 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // No namespace declarations on the request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0322));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // rMsg is set by RecCrmStr and may be non-empty even when a result comes back.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                // A malformed reply throws here, after the send has already happened.
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        // A value such as N, or any text other than Y, is handled as a failure.
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0322));
                            // CrmAppResp_0322 must map to the bfcrm_resp root element.
                            appResp = (CrmAppResp_0322)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The failure message is read from the root's second child.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }


        /// <summary>
        /// crm0324接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0324 GetCrmApp0324(CrmAppReq_0324 appObj, out string rMsg)
        {
            // Same pattern, with the 0324 request and response models.
            CrmAppResp_0324 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // The request root carries no xsi or xsd declarations.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0324));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            // The XML mapping of CrmAppReq_0324 shapes the request text.
            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply gives null.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // Only the first attribute of the root is checked for the flag.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0324));
                            // The reply is parsed again by XmlSerializer from Encoding.Default
                            // bytes.
                            appResp = (CrmAppResp_0324)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // On failure the message from the reply replaces RecCrmStr's message.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0342接口调用(余额查询）
        /// </summary>
        /// <param name="hyid"></param>
        /// <param name="compay"></param>
        /// <param name="rMsg">执行状态</param>
        /// <returns></returns>
        public CrmBalance GetCrmBalance(string hyid, string compay, out string rMsg)
        {
            // Sends app 0342 for member hyid and the given company, rather than the configured
            // one. It keeps the first child's valid_cent, year_cent, stage_cent and total_cent
            // attributes as unparsed strings. Returns null whenever RecCrmStr reports any message,
            // and for an empty, unsuccessful or childless reply. An unsuccessful reply's error
            // text is handed back in rMsg.
            StringBuilder stbXml = new StringBuilder();
            // Stays null on every path except a success reply that has at least one child.
            CrmBalance crmBalance = null;
            stbXml.Append("<?xml version=\"1.0\" encoding=\"GBK\"?>");
            stbXml.Append("<bfcrm_req app=\"0342\">");
            // Only vip_id and company go into the cond element; no location code is sent, unlike
            // the voucher and 0323 requests. Both values are escaped.
            stbXml.Append("<cond vip_id=\"" + SecurityElement.Escape(hyid) + "\" company=\"" + SecurityElement.Escape(compay) + "\"/>");
            stbXml.Append("</bfcrm_req>");

            string sRespMsg = CrmOpUtil.RecCrmStr(stbXml.ToString(), out rMsg);
            if (!string.IsNullOrEmpty(rMsg))
            {
                return null;
            }
            // Reached only when RecCrmStr left rMsg null or empty; an empty reply then returns
            // null as well.
            if (sRespMsg == "")
            {
                return crmBalance;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // Same root and first-attribute flag checks as the other methods.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            if (node.HasChildNodes)
                            {
                                // Only the first child is read, and any further children are
                                // ignored.
                                XmlNode curNode = node.ChildNodes[0];
                                crmBalance = new CrmBalance();
                                // Each of the four attributes must be present on that child, or
                                // the indexer returns null and reading Value throws. The values
                                // are kept as text, with no numeric check.
                                crmBalance.Valid_Cent = curNode.Attributes["valid_cent"].Value;
                                crmBalance.Year_Cent = curNode.Attributes["year_cent"].Value;
                                crmBalance.Stage_Cent = curNode.Attributes["stage_cent"].Value;
                                crmBalance.Total_Cent = curNode.Attributes["total_cent"].Value;
                            }
                            else
                                return null;
                        }
                        else
                        {
                            // The reply's error text goes into rMsg.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                            // crmBalance was never assigned on this path, so the result is null
                            // whether or not the message is empty.
                            if (!string.IsNullOrEmpty(rMsg))
                                return null;
                        }
                    }
                }

                // A success reply fills the balance from the first child; any other outcome leaves
                // null.
                return crmBalance;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0344接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0344 GetCrmApp0344(CrmAppReq_0344 appObj, out string rMsg)
        {
            // Same pattern, with the 0344 request and response models.
            CrmAppResp_0344 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Suppresses the xsi and xsd declarations on the request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0344));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            // Writes the 0344 request through the GBK writer.
            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            // An empty reply returns null.
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                // A root other than bfcrm_resp gives null.
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0344));
                            // CrmAppResp_0344 must map to the bfcrm_resp root, or Deserialize
                            // throws.
                            appResp = (CrmAppResp_0344)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // On failure the message is taken from the second child.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }
                    }
                }
                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

        }

        /// <summary>
        /// crm0345接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0345 GetCrmApp0345(CrmAppReq_0345 appObj, out string rMsg)
        {
            // Same pattern, with the 0345 models; null except on a Y flag.
            CrmAppResp_0345 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // The request root carries no namespace declarations.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0345));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // RecCrmStr returns the reply and sets rMsg.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // The flag attribute must sit first on the root.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0345));
                            // Unmapped reply content is ignored during deserialization.
                            appResp = (CrmAppResp_0345)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The second child's text becomes the message on failure.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }


        /// <summary>
        /// crm0346接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0346 GetCrmApp0346(CrmAppReq_0346 appObj, out string rMsg)
        {
            // Same pattern, with the 0346 models.
            CrmAppResp_0346 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // No xsi or xsd declarations are added to the request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0346));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // An empty reply from this call leads to null below.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        // The flag must be exactly Y, compared case-sensitively.
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0346));
                            // CrmAppResp_0346 must map to the bfcrm_resp root element.
                            appResp = (CrmAppResp_0346)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // Error text from the second child replaces RecCrmStr's message.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0347接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0347 GetCrmApp0347(CrmAppReq_0347 appObj, out string rMsg)
        {
            // Same pattern, with the 0347 models.
            CrmAppResp_0347 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Namespace declarations are suppressed on the request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0347));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // The relabelled GBK request text is passed to RecCrmStr.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    // Only the root's first attribute is checked for the flag.
                    if (node.Attributes[0].LocalName == "success")
                    {
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0347));
                            // Deserialized from the reply's Encoding.Default bytes, not from the
                            // parsed document.
                            appResp = (CrmAppResp_0347)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // On failure the result stays null and rMsg holds the reply's message.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

        /// <summary>
        /// crm0305接口调用
        /// </summary>
        /// <param name="appObj">请求报文模型</param>
        /// <param name="rMsg">执行状态</param>
        /// <returns>返回应答报文模型</returns>
        public CrmAppResp_0305 GetCrmApp0305(CrmAppReq_0305 appObj, out string rMsg)
        {
            // Same pattern, with the 0305 models; null on every path but a Y flag.
            CrmAppResp_0305 appResp = null;
            if (appObj == null)
            {
                rMsg = "appObj对象为空";
                return appResp;
            }

            rMsg = "";

            if (this.tp_xml == null)
            {
                this.tp_xml = new StringBuilder();
            }
            //清空输出数组
            this.tp_xml.Length = 0;

            System.Xml.Serialization.XmlSerializerNamespaces sn = new System.Xml.Serialization.XmlSerializerNamespaces();
            // Keeps xsi and xsd declarations off the serialized request root.
            sn.Add("", ""); 

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppReq_0305));
            MemoryStream memStream = new MemoryStream();
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("GBK");
            System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, encoding);

            serializer.Serialize(xmlWriter, appObj, sn);
            byte[] bufReq = memStream.ToArray();
            //指定编码模式
            string sReqMsg = encoding.GetString(bufReq).Replace("gb2312", "GBK");

            // An empty reply returns null with RecCrmStr's message.
            string sRespMsg = CrmOpUtil.RecCrmStr(sReqMsg, out rMsg);
            if (sRespMsg == "")
            {
                return null;
            }

            XmlNodeReader xmlReader = null;
            try
            {
                XmlDocument xmlOut = new XmlDocument();
                xmlOut.XmlResolver = null;
                xmlOut.LoadXml(sRespMsg);
                xmlReader = new XmlNodeReader(xmlOut);

                XmlNode node = xmlOut.SelectSingleNode("bfcrm_resp");
                if (node != null)
                {
                    if (node.Attributes[0].LocalName == "success")
                    {
                        // Any flag value other than Y is treated as a failure.
                        if (node.Attributes[0].Value == "Y")
                        {
                            byte[] myByte = System.Text.Encoding.Default.GetBytes(sRespMsg);
                            MemoryStream stream = new MemoryStream(myByte);
                            serializer = new System.Xml.Serialization.XmlSerializer(typeof(CrmAppResp_0305));
                            // CrmAppResp_0305 must map to the bfcrm_resp root, or Deserialize
                            // throws.
                            appResp = (CrmAppResp_0305)serializer.Deserialize(stream);
                        }
                        else
                        {
                            // The second child's text becomes the message on failure.
                            rMsg = node.ChildNodes[1].InnerText;//错误信息
                        }

                    }
                }

                return appResp;
            }
            finally
            {
                // Skips Close when LoadXml threw before the reader existed.
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }

    }
}
