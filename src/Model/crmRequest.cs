/*
 * Holds the XML shapes exchanged with a CRM service through XmlSerializer. Each request class
 * writes a bfcrm_req root whose app attribute holds a fixed code, and the matching response class,
 * sharing that numeric suffix, reads a bfcrm_resp root with a success attribute. Because every
 * request and every response uses the same root name, the caller must pick the response type by
 * the code it sent. Fields marked XmlAttribute become attributes; other public fields become child
 * elements named after the field unless XmlElement or XmlArray gives a name. The remaining classes
 * describe a POS sale, its vouchers and point balances, and carry no root of their own.
 */
using System;
using System.Xml.Serialization;


namespace CrmProj.Model
{
	/// <summary>
	/// 会员登记 0324
	/// </summary>
	[XmlRoot("bfcrm_req", IsNullable=false)]
	public class CrmAppReq_0324
	{	
		/// <summary>
		/// Each request type fixes its own app code here; the root name bfcrm_req is shared by
		/// all requests, so this attribute is what tells them apart.
		/// </summary>
		[XmlAttribute]
		public string app = "0324";
		
		/// <summary>
		/// Written as a vip_info child element carrying all nine fields as attributes; if left
		/// null, XmlSerializer writes no vip_info element at all.
		/// </summary>
		[XmlElement("vip_info")]
		public vip_info oVipInfo;
		public class vip_info
		{
		    [XmlAttribute("hyktype")]
		    public string hyktype ;// 会员卡类型代码

		    [XmlAttribute("idcard_code")]
		    public string idcard_code ;//证件类型代码

		    [XmlAttribute("hy_name")]
		    public string hy_name ;//会员名称
		    
		    [XmlAttribute("mobile")]
		    public string mobile;//会员手机
		    
		    [XmlAttribute("location_code")]
		    public string location_code;//所在地区代码
		    
		    [XmlAttribute("address")]
		    public string address;//地址
		    
		    /// <summary>
		    /// Sent as the caller's text; no date format is applied or checked here.
		    /// </summary>
		    [XmlAttribute("birthday")]
		    public string birthday;//生日
		    
		    [XmlAttribute("sex_type")]
		    public string sex_type;//性别
		    
		    [XmlAttribute("password")]
		    public string password ;//密码
		}    
	}

    /// <summary>
    /// 会员登记返回文档 0324
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0324
    {
        /// <summary>
        /// Kept as plain text, so callers compare the string rather than a parsed bool.
        /// </summary>
        [XmlAttribute] 
        public string success;

        /// <summary>
        /// Unlike success, member_id and member_code arrive as child elements of the root, not as
        /// attributes.
        /// </summary>
        [XmlElement("member_id")]
        public string Id;

        [XmlElement("member_code")]
        public string Code;
    }
	
	/// <summary>
	/// 查询会员促销活动006016(标准)
	/// </summary>
	[XmlRoot("bfcrm_req", IsNullable=false)]
	public class CrmAppReq_0342
	{	
		[XmlAttribute]
		public string app = "0342";
		
		[XmlElement("cond")]
		public cond oCond;
		public class cond
		{
		    /// <summary>
		    /// vip_id is the only attribute of cond; the two dates below are written as its child
		    /// elements.
		    /// </summary>
		    [XmlAttribute]
		    public  string vip_id;

		    /// <summary>
		    /// With no attribute, date1 and date2 become child elements in xs:dateTime form; being
		    /// value types they are always written, as DateTime.MinValue when never set.
		    /// </summary>
		    public DateTime date1;
		    public DateTime date2;
		    
		}    
	}


