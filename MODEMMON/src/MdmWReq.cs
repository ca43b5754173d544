using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace MODEMMON
{
	// モデムのWeb画面から情報を取得するクラス
	public class MdmWReq
	{
		private MdmReg		cReg;
		private MdmXml		cXml;

		private bool		p_connect;		// 接続中ならtrue
		private int			p_link_down;	// 下りリンク速度(kbps)
		private int			p_link_up;		// 上りリンク速度(kbps)
		private string		p_ip;			// IPアドレス
		private string[]	p_opts = new string[MdmXml.MAX_OPT];	// オプション値
		private string		p_log;			// 通信ログ
		private string		p_estr;			// エラー情報
		private string		p_errUrl;		// 失敗したページ
		private string		p_errKey;		// 失敗したキー

		private Dictionary<string,string>	g_pages;	// 1回の確認で取得したページ

		public MdmWReq(MdmReg reg,MdmXml mxml)
		{
			cReg=reg;
			cXml=mxml;
			p_ip="";
			p_log="";
			p_estr="";
			p_errUrl="";
			p_errKey="";
		}

		// 接続状態・リンク速度・IP・オプション値を取得する
		public bool GetStat(){
			return retry(readStat);
		}

		// 通信ログを取得する
		public bool GetLog(){
			return retry(delegate(){
				p_log=getValue(cXml.LogURL,cXml.LogKey1,cXml.LogKey2,cXml.LogKey2Cnt);
			});
		}

		// 取得に失敗したら retryNum 回まで sleep2 ミリ秒おいてやり直す
		private bool retry(ThreadStart read){
			for(int i=0;;i++){
				g_pages=new Dictionary<string,string>();
				try{
					read();
					p_estr="";
					return true;
				}catch(Exception ex){
					p_estr=ex.Message;
				}
				if(i>=cReg.retryNum){
					return false;
				}
				Thread.Sleep(cReg.sleep2);
			}
		}

		private void readStat(){
			string conn=getValue(cXml.ConnURL,cXml.ConnKey1,cXml.ConnKey2,cXml.ConnKey2Cnt);
			p_connect=(conn.IndexOf(cXml.ConnWord)>=0);
			p_link_down=0;
			p_link_up=0;
			p_ip="";
			for(int i=0;i<MdmXml.MAX_OPT;i++){
				p_opts[i]="";
			}
			// 切断中は速度等が表示されないので取得しない
			if(p_connect){
				p_link_down=toInt(getValue(cXml.DownSpeedURL,cXml.DownSpeedKey1,cXml.DownSpeedKey2,cXml.DownSpeedKey2Cnt));
				if(cXml.UpSpeedURL.Length>0){
					p_link_up=toInt(getValue(cXml.UpSpeedURL,cXml.UpSpeedKey1,cXml.UpSpeedKey2,cXml.UpSpeedKey2Cnt));
				}
				p_ip=getValue(cXml.IpURL,cXml.IpKey1,cXml.IpKey2,cXml.IpKey2Cnt).Trim();
				for(int i=0;i<cXml.optnum;i++){
					OptPara op=cXml.opts[i];
					p_opts[i]=getValue(op.url,op.key1,op.key2,op.key2Cnt).Trim();
				}
			}
		}

		private int toInt(string s){
			return int.Parse(s,NumberStyles.Integer|NumberStyles.AllowThousands);
		}

		// ページ内の key1 の後ろから key2 の前までの文字列を返す
		// key2 が空なら key2Cnt 文字を返す
		private string getValue(string url,string key1,string key2,int key2Cnt){
			p_errUrl=url;
			p_errKey=key1;
			string page=getPage(url);
			int st=page.IndexOf(key1);
			if(st<0){
				throw new Exception("キーが見つかりません。");
			}
			st+=key1.Length;
			int ed;
			if(key2.Length>0){
				p_errKey=key2;
				ed=page.IndexOf(key2,st);
				if(ed<0){
					throw new Exception("キーが見つかりません。");
				}
			}else{
				ed=Math.Min(st+key2Cnt,page.Length);
			}
			return page.Substring(st,ed-st);
		}

		// ページを取得する（同じページは1回の確認で1度だけ読む）
		private string getPage(string url){
			string page;
			if(g_pages.TryGetValue(url,out page)){
				return page;
			}
			HttpWebRequest req=(HttpWebRequest)WebRequest.Create(new Uri(new Uri(cReg.url),url));
			req.Credentials=new NetworkCredential(cReg.user,cReg.passwd);
			req.Timeout=cReg.timeout*1000;
			if(cReg.pxuri.Length>0){
				req.Proxy=new WebProxy(cReg.pxuri,cReg.pxlocal_b);
			}
			using(HttpWebResponse res=(HttpWebResponse)req.GetResponse()){
				StreamReader sr=new StreamReader(res.GetResponseStream(),Encoding.GetEncoding(cReg.codeStr));
				page=sr.ReadToEnd();
				sr.Close();
			}
			// 受信後の無処理時間
			Thread.Sleep(cReg.sleep);
			g_pages[url]=page;
			return page;
		}

		public bool connect		{ get { return p_connect;}}
		public int link_down	{ get { return p_link_down;}}
		public int link_up		{ get { return p_link_up;}}
		public string ip		{ get { return p_ip;}}
		public string[] opts	{ get { return p_opts;}}
		public string log		{ get { return p_log;}}
		public string estr		{ get { return p_estr;}}
		public string errUrl	{ get { return p_errUrl;}}
		public string errKey	{ get { return p_errKey;}}
	}
}
