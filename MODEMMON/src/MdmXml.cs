/*
 * Loads modem definitions from an XML file into a DataSet, binds them to a combo box, and copies
 * one chosen record's columns into private fields that read-only properties expose. Callers use
 * ldXML to fill the DataSet, then build a DataView over it, then call mkModemList to bind it and
 * ldModemInfo to pick one record. Failures are not thrown: each method returns false and leaves a
 * message in ErrStr, and warn marks that a fallback record was used.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace MODEMMON {
//###########################################################################
public class MdmXml {
    // modemmon.xml を管理するクラス
    
    const string FN_XML = "modemmon.xml";

    /// <summary>
    /// Row chosen by the latest ldModemInfo call; the fields below are copies of its columns and
    /// are overwritten in order on each call.
    /// </summary>
    DataRowView p_drv;  // 対象となる行の参照
        string p_ModemName ;
        string p_ConnURL;
        string p_ConnKey1;
        string p_ConnKey2;
        /// <summary>
        /// The Key2Cnt fields are parsed with int.Parse, so a missing or non-numeric count column
        /// makes ldModemInfo return false.
        /// </summary>
        int p_ConnKey2Cnt;
        string p_ConnWord;

        string p_DownSpeedURL;
        string p_DownSpeedKey1;
        string p_DownSpeedKey2;
        int p_DownSpeedKey2Cnt;

        string p_UpSpeedURL;
        string p_UpSpeedKey1;
        string p_UpSpeedKey2;
        int p_UpSpeedKey2Cnt;

        string p_IpURL;
        string p_IpKey1;
        string p_IpKey2;
        int p_IpKey2Cnt;

        string p_LogURL;
        string p_LogKey1;
        string p_LogKey2;
        int p_LogKey2Cnt;
    DataSet g_dsXML;    // modemmon.xmlのデータセットの参照
    bool p_warn;        // trueなら p_drvが無いので仮の値を入れた
    string p_ErrStr;    // エラー情報

    public const int MAX_OPT = 9;
    int p_OptNum;    // オプション数
    /// <summary>
    /// Only the first optnum entries belong to the current record; slots at optnum and above are
    /// never cleared and can still hold an earlier record's options.
    /// </summary>
    OptPara[] p_opts = new OptPara[MAX_OPT+1];    // 別サイトへのアクセス情報

        string p_PhoneURL;
        string p_PhoneKey1;
        string p_PhoneKey2;
        int p_PhoneKey2Cnt;
        string p_PhoneWord;
        /// <summary>
        /// The phone fields are refreshed only when PhoneURL is longer than 4 characters; otherwise
        /// PhoneURL is "" and the others keep older values.
        /// </summary>
        string p_PhoneWord2;

    // **********************************************
    public MdmXml() {
        // コンストラクタ
        p_warn = false;
        p_OptNum = 0;
        p_ErrStr = "";
    }

    // **********************************************
    public bool ldXML(DataSet ds) {
        bool b = false;
        try {
            // Clearing first makes a reload replace the rows instead of appending to them; g_dsXML
            // is set only after ReadXml succeeds.
            ds.Clear();
            ds.ReadXml(FN_XML);
            g_dsXML = ds;
            b = true;
        }catch(Exception e) {
            p_ErrStr = e.Message;
        }
        return(b);
    }

    // **********************************************
    public bool mkModemList(ComboBox cmb, DataView dv, object defModemName) {
        // コンボボックスの値を to DataView  
        bool b = false;

        cmb.DataSource = dv;

        // Display and value members are set only when rows exist; a null defModemName selects the
        // first row, otherwise SelectedValue is matched against ModemName.
        if(dv.Count > 0) {
            cmb.DisplayMember = "ModemName";
            cmb.ValueMember = "ModemName";
            if(defModemName == null) cmb.SelectedIndex = 0;
            else cmb.SelectedValue = defModemName;
            b = true;
        } else {
            cmb.Text = "<モデムの定義がありません。>";
            p_ErrStr = "modemmon.xmlが無いか、モデムの定義が設定されていません。";
        }

        return(b);
    }

    // **********************************************
    public bool ldModemInfo(DataView dv ,string ModemName) {
        //p_drv に ModemName に対応したレコードを格納
        bool b = true;
        p_warn = false;

        // FindRows searches on the view's sort key, so the view must be sorted on ModemName for
        // this to match; with duplicates the first hit is used.
        DataRowView[] arr = dv.FindRows(ModemName);
        if(arr.GetLength(0) > 0) {
            // ModemName に対応したレコードは格納できた
            p_drv = arr[0];
           
        } else {
            if(dv.Count > 0) { 
                 p_drv = dv[0];  // 最初のレコード
                 p_ErrStr = "指定のモデムの情報("+ModemName+ ")はありません。\r\n" +
                     p_drv["ModemName"] + "を仮設定しました。";
                p_warn = true;
            } else {

                p_ErrStr = "モデム情報がありません。";
                b = false;
            }
        }
        if(b) {
            // 定義情報を格納する
            try {
                // Any missing column or bad count in this block jumps to the outer catch, which
                // returns false with fields assigned up to that point already changed.
                p_ModemName = p_drv["ModemName"].ToString();
                p_ConnURL = p_drv["ConnURL"].ToString();
                p_ConnKey1 = p_drv["ConnKey1"].ToString();
                p_ConnKey2 = p_drv["ConnKey2"].ToString();
                p_ConnKey2Cnt= int.Parse( p_drv["ConnKey2Cnt"].ToString() );
                p_ConnWord = p_drv["ConnWord"].ToString();

                p_DownSpeedURL = p_drv["DownSpeedURL"].ToString();
                p_DownSpeedKey1 = p_drv["DownSpeedKey1"].ToString();
                p_DownSpeedKey2 = p_drv["DownSpeedKey2"].ToString();
                p_DownSpeedKey2Cnt = int.Parse(p_drv["DownSpeedKey2Cnt"].ToString());

                p_UpSpeedURL = p_drv["UpSpeedURL"].ToString();
                p_UpSpeedKey1 = p_drv["UpSpeedKey1"].ToString();
                p_UpSpeedKey2 = p_drv["UpSpeedKey2"].ToString();
                p_UpSpeedKey2Cnt = int.Parse(p_drv["UpSpeedKey2Cnt"].ToString());

                p_IpURL = p_drv["IpURL"].ToString();
                p_IpKey1 = p_drv["IpKey1"].ToString();
                p_IpKey2 = p_drv["IpKey2"].ToString();
                p_IpKey2Cnt = int.Parse(p_drv["IpKey2Cnt"].ToString());

                p_LogURL = p_drv["LogURL"].ToString();
                p_LogKey1 = p_drv["LogKey1"].ToString();
                p_LogKey2 = p_drv["LogKey2"].ToString();
                p_LogKey2Cnt = int.Parse(p_drv["LogKey2Cnt"].ToString());

                b = true;

                int i;
                // Options are read as OptTitle_1, OptTitle_2, and so on, stopping at the first
                // empty title or faulty option; e.g. titles 1 and 2 set and 3 empty gives p_OptNum
                // = 2.
                for(i=0; i<MAX_OPT; i++) {
                    string num = (i+1).ToString();
                    try {
                        if(p_drv["OptTitle_" + num].ToString().Length == 0) {
                            break;
                        }
                        // The new OptPara is stored before its fields are read, so a failure in
                        // option 3 leaves a half-filled p_opts[2] that optnum (2) excludes.
                        p_opts[i] = new OptPara();
                        p_opts[i].title = p_drv["OptTitle_" + num].ToString();
                        p_opts[i].url  = p_drv["OptURL_" + num].ToString();
                        p_opts[i].key1  = p_drv["OptKey1_" + num].ToString();
                        p_opts[i].key2  = p_drv["OptKey2_" + num].ToString();
                        p_opts[i].key2Cnt   = int.Parse( p_drv["OptKey2Cnt_" + num].ToString() );
                    } catch (Exception ee) {
                        // The option error is recorded in ErrStr but b stays true, so a successful
                        // return can still carry a message.
                        p_ErrStr ="オプションタグ(" + num + ")の定義に異常を検出しました。以降は無視されます。\r\n"+
                            ee.Message;
                        break;
                    }
                }
                p_OptNum = i;

                // IP電話
                p_PhoneURL = "";
                try {
                    // A value of 4 characters or fewer counts as no phone definition, leaving
                    // PhoneURL as "".
                    if( p_drv["PhoneURL"].ToString().Length > 4 ) {
                        p_PhoneURL = p_drv["PhoneURL"].ToString();
                        p_PhoneKey1 = p_drv["PhoneKey1"].ToString();
                        p_PhoneKey2 = p_drv["PhoneKey2"].ToString();
                        p_PhoneKey2Cnt = int.Parse(p_drv["PhoneKey2Cnt"].ToString());
                        p_PhoneWord  = p_drv["PhoneWord"].ToString();
                        p_PhoneWord2 = p_drv["PhoneWord2"].ToString();
                    }
                } catch (Exception ee) {
                    p_ErrStr = "IP電話の定義に異常を検出しました。無視されます。\r\n"+
                        ee.Message;
                    // Resetting PhoneURL is what marks the phone definition unusable; the other
                    // phone fields may already hold partial values, and b remains true.
                    p_PhoneURL = "";    // エラー認定
                }
            } catch(Exception e) {
                b = false;
                 p_ErrStr = e.Message;
            }
        }

        return(b);
    }

    //外部からはfeildのように見える。（プロパティ。hiddenなfeild）
    public string ErrStr {get{return p_ErrStr;} }
    public string ModemName { get { return p_ModemName; } }
    public string ConnURL { get { return p_ConnURL; } }
    public string ConnKey1 { get { return p_ConnKey1; } }
    public string ConnKey2 { get { return p_ConnKey2; } }
    public int ConnKey2Cnt { get { return p_ConnKey2Cnt; } }
    public string ConnWord { get { return p_ConnWord; } }


    public string DownSpeedURL { get { return p_DownSpeedURL; } }
    public string DownSpeedKey1 { get { return p_DownSpeedKey1; } }
    public string DownSpeedKey2 { get { return p_DownSpeedKey2; } }
    public int DownSpeedKey2Cnt { get { return p_DownSpeedKey2Cnt; } }

    public string UpSpeedURL { get { return p_UpSpeedURL; } }
    public string UpSpeedKey1 { get { return p_UpSpeedKey1; } }
    public string UpSpeedKey2 { get { return p_UpSpeedKey2; } }
    public int UpSpeedKey2Cnt { get { return p_UpSpeedKey2Cnt; } }

    public string IpURL { get { return p_IpURL; } }
    public string IpKey1 { get { return p_IpKey1; } }
    public string IpKey2 { get { return p_IpKey2; } }
    public int IpKey2Cnt { get { return p_IpKey2Cnt; } }

    public string LogURL { get { return p_LogURL; } }
    public string LogKey1 { get { return p_LogKey1; } }
    public string LogKey2 { get { return p_LogKey2; } }
    public int LogKey2Cnt { get { return p_LogKey2Cnt; } }

    /// <summary>
    /// True only after ldModemInfo fell back to the first row because the requested name was not
    /// found.
    /// </summary>
    public bool warn { get { return p_warn; } }
    public int optnum { get { return p_OptNum; } }

    /// <summary>
    /// The internal array itself is returned, so callers see and can change the same OptPara slots
    /// that the next ldModemInfo call overwrites.
    /// </summary>
    public OptPara[] opts { get { return p_opts;} }

    public string PhoneURL { get { return p_PhoneURL; } }
    public string PhoneKey1 { get { return p_PhoneKey1; } }
    public string PhoneKey2 { get { return p_PhoneKey2; } }
    public int PhoneKey2Cnt { get { return p_PhoneKey2Cnt; } }
    public string PhoneWord { get { return p_PhoneWord; } }
    public string PhoneWord2 { get { return p_PhoneWord2; } }

}   // End of Class
}   // End of namespace