    /// <summary>
    /// Response to 0342; every response shares the root bfcrm_resp, so the caller must pick the
    /// matching type to deserialize.
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0342
    {
        [XmlAttribute]
        public string success;
        /// <summary>
        /// An unnamed XmlElement on an array writes each item as its own element named oItemList
        /// directly under the root, with no wrapper element around the list.
        /// </summary>
        [XmlElement]
        public item[] oItemList;
        public class item
        {
            [XmlAttribute]
            public string cxhdbh;//活动编号

            [XmlAttribute]
            public string cxzt;//活动状态

            [XmlAttribute]
            public string gzmc; //促销活动名称

            [XmlAttribute]
            public string zjjf; //赠送积分

            [XmlAttribute]
            public string bj_jf; //比例积分

            [XmlAttribute]
            public string djsj; //登记时间

            [XmlAttribute]
            public string kssj; //开始时间

            [XmlAttribute]
            public string jssj; //结束时间
        }
    }

	/// <summary>
	/// 会员详细检索 0344
	/// </summary>
	[XmlRoot("bfcrm_req", IsNullable=false)]
	public class CrmAppReq_0344
	{	
		[XmlAttribute]
		public string app = "0344";
		
		[XmlElement("vip")]
		public vip oVip;
        public class vip
        {
            [XmlAttribute]
            public string code;
            
            [XmlAttribute]
            public string name;
            
            [XmlAttribute]
            public string zjhm ;
            
            [XmlAttribute]
            public string zjlx;
        }	    
	}


    /// <summary>
    /// 会员详细检索返回文档 0344
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0344
    {
        [XmlAttribute]
        public string success;

        /// <summary>
        /// The response reuses the element name vip from the request, but with a different
        /// attribute set describing the found member.
        /// </summary>
        [XmlElement("vip")]
        public vip_info oVip_info;

        public class vip_info
        {
            [XmlAttribute]
            public string id;// 选定资料内码

            [XmlAttribute]
            public string type_name;//会员类型名称

            [XmlAttribute]
            public string name;//会员
            
            [XmlAttribute]
            public string sjhm;//手机号码
            
            [XmlAttribute]
            public string dhhm;//电话号码
            
            [XmlAttribute]
            public string e_mail;//电子邮件
            
            /// <summary>
            /// Birth date stays a string, so any parsing is left to the caller.
            /// </summary>
            [XmlAttribute]
            public  string csrq;  // 出生日期
        }
    }
	
	/// <summary>
	/// 修改会员信息 0345
	/// </summary>
	[XmlRoot("bfcrm_req", IsNullable=false)]
	public class CrmAppReq_0345
	{	
		[XmlAttribute]
		public string app = "0345";
		
		[XmlElement("vip_info")]
		public vip_info oVip_info;
		/// <summary>
		/// Shares the element name vip_info with the 0324 request but not its fields: it targets an
		/// existing member by vip_id and carries only contact details and csrq.
		/// </summary>
		public class vip_info
		{
		    [XmlAttribute] //会员内码///
		    public string vip_id;
		    
		    [XmlAttribute] //电子邮件///
		    public  string e_mail;
		    
		    [XmlAttribute] //电话///
		    public string phone;
		    
		    [XmlAttribute]//移动电话///
		    public string mobile;
		    
		    [XmlAttribute] //生日///
		    public string csrq;

		    
		    
		}    
	}


    /// <summary>
    /// 修改会员信息返回文档 0345
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0345
    {
        [XmlAttribute]
        public string success;
    }

    /// <summary>
    /// 融合券明细查询 0346
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0346
    {
		[XmlAttribute]
		public string app = "0346";

        /// <summary>
        /// Without an XmlElement attribute the element takes the field name cond, and VipInfo's
        /// three fields become its attributes.
        /// </summary>
        public VipInfo cond;

        /// <summary>
        /// Creating cond here means a new request always writes a cond element, even before any of
        /// its fields are set.
        /// </summary>
        public CrmAppReq_0346()
        {
            cond = new VipInfo();
        }
    }

    public class VipInfo
    {
        [XmlAttribute]
        public string vip_id;

        /// <summary>
        /// Unlike the DateTime dates in 0342, these are strings, so the caller decides the date
        /// format sent.
        /// </summary>
        [XmlAttribute]
        public string date1;

