/*
 * Reads the modem history CSV through the Jet text driver into dsGrp.THIST and blanks setting
 * values that repeat the previous one. It then derives per-day and per-hour disconnect counts into
 * dsGrp.TCNT and charts whichever grid rows the user ticks on grpCtrl. The constructor must call
 * ldCSV before mkCntData, because mkCntData reads THIST. Load builds the grid from cXml options,
 * restores the date range from cReg and draws once. Closing writes the date range back to cReg.
 * Load failures are stored in p_err and read through strErr instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZenbeLix;

namespace MODEMMON
{
    public partial class frmLinkRep2 : Form
    {
        /// <summary>
        /// NDATE and NHOUR are columns of TCNT filled by mkCntData; NLINK and NUPLINK come from
        /// THIST.
        /// </summary>
        private const string CLM_DATE = "NDATE";
        private const string CLM_HOUR = "NHOUR";
        private const string CLM_DN_LINK = "NLINK";
        private const string CLM_UP_LINK = "NUPLINK";
        /// <summary>
        /// Maps the positional CSV fields to named columns, skipping F5 and giving every row an
        /// NCNT of 1. F7 to F15 become NOPT1 to NOPT9, matching the option numbering used in
        /// initDgv.
        /// </summary>
        private const string DA_SELECT = "SELECT F1 AS DDATE, 1 AS NCNT, " +
                    "F2 AS CSTAT, F3 AS NLINK, F4 AS CIP, F6 AS NUPLINK, " +
                    "F7 AS NOPT1, F8 AS NOPT2, F9 AS NOPT3, F10 AS NOPT4, " +
                    "F11 AS NOPT5, F12 AS NOPT6, F13 AS NOPT7, F14 AS NOPT8, " +
                    "F15 AS NOPT9 FROM [modemhst#csv]";
        /// <summary>
        /// 11 is NLINK plus NUPLINK plus NOPT1 to NOPT9, which are the columns deduplicated in
        /// ldCSV.
        /// </summary>
        private const int MAX_CLMNUM = 11;

        private clsCommon cCom;
        private MdmXml cXml;
        private MdmWReq cReq;
        private MdmReg cReg;
        private string p_err;

        /// <summary>
        /// Keeps the configured SELECT so ldCSV can reset the command text before filling.
        /// </summary>
        private string g_svSelect;

        public frmLinkRep2(MdmXml mxml, MdmWReq mwreq, MdmReg mreg)
        {
            InitializeComponent();

            p_err = "";
            cCom = new clsCommon();

            cXml = mxml;
            cReq = mwreq;
            cReg = mreg;

            // Replaces the designer's SELECT * text before any fill runs.
            daGrp.SelectCommand.CommandText = DA_SELECT;
            g_svSelect = daGrp.SelectCommand.CommandText;
            // The bool result is ignored; a failure is visible only through strErr.
            ldCSV();
            mkCntData();
        }

        private void frmLinkRep2_Load(object sender, EventArgs e)
        {
            // The grid must be filled before the first draw, because setGraphParam reads its rows
            // and initOpt sets the date filters it uses.
            initDgv();
            initOpt();

            // The handler ignores sender and args, so nulls are passed.
            btnDrow_Click(null, null);
        }

        /// <summary>
        /// Fills THIST from the CSV, then walks the rows in date order and keeps a value only where
        /// it differs from the last non-null value seen in that column. For example, NLINK values
        /// 100, 100, 120, 120 become 100, null, 120, null, so the graph plots only the changes.
        /// </summary>
        private bool ldCSV()
        {
            bool bret = false;

            if (File.Exists(frmHist.FN_REPCSV))
            {
                try
                {
                    daGrp.SelectCommand.CommandText = g_svSelect;
                    dsGrp.Clear();
                    daGrp.Fill(dsGrp.THIST);

                    // セッティング値の重複を削除
                    daGrp.SelectCommand.CommandText = g_svSelect;
                    // One slot per column, in the same order as the switch below. The slots start
                    // null, so the first non-null value of each column is always kept.
                    object[] objlast = new object[MAX_CLMNUM];
                    objlast.Initialize();

                    DataView dvtemp = new DataView(dsGrp.THIST);
                    // Sorting makes "previous" mean earlier in time, whatever the order of the
                    // file.
                    dvtemp.Sort = "DDATE";
                    
                    foreach (DataRowView drv in dvtemp)
                    {
                        drv.BeginEdit();
                        for (int ii = 0; ii < MAX_CLMNUM; ii++)
                        {
                            string clmname = "";
                            switch (ii)
                            {
                                case 0: clmname = CLM_DN_LINK; break;
                                case 1: clmname = CLM_UP_LINK; break;
                                // ii 2 gives NOPT1 and ii 10 gives NOPT9.
                                default: clmname = "NOPT" + (ii - 1).ToString(); break;
                            }

                            // Null cells leave objlast untouched, so a value that repeats after a
                            // run of nulls is still blanked.
                            if (!clsCommon.IsNull(drv[clmname]))
                            {
                                if (clsCommon.IsNull(objlast[ii]) || !objlast[ii].Equals(drv[clmname]))
                                {
                                    objlast[ii] = drv[clmname];
                                }
                                else
                                {
                                    // 重複している場合は設定無し(DBNull)にする
                                    drv[clmname] = System.DBNull.Value;
                                }
                            }
                        }
                        drv.EndEdit();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the fill or in the deduplication is kept as its message for
                    // strErr.
                    p_err = ex.Message;
                }
            }
            else
            {
                p_err = "作業ファイルが作成できなかったか削除されました。";
            }

            return bret;
        }

        /// <summary>
        /// The type text must match a cmbType item, and setGraphParam tests for the bar text. The
        /// color must be a cmbColor item, or value2Color falls back to black.
        /// </summary>
        private void setRow(DataGridViewRow r, string clmName, string name, bool bBar, string color, bool bcheck)
        {
            r.Cells["celClmName"].Value = clmName;
            r.Cells["celCNAME"].Value = name;
            r.Cells["cmbType"].Value = (bBar ? "棒" : "折れ線");
            r.Cells["cmbColor"].Value = color;
            r.Cells["ckSelect"].Value = bcheck;
        }

        private void addItemRow(DataGridView dgv, string clmName, string name, bool bBar, string color, bool bcheck)
        {
            // Rows.Add() returns the index of the new row.
            DataGridViewRow r = dgv.Rows[dgv.Rows.Add()];

            setRow(r, clmName, name, bBar, color, bcheck);
        }

        private void initDgv()
        {
            dgvItem.Rows.Clear();

            // MODEMMON出力値の初期化
            addItemRow(dgvItem, CLM_DATE, "切断回数(日単位)", true, "赤", true);
            addItemRow(dgvItem, CLM_HOUR, "切断回数(時間単位)", true, "紫", false);
            addItemRow(dgvItem, CLM_DN_LINK, "下りリンク速度", false, "青", false);

            // オプション設定アイテムを取得し表示する
            if (cXml.optnum > 0)
            {
                // The up-link row is only added when at least one option exists.
                addItemRow(dgvItem, CLM_UP_LINK, "上りリンク速度", false, "黄", false);

                int ncnt = 0;
                foreach (OptPara wo in cXml.opts)
                {
                    // The counter advances before the null check, so a null option still uses its
                    // number and keeps NOPTn aligned with its CSV field. Options a, null, c give
                    // NOPT1 and NOPT3.
                    ncnt++;
                    if (wo != null)
                    {
                        // 数値アイテム名の生成
                        string clmName = "NOPT" + ncnt.ToString();

                        // メモリグリッドに追加
                        addItemRow(dgvItem, clmName, wo.title, false, "黒", false);
                    }
                }
            }
        }

        /// <summary>
        /// The pickers start disabled and the boxes unchecked. Setting Checked to true raises
        /// CheckedChanged, which enables the matching picker.
        /// </summary>
        private void initOpt()
        {
            ckStart.Checked = cReg.reps_b;
            dtpStart.Value = cReg.reps;
            ckEnd.Checked = cReg.repe_b;
            dtpEnd.Value = cReg.repe;
        }

        /// <summary>
        /// グラフパラメータの設定
        /// </summary>
        /// <returns>false:グラフに出力する項目なし</returns>
        private bool setGraphParam()
        {
            bool bdrow = false;

            List<GrpParam> gplist = new List<GrpParam>();

            foreach (DataGridViewRow dr in dgvItem.Rows)
            {
                // 選択ボックスをチェック
                bool bsel = Convert.ToBoolean(dr.Cells["ckSelect"].Value);
                if (bsel)
                {
                    // 対象列選択
                    string clmname = dr.Cells["celClmName"].Value.ToString();

                    // パラメータ設定
                    GrpParam gp = new GrpParam();
                    DataView dvtmp;

                    // Day and hour counts come from TCNT; every other column comes from the
                    // deduplicated THIST.
                    switch (clmname)
                    {
                        case CLM_DATE:
                        case CLM_HOUR:
                            dvtmp = new DataView(dsGrp.TCNT);
                            break;
                        default:
                            dvtmp = new DataView(dsGrp.THIST);
                            break;
                    }
                    dvtmp.Sort = "DDATE";
                    // Excluding nulls drops both the blanked repeats and the TCNT rows of the
                    // other granularity. Hour rows have a null NDATE and day rows a null NHOUR.
                    string wfilter = clmname + " is NOT NULL";
                    // 開始日付チェック
                    if (ckStart.Checked)
                    {
                        // The start bound is midnight of the picked day.
                        wfilter += " and DDATE >= '" + dtpStart.Value.Date.ToString() + "'";
                    }
                    // 終了日付チェック(終了日の終わりまで)
                    if (ckEnd.Checked)
                    {
                        DateTime dt = dtpEnd.Value;
                        // Extends the bound to the last second of the picked day. A pick of day D
                        // at 14:30 becomes D+1 at 14:30, then D+1 at 00:00, then D at 23:59:59.
                        dt = dt.AddDays(1).Date.AddSeconds(-1);
                        wfilter += " and DDATE <= '" + dt.ToString() + "'";
                    }
                    dvtmp.RowFilter = wfilter;

                    gp.DataSource = dvtmp;
                    gp.ForeColor = value2Color(dr.Cells["cmbColor"].Value);
                    gp.NumName = dr.Cells["celCNAME"].Value.ToString();
                    gp.Type = GrpParam.GrpTypes.LINE;
                    // Any text other than the bar item leaves the series as a line.
                    if (dr.Cells["cmbType"].Value.ToString() == "棒")
                    {
                        gp.Type = GrpParam.GrpTypes.BAR;
                    }

                    gp.Member_X = "DDATE";
                    gp.Member_Y = clmname;
                    gp.Member_C = "";

                    gplist.Add(gp);

                    // 選択対象あり
                    bdrow = true;
                }
            }

            // When nothing is ticked, Graphs keeps its earlier series, and the false return makes
            // btnDrow_Click show a message instead of drawing.
            if (gplist.Count > 0)
            {
                grpCtrl.Graphs = gplist.ToArray();
            }

            return bdrow;
        }

        /// <summary>
        /// Turns a cmbColor item text into a Color; unknown text gives black.
        /// </summary>
        private Color value2Color(object oval)
        {
            Color col = Color.Black;

            switch (oval.ToString())
            {
                    case "黒": col = Color.Black; break;
                    case "青": col = Color.Blue; break;
                    case "緑": col = Color.Green; break;
                    case "赤": col = Color.Red; break;
                    case "黄": col = Color.Yellow; break;
                    case "紫": col = Color.Violet; break;
                    case "灰": col = Color.Gray; break;
                    case "茶": col = Color.Brown; break;
                    default: col = Color.Black; break;
            }

            return col;
        }

        private void btnDrow_Click(object sender, EventArgs e)
        {
            if (setGraphParam())
            {
                // Scale options are applied before Draw so that this draw uses them.
                grpCtrl.ScaleSync = ckSync.Checked;
                grpCtrl.RangeZero = ckZero.Checked;
                grpCtrl.Draw();
            }
            else
            {
                MessageBox.Show("対象が選択されていません。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Walks the THIST rows in table order and counts disconnects, writing a TCNT row whenever
        /// the hour or the day changes. A 切断 row always counts. A 接続 row counts only when the
        /// previous row was also 接続. For example, 切断, 接続, 接続 within one hour gives 1, then still 1,
        /// then 2.
        /// </summary>
        private void mkCntData()
        {
            int daycnt = 0;
            int hourcnt = 0;
            string wsta = "";
            bool bprvconn = false;
            DateTime ddto;
            DateTime ddwk;

            DataRow dw;

            DataTable dtsrc = dsGrp.THIST;
            DataTable dtdst = dsGrp.TCNT;

            dtdst.Clear();

            if (dtsrc.Rows.Count > 0)
            {
                // ddto starts at the first row's time, so the first row never triggers an output
                // row.
                ddto = (DateTime)dtsrc.Rows[0]["DDATE"];
                for (int ii = 0; ii < dtsrc.Rows.Count; ii++)
                {
                    // 日時が変わったら登録（時間単位）
                    ddwk = (DateTime)dtsrc.Rows[ii]["DDATE"];
                    // Output is written only for nonzero counts, so hours and days without
                    // disconnects produce no rows.
                    if (hourcnt > 0)
                    {
                        if (ddwk.Date != ddto.Date || ddwk.Hour != ddto.Hour)
                        {
                            dw = dtdst.NewRow();
                            dw.BeginEdit();
                            dw["DDATE"] = new DateTime(ddto.Year, ddto.Month, ddto.Day, ddto.Hour, 0, 0);
                            dw[CLM_DATE] = System.DBNull.Value;
                            dw[CLM_HOUR] = hourcnt;
                            dw.EndEdit();
                            dtdst.Rows.Add(dw);
                            hourcnt = 0;
                        }
                    }
                    // 日付が変わったら登録（日単位）
                    if (daycnt > 0)
                    {
                        if (ddwk.Date != ddto.Date)
                        {
                            dw = dtdst.NewRow();
                            dw.BeginEdit();
                            dw["DDATE"] = ddto.Date;
                            dw[CLM_DATE] = daycnt;
                            dw[CLM_HOUR] = System.DBNull.Value;
                            dw.EndEdit();
                            dtdst.Rows.Add(dw);
                            daycnt = 0;
                        }
                    }

                    // 切断回数取得
                    // ネットワークエラーが何度も出る場合対策として、切断・接続
                    // がセットで出現した場合のみカウント対象とする
                    wsta = dtsrc.Rows[ii]["CSTAT"].ToString();
                    switch (wsta)
                    {
                        case "切断":
                            daycnt++;
                            hourcnt++;
                            bprvconn = false;
                            break;
                        case "接続":
                            if (bprvconn)
                            {
                                daycnt++;
                                hourcnt++;
                            }
                            bprvconn = true;
                            break;
                        default:
                            bprvconn = false;
                            break;
                    }

                    // ddto trails one row behind, so each flushed count is stamped with the hour
                    // or day of the row before the change.
                    ddto = ddwk;
                }

                // 最後は登録しておく
                if (hourcnt > 0)
                {
                    dw = dtdst.NewRow();
                    dw.BeginEdit();
                    dw["DDATE"] = new DateTime(ddto.Year, ddto.Month, ddto.Day, ddto.Hour, 0, 0);
                    dw[CLM_DATE] = System.DBNull.Value;
                    dw[CLM_HOUR] = hourcnt;
                    dw.EndEdit();
                    dtdst.Rows.Add(dw);
                }
                if (daycnt > 0)
                {
                    dw = dtdst.NewRow();
                    dw.BeginEdit();
                    dw["DDATE"] = ddto.Date;
                    dw[CLM_DATE] = daycnt;
                    dw[CLM_HOUR] = System.DBNull.Value;
                    dw.EndEdit();
                    dtdst.Rows.Add(dw);
                }
                dtdst.AcceptChanges();
            }
        }

        /// <summary>
        /// Holds the message from ldCSV, or an empty string if loading succeeded.
        /// </summary>
        public string strErr
        {
            get { return p_err; }
        }

        private void ckStart_CheckedChanged(object sender, EventArgs e)
        {
            dtpStart.Enabled = ckStart.Checked;
        }

        private void ckEnd_CheckedChanged(object sender, EventArgs e)
        {
            dtpEnd.Enabled = ckEnd.Checked;
        }

        /// <summary>
        /// Only the checkbox states and the year, month and day of each picker are saved; the time
        /// of day is not kept.
        /// </summary>
        private void frmLinkRep2_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 回線速度日報のオプションを保存
            cReg.reps_b = ckStart.Checked;
            cReg.reps_y = dtpStart.Value.Year;
            cReg.reps_m = dtpStart.Value.Month;
            cReg.reps_d = dtpStart.Value.Day;
            cReg.repe_b = ckEnd.Checked;
            cReg.repe_y = dtpEnd.Value.Year;
            cReg.repe_m = dtpEnd.Value.Month;
            cReg.repe_d = dtpEnd.Value.Day;
            cReg.SvConfig();
            
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
        }
    }
}
