/*
 * Appends lines of a multi-line log text to modemLog.log in the executable's folder, without
 * repeating what an earlier call already wrote. The constructor reads the file once to recover its
 * last line and how often that line repeated at the end. AddLog then finds that line in the new
 * text with findSameLine, steps past the repeats, and writes only what follows, updating
 * g_lastLine and g_repet for the next call. Only lines longer than 20 characters after trimming
 * count anywhere.
 */
using System;
using System.IO;
using System.Text;

namespace MODEMMON
{
	// 通信ログファイルへの追記
	public class Dr202Log
	{
		/// <summary>
		/// Trim set: full-width space, LF and CR; ASCII spaces and tabs are kept.
		/// </summary>
		const string CHARS_DELIM="　\n\r";

		private string			p_estr;
		private string			fpath;
		private MdmReg			cReg;
		private string			g_lastLine="";
		private int				g_repet;
		private clsCommon		cCom;

		public Dr202Log(MdmReg reg)
		{
			cCom=new clsCommon();
			fpath=System.Reflection.Assembly.GetExecutingAssembly().Location;
			fpath=clsCommon.getBasePath(fpath)+"modemLog.log";
			cReg=reg;
			getLastLine();
		}
		// ログファイルの最終行文字列を求める
		// 末尾の繰り返しならg_repetに繰り返し回数を返す
		// （例：1回繰り返しがあったなら、g_repet=1, 2回繰り返しがあったなら、g_repet=2）
		private string	getLastLine(){
			// Scans the whole file so the last qualifying line wins. For example, qualifying lines
			// A, B, B, B leave g_lastLine as B and g_repet as 2. A missing or unreadable file
			// clears g_lastLine and stores the message in p_estr.
			string	delims=CHARS_DELIM;
			g_repet=0;
			try{
				StreamReader rf=new StreamReader(this.fpath,System.Text.Encoding.GetEncoding(cReg.codeStr));
				string	line;
				// ログファイルを読み込む
				while((line=rf.ReadLine())!=null){
					line=line.TrimEnd(delims.ToCharArray());	// 末尾の空白等を除去
					line=line.TrimStart(delims.ToCharArray());	// 先頭の空白等を除去
					if(line.Length>20){
						if(line.Equals(this.g_lastLine)){
							g_repet++;
						}else{
							g_repet=0;
							g_lastLine=line;
						}
					}
				}
				rf.Close();
			}
			catch(Exception ex){
				this.p_estr=ex.Message;
				g_lastLine="";
			}
			return g_lastLine;
		}
		// strLog（対象文字列）のpoint位置から改行までの文字列をsLineに返し
		// point位置を次の行の先頭に移動する
		// 戻り値は、次の行の先頭位置
		private int getNextLine(string strLog,int point,ref string sLine){
			string	delims=CHARS_DELIM;
			string	line="";
			int		ret;
			// Only text that ends in CRLF forms a line, so a final fragment without CRLF is never
			// returned. A found line always yields at least 2, which lets 0 mean the end.
			ret=strLog.IndexOf("\r\n",point);
			if(ret>=0){
				line=strLog.Substring(point,ret-point);
				ret+=2;
				line=line.TrimEnd(delims.ToCharArray());	// 末尾の空白等を除去
				line=line.TrimStart(delims.ToCharArray());	// 先頭の空白等を除去
				sLine=line;
			}else{
				ret=0;	// 終了
			}
			return ret;
		}
		// lstLine文字列をstrLog内から探し、見つけた末尾位置を返す
		// 見つからなかった場合は0を返す
		// repetは、前回の最終行がなんらかの理由（サーバーエラー）で、繰り返していた回数
		private int findSameLine(string strLog,string lstLine,int repet){
			string	line="";
			int		point=0;
			// For example, with last line B, repet 2 and text A, B, B, B, C: the first B matches,
			// the two further Bs are skipped, and the start of C is returned. If B never appears,
			// the loop ends with point 0.
			while((point=getNextLine(strLog,point,ref line))>0){
				if(lstLine.Equals(line)){
					// Skips copies of the last line that were already logged as repeats; with
					// repet 2, up to two more identical lines are consumed. The text may end first.
					for(;repet>0;repet--){
						int nextp=getNextLine(strLog,point,ref line);
						if(nextp==0 || !lstLine.Equals(line)){	// 続く「行」がないか、1から順に比較していき、一致しなかった場合
							break;
						}
						point=nextp;
					}
					break;
				}
			}
			return point;
		}
		// ログリソース文字列を解析して、ログを追記する
		public bool	AddLog(string strLog){
			bool			ret=true;
			StreamWriter	wf;
			wf=new StreamWriter(this.fpath,true,cCom.getEncode());
			string			line="";
			int				point=0;
			// 前回ログの最終行が見つかったか？
			if(g_lastLine.Length>0){
				point=findSameLine(strLog,g_lastLine,g_repet);
			}
			try{
				// A point of 0 with a known last line means the previous tail was not found. A
				// marker line then separates the old entries from the new text, which is appended
				// from its start.
				if(point==0 && g_lastLine.Length>0){
					wf.WriteLine("<!-- intervals -->");		// 24時間以上の間隔がみられた
				}
				while((point=getNextLine(strLog,point,ref line))>0){
					if(line.Length>20){
						if(line.Equals(this.g_lastLine)){
							g_repet++;
							// A skipped duplicate still increments g_repet, which findSameLine
							// uses on the next call to skip that many copies.
							if(cReg.loguniq){	// 重複を除く指定の場合、重複の追記を行わない
								continue;	// 重複の場合は行を追記しない
							}
						}else{
							g_repet=0;
						}
						wf.WriteLine(line);
						g_lastLine=line;
					}
				}
			}
			catch(Exception ex){
				ret=false;
				this.p_estr=ex.Message;
			}
			finally{
				wf.Close();
			}
			return ret;
		}

		/// <summary>
		/// Message of the last caught exception; a later success does not clear it.
		/// </summary>
		public string estr { get { return p_estr;}}

	}
}