        [XmlAttribute]
        public string date2;
    }

    /// <summary>
    /// 融合券明细查询 0346
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0346
    {
        [XmlAttribute]
        public string success;

        /// <summary>
        /// Each CardItem is written as an item element directly under the root, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("item")]
        public CardItem[] itemArr;
    }

    public class CardItem
    {
        [XmlAttribute]
        public string flrq;

        [XmlAttribute]
        public string cljf;

        [XmlAttribute]
        public string flje;

        [XmlAttribute]
        public string jlbh;

        [XmlAttribute]
        public string syjsrq;

        [XmlAttribute]
        public string ljxfje;
    }

    /// <summary>
    /// 用户名、密码验证交易 0347
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0347
    {
        [XmlAttribute]
        public string app = "0347";

        /// <summary>
        /// Serialized under the element name cond even though the nested type is called vip_info.
        /// </summary>
        [XmlElement("cond")]
        public vip_info oVip_info;
        public class vip_info
        {
            [XmlAttribute]
            public string vip_id;

            [XmlAttribute]
            public string jlbh;

            [XmlAttribute]
            public string flje;

            [XmlAttribute]
            public string cljf;
        }
    }

    /// <summary>
    /// 用户名、密码验证交易 0347
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0347
    {
        [XmlAttribute]
        public string success;
    }

	/// <summary>
	/// Holds a voucher with typed values (int id, DateTime date, decimal balance), unlike the
	/// string-based voucher class below; it carries no XML attributes.
	/// </summary>
	public class Crm_Voucher
	{
	    private int _voucher_id; //券号///

	    public int Voucher_id
	    {
	        get { return _voucher_id; }
	        set { _voucher_id = value; }
	    }
	    private string _voucher_name; //券名///

        public string Voucher_name
	    {
	        get { return _voucher_name; }
	        set { _voucher_name = value; }
	    }
	    private DateTime  _valid_date; //有效日期///
	    
        public DateTime Valid_date
	    {
	        get { return _valid_date; }
	        set { _valid_date = value; }
	    }
	    private decimal _balance; //金额///

        public decimal Balance
	    {
	        get { return _balance; }
	        set { _balance = value; }
	    }
	}

    /// <summary>
    /// POS小票文档
    /// </summary>
    public class bill
    {
        /// <summary>
        /// The POS machine number is written as an attribute of the bill element.
        /// </summary>
        [XmlAttribute]
        public string id; //pos机号///

        [XmlElement("head")]
        public head oHead;

        /// <summary>
        /// XmlArray wraps the lines in one article_list element, with each entry written as an
        /// article element named after its type.
        /// </summary>
        [XmlArray("article_list")]
        public article[] articles;

        /// <summary>
        /// Only head is created up front, so a new bill always writes a head element while articles
        /// stays null until assigned.
        /// </summary>
        public bill()
        {
            oHead = new head();
        }
    }

    /// <summary>
    /// 商品小票头
    /// </summary>
    public class head
    {
        /// <summary>
        /// None of the head fields has an attribute, so each is a child element of head, all as
        /// strings.
        /// </summary>
        public string type;
        public string date_account;//账务日///
        
        public string time_shopping;//交易时间///
        
        public string cashier;//收银员///
        
        public string machine_old;//pos机原编号///
        
        public string bill_id_old;//pos机原小票号///

        
    }
    
    public class article
    {
        /// <summary>
        /// inx is the line number that voucher_article.article_inx refers to; as an int it is
        /// written as 0 when unset.
        /// </summary>
        [XmlAttribute]
        public int inx; //行号///
        
        public string code;// 商品编码///
        
        public string dept_sale;//营业员///
        
        public int quantity;// 数量///
        
        public decimal amount;// 金额///
        
        public string bj_bcjhd;// 补传记号///
        
        /// <summary>
        /// Kept as a string while amount above is a decimal, so the two are not checked against
        /// each other here.
        /// </summary>
        public string cent_sp;// 实收///
    }
    
