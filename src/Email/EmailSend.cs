/*
 * Sends the shop's customer mails in two ways. Template methods load an HTML file, replace literal
 * <%=...%> placeholders with order or user values, and hand the text to the SMTP helper,
 * discarding any send error; AysnSendEmail runs the order mail on a pool thread through
 * SendEmaildml. The EmailSend_ methods instead queue a message keyed by an Emailenum value, with a
 * pipe-joined or order-code payload, and the order ones first ask CheckIsSendEmail whether the
 * user accepts mail.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI.WebControls;
namespace Selnotec.www.Rules.Email
{
	/// <summary>
	/// 邮件发送类。
	/// </summary>
	public class EmailSend
	{
		//异步发送
		private delegate void DelegateName(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform,System.Collections.ArrayList adetail,string tempath);
		/// <summary>
		/// 发送下单信息
		/// </summary>
		/// <param name="oform"></param>
		/// <param name="adetail"></param>
		public static void UserOformEmailSend(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform,System.Collections.ArrayList adetail)
		{
			//打开模版文件
			string html = Selnotec.PMethod.IOOper.FileOper.OpenFile(System.Web.HttpContext.Current.Server.MapPath("/PublicControls/html/UserOrderForm.html"));		
			//拼装表格
			string STR = UserProduct_List(adetail);
			// The amount due is Price + TransferPrice + AdditionalPrice - PaidPrice, e.g. 100 + 10
			// + 0 - 20 = 90, while Formprice below leaves out PaidPrice and shows 110. The
			// cash-on-delivery text is the default; it is replaced first by the online text when
			// PayMentcheck accepts the payment type, then by the postal-remittance text for type
			// 04, which wins if both apply.
			string tipstr="<li>订单需要支付金额"+System.Convert.ToString(oform.Price+oform.TransferPrice+oform.AdditionalPrice-oform.PaidPrice)+"元。<br />"	
				+"<li>请在收货时向送货员支付您的订单款项，祝您购物愉快！";
			//支付方式
			string TransferType="货到付款";
			if(Config.PayMentcheck(oform.PaymentTypeID))
			{
				tipstr="<li>订单需要支付金额"+System.Convert.ToString(oform.Price+oform.TransferPrice+oform.AdditionalPrice-oform.PaidPrice)+"元。<br />"	
					+ "<li><span class=\"STYLE5\">网上支付方式未支付的订单将保留24小时， 如果您现在不方便支付，可于24小时内到“<a href=\"http://my.shop.example/User/User_Order_List.aspx\">我的账户</a>”中完成支付。</span>";

				TransferType="在线支付";
			}
			if(oform.PaymentTypeID == "04")
			{
				tipstr="<li>订单需要支付金额"+System.Convert.ToString(oform.Price+oform.TransferPrice+oform.AdditionalPrice-oform.PaidPrice)+"元，"
					+"请您汇款时在汇款单附言栏注明您的订单号和联系电话，"
					+"以便我们及时处理您的款项和订单。祝你购物愉快！<br />"
					+"<li>我们会在7日内为您保留未支付的订单，请及时支付。“<a href=\"http://www.shop.example/About/servise_d.html\">邮局汇款地址</a>”</span>";

				TransferType="邮局汇款";
			}
			// Replace is literal and case-sensitive, so a placeholder spelled any other way in the
			// template stays in the mail unchanged.
			html = html.Replace("<%=UserName%>",System.Convert.ToString(oform.UserName));
			html = html.Replace("<%=UserOrderForm%>", System.Convert.ToString(STR));
			html = html.Replace("<%=FormCode%>", System.Convert.ToString(oform.FormCode));
			html = html.Replace("<%=Price%>", System.Convert.ToString(oform.Price));
			html = html.Replace("<%=TransferPrice%>", System.Convert.ToString(oform.TransferPrice));
			html = html.Replace("<%=Formprice%>", System.Convert.ToString(oform.Price+oform.TransferPrice+oform.AdditionalPrice));
			html = html.Replace("<%=TransferType%>", TransferType);
			html = html.Replace("<%=WordString%>", tipstr);
			// Every template method builds its own sender with the same fixed server, account and
			// addresses; only Body, Subject and To differ.
			Selnotec.PMethod.Email.Send_Email send_email = new Selnotec.PMethod.Email.Send_Email();
			send_email.Body=html;
			send_email.From="webmaster@shop.example";
			send_email.FromName="selnotec";
			send_email.HTML=true;
			send_email.MailSmtpServer="smtp.shop.example";
			send_email.MailValiUsername="mailer@shop.example";
			send_email.MailValiPassword="SMTP_PASSWORD_PLACEHOLDER";
			send_email.ReplyTo="service@shop.example";
			send_email.Subject="下单成功";
			send_email.To=oform.Email;
			// Send failures are discarded, so callers cannot tell whether the mail left.
			try
			{
				send_email.Sending();
			}
			catch{}
		}
		/// <summary>
		/// 产品列表
		/// </summary>
		/// <param name="adetail"></param>
		/// <returns></returns>
		public static string UserProduct_List(System.Collections.ArrayList adetail)
		{
			string PStr=
				"<table width=\"600\" height=\"99\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">"
				+ "<tr bgcolor=\"#7F7573\"><td width=\"53\" height=\"33\"><span class=\"STYLE4\">序号</span></td>"
				+ "<td width=\"306\" height=\"33\" align=\"left\"><span class=\"STYLE4\">商品名称</span></td>"
				+ "<td width=\"152\" height=\"33\" align=\"left\"><span class=\"STYLE4\">信息</span></td>"
				+ "<td width=\"87\" height=\"33\" align=\"left\" ><span class=\"STYLE4\">小计</span></td>";
			// A null or empty list yields only the header row; each element must be an OrderDetail
			// or the cast throws.
			if(adetail !=null && adetail.Count > 0)
			{
				for(int i=0;i<adetail.Count;i++)
				{
					Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderDetail od=((Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderDetail)adetail[i]);
					PStr=PStr + UserProductRows(od,i);
				}
			}
			return PStr;
		}
		private static string UserProductRows(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderDetail od,int i)
		{
			// Rows are numbered from 1. The product link uses the first seven characters of
			// ProductCode, so a shorter code throws, and the subtotal is OrderAmount times
			// SellPrice, e.g. 2 × 59 = 118.
			string sRows="<tr><td height=\"80\" class=\"borTableL\"><span class=\"STYLE5\">"+(i+1)+"</span></td>";
			sRows=sRows+"<td height=\"80\" align=\"left\" class=\"borTableC\"><span class=\"STYLE5\"><a href='"+Config.getProductUrl(od.ProductCode.Substring(0,7))+"'>" + od.ProductName + "</a></span></td>";
			sRows=sRows+"<td height=\"80\" align=\"left\" class=\"borTableC\"><span class=\"STYLE5\">尺寸："+od.Size+"<br />数量："+od.OrderAmount+"<br />单价："+od.SellPrice+"</span></td>";
			sRows=sRows+"<td height=\"80\" align=\"left\" class=\"borTableR\"><span class=\"STYLE5\">"+(od.OrderAmount*od.SellPrice)+"</span></td>";
			return sRows;
		}
		/// <summary>
		/// 用户注册发邮件
		/// </summary>
		/// <param name="UserName"></param>
		public static void UserRegEmail(string UserName)
		{
			//打开模版文件
			string html = Selnotec.PMethod.IOOper.FileOper.OpenFile(System.Web.HttpContext.Current.Server.MapPath("/PublicControls/html/NewUserReg.html"));
			// The same UserName fills the name, user-name and Email placeholders and is also the
			// recipient, so it has to be a mail address.
			html = html.Replace("<%=UserTrueName%>",UserName);
			html=html.Replace("<%=UserName%>",UserName);
			//激活用的Email
			html=html.Replace("<%=Email%>",UserName);


			Selnotec.PMethod.Email.Send_Email send_email = new Selnotec.PMethod.Email.Send_Email();
			send_email.Body=html;
			send_email.From="webmaster@shop.example";
			send_email.FromName="selnotec";
			send_email.HTML=true;
			send_email.MailSmtpServer="smtp.shop.example";
			send_email.MailValiUsername="mailer@shop.example";
			send_email.MailValiPassword="SMTP_PASSWORD_PLACEHOLDER";
			send_email.ReplyTo="service@shop.example";
			send_email.Subject="恭喜您，已成功注册为VANCL会员！";
			send_email.To=UserName;
			try
			{
				send_email.Sending();
			}
			catch{}
		}
		/// <summary>
		/// 找回会员密码
		/// </summary>
		/// <param name="Email"></param>
		/// <param name="UserName"></param>
		/// <param name="Randomtring"></param>
		/// <param name="UserID"></param>
		public static void UserLostPassWord(string Email,string UserName,string Randomtring,string UserID)
		{
			//打开模版文件
			string html = Selnotec.PMethod.IOOper.FileOper.OpenFile(System.Web.HttpContext.Current.Server.MapPath("/PublicControls/html/LostPassWord.html"));

			// These placeholders have a space before %>, unlike the other templates, and the
			// template must match them exactly; Randomtring is inserted as the new password.
			html = html.Replace("<%=UserName %>",UserName);
			html = html.Replace("<%=NewPassWord %>",Randomtring);
			html = html.Replace("<%=UserID %>",UserID);

			Selnotec.PMethod.Email.Send_Email send_email = new Selnotec.PMethod.Email.Send_Email();
			send_email.Body=html;
			send_email.From="webmaster@shop.example";
			send_email.FromName="selnotec";
			send_email.HTML=true;
			send_email.MailSmtpServer="smtp.shop.example";
			send_email.MailValiUsername="mailer@shop.example";
			send_email.MailValiPassword="SMTP_PASSWORD_PLACEHOLDER";
			send_email.ReplyTo="service@shop.example";
			send_email.Subject="Selnotec 密码找回";
			send_email.To=Email;
			try
			{
				send_email.Sending();
			}
			catch{}
		}
		/// <summary>
		/// 发送取消订单的邮件
		/// </summary>
		/// <param name="UserName"></param>
		/// <param name="OrderForm"></param>
		public static void cancel_Order(string UserName,string OrderForm)
		{
			string html = Selnotec.PMethod.IOOper.FileOper.OpenFile(System.Web.HttpContext.Current.Server.MapPath("/PublicControls/html/Cancel_Order.html"));

			// UserName is both the addressee shown in the body and the recipient address;
			// OrderForm, the order code, also goes into the subject.
			html = html.Replace("<%=Addressee%>",UserName);
			html = html.Replace("<%=FormCode%>",OrderForm);

			Selnotec.PMethod.Email.Send_Email send_email = new Selnotec.PMethod.Email.Send_Email();
			send_email.Body=html;
			send_email.From="webmaster@shop.example";
			send_email.FromName="selnotec";
			send_email.HTML=true;
			send_email.MailSmtpServer="smtp.shop.example";
			send_email.MailValiUsername="mailer@shop.example";
			send_email.MailValiPassword="SMTP_PASSWORD_PLACEHOLDER";
			send_email.ReplyTo="service@shop.example";
			send_email.Subject="VANCL客服中心：订单"+OrderForm+"已取消成功";
			send_email.To=UserName;
			try
			{
				send_email.Sending();
			}
			catch{}
		}

		/// <summary>
		/// 异步发送Email
		/// </summary>
		/// <param name="oform"></param>
		/// <param name="adetail"></param>
		/// <param name="tempath"></param>
		public static void AysnSendEmail(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform,System.Collections.ArrayList adetail,string tempath)
		{
			// The delegate is passed as the async state so the callback can call EndInvoke on the
			// same instance and end the BeginInvoke pair. The product links of the mail are built
			// from the request's host, so the pool thread gets a context of its own with the
			// request's address.
			HttpContext context=new HttpContext(new HttpRequest("",HttpContext.Current.Request.Url.ToString(),""),new HttpResponse(System.IO.TextWriter.Null));
			DelegateName datadelegatename=delegate(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm o,System.Collections.ArrayList a,string t){HttpContext.Current=context;SendEmaildml(o,a,t);};
			AsyncCallback callback=new AsyncCallback(callBackMethed);
			datadelegatename.BeginInvoke(oform,adetail,tempath,callback,datadelegatename);
		}
		private static void callBackMethed(IAsyncResult iar)
		{
			DelegateName dn=iar.AsyncState as DelegateName;
			// An exception thrown in SendEmaildml surfaces here on a pool thread, where nothing
			// would handle it. SendEmaildml catches send failures itself; template or table errors
			// are dropped here like them.
			try
			{
				dn.EndInvoke(iar);
			}
			catch{}
		}
		/// <summary>
		/// This is the same body as UserOformEmailSend, except the template path is supplied by the
		/// caller. It reads no template through HttpContext; the product links still need the
		/// request's host from HttpContext.Current.
		/// </summary>
		public static void SendEmaildml(Selnotec.www.DatasInfo.DataLayer.DataClasses.OrderForm oform,System.Collections.ArrayList adetail,string tempath)
		{
			//打开模版文件
			string html = Selnotec.PMethod.IOOper.FileOper.OpenFile(tempath);		
			//拼装表格
			string STR = UserProduct_List(adetail);
			// Same amount and payment-type rules as UserOformEmailSend.
			string tipstr="<li>订单需要支付金额"+System.Convert.ToString(oform.Price+oform.TransferPrice+oform.AdditionalPrice-oform.PaidPrice)+"元。<br />"	
				+"<li>请在收货时向送货员支付您的订单款项，祝您购物愉快！";
			//支付方式
			string TransferType="货到付款";
			if(Config.PayMentcheck(oform.PaymentTypeID))
			{
				tipstr="<li>订单需要支付金额"+System.Convert.ToString(oform.Price+oform.TransferPrice+oform.AdditionalPrice-oform.PaidPrice)+"元。<br />"	
					+ "<li><span class=\"STYLE5\">网上支付方式未支付的订单将保留24小时， 如果您现在不方便支付，可于24小时内到“<a href=\"http://my.shop.example/User/User_Order_List.aspx\">我的账户</a>”中完成支付。</span>";

				TransferType="在线支付";
			}
			if(oform.PaymentTypeID == "04")
			{
				tipstr="<li>订单需要支付金额"+System.Convert.ToString(oform.Price+oform.TransferPrice+oform.AdditionalPrice-oform.PaidPrice)+"元，"
					+"请您汇款时在汇款单附言栏注明您的订单号和联系电话，"
					+"以便我们及时处理您的款项和订单。祝你购物愉快！<br />"
					+"<li>我们会在7日内为您保留未支付的订单，请及时支付。“<a href=\"http://www.shop.example/About/servise_d.html\">邮局汇款地址</a>”</span>";

				TransferType="邮局汇款";
			}
			html = html.Replace("<%=UserName%>",System.Convert.ToString(oform.UserName));
			html = html.Replace("<%=UserOrderForm%>", System.Convert.ToString(STR));
			html = html.Replace("<%=FormCode%>", System.Convert.ToString(oform.FormCode));
			html = html.Replace("<%=Price%>", System.Convert.ToString(oform.Price));
			html = html.Replace("<%=TransferPrice%>", System.Convert.ToString(oform.TransferPrice));
			html = html.Replace("<%=Formprice%>", System.Convert.ToString(oform.Price+oform.TransferPrice+oform.AdditionalPrice));
			html = html.Replace("<%=TransferType%>", TransferType);
			html = html.Replace("<%=WordString%>", tipstr);
			Selnotec.PMethod.Email.Send_Email send_email = new Selnotec.PMethod.Email.Send_Email();
			send_email.Body=html;
			send_email.From="webmaster@shop.example";
			send_email.FromName="selnotec";
			send_email.HTML=true;
			send_email.MailSmtpServer="smtp.shop.example";
			send_email.MailValiUsername="mailer@shop.example";
			send_email.MailValiPassword="SMTP_PASSWORD_PLACEHOLDER";
			send_email.ReplyTo="service@shop.example";
			send_email.Subject="下单成功";
			send_email.To=oform.Email;
			try
			{
				send_email.Sending();
			}
			catch{}
		}
		/// <summary>
		/// 用户申请找回密码-邮件发送
		/// </summary>
		/// <param name="UserID"></param>
		public static void EmailSend_USER_PWD(int UserID,string Password)
		{
			Selnotec.www.Rules.SelnotecXml.AsyncMsg.Msg msg = new Selnotec.www.Rules.SelnotecXml.AsyncMsg.Msg();
			try
			{
				// The payload is UserID and Password joined by a pipe, e.g. 42|abc; queueing
				// errors are discarded.
				msg.AddMsgAsync(Emailenum.USER_PWD, UserID+"|" + Password, 1);
			}
			catch
			{

			}
		}
		/// <summary>
		/// 用户注册-邮件发送
		/// </summary>
		/// <param name="UserID"></param>
		public static void EmailSend_UserReg(int UserID,string Password)
		{
			Selnotec.www.Rules.SelnotecXml.AsyncMsg.Msg msg = new Selnotec.www.Rules.SelnotecXml.AsyncMsg.Msg();
			try
			{
				msg.AddMsgAsync(Emailenum.USER_REG, UserID+"|" + Password, 1);
			}
			catch
			{

			}
		}
		/// <summary>
		/// 提交订单-邮件发送；
		/// </summary>
		/// <param name="FormCode"></param>
		/// <param name="PaymentTypeID"></param>
		/// <param name="UserID"></param>
		public static void EmailSend_SubmitOrder(long FormCode,string PaymentTypeID,int UserID)
		{
			try
			{
				// The key is ORDER_SUBMIT_COD only for payment type 01; any other value, null
				// included, selects ORDER_SUBMIT_CBD. This is the one method here that queues
				// through MsgWeb rather than Msg.
				if(CheckIsSendEmail(UserID))
				{
					Selnotec.www.Rules.SelnotecXml.AsyncMsgWeb.MsgWeb msg = new Selnotec.www.Rules.SelnotecXml.AsyncMsgWeb.MsgWeb();
					string strTemp = Emailenum.ORDER_SUBMIT_COD;
					if (PaymentTypeID!="01")
					{
						strTemp = Emailenum.ORDER_SUBMIT_CBD;
					}
					msg.AddMsgAsync(strTemp, FormCode.ToString(), 1);
				}
			}
			catch(Exception ex)
			{
				// Errors, a failed CheckIsSendEmail query among them, are logged with the request
				// URL; the logging is wrapped too because it reads HttpContext.Current, and any
				// failure there is dropped.
				try
				{
					global::Common.Logging.ILog log = global::Common.Logging.LogManager.GetLogger("logger");
					if(ex != null)
					{
						// The lambda defers message formatting until the logger decides to write
						// an error entry.
						log.Error(m => m("URL:{0}\r\nMessage:{1}", System.Web.HttpContext.Current.Request.Url, ex.Message), ex);
					}
				}
				catch
				{

				}
			}
		}
		/// <summary>
		/// 用户是否允许接收系统邮件
		/// </summary>
		/// <param name="UserID"></param>
		/// <returns></returns>
		public static bool CheckIsSendEmail(int UserID)
		{
			// The inner join drops users whose Source has no usersourcetype row, so they count as
			// refusing mail, like unknown users and a NULL AllowSendMsg. The query uses the
			// parameterless SqlConn, not the activity connection.
			System.Data.SqlClient.SqlCommand sqlcmd=new System.Data.SqlClient.SqlCommand("select AllowSendMsg from Users as a inner join usersourcetype(nolock) as b on(a.Source=b.Source)  where a.UserID=@UserID");
			sqlcmd.Parameters.Add("@UserID",System.Data.SqlDbType.Int).Value=UserID;
			System.Data.DataTable dt=new Selnotec.PMethod.Sql.SqlConn().sqlExecute(sqlcmd);
			bool returnValue=false;//默认为不接受任何邮件
			if(dt!=null && dt.Rows.Count>0)
			{
				// Convert.ToBoolean reads the flag as true or false; a DBNull cell gives false.
				returnValue=(!(dt.Rows[0][0] is DBNull))?Convert.ToBoolean(dt.Rows[0][0]):false;
			}
			return returnValue;
		}
		/// <summary>
		/// 取消订单-邮件发送；
		/// FormCode该订单中取消商品所属的订单编码
		/// PaymentTypeID该订单中取消商品所属的订单支付方式
		/// UserID该订单所属的用户
		/// </summary>
		/// <param name="FormCode"></param>
		/// <param name="PaymentTypeID"></param>
		/// <param name="UserID"></param>
		public static void EmailSend_CencelOrder(long FormCode,string PaymentTypeID,int UserID)
		{
			
			// Unlike EmailSend_SubmitOrder, the permission query runs outside any try, so database
			// errors reach the caller; only the queueing call is guarded. Payment type 01 selects
			// ORDER_CANCEL_COD, anything else ORDER_CANCEL_CBD.
			if(CheckIsSendEmail(UserID))
			{
				Selnotec.www.Rules.SelnotecXml.AsyncMsg.Msg msg = new Selnotec.www.Rules.SelnotecXml.AsyncMsg.Msg();
				string strTemp = Emailenum.ORDER_CANCEL_COD;
				if (PaymentTypeID!="01")
				{
					strTemp = Emailenum.ORDER_CANCEL_CBD;
				}
				try
				{
					msg.AddMsgAsync(strTemp, FormCode.ToString(), 1);
				}
				catch
				{

				}
			}
		}
		/// <summary>
		/// 发送Email类别
		/// </summary>
		public class Emailenum
		{
			/// <summary>
			/// Keys passed as the first argument of AddMsgAsync; each value equals its field name.
			/// </summary>
			public static string USER_REG = "USER_REG";
			public static string ORDER_SUBMIT_COD = "ORDER_SUBMIT_COD";
			public static string ORDER_SUBMIT_CBD = "ORDER_SUBMIT_CBD";
			public static string ORDER_CANCEL_COD = "ORDER_CANCEL_COD";
			public static string ORDER_CANCEL_CBD = "ORDER_CANCEL_CBD";
			public static string ORDER_OUTSTORE = "ORDER_OUTSTORE";
			public static string USER_PWD = "USER_PWD";
			public Emailenum()
			{
			}
		}
	}
}
