using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace MODEMMON
{
	 // 共通関数
	public class clsCommon
	{
		// 作業領域矩形
		[StructLayout(LayoutKind.Sequential)]
		private struct RECT{
			/// <summary>
			/// SPI_GETWORKAREA fills these four ints in the order left, top, right, bottom, so w
			/// and h hold the right and bottom edge coordinates rather than sizes.
			/// </summary>
			public int x;
			public int y;
			public int w;
			public int h;
			public RECT(int ini){
				this.x = this.y = this.w = this.h = ini;
			}
		}

		[DllImport("user32",EntryPoint="SystemParametersInfo")]
		private static extern int SystemParametersInfo(int uAction,int uParam,
			 [MarshalAs(UnmanagedType.Struct)]ref RECT lpvParam,int fuWinIni);
		private const int SPI_GETWORKAREA =48;

		public const int PO_LD = 1;	// X,Y指定
		public const int PO_RB = 2;	// 右下
		public const int PO_RT = 3;	// 右上
		public const int PO_LB = 4;	// 左下
		public const int PO_LT = 5;	// 左上

		private int p_x;			// 作業領域座標
		private int p_y;			// 作業領域座標
		private int p_w;			// 作業領域横幅
		private int p_h;			// 作業領域高さ

		private	string	p_enc_str;	// 出力エンコーディング
		private string	p_prg_name;
		private string	p_prg_copyright;
		private string	p_prg_ver;
		private string	p_prg_build;
		private string	p_prg_rev;

		public clsCommon(){
			p_enc_str="Shift-JIS";
		}
		// 作業領域をSetする
		public void getDispArea(){
			RECT rc = new RECT(0);
			SystemParametersInfo(SPI_GETWORKAREA,0,ref rc,0);
			this.p_x=rc.x;
			this.p_y=rc.y;
			this.p_w=rc.w;
			this.p_h=rc.h;
		}
		// フォームの表示位置を移動
		public void MoveForm(Form frm,int align,MdmReg cReg){
			// A zero or negative align leaves the form where it is, and a value outside the PO_
			// constants moves it to 0,0. For example, with PO_RB and a right edge of 1920, a form
			// 300 pixels wide gets x 1620.
			if(align>0){	// 移動指定あり
				int	x=0,y=0;	// 初期化
				getDispArea();
				switch(align){
					case	PO_LD:	x=cReg.point_x;	y=cReg.point_y;
						// Clamps a stored position so the form's top-left corner lies at least 20
						// pixels inside the right and bottom edges.
						if(x>p_w-20)	x=p_w-20;
						if(y>p_h-20)	y=p_h-20;
					break;
					case	PO_RB:	x=p_w-frm.Width;		y=p_h-frm.Height;	break;
					case	PO_RT:	x=p_w-frm.Width;		y=0;				break;
					case	PO_LB:	x=0;					y=p_h-frm.Height;	break;
					case	PO_LT:	x=0;					y=0;				break;
				}
				Point pnt=new Point(x,y);
				frm.DesktopLocation=pnt;
			}
		}
		//	末尾にフォルダセパレータがある文字列を返す
		public static string getBasePath(string path){
			bool	fn=false;
			int		i=path.Length-1;
			// Walks back from the last character; break skips the decrement, so i stays on the
			// separator. For example, C:\app\x.exe yields C:\app\. With no separator, i ends at -1
			// and the path comes back unchanged.
			for(;!fn && i>=0;i--){
				char[] cValue=path.Substring(i,1).ToCharArray();
				if(cValue[0]== System.IO.Path.DirectorySeparatorChar){
					break;		
				}
			}
			if(i>=0){
				path=path.Substring(0,i+1);
			}
			return path;
		}
		// EXEファイル所在のフォルダと指定したファイル名を合成した文字列を返す
		public string getExePath(string fname){
			// 起動パス取得
			string path=System.Reflection.Assembly.GetExecutingAssembly().Location;
			path=getBasePath(path)+fname;
			return path;
		}
		// エンコード文字列 -> エンコード
		public System.Text.Encoding getEncode(){
			// If the platform rejects the encoding name, this instance switches to utf-8 for all
			// later calls.
			try{
				return System.Text.Encoding.GetEncoding(p_enc_str);
			}catch{
				p_enc_str="utf-8";
				return System.Text.Encoding.GetEncoding(p_enc_str);
			}
		}
		// 値がNULLならtrueを返す
		public static bool IsNull(object o){
			// Null, DBNull and any value whose ToString is empty all count as null.
			bool	ret=true;
			if(o!=null){
				if(o!=System.DBNull.Value){
					if(o.ToString().Length>0){
						ret=false;
					}
				}
			}
			return ret;
		}
		// ログに出力するアセンブリ情報をSetする
		public void getAssInfo(){
			System.Reflection.Assembly assmbly=System.Reflection.Assembly.GetExecutingAssembly();
			foreach(Attribute attr in Attribute.GetCustomAttributes(assmbly)){
				if(attr.GetType()==typeof(System.Reflection.AssemblyTitleAttribute)){
					p_prg_name=((System.Reflection.AssemblyTitleAttribute)attr).Title;
				}else if(attr.GetType()==typeof(System.Reflection.AssemblyCopyrightAttribute)){
					p_prg_copyright=((System.Reflection.AssemblyCopyrightAttribute)attr).Copyright;
				}
			}
		    // The version is kept as Major.Minor, for example 2.5; build and revision are stored
		    // separately.
		    this.p_prg_ver    = assmbly.GetName().Version.Major.ToString();
		    this.p_prg_ver+=".";
		    this.p_prg_ver+=assmbly.GetName().Version.Minor.ToString();
		    this.p_prg_build  = assmbly.GetName().Version.Build.ToString();
		    this.p_prg_rev    = assmbly.GetName().Version.Revision.ToString();
		}

		public int x{ get { return p_x;}}
		public int y{ get { return p_y;}}
		public int width{ get { return p_w;}}
		public int height{ get { return p_h;}}

		public string prg_name		{ get { return p_prg_name;}}
		public string prg_copyright	{ get { return p_prg_copyright;}}
		public string prg_version	{ get { return p_prg_ver;}}
		public string prg_build		{ get { return p_prg_build;}}
		public string prg_revision	{ get { return p_prg_rev;}}

	}
}