    /// <summary>
    /// 商品支付信息节点
    /// </summary>
    public class pay
    {
        [XmlAttribute]
        public int inx;// 支付序号///
        
        public int type;// 支付类型///
        
        public decimal amount;// 支付金额///
    }

    /// <summary>
    /// 券对应的商品信息
    /// </summary>
    public class voucher_article
    {
        /// <summary>
        /// Links a voucher's use to one sale line: voucher_id to the voucher and article_inx to
        /// article.inx, with amount as the part of that line paid by the voucher.
        /// </summary>
        public int voucher_id;//对应的券号///
        
        public int article_inx;// 对应商品的行号///
        
        public decimal amount;// 用券的金额///
    }

    ///<summary>
    /// 会员交易节点
    /// </summary>
    public class card
    {
        [XmlAttribute]
        public string member_code;
        /// <summary>
        /// With no XmlArray attribute, the list is wrapped in a voucherList element holding one
        /// voucher element per entry.
        /// </summary>
        public voucher[] voucherList;

        [XmlAttribute]
        public string member_id; //会员号///
        
        public decimal amount;//小票总额///
        
        /// <summary>
        /// Defaults to N, so a new card is written with recycle N unless the caller changes it.
        /// </summary>
        public string recycle = "N";//正常交易///
        

    }
    
    /// <summary>
    /// 融合券使用情况
    /// </summary>
    public class voucher
    {

        [XmlAttribute]
        public string id; //融合券号///
        
        /// <summary>
        /// Stored as the raw eight-character text; nothing here parses or validates the date.
        /// </summary>
        [XmlAttribute]
        public string date_valid;//有效日，格式：yyyymmdd///
        
        public string member_code; //会员代码///
        
        public string name; //券名称///
        
        public decimal amount;//券金额///
        
        public decimal balance;//融合券余额///
        
        /// <summary>
        /// A string, not a decimal like the other amounts; 0 marks a voucher that is not a
        /// consumption voucher.
        /// </summary>
        public string diff_deduct;//消费券交叉使用，指这次扣的消费卷金额 ，0表示不是消费券///
        
        public decimal payable;//融合券应付金额///
    }
    
    
    /// <summary>
    /// Four point figures kept as strings behind plain properties, with no XML attributes and no
    /// arithmetic between them.
    /// </summary>
    public class CrmBalance
    {
        private string _valid_cent; //积分余额///
        
        private string _year_cent;// 本年积分余额///
        
        private  string _stage_cent;	// 分阶段积分余额///
        
        private string _total_cent; //所有积分总和///


        
        public string Year_Cent
        {
            get { return _year_cent; }
            set { _year_cent = value; }
        }
        

        public string Stage_Cent
        {
            get { return _stage_cent; }
            set { _stage_cent = value; }
        }
        

        public string Total_Cent
        {
            get { return _total_cent; }
            set { _total_cent = value; }
        }
        public string Valid_Cent
        {
            get { return _valid_cent; }
            set { _valid_cent = value; }
        }
    }

    /// <summary>
    /// 积分兑换003022
    /// </summary>
    [XmlRoot("bfcrm_req", IsNullable = false)]
    public class CrmAppReq_0122
    {
        [XmlAttribute]
        public string app = "0122";

        /// <summary>
        /// session_id is sent as a root attribute next to app, while memberid, fljf and skymc
        /// become child elements of the root.
        /// </summary>
        [XmlAttribute]
        public string session_id;

        public string memberid;
        public string fljf;
        public string skymc;
    }

    /// <summary>
    /// Reply to 0122: success is an attribute, while jf_used, flje and jlbh are read from child
    /// elements of the root.
    /// </summary>
    [XmlRoot("bfcrm_resp", IsNullable = false)]
    public class CrmAppResp_0122
    {
        [XmlAttribute]
        public string success;
        public string jf_used;

        public string flje;

        public string jlbh;


    }
}
