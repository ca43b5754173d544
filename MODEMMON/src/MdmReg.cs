/*
 * Holds the program's settings as fields and loads and saves them either from an XML file read
 * into a dsEnv dataset or from three subkeys under HKEY_CURRENT_USER. The constructor picks the
 * store: it starts in XML mode and falls back to the registry when the file can't be read, and
 * RdStart also falls back to the registry for any table that has no row. Each load or save runs as
 * a start call that sets the shared g_drv row or g_rKey key, then a series of GetValue or SetValue
 * calls on it, then an end call that commits the row or closes the key. Booleans are stored as 0/1
 * integers, and the password is saved only as encrypted bytes. Callers change values through the
 * properties and persist them with SvConfig, SvTime and SvPoint.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing;
using Microsoft.Win32;

namespace MODEMMON
{
	/// <summary>
	/// Windowsレジストリ操作クラス
	/// </summary>
	public class MdmReg
	{
		/// <summary>
		/// File name of the settings XML; LdConfigXML and SvConfigXML pass it through
		/// cCom.getExePath and read or write the whole g_dsReg dataset there.
		/// </summary>
		public const string FN_XML_ENV = "modemenv.xml";
		private const string TN_ENV = "xEnv";
		private const string TN_POINT = "xPoint";
		private const string TN_TIME = "xTime";

		/// <summary>
		/// Fallback values: DefaultProp uses them when no store can be opened, and ToProp uses them
		/// for each name missing from a store that did open.
		/// </summary>
		private const string DEF_URL = "http://192.168.0.1/";
		private const string DEF_USER = "admin";
		private const string DEF_PASSWD = "";
		private const int DEF_IVAL = 0;
		private const int DEF_TOUT = 10;
		private const int DEF_RHOUR = 0;
		private const int DEF_OHOUR = 0;
		private const int DEF_ALIGN = 0;
		private const int DEF_SLEEP = 0;
		private const int DEF_LOGNUM = 10;
		private const string DEF_MODEM = "DR202C";
		private const int DEF_CODE = 0;

		/// <summary>
		/// Subkeys of HKEY_CURRENT_USER. Config pairs with the xEnv table, Time with xTime and
		/// Point with xPoint, so each key and its table hold the same value names.
		/// </summary>
		private const string RKEY_PATH_CONF = @"Software\Landetor\ModemMon\1.0\Config";
		private const string RKEY_PATH_TIME = @"Software\Landetor\ModemMon\1.0\Time";
		private const string RKEY_PATH_POINT = @"Software\Landetor\ModemMon\1.0\Point";

		/// <summary>
		/// Each name serves both as a registry value name and as a column name of the current
		/// dataset row, so renaming one stops already saved settings from being read back under it.
		/// </summary>
		private const string RKEY_URL = "URL";
		private const string RKEY_USER = "User";
		private const string RKEY_PASSWD = "Passwd";
		private const string RKEY_IVAL = "Interval";
		private const string RKEY_TOUT = "TimeOut";
		private const string RKEY_RHOUR = "Rhour";
		private const string RKEY_OHOUR = "Ohour";
		private const string RKEY_ALIGN = "Align";
		private const string RKEY_X = "X";
		private const string RKEY_Y = "Y";
		private const string RKEY_MIN = "Min";
		private const string RKEY_MSG = "Msg";
		private const string RKEY_SLEEP = "Sleep";
		private const string RKEY_TRAY = "Tray";
		private const string RKEY_LOG = "Log";
		private const string RKEY_LOGNUM = "LogNum";
		private const string RKEY_LOGUNIQ = "LogUniq";
		private const string RKEY_MODEM = "ModemName";
		private const string RKEY_CODE = "Code";
		private const string RKEY_DEBUG = "debug";
		private const int DEF_RETRYNUM = 3;
		private const int DEF_SLEEP2 = 500;
		private const int DEF_PCMAX = 100;
		private const int DEF_PCAUTO = 0;
		private const string RKEY_RETRY = "retry";
		private const string RKEY_SLEEP2 = "sleep2";
		private const string RKEY_CRYPT = "crypt";
		private const string RKEY_PASSWD2 = "passwd2";

		//================================ ここから
		//ミニインスペクタ用の定義
		private const string RKEY_PC = "pc";								//ミニインスペクタが使われているか
		/// <summary>
		/// Default performance counter category, instance and counter; the category has no public
		/// setter, so it changes only by loading a stored value.
		/// </summary>
		private const string DEF_CATEGORY = "Network Interface";		//パフォーマンスカウンタのカテゴリ
		private const string DEF_INSTANCE = "NDIS 5.0 driver";			//パフォーマンスカウンタの物理デバイス名
		private const string DEF_COUNTER = "Bytes Received/sec";		//パフォーマンスカウンタの項目名
		private const string RKEY_CATEGORY = "category";				//パフォーマンスカウンタのカテゴリ
		private const string RKEY_INSTANCE = "Instance";				//パフォーマンスカウンタの物理デバイス名
		private const string RKEY_COUNTER = "Counter";				//パフォーマンスカウンタの項目名
		private const string RKEY_PCMAX = "pcmax";					//パフォーマンスカウンタの閾値
		private const string RKEY_PCAUTO = "pcauto";					//ﾊﾟﾌｫｰﾏﾝｽ･ｶｳﾝﾀをｵｰﾄｽｹｰﾙﾓｰﾄﾞで表示する場合ON

		//パフォーマンスカウンタ計測期間用の定義
		private const string RKEY_B_REPS = "reps_b";		//計測開始日を設定するか
		private const string RKEY_B_REPE = "repe_b";		//計測終了日を設定するか
		private const string RKEY_REPS_Y = "reps_y";		//計測開始日(年)
		private const string RKEY_REPS_M = "reps_m";		//計測開始日(月)
		private const string RKEY_REPS_D = "reps_d";		//計測開始日(日)
		private const string RKEY_REPE_Y = "repe_y";		//計測終了日(年)
		private const string RKEY_REPE_M = "repe_m";		//計測終了日(月)
		private const string RKEY_REPE_D = "repe_d";		//計測終了日(日)
		/// <summary>
		/// Stored measurement window; reps and repe use these parts only when reps_b or repe_b is
		/// set.
		/// </summary>
		private const int DEF_REPS_Y = 2005;
		private const int DEF_REPS_M = 1;
		private const int DEF_REPS_D = 1;
		private const int DEF_REPE_Y = 2999;
		private const int DEF_REPE_M = 12;
		private const int DEF_REPE_D = 31;

		//音声起動用の定義
		private const string RKEY_B_SND = "snd_b";					//切断･接続通知音を鳴らす場合ON
		private const string RKEY_SNDPATH = "sndPath";				//切断通知wavファイルのパス
		private const string RKEY_B_SNDCON = "sndcon_b";			//接続通知音を鳴らす場合ON
		private const string RKEY_SNDCONPATH = "sndconPath";			//接続通知wavファイルのパス

		//ﾊﾟｰｿﾅﾙﾌｧｲｱｳｫｰﾙ検査機能用の定義
		private const string RKEY_PX_URI = "pxuri";					//ﾌﾟﾛｷｼｻｰﾊﾞのURI表記型式
		private const string RKEY_B_PX_LCL = "pxlocal_b";			//ﾌﾟﾛｷｼｻｰﾊﾞもﾛｰｶﾙｱﾄﾞﾚｽに登録する場合ON
		
		//透明度/画面ｽﾀｲﾙ変更機能用の定義
		private const string RKEY_OPACITY = "opacity";				//ﾌｫｰﾏの不透明度
		private const int DEF_OPACITY = 100;
		private const string RKEY_B_TP = "transparency";			//透明性を使用する
		private const string RKEY_STYLE = "style";					//画面ｽﾀｲﾙ
		private const int DEF_STYLE = 0;
		private const string RKEY_WIDTH = "width";					//ﾌｫｰﾏ幅
		private const int DEF_WIDTH = 0;
		private const string RKEY_B_OPEN = "open_b";				//起動時にﾌｫｰﾏを開く
		
		//吹出表示機能用の定義
		private const string RKEY_B_BALLOON = "balloon";			//吹出表示を使用する
		
		//色の設定機能用の定義
		private const string RKEY_B_COLOR = "color";					//色を使用する
		/// <summary>
		/// The background colour is kept as four separate channel values rather than one packed
		/// number, and ToProp rebuilds it with Color.FromArgb.
		/// </summary>
		private const string RKEY_COLOR_A = "color_a";
		private const string RKEY_COLOR_R = "color_r";
		private const string RKEY_COLOR_G = "color_g";
		private const string RKEY_COLOR_B = "color_b";				//ｶﾗｰ
		private const string RKEY_B_WHITE = "white_b";				//白には変えない
		//================================ ここまで

		//設定項目
		private string	p_url;
		private string	p_user;
		private string	p_passwd;
		private int		p_ival;
		private int		p_tout;
		private int		p_rhour;
		private int		p_ohour;
		/// <summary>
		/// Values read by LdTime and exposed read-only through rhour_s and ohour_s. The write-only
		/// rhour and ohour fill p_rhour and p_ohour, which SvTime saves, so a save does not change
		/// what rhour_s returns until LdTime runs again.
		/// </summary>
		private int		ps_rhour;
		private int		ps_ohour;
		private int		p_align;
		private int		p_point_x;
		private int		p_point_y;
		private bool	p_min;
		private bool	p_msg;
		private int		p_sleep;
		/// <summary>
		/// Set to the current time by each LdTime call and replaceable through time_s; no method
		/// here saves it.
		/// </summary>
		private DateTime ps_time;
		private bool	p_tray;
		private bool	p_log;
		private int		p_lognum;
		private bool	p_loguniq;
		private string	p_modem;
		private int		p_code;
		private bool	p_debug;
		private int		p_retryNum;
		private int		p_sleep2;

		//ネットワーク監視機能
		private bool	p_pc;						//ミニインスペクタ機能付き
		private string	p_category;					//カテゴリ
		private string	p_instance;					//インスタンス
		private string	p_counter;					//カウンタ
		private int		p_pcauto;					//ﾊﾟﾌｫｰﾏﾝｽ･ｶｳﾝﾀをｵｰﾄｽｹｰﾙﾓｰﾄﾞで表示する
		private int		p_pcmax;					//ﾊﾟﾌｫｰﾏﾝｽ･ｶｳﾝﾀ閾値

		//パフォーマンスカウンタ計測期間
		private bool	p_b_reps;					//計測開始日を設定するか
		private bool	p_b_repe;					//計測終了日を設定するか
		private int		p_reps_y;					//計測開始年
		private int		p_reps_m;					//計測開始月
		private int		p_reps_d;					//計測開始日
		private int		p_repe_y;					//計測終了年
		private int		p_repe_m;					//計測終了月
		private int		p_repe_d;					//計測終了日

		//音声起動機能
		private bool	p_b_snd;					//切断開始･終了時に音を鳴らす
		private string	p_sndPath;					//切断通知時に鳴らすwavファイルのパス
		private bool	p_b_sndcon;					//接続音を鳴らす
		private string	p_sndconPath;				//接続通知時に鳴らすwavファイルのパス

		//パーソナルファイアウォール検査機能
		private string	p_px_uri;					//プロキシサーバのURI文字列
		private bool	p_b_px_local;				//プロキシサーバのホスト名もローカルアドレスに登録する

		//透明度/画面スタイル変更機能
		private int		p_opacity;					//フォーマの不透明度
		private bool	p_b_tp;						//透明化モード
		private int		p_style;					//画面スタイル
		private int		p_width;					//フォーマ幅
		private bool	p_b_open;					//起動時にフォーマを開く

		//吹出表示機能
		private bool	p_b_balloon;				//吹出表示機能をONにする

		//色の設定機能
		private bool	p_b_color;					//設定した色を使用する
		private Color	p_color;					//画面背景の色

		//文字表示機能
		private bool	p_b_white;					//白には変えない

		/// <summary>
		/// The same instance encrypts the password in fromProp and decrypts it in ToProp.
		/// </summary>
		private clsCrypt	cCrypt;					//パスワードの暗号/復号化クラス
		private clsCommon	cCom;

		/// <summary>
		/// True while settings go to the XML dataset, false for the registry. LdConfig turns it off
		/// when the file can't be read. Each load or save copies it into a local flag, which
		/// RdStart may change for one table.
		/// </summary>
		private bool	p_bXml;						//Xmlからの設定情報読み込みモード
		/// <summary>
		/// Dataset holding the xEnv, xTime and xPoint tables; reads and writes use only row 0 of
		/// each, so each table holds one settings row.
		/// </summary>
		private dsEnv	g_dsReg;
		/// <summary>
		/// Cursor shared by GetValue and SetValue, set by RdStart or SvStart together with g_rKey
		/// below, so only one load or save can be in progress at a time.
		/// </summary>
		private DataRowView	g_drv;
		private RegistryKey g_rKey;
		/// <summary>
		/// True when the path separator is a backslash; only then does RdStart try the registry.
		/// </summary>
		private bool	g_bWin;

		/// <summary>
		/// constructor
		/// </summary>
		public MdmReg()
		{
			g_bWin = IsWindows();
			p_bXml = true;

			//== ここから
			p_category	= DEF_CATEGORY;
			// Created before the loads below so that ToProp can decode the stored passwd2 bytes.
			cCrypt		= new clsCrypt("CRYPT_KEY_PLACEHOLDER");
			cCom		= new clsCommon();
			// Created before LdConfig, whose file read fills it, and before LdTime and LdPoint,
			// which build DataViews over its tables.
			g_dsReg		= new dsEnv();
			//== ここまで

			LdConfig();
			// Must follow LdConfig, which loads the XML file into g_dsReg and settles p_bXml;
			// LdTime and LdPoint both start from that state.
			LdTime();
			LdPoint();
		}
		
		/// <summary>
		/// Treats a backslash directory separator as Windows. On any other platform RdStart never
		/// opens the registry, so a table without a row loads defaults.
		/// </summary>
		private bool IsWindows()
		{
			if(Path.DirectorySeparatorChar.ToString() == @"\") 
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only 1 maps to true; 0 and every other stored number, such as 2 or -1, read as false.
		/// </summary>
		private bool ItoB(int inum)
		{
			bool b = false;
			if(inum == 1)
				b = true;
			return b;
		}

		private int BtoI(bool b)
		{
			int i = 0;
			if(b)
				i = 1;
			return i;
		}
		
		/// <summary>
		/// 指定された名前のキー値を取得する
		/// </summary>
		/// <param name="name">取得するキー値の名前</param>
		/// <param name="defvalue">指定された名前のキー値が存在しない場合に返される既定値</param>
		/// <param name="bXml">Xmlからのデータロード時、true</param>
		/// <returns>値</returns>
		private object GetValue(string name, object defvalue, bool bXml)
		{
			// In XML mode a missing column makes the row indexer throw and an empty cell holds
			// DBNull; both give defvalue. In registry mode RegistryKey.GetValue returns defvalue
			// when the name is absent. The object comes back as stored, so callers that unbox with
			// (int) need an int in the store; any other type throws InvalidCastException, which
			// ToProp does not catch.
			object ret = defvalue;
			if(bXml)
			{
				try
				{
					ret = g_drv[name];
					if(ret == System.DBNull.Value)
						ret = defvalue;
				}
				catch(Exception)
				{
					ret = defvalue;
				}
			}
			else
			{
				ret = g_rKey.GetValue(name, defvalue);
			}

			return ret;
		}

		/// <summary>
		/// 指定された名前の値を設定する
		/// </summary>
		/// <param name="name">設定するキー値の名前</param>
		/// <param name="value">設定する値</param>
		/// <param name="bXml">Xmlへのデータセーブ時、true</param>
		private void SetValue(string name, object value, bool bXml)
		{
			if(bXml)
			{
				// Unlike GetValue, nothing is caught here; a missing column or wrong type reaches
				// the caller's catch, which reports false.
				g_drv[name] = value;
			}
			else
			{
				// RegistryKey.SetValue picks the value kind from the object's type: an int becomes
				// a DWORD, a byte array binary data, and other types such as byte are stored as
				// their string form.
				g_rKey.SetValue(name, value);
			}
		}
		
		/// <summary>
		/// DataRowViewを取得する
		/// </summary>
		/// <param name="dv"></param>
		/// <returns>dvが空だったらテーブルに新しいDataRowViewを加えて返す</returns>
		private DataRowView getDRV(DataView dv)
		{
			// Reusing the first row makes repeated saves overwrite one row instead of adding more;
			// an empty view gets a new row, which is how the first save into a fresh table works.
			if(dv.Count > 0)
				return dv[0];
			else
				return dv.AddNew();
		}
		
		/// <summary>
		/// 読込み開始処理
		/// </summary>
		/// <param name="dv"></param>
		/// <param name="rkey"></param>
		/// <param name="bXml">true = Xmlで読取り</param>
		/// <returns>true = 読込開始出来た</returns>
		private bool RdStart(DataView dv, string rkey, ref bool bXml)
		{
			// bXml is passed by reference because an XML load against an empty table switches that
			// one load to the registry, and the caller hands the updated flag on to GetValue and
			// RdEnd. Example: the file loaded but xTime has no row, so LdTime reads Rhour and
			// Ohour from the Time subkey. Returns false when neither source is available, and the
			// caller then uses defaults.
			bool ret = false;
			if(bXml)
			{
				if(dv.Count > 0)
				{
					g_drv = dv[0];
					ret = true;
				}
				else
					bXml = false;
			}

			if(!bXml)
			{
				if(g_bWin)
				{
					// Opens read-only; a missing subkey gives null and so false, and no key is
					// created.
					g_rKey = Registry.CurrentUser.OpenSubKey(rkey);
					if(g_rKey != null)
						ret = true;
				}
			}
			
			return ret;
		} 

		/// <summary>
		/// 読込み終了処理
		/// </summary>
		/// <param name="bXml">true = Xmlで読取り</param>
		private void RdEnd(bool bXml)
		{
			// XML reads need no closing; only the registry key is released.
			if(!bXml)
			{
				if(g_rKey != null)
					g_rKey.Close();
			}
		}
		
		/// <summary>
		/// 書込み開始処理
		/// </summary>
		/// <param name="dv"></param>
		/// <param name="rkey"></param>
		/// <param name="bXml">true = Xmlで保存</param>
		/// <returns>true = 書込開始出来た</returns>
		private bool SvStart(DataView dv, string rkey, bool bXml)
		{
			// Unlike RdStart this never switches store. XML mode always succeeds by taking or
			// adding a row, and registry mode creates the subkey when it is missing.
			bool ret = false;
			if(bXml)
			{
				g_drv = getDRV(dv);
				g_drv.BeginEdit();
				ret = true;
			}
			else
			{
				g_rKey = Registry.CurrentUser.CreateSubKey(rkey);
				if(g_rKey != null)
					ret = true;
			}

			return ret;
		}

		/// <summary>
		/// 書込み終了処理
		/// </summary>
		/// <param name="bXml">true = Xmlで保存</param>
		private void SvEnd(bool bXml)
		{
			// Runs in each save's finally block. In XML mode, values set before a failing SetValue
			// are still committed to the row; in registry mode the key is closed even on failure.
			if(bXml)
			{
				g_drv.EndEdit();
			}
			else
			{
				g_rKey.Close();
			}
		}

		/// <summary>
		/// 連続通信時間とオフライン時間を読み込む
		/// </summary>
		public void LdTime()
		{
			// Reads the dataset already in memory, not the file, so in XML mode a call after
			// SvTime returns the values just written to xTime.
			bool b = p_bXml;
			DataView dv = new DataView(g_dsReg.xTime);
			
			// The time is taken before the read, so time_s is set even when only defaults are
			// available.
			ps_time		= DateTime.Now;
			if(RdStart(dv, RKEY_PATH_TIME, ref b))
			{
				ps_rhour	= (int)GetValue(RKEY_RHOUR, DEF_RHOUR, b);
				ps_ohour	= (int)GetValue(RKEY_OHOUR, DEF_OHOUR, b);
			
				RdEnd(b);
			}
			else
			{
				ps_rhour = DEF_RHOUR;
				ps_ohour = DEF_OHOUR;
			}
		}
		
		/// <summary>
		/// 表示位置を読み込む
		/// </summary>
		private void LdPoint()
		{
			// Private and run only by the constructor; with no store the position stays at 0,0.
			bool b = p_bXml;
			DataView dv = new DataView(g_dsReg.xPoint);
			
			if(RdStart(dv, RKEY_PATH_POINT, ref b))
			{
				p_point_x		= (int)GetValue(RKEY_X, 0, b);
				p_point_y		= (int)GetValue(RKEY_Y, 0, b);
					
				RdEnd(b);
			}
			else
			{
				p_point_x	= 0;
				p_point_y	= 0;
			}
		}
		
		/// <summary>
		/// 連続通信時間とオフライン時間を保存する
		/// </summary>
		/// <returns></returns>
		public bool SvTime()
		{
			// Saves p_rhour and p_ohour, the values set through rhour and ohour. In registry mode
			// they are written at once; in XML mode they only change the xTime row and reach the
			// file the next time SvConfig writes the whole dataset.
			bool b = true;
			bool bXml = p_bXml;
			DataView dv = new DataView(g_dsReg.xTime);
			
			b = SvStart(dv, RKEY_PATH_TIME, bXml);
			if(b)
			{
				try
				{
					SetValue(RKEY_RHOUR, p_rhour, bXml);
					SetValue(RKEY_OHOUR, p_ohour, bXml);
				}
				catch(Exception)
				{
					b = false;
				}
				finally
				{
					SvEnd(bXml);
				}
			}
			
			return b;
		}

		/// <summary>
		/// 表示位置を保存する
		/// </summary>
		/// <returns></returns>
		public bool SvPoint()
		{
			// Same pattern as SvTime for the X and Y position, and in XML mode the values likewise
			// reach the file only through a later SvConfig.
			bool b = true;
			bool bXml = p_bXml;
			DataView dv = new DataView(g_dsReg.xPoint);
			
			b = SvStart(dv, RKEY_PATH_POINT, bXml);
			if(b)
			{
				try
				{
					SetValue(RKEY_X, p_point_x, bXml);
					SetValue(RKEY_Y, p_point_y, bXml);
				}
				catch(Exception)
				{
					b = false;
				}
				finally
				{
					SvEnd(bXml);
				}
			}
			
			return b;
		}
		
		/// <summary>
		/// 設定情報を読み込む
		/// </summary>
		public void LdConfig()
		{
			// Only XML mode tries the file. Once a read fails, p_bXml stays false and later calls
			// go straight to the registry unless the bXml property turns it back on.
			bool b = p_bXml;

			if(b)
			{
				b = LdConfigXML();
				p_bXml = b;
			}

			ToProp();
		}
		
		/// <summary>
		/// 設定情報を保存する
		/// </summary>
		/// <returns></returns>
		public bool SvConfig()
		{
			// fromProp writes into the current store first. In registry mode that completes the
			// save; XML mode also writes the dataset to the file. Example: in XML mode fromProp
			// fills the xEnv row, then SvConfigXML writes xEnv together with any pending xTime and
			// xPoint rows.
			bool b = fromProp();
			if(b)
			{
				if(p_bXml)
				{
					b = SvConfigXML();
				}
			}
			
			return b;
		}

		/// <summary>
		/// 設定情報を読み込む(XML ファイルから)
		/// </summary>
		private bool LdConfigXML()
		{
			bool b = true;
			try
			{
				// Cleared first so rows from an earlier load are not merged with the file's rows;
				// if ReadXml then fails, the dataset no longer holds the earlier rows.
				g_dsReg.Clear();
				g_dsReg.ReadXml(cCom.getExePath(FN_XML_ENV));
			}
			catch(Exception)
			{
				b = false;
			}

			return b;
		}
		
		/// <summary>
		/// 設定情報を保存する(XML ファイルへ)
		/// </summary>
		/// <returns></returns>
		private bool SvConfigXML()
		{
			bool b = true;
			try
			{
				// Marks every row as unchanged before writing; the file receives each row's
				// current values.
				g_dsReg.AcceptChanges();
				g_dsReg.WriteXml(cCom.getExePath(FN_XML_ENV));
			}
			catch(Exception)
			{
				b = false;
			}
			
			return b;
		}

		/// <summary>
		/// デフォルト値を設定する
		/// </summary>
		private void DefaultProp()
		{
			// Used only when ToProp can open no store, and it sets every config field; ToProp's
			// per-name defaults cover single missing values instead.
			p_url		= DEF_URL;
			p_user		= DEF_USER;
			p_passwd	= DEF_PASSWD;
			p_ival		= DEF_IVAL;
			p_tout		= DEF_TOUT;
			p_align		= DEF_ALIGN;
			p_min		= false;
			p_msg		= false;
			p_sleep		= DEF_SLEEP;
			p_tray		= false;
			p_log		= false;						//2003.7.2
			p_lognum	= DEF_LOGNUM;					//2003.7.2
			p_loguniq	= false;						//2003.7.2
			p_modem		= DEF_MODEM;
			p_code		= DEF_CODE;
			p_debug		= false;
			p_retryNum	= DEF_RETRYNUM;
			p_sleep2	= DEF_SLEEP2;
			
			//== ここから			
			//ミニインスペクタ用
			p_pc		= false;
			p_category	= DEF_CATEGORY;
			p_instance	= DEF_INSTANCE;
			p_counter	= DEF_COUNTER;
			p_pcmax		= DEF_PCMAX;		//100%
			p_pcauto	= DEF_PCAUTO;
			
			//期間設定
			p_b_reps	= false;
			p_b_repe	= false;
			p_reps_y	= DEF_REPS_Y;
			p_reps_m	= DEF_REPS_M;
			p_reps_d	= DEF_REPS_D;
			p_repe_y	= DEF_REPE_Y;
			p_repe_m	= DEF_REPE_M;
			p_repe_d	= DEF_REPE_D;
			
			//音声起動
			p_b_snd		= p_b_sndcon = false;
			p_sndPath	= p_sndconPath = "";
			
			//ﾊﾟｰｿﾅﾙﾌｧｲｱｳｫｰﾙ検査
			p_px_uri	= "";
			p_b_px_local = true;
			
			//透明度
			p_opacity	= DEF_OPACITY;
			p_b_tp		= false;
			p_style		= DEF_STYLE;
			p_width		= DEF_WIDTH;
			p_b_open	= false;

			//吹出表示
			p_b_balloon	= false;

			//色の設定
			p_b_color	= false;
			// The only place the colour gets a non-zero default; ToProp builds a missing colour
			// from zeros.
			p_color		= SystemColors.Control;
			p_b_white	= false;

			//== ここまで
		}
		
		/// <summary>
		/// 設定情報を保持しておくプロパティに読込む
		/// </summary>
		private void ToProp()
		{
			bool b = p_bXml;
			DataView dv = new DataView(g_dsReg.xEnv);
			
			// If the store opens, each field is read with its own default; if not, DefaultProp
			// fills them all.
			if(RdStart(dv, RKEY_PATH_CONF, ref b))
			{
				p_url		= GetValue(RKEY_URL, DEF_URL, b).ToString();
				p_user		= GetValue(RKEY_USER, DEF_USER, b).ToString();
				// Numeric settings are unboxed with (int), so in the registry they must be DWORD
				// values, which is the kind SetValue writes for an int.
				p_ival		= (int)GetValue(RKEY_IVAL, DEF_IVAL, b);
				p_tout		= (int)GetValue(RKEY_TOUT, DEF_TOUT, b);
				p_align		= (int)GetValue(RKEY_ALIGN, DEF_ALIGN, b);
				p_sleep		= (int)GetValue(RKEY_SLEEP, DEF_SLEEP, b);
				p_min		= ItoB((int)GetValue(RKEY_MIN, 0, b));
				p_msg		= ItoB((int)GetValue(RKEY_MSG, 0, b));
				p_tray		= ItoB((int)GetValue(RKEY_TRAY, 0, b));
				p_log		= ItoB((int)GetValue(RKEY_LOG, 0, b));
				p_lognum	= (int)GetValue(RKEY_LOGNUM, DEF_LOGNUM, b);
				p_loguniq	= ItoB((int)GetValue(RKEY_LOGUNIQ, 0, b));
				p_modem		= GetValue(RKEY_MODEM, DEF_MODEM, b).ToString();
				p_code		= (int)GetValue(RKEY_CODE, DEF_CODE, b);
				p_debug		= ItoB((int)GetValue(RKEY_DEBUG, 0, b));
				p_retryNum	= (int)GetValue(RKEY_RETRY, DEF_RETRYNUM, b);
				p_sleep2	= (int)GetValue(RKEY_SLEEP2, DEF_SLEEP2, b);

				// as gives null both when passwd2 is missing and when it is stored as something
				// other than a byte array.
				byte[] result = GetValue(RKEY_PASSWD2, null, b) as byte[];
				if(result == null)
				{
					// The plain Passwd value is read only from the registry; in XML mode with no
					// passwd2, p_passwd keeps whatever value it had.
					if(!b)
						p_passwd	= GetValue(RKEY_PASSWD, DEF_PASSWD, b).ToString();
				}
				else
				{
					p_passwd = cCrypt.DesDecode(result);
				}


				//== ここから
				p_pc		= ItoB((int)GetValue(RKEY_PC, 0, b));
				p_category	= GetValue(RKEY_CATEGORY, DEF_CATEGORY, b).ToString();
				p_instance	= GetValue(RKEY_INSTANCE, DEF_INSTANCE, b).ToString();
				p_counter	= GetValue(RKEY_COUNTER, DEF_COUNTER, b).ToString();
				p_pcauto	= (int)GetValue(RKEY_PCAUTO, DEF_PCAUTO, b);
				p_pcmax		= (int)GetValue(RKEY_PCMAX, DEF_PCMAX, b);

				//期間設定
				p_b_reps	= ItoB((int)GetValue(RKEY_B_REPS, 0, b));
				p_b_repe	= ItoB((int)GetValue(RKEY_B_REPE, 0, b));

				p_reps_y	= (int)GetValue(RKEY_REPS_Y, DEF_REPS_Y, b);
				p_reps_m	= (int)GetValue(RKEY_REPS_M, DEF_REPS_M, b);
				p_reps_d	= (int)GetValue(RKEY_REPS_D, DEF_REPS_D, b);
				p_repe_y	= (int)GetValue(RKEY_REPE_Y, DEF_REPE_Y, b);
				p_repe_m	= (int)GetValue(RKEY_REPE_M, DEF_REPE_M, b);
				p_repe_d	= (int)GetValue(RKEY_REPE_D, DEF_REPE_D, b);
				
				//音声起動
				p_b_snd		= ItoB((int)GetValue(RKEY_B_SND, 0, b));
				p_sndPath	= GetValue(RKEY_SNDPATH, "", b).ToString();
				p_b_sndcon	= ItoB((int)GetValue(RKEY_B_SNDCON, 0, b));
				p_sndconPath= GetValue(RKEY_SNDCONPATH, "", b).ToString();

				//ﾊﾟｰｿﾅﾙﾌｧｲｱｳｫｰﾙ検査
				p_px_uri	= GetValue(RKEY_PX_URI, "", b).ToString();
				// The default here is 1, so a store without this value gives true, matching
				// DefaultProp.
				p_b_px_local= ItoB((int)GetValue(RKEY_B_PX_LCL, 1, b));

				//透明度
				p_opacity	= (int)GetValue(RKEY_OPACITY, DEF_OPACITY, b);
				p_b_tp		= ItoB((int)GetValue(RKEY_B_TP, 0, b));
				p_style		= (int)GetValue(RKEY_STYLE, DEF_STYLE, b);
				p_width		= (int)GetValue(RKEY_WIDTH, DEF_WIDTH, b);
				p_b_open	= ItoB((int)GetValue(RKEY_B_OPEN, 0, b));

				//吹出表示機能
				p_b_balloon	= ItoB((int)GetValue(RKEY_B_BALLOON, 0, b));

				//色の設定
				p_b_color	= ItoB((int)GetValue(RKEY_B_COLOR, 0, b));
				// Convert.ToInt32 is used instead of an unboxing cast because the channels are
				// written as byte values, which the registry keeps as strings; the converter
				// accepts strings and other numeric types. A missing channel reads as 0.
				int dA		= System.Convert.ToInt32(GetValue(RKEY_COLOR_A, 0, b));
				int dR		= System.Convert.ToInt32(GetValue(RKEY_COLOR_R, 0, b));
				int dG		= System.Convert.ToInt32(GetValue(RKEY_COLOR_G, 0, b));
				int dB		= System.Convert.ToInt32(GetValue(RKEY_COLOR_B, 0, b));
				// FromArgb throws when a channel lies outside 0 to 255. With no colour values
				// stored, the result is (0,0,0,0), a fully transparent black.
				p_color		= Color.FromArgb(dA, dR, dG, dB);
				p_b_white	= ItoB((int)GetValue(RKEY_B_WHITE, 0, b));
				//== ここまで

				RdEnd(b);
			}
			else
			{
				DefaultProp();
			}
		}
		
		/// <summary>
		/// プロパティの設定情報を保存先へ書込む
		/// </summary>
		/// <returns></returns>
		private bool fromProp()
		{
			// Writes the config values in a fixed order. An exception at any SetValue skips the
			// rest and returns false, and values written before it remain.
			bool b = true;
			bool bXml = p_bXml;
			DataView dv = new DataView(g_dsReg.xEnv);
			
			b = SvStart(dv, RKEY_PATH_CONF, bXml);
			if(b)
			{
				try
				{
					SetValue(RKEY_URL, p_url, bXml);
					SetValue(RKEY_USER, p_user, bXml);
					SetValue(RKEY_IVAL, p_ival, bXml);
					SetValue(RKEY_TOUT, p_tout, bXml);
					SetValue(RKEY_ALIGN, p_align, bXml);
					SetValue(RKEY_SLEEP, p_sleep, bXml);
					SetValue(RKEY_MIN, BtoI(p_min), bXml);
					SetValue(RKEY_MSG, BtoI(p_msg), bXml);
					SetValue(RKEY_TRAY, BtoI(p_tray), bXml);
					SetValue(RKEY_LOG, BtoI(p_log), bXml);
					SetValue(RKEY_LOGNUM, p_lognum, bXml);
					SetValue(RKEY_LOGUNIQ, BtoI(p_loguniq), bXml);
					SetValue(RKEY_MODEM, p_modem, bXml);
					SetValue(RKEY_CODE, p_code, bXml);
					SetValue(RKEY_DEBUG, BtoI(p_debug), bXml);
					SetValue(RKEY_RETRY, p_retryNum, bXml);
					SetValue(RKEY_SLEEP2, p_sleep2, bXml);
						
					//パスワードは暗号化して保存
					byte [] result = cCrypt.DesEncode(p_passwd);
					SetValue(RKEY_PASSWD2, result, bXml);

					// Once the encrypted copy is written, the plain Passwd value is removed from
					// the registry; false means no exception when it is already gone.
					if(!bXml) g_rKey.DeleteValue(RKEY_PASSWD, false);
						
					//== ここから
					SetValue(RKEY_PC, BtoI(p_pc), bXml);
					SetValue(RKEY_CATEGORY, p_category, bXml);
					SetValue(RKEY_INSTANCE, p_instance, bXml);
					SetValue(RKEY_COUNTER, p_counter, bXml);
					SetValue(RKEY_PCAUTO, p_pcauto, bXml);
					SetValue(RKEY_PCMAX, p_pcmax, bXml);
						
					//期間設定
					SetValue(RKEY_B_REPS, BtoI(p_b_reps), bXml);
					SetValue(RKEY_B_REPE, BtoI(p_b_repe), bXml);
					SetValue(RKEY_REPS_Y, p_reps_y, bXml);
					SetValue(RKEY_REPS_M, p_reps_m, bXml);
					SetValue(RKEY_REPS_D, p_reps_d, bXml);
					SetValue(RKEY_REPE_Y, p_repe_y, bXml);
					SetValue(RKEY_REPE_M, p_repe_m, bXml);
					SetValue(RKEY_REPE_D, p_repe_d, bXml);
						
					//音声起動
					SetValue(RKEY_B_SND, BtoI(p_b_snd), bXml);
					SetValue(RKEY_SNDPATH, p_sndPath, bXml);
					SetValue(RKEY_B_SNDCON, BtoI(p_b_sndcon), bXml);
					SetValue(RKEY_SNDCONPATH, p_sndconPath, bXml);
						
					//透明度
					SetValue(RKEY_OPACITY, p_opacity, bXml);
					SetValue(RKEY_B_TP, BtoI(p_b_tp), bXml);
					SetValue(RKEY_STYLE, p_style, bXml);
					SetValue(RKEY_WIDTH, p_width, bXml);
					SetValue(RKEY_B_OPEN, BtoI(p_b_open), bXml);

					//吹出表示機能
					SetValue(RKEY_B_BALLOON, BtoI(p_b_balloon), bXml);

					//色の設定
					SetValue(RKEY_B_COLOR, BtoI(p_b_color), bXml);
					// Color channels are bytes, so in the registry these become string values;
					// ToProp reads them back through Convert.ToInt32.
					SetValue(RKEY_COLOR_A, p_color.A, bXml);
					SetValue(RKEY_COLOR_R, p_color.R, bXml);
					SetValue(RKEY_COLOR_G, p_color.G, bXml);
					SetValue(RKEY_COLOR_B, p_color.B, bXml);
					SetValue(RKEY_B_WHITE, BtoI(p_b_white), bXml);
					//== ここまで

				}
				catch(Exception)
				{
					b = false;
				}
				finally
				{
					SvEnd(bXml);
				}
			}
			
			return b;
		}

		/// <summary>
		/// URL文字列
		/// </summary>
		public string url
		{
			get{ return p_url; }
			set{ p_url = value; }
		}

		/// <summary>
		/// ユーザー名
		/// </summary>
		public string user
		{
			get{ return p_user; }
			set{ p_user = value; }
		}

		/// <summary>
		/// パスワード
		/// </summary>
		public string passwd
		{
			get{ return p_passwd; }
			set{ p_passwd = value; }
		}

		/// <summary>
		/// 更新間隔
		/// </summary>
		public int interval
		{
			get{ return p_ival; }
			set{ p_ival = value; }
		}

		/// <summary>
		/// タイムアウト（秒）
		/// </summary>
		public int timeout
		{
			get{ return p_tout; }
			set{ p_tout = value; }
		}

		/// <summary>
		/// 連続通信時間
		/// </summary>
		public int rhour
		{
			// Write-only. The value set here is what SvTime saves, while rhour_s returns the value
			// loaded by LdTime.
			set{ p_rhour = value; }
		}

		/// <summary>
		/// オフライン時間
		/// </summary>
		public int ohour
		{
			set{ p_ohour = value; }
		}

		/// <summary>
		/// 連続通信時間
		/// </summary>
		public int rhour_s
		{
			get{ return ps_rhour; }
		}

		/// <summary>
		/// オフライン時間
		/// </summary>
		public int ohour_s
		{
			get{ return ps_ohour; }
		}
		
		/// <summary>
		/// 最終時間
		/// </summary>
		public DateTime time_s
		{
			get{ return ps_time; }
			set{ ps_time = value; }
		}
		
		/// <summary>
		/// 表示位置揃え
		/// </summary>
		public int align
		{
			get{ return p_align; }
			set{ p_align = value; }
		}

		/// <summary>
		/// 表示位置X
		/// </summary>
		public int point_x
		{
			get{ return p_point_x; }
			set{ p_point_x = value; }
		}

		/// <summary>
		/// 表示位置Y
		/// </summary>
		public int point_y
		{
			get{ return p_point_y; }
			set{ p_point_y = value; }
		}

		/// <summary>
		/// スリープ時も自動更新
		/// </summary>
		public int sleep
		{
			get{ return p_sleep; }
			set{ p_sleep = value; }
		}

		/// <summary>
		/// 常に最小化
		/// </summary>
		public bool min
		{
			get{ return p_min; }
			set{ p_min = value; }
		}

		/// <summary>
		/// ダイアログ表示
		/// </summary>
		public bool msg
		{
			get{ return p_msg; }
			set{ p_msg = value; }
		}

		/// <summary>
		/// タスクトレイへ常駐
		/// </summary>
		public bool tray
		{
			get{ return p_tray; }
			set{ p_tray = value; }
		}

		/// <summary>
		/// アクセス記録をログファイルに残す
		/// </summary>
		public bool log
		{
			get{ return p_log; }
			set{ p_log = value; }
		}

		/// <summary>
		/// 保持するログ数
		/// </summary>
		public int lognum
		{
			get{ return p_lognum; }
			set{ p_lognum = value; }
		}

		/// <summary>
		/// ログの固有化
		/// </summary>
		public bool loguniq
		{
			get{ return p_loguniq; }
			set{ p_loguniq = value; }
		}
		
		/// <summary>
		/// モデム機器名
		/// </summary>
		public string modemName
		{
			get{ return p_modem; }
			set{ p_modem = value; }
		}

		/// <summary>
		/// モデムのLogページの文字コード
		/// </summary>
		public int code
		{
			get{ return p_code; }
			set{ p_code = value; }
		}

		/// <summary>
		/// モデムのLogページの文字コード
		/// </summary>
		public string codeStr
		{
			get
			{
				string ret;

				// Maps the stored code to an encoding name: 1 gives x-euc-jp, 2 gives utf-8, and 0
				// or any other value gives Shift-JIS.
				switch(p_code)
				{
					case 1:
						ret = "x-euc-jp";
						break;
					case 2:
						ret = "utf-8";
						break;
					default:
						ret = "Shift-JIS";
						break;
				}
				return ret;
			}
		}

		/// <summary>
		/// モデムのLogページをファイルに出力
		/// </summary>
		public bool debug
		{
			get{ return p_debug; }
			set{ p_debug = value; }
		}

		/// <summary>
		/// Logページ読込み時にデータが取れなかったときリトライする回数
		/// </summary>
		public int retryNum
		{
			get{ return p_retryNum; }
			set{ p_retryNum = value; }
		}

		/// <summary>
		/// ページ読込の調整時間(ms)
		/// </summary>
		public int sleep2
		{
			get{ return p_sleep2; }
			set{ p_sleep2 = value; }
		}

		/// <summary>
		/// ミニインスペクタ機能付き
		/// </summary>
		public bool pc
		{
			get{ return p_pc; }
			set{ p_pc = value; }
		}
		
		/// <summary>
		/// パフォーマンスカウンタのカテゴリ名
		/// </summary>
		public string CategoryName
		{
			// Read-only; it changes only when a stored category value is loaded.
			get{ return p_category; }
		}

		/// <summary>
		/// パフォーマンスカウンタのインスタンス名
		/// </summary>
		public string InstanceName
		{
			get{ return p_instance; }
			set{ p_instance = value; }
		}

		/// <summary>
		/// パフォーマンスカウンタのカウンタ名
		/// </summary>
		public string CounterName
		{
			get{ return p_counter; }
			set{ p_counter = value; }
		}

		/// <summary>
		/// ﾊﾟﾌｫｰﾏﾝｽ･ｶｳﾝﾀをｵｰﾄｽｹｰﾙﾓｰﾄﾞで表示する
		/// </summary>
		public int pcauto
		{
			get{ return p_pcauto; }
			set{ p_pcauto = value; }
		}

		/// <summary>
		/// ﾊﾟﾌｫｰﾏﾝｽ･ｶｳﾝﾀ閾値
		/// </summary>
		public int pcmax
		{
			get{ return p_pcmax; }
			set{ p_pcmax = value; }
		}

		/// <summary>
		/// 計測開始日を設定するか
		/// </summary>
		public bool reps_b
		{
			get{ return p_b_reps; }
			set{ p_b_reps = value; }
		}

		/// <summary>
		/// 計測終了日を設定するか
		/// </summary>
		public bool repe_b
		{
			get{ return p_b_repe; }
			set{ p_b_repe = value; }
		}

		/// <summary>
		/// 計測開始年
		/// </summary>
		public int reps_y
		{
			get{ return p_reps_y; }
			set{ p_reps_y = value; }
		}

		/// <summary>
		/// 計測開始月
		/// </summary>
		public int reps_m
		{
			get{ return p_reps_m; }
			set{ p_reps_m = value; }
		}

		/// <summary>
		/// 計測開始日
		/// </summary>
		public int reps_d
		{
			get{ return p_reps_d; }
			set{ p_reps_d = value; }
		}

		/// <summary>
		/// 計測終了年
		/// </summary>
		public int repe_y
		{
			get{ return p_repe_y; }
			set{ p_repe_y = value; }
		}

		/// <summary>
		/// 計測終了月
		/// </summary>
		public int repe_m
		{
			get{ return p_repe_m; }
			set{ p_repe_m = value; }
		}

		/// <summary>
		/// 計測終了日
		/// </summary>
		public int repe_d
		{
			get{ return p_repe_d; }
			set{ p_repe_d = value; }
		}

		/// <summary>
		/// 計測開始日
		/// </summary>
		public DateTime reps
		{
			get
			{
				// A stored start must be a valid calendar date, or the DateTime constructor
				// throws; with the flag off, the window starts one year before today.
				if(p_b_reps)
					return new DateTime(p_reps_y, p_reps_m, p_reps_d);
				else
					return DateTime.Today.AddYears(-1);
			}
		}

		/// <summary>
		/// 計測終了日
		/// </summary>
		public DateTime repe
		{
			get
			{
				// With the flag off, the end is tomorrow at midnight, so the whole of today falls
				// inside the window.
				if(p_b_repe)
					return new DateTime(p_repe_y, p_repe_m, p_repe_d);
				else
					return DateTime.Today.AddDays(1);
			}
		}

		/// <summary>
		/// 切断開始･終了時に音を鳴らす
		/// </summary>
		public bool snd_b
		{
			get{ return p_b_snd; }
			set{ p_b_snd = value; }
		}

		/// <summary>
		/// 切断通知時に鳴らすwavファイルのパス
		/// </summary>
		public string sndPath
		{
			get{ return p_sndPath; }
			set{ p_sndPath = value; }
		}

		/// <summary>
		/// 接続音を鳴らす
		/// </summary>
		public bool sndcon_b
		{
			get{ return p_b_sndcon; }
			set{ p_b_sndcon = value; }
		}
		
		/// <summary>
		/// 接続通知時に鳴らすwavファイルのパス
		/// </summary>
		public string sndconPath
		{
			get{ return p_sndconPath; }
			set{ p_sndconPath = value; }
		}

		/// <summary>
		/// プロキシサーバのURI文字列
		/// </summary>
		public string pxuri
		{
			// Read-only like pxlocal_b; both take their values only from the stored settings.
			get{ return p_px_uri; }
		}

		/// <summary>
		/// プロキシサーバのホスト名もローカルアドレスに登録する
		/// </summary>
		public bool pxlocal_b
		{
			get{ return p_b_px_local; }
		}

		/// <summary>
		/// フォーマの不透明度
		/// </summary>
		public int opacity
		{
			get{ return p_opacity; }
			set{ p_opacity = value; }
		}

		/// <summary>
		/// 透明化モード
		/// </summary>
		public bool transparency
		{
			get{ return p_b_tp; }
			set{ p_b_tp = value; }
		}

		/// <summary>
		/// 画面スタイル
		/// </summary>
		public int style
		{
			get{ return p_style; }
			set{ p_style = value; }
		}

		/// <summary>
		/// フォーマ幅
		/// </summary>
		public int width
		{
			get{ return p_width; }
			set{ p_width = value; }
		}

		/// <summary>
		/// Xmlでデータ操作をおこなうかどうか
		/// </summary>
		public bool bXml
		{
			// Changing this moves later loads and saves to the other store, and nothing is copied
			// between the two; LdConfig sets it back to false if the file can't be read.
			get{ return p_bXml; }
			set{ p_bXml = value; }
		}

		/// <summary>
		/// 起動時にフォーマを開く
		/// </summary>
		public bool bOpen
		{
			get{ return p_b_open; }
			set{ p_b_open = value; }
		}

		/// <summary>
		/// 吹出表示機能
		/// </summary>
		public bool bBalloon
		{
			get{ return p_b_balloon; }
			set{ p_b_balloon = value; }
		}

		/// <summary>
		/// ｶﾗｰを使用する
		/// </summary>
		public bool BackColor_b
		{
			get{ return p_b_color; }
			set{ p_b_color = value; }
		}

		/// <summary>
		/// 背景色
		/// </summary>
		public Color BackColor
		{
			get{ return p_color; }
			set{ p_color = value; }
		}

		/// <summary>
		/// 白には変えない
		/// </summary>
		public bool StrWhite_b
		{
			get{ return p_b_white; }
			set{ p_b_white = value; }
		}
	}
}
