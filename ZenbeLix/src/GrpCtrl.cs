/*
 * Draws one or more date-keyed series from DataViews as bar or line charts, with date labels along
 * X, gridlines along Y, a popup for a clicked point, and copy or save of the chart as a bitmap.
 * Each Draw call rebuilds the value ranges from the current data (setRange, setScale), draws the
 * axes and gridlines (drawScale), then plots each series through calcX and calcY. Those map dates
 * and values to pixel coordinates measured upward from the bottom edge, which substY flips to
 * screen coordinates. All drawing goes through the shared Graphics field g, which Load and Resize
 * create from the control and which BmpCopy and BmpSave briefly point at a bitmap. Load must run
 * before Draw, since it creates the font, pens and string formats; GrpParam describes one series
 * and GrpRange collects bounds that only widen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data;
using misaRo;

namespace ZenbeLix
{
    public partial class GrpCtrl : UserControl
    {
        const int BLANK_SIDE = 10;  // グラフ左右の空白サイズ
        const int BLANK_TOP = 18;   // グラフ上部の空白サイズ
        const int DOT_MAX = 9;      // ドットサイズの最大値

        /// <summary>
        /// When true, every series is drawn against one shared Y range (p_scale); when false, each
        /// uses its own entry in p_ranges.
        /// </summary>
        bool p_sync;
        /// <summary>
        /// When true, 0 is fed into each Y minimum, so the axis can start at zero.
        /// </summary>
        bool p_zflg;

        GrpParam[] p_grps;          // 描写パラメタ
        /// <summary>
        /// Parallel to p_grps by index and rebuilt by setRange on every draw.
        /// </summary>
        GrpRange[] p_ranges;        // 描写範囲（個別）
        GrpRange p_scale;           // 描写範囲（同期）

        /// <summary>
        /// These coordinates count upward from the control's bottom edge; substY turns them into
        /// screen Y.
        /// </summary>
        int p_zero_x;                // 描写位置基点Ｘ
        int p_zero_y;               // 描写位置基点Ｙ
        int p_max_x;                // 描写最大Ｘ
        int p_max_y;                // 描写最大Ｙ
        int p_size_y;               // 描写サイズＹ
        int p_size_x;               // 描写サイズＸ
        Font p_font;                // グラフのフォント
        SizeF p_sizef;              // グラフのフォントサイズ
        /// <summary>
        /// Shared drawing target for every draw method; BmpCopy and BmpSave swap it for bitmap
        /// graphics and restore it afterwards.
        /// </summary>
        Graphics g;
        StringFormat StrFmtCenter;
        StringFormat StrFmtRight;
        /// <summary>
        /// Created in Load; pen_g is dashed and draws the gridlines.
        /// </summary>
        Pen pen_b, pen_g;
        SolidBrush brsh_b;

        /* 描写関連の関数 ==============================*/

        public GrpCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing until at least one series is set; otherwise it recomputes all ranges from
        /// the data first, so data changes appear on the next call.
        /// </summary>
        public void Draw()
        {
            if ((p_grps != null) && (p_grps.Length > 0))
            {
                GrpRange r;
                int i = 0;

                HidePop();
                g.Clear(Color.White);             // 画面クリア

                drawScale();
                // The unit label always comes from the first series.
                lblUnit.Text = p_grps[0].Unit;
                r = p_scale;
                foreach (GrpParam grp in p_grps)
                {
                    // Unsynced, i walks p_ranges in step with p_grps, so series k uses range k;
                    // synced, all series share p_scale.
                    if (!p_sync)
                        r = p_ranges[i++];

                    drawOneGrp(grp, r);
                }
            }
        }
        public void HidePop() { grpPopup.Hide(); }

        /// <summary>
        /// 引数の文字と同じ桁が印字できる大きさを計算する。
        /// </summary>
        /// <param name="length">桁数</param>
        private int calcSize(float length)
        {
            float size;

            size = p_sizef.Width * length + 1;

            return Convert.ToInt32(size);
        }

        /// <summary>
        /// Square marker of side 2*size+1 centred on the point, so size 3 covers x-3 to x+3.
        /// </summary>
        private Rectangle getLineRect(int x, int y, int size)
        {
            Rectangle r;

            r = new Rectangle();
            r.X = x - size;
            r.Width = size * 2 + 1;
            r.Y = y - size;
            r.Height = r.Width;

            return r;

        }
        /// <summary>
        /// Same width as the line marker, running from the value down to the X axis line, so a
        /// click anywhere on the bar hits it.
        /// </summary>
        private Rectangle getBarRect(int x, int y, int size)
        {
            Rectangle r;

            r = new Rectangle();
            r.X = x - size;
            r.Width = size * 2 + 1;
            r.Y = y;
            r.Height = substY(p_zero_y) - y;

            return r;

        }

        /// <summary>
        /// 提供されたデータを元にグラフを描く。
        /// </summary>
        /// <param name="grp">描写パラメタ</param>
        /// <param name="rng">描写範囲</param>
        private void drawOneGrp(GrpParam grp, GrpRange rng)
        {
            double data;
            bool small;
            int x, y, lblY;
            int prvX = 0, prvY = 0;
            bool first = true;
            Rectangle r;

            r = new Rectangle();
            SolidBrush brsh = new SolidBrush(grp.ForeColor);
            Pen pen = new Pen(grp.ForeColor);
            small = false;
            DataView dv = (DataView)grp.DataSource;

            int dot_size;

            dot_size = calcDotSize();

            if (dv.Count > 0)
            {
                // True when each point's slot (plot width divided by row count, e.g. 250 pixels
                // over 10 rows gives 25) is wider than MaxY's digits plus 2, so values are printed
                // over points only when they fit.
                if (calcSize(rng.MaxY.ToString().Length) + 2 < (p_max_x - p_zero_x) / dv.Count)
                    small = true;

                foreach (DataRowView dr in dv)
                {
                    // X always uses the shared p_scale dates; only Y uses the range passed in.
                    x = calcX(dr[grp.Member_X]);
                    y = substY(calcY(dr[grp.Member_Y], rng));
                    switch (grp.Type)
                    {
                        case GrpParam.GrpTypes.LINE:
                            r = getLineRect(x, y, dot_size);
                            g.FillEllipse(brsh, r);
                            // Joins each point to the one before it; the first row gets only a
                            // dot.
                            if (!first)
                                g.DrawLine(pen, prvX, prvY, x, y);
                            break;
                        case GrpParam.GrpTypes.BAR:
                            r = getBarRect(x, y, dot_size);
                            g.FillRectangle(brsh, r);
                            break;
                    }
                    first = false;
                    prvX = x;
                    prvY = y;

                    if (small)
                    {
                        data = Convert.ToDouble(dr[grp.Member_Y]);
                        // The value label is centred on x, half the font size plus one pixel above
                        // the marker's top edge, which for a bar is the top of the bar.
                        lblY = r.Y - Convert.ToInt32(p_font.Size / 2 + 1);
                        g.DrawString(data.ToString(), p_font, brsh_b, x, lblY, StrFmtCenter);
                    }
                }
                // Dashed line in the series colour across the plot at StandardNum, scaled by this
                // series' range; setRange has already widened that range to contain it.
                if (grp.StandardLine)
                {
                    y = substY(calcY(grp.StandardNum, rng));
                    pen.DashStyle = DashStyle.Dash;
                    g.DrawLine(pen, p_zero_x, y, p_zero_x + p_size_x, y);
                }
            }
            brsh.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Plot extents follow from the control size minus margins, and must be recomputed after
        /// p_zero_x changes; for example, width 297 gives p_max_x 287, and with p_zero_x 26,
        /// p_size_x 261.
        /// </summary>
        private void calcSizes()
        {
            p_max_x = this.Size.Width - BLANK_SIDE;           // 描写最大Ｘ＝コントロール最大Ｘ
            p_max_y = this.Size.Height - BLANK_TOP;           // 描写最大Ｙ＝コントロール最大Ｙ
            p_size_x = p_max_x - p_zero_x;
            p_size_y = p_max_y - p_zero_y;
            
        }
        /// <summary>
        /// Ｙ座標を表示上の上下逆転の座標に変更する。
        /// </summary>
        private int substY(int y)
        {
            // With height 271, an upward value of 30 becomes screen Y 241.
            return this.Size.Height - y;
        }

        /// <summary>
        /// Builds one GrpRange per series by feeding every row's date and value into the widening
        /// setters, so MinX..MaxX spans the dates (MaxX being the day after the latest) and
        /// MinY..MaxY spans the values. An empty view leaves the range inverted.
        /// </summary>
        private void setRange()
        {
            p_ranges = new GrpRange[p_grps.Length];
            DataView dv;
            int c = 0;
            GrpRange r;
            DateTime x;
            double y;

            foreach (GrpParam grp in p_grps)
            {
                r = new GrpRange();
                dv = (DataView)grp.DataSource;
                foreach (DataRowView dr in dv)
                {
                    x = Convert.ToDateTime(dr[grp.Member_X]);
                    r.MaxX = x;
                    r.MinX = x;
                    y = Convert.ToDouble(dr[grp.Member_Y]);
                    r.MaxY = y;
                    r.MinY = y;
                }
                // The setter takes 0 only when it is below the current minimum, so a negative
                // minimum stays.
                if (p_zflg)
                    r.MinY = 0;

                // Feeding StandardNum into both bounds widens the range to include the reference
                // line without narrowing it.
                if (grp.StandardLine)
                {
                    r.MaxY = grp.StandardNum;
                    r.MinY = grp.StandardNum;
                }

                // A flat series such as all 5s gets 4..6 so calcY has a nonzero span; a flat 1
                // gives 1..2 and a flat 0 gives 0..1.
                if (r.MaxY == r.MinY)
                {
                    r.MaxY += 1;
                    if (r.MinY > 1)
                        r.MinY -= 1;
                }
                p_ranges[c++] = r;
            }

            setScale();

        }
        /// <summary>
        /// X is widened over all series; Y is widened over all series only when synced, otherwise
        /// it comes from the first range alone, so unsynced axis labels follow the first series.
        /// </summary>
        private void setScale() 
        {
            p_scale = new GrpRange();
            bool first = true;

            foreach (GrpRange r in p_ranges)
            {
                p_scale.MaxX = r.MaxX;
                p_scale.MinX = r.MinX;
                if (p_sync || first)
                {
                    p_scale.MaxY = r.MaxY;
                    p_scale.MinY = r.MinY;
                    first = false;
                }
            }
            if (p_zflg)
                p_scale.MinY = 0;

            // With no rows anywhere the bounds stay inverted; through the setters this gives MaxX
            // tomorrow and MinX today, so the day count used by calcX and calcDotSize is at least
            // one.
            if (p_scale.MaxX < p_scale.MinX)
            {
                p_scale.MinX = p_scale.MaxX = DateTime.Now.Date;
            }
            // Likewise, with no Y data both bounds become 0.
            if (p_scale.MaxY < p_scale.MinY)
            {
                p_scale.MinY = p_scale.MaxY = 0;
            }

            string s;
            int lengthY;

            s = p_scale.MaxY.ToString();
            lengthY = s.Length;
            // A span under 2 gives fractional tick labels, so room is added for a digit and, if
            // missing, a decimal point.
            if ((p_scale.MaxY - p_scale.MinY) < 2)
            {
                lengthY++;
                if (s.IndexOf('.') == -1)
                    lengthY++;
            }

            // The Y axis sits right of the widest label; for example, 3 characters at width 5.0
            // gives 10+16=26. The plot width follows the new axis position.
            p_zero_x = BLANK_SIDE + calcSize(lengthY);
            calcSizes();
        }
        /// <summary>
        /// setRange runs first because the axis lines use the p_zero_x and extents that setScale
        /// recomputes.
        /// </summary>
        private void drawScale()
        {
            string s;
            int x, y;
            int prvX = 0;
            int fnt;

            setRange();
            setScale();

            g.DrawLine(pen_b, p_zero_x, substY(p_zero_y), p_max_x, substY(p_zero_y));
            g.DrawLine(pen_b, p_zero_x, substY(p_zero_y), p_zero_x, substY(p_max_y));

            double size = (p_scale.MaxX - p_scale.MinX).TotalDays;
            // Minimum gap between drawn date labels: five characters ("MM/DD") plus 2 pixels.
            fnt = calcSize(5) + 2;

            double a, r;
            // MaxX is the day after the last data date, so the strict < still labels the last
            // date; each day gets one candidate label.
            for (DateTime d = p_scale.MinX.Date; d < p_scale.MaxX.Date; d=d.AddDays(1))
            {
                s = d.Date.Month.ToString("00") + '/' + d.Date.Day.ToString("00");
                // Shifting left by 2.5 characters centres the five-character label on its day
                // slot.
                x = calcX(d) - calcSize(2.5F);
                // A label too close to the last drawn one is skipped; prvX starts at 0, so the
                // first label needs x greater than fnt.
                if ((x - prvX) > fnt)
                {
                    g.DrawString(s, p_font, brsh_b, x, substY(p_zero_y - 1));
                    prvX = x;
                }
            }

            // 目盛りの描画
            double range, hajimari;
            
            range = p_scale.MaxY - p_scale.MinY;
            // The step is the power of ten not above the span, dropped a decade when equal: span
            // 37 gives 10, span 10 gives 1, span 0.5 gives 0.1.
            a = Math.Floor(Math.Log10(range));
            r = Math.Pow(10, a);
            if (r >= range)
                r /= 10;
            // First tick is the smallest multiple of the step strictly above MinY: MinY 12 with
            // step 10 gives floor(22/10)*10 = 20, and MinY 0 gives 10, since the X axis already
            // marks the baseline.
            hajimari = (Math.Floor((p_scale.MinY + r) / r) * r);

            for (a = hajimari; a <= p_scale.MaxY; a += r)
            {
                y = substY(calcY( a, p_scale));
                g.DrawLine(pen_g, p_zero_x, y, p_zero_x + p_size_x, y);
                g.DrawString(a.ToString(), p_font, brsh_b, p_zero_x - 1, y, StrFmtRight);
            }
        }

        // 値をＹ方向の座標に置き換える。
        private int calcY(object o, GrpRange rng) 
        {
            double d;
                double rv = 0;
            d = Convert.ToDouble(o);
            if (rng.MaxY > rng.MinY)
                rv = (d - rng.MinY) / (rng.MaxY - rng.MinY);
            rv *= p_size_y;
            rv += p_zero_y;

            return Convert.ToInt32(Math.Floor(rv));
        }
        /// <summary>
        /// Days from MinX times pixels per day, plus half a day slot so points sit mid-slot;
        /// p_size_x 250, a 5-day scale, a date 2 days in and p_zero_x 26 give 100 + 25 + 26 = 151.
        /// inc uses integer division, while times within a day shift the point in proportion.
        /// </summary>
        private int calcX(object o)
        {
            DateTime d = Convert.ToDateTime(o);
            int maxX, rv;
            double inc;
            TimeSpan ts;

            maxX = Convert.ToInt32((p_scale.MaxX.Date - p_scale.MinX.Date).TotalDays);
            ts = d - p_scale.MinX;
            inc = p_size_x / maxX;
            rv = Convert.ToInt32(p_size_x * (ts.TotalDays) / maxX);
            rv += Convert.ToInt32(inc / 2);
            rv += p_zero_x;

            return rv;
        }
        
        /// <summary>
        /// 指定された座標に位置するグラフのデータを返す。
        /// </summary>
        private DataRowView Point2Row(int x, int y, ref int grpNo)
        {
            DataView dv;    // 配列見出しにつけるポインタ
            int dotX, dotY; // 計算された点の座標
            int dot_size;
            GrpRange r;
            Rectangle rct;
            rct = new Rectangle();

            dot_size = calcDotSize();
            grpNo = 0;
            r = p_scale;
            if (p_grps != null)
            {
                foreach (GrpParam grp in p_grps)
                {
                    dv = (DataView)grp.DataSource;
                    foreach (DataRowView dr in dv)
                    {
                        if (!p_sync) 
                            r = p_ranges[grpNo];

                        dotX = calcX(dr[grp.Member_X]);
                        dotY = substY(calcY(dr[grp.Member_Y], r));
                        switch (grp.Type)
                        {
                            case GrpParam.GrpTypes.LINE:
                                rct = getLineRect(dotX, dotY, dot_size);
                                break;
                            case GrpParam.GrpTypes.BAR:
                                rct = getBarRect(dotX, dotY, dot_size);
                                break;
                        }
                        if (rct.Contains(x, y))
                        {
                            return dr;
                        }
                    }
                    grpNo++;
                }
            }
            return null;
            
        }

        /* =====================================
         * ポップアップ表示関係
         * ===================================== */ 

        private Point calcPopupPoint(int x, int y)
        {
            Point p;
            p = new Point();
            p.X = x - grpPopup.Width;
            p.Y = y - grpPopup.Height;

            if (p.X < 0)
                p.X = 0;
            if (p.Y < 0)
                p.Y = 0;

            if (p.X > this.Width - grpPopup.Width)
                p.X = this.Width - grpPopup.Width;

            return p;
        }

        /* =====================================
         * イベント、プロパティ、公開
         * ===================================== */ 

        private void GrpCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            int idx=0;
            DataRowView dr;

            grpPopup.Hide();

            if ((p_grps != null) && (p_grps.Length > 0))
            {
                dr = Point2Row(e.X, e.Y, ref idx);
                if (dr != null)
                {
                    Point p;
                    GrpParam grp = p_grps[idx];

                    grpPopup.num = Convert.ToDouble(dr[grp.Member_Y]);
                    grpPopup.unit = grp.Unit;
                    grpPopup.graphName = grp.NumName;
                    grpPopup.date = Convert.ToDateTime(dr[grp.Member_X]);
                    // The memo column is read only when Member_C is non-empty; GrpParam defaults
                    // it to "CCMNT", so the view needs that column unless the member is cleared.
                    grpPopup.memo = (grp.Member_C.Length > 0)?
                        dr[grp.Member_C].ToString():"";

                    grpPopup.SetLabel();

                    p = calcPopupPoint(e.X, e.Y);
                    grpPopup.Location = p;
                    grpPopup.Show();
                }
            }
        }

        /// <summary>
        /// Marker half-width is the plot width per day slot (integer division) divided by 3,
        /// clamped to 2..DOT_MAX; 250 pixels over 30+1 slots gives 8, then 2.67, rounded to 3,
        /// while 5+1 slots gives 41/3, capped at 9.
        /// </summary>
        private int calcDotSize()
        {
            int dot_size;
            double d;
            TimeSpan s;

            s = p_scale.MaxX.Date - p_scale.MinX.Date;
            d = p_size_x / (s.Days + 1);
            d /= 3;
            if (d > DOT_MAX)
                d = DOT_MAX;
            else if (d < 2)
                d = 2;

            dot_size = Convert.ToInt32(d);

            return dot_size;
        }

        /// <summary>
        /// Replaces the Graphics with one made for the resized control, recomputes the extents and
        /// redraws.
        /// </summary>
        private void GrpCtrl_Resize(object sender, EventArgs e)
        {
            if (g != null)
                g.Dispose();
            g = this.CreateGraphics();

            p_max_x = this.Size.Width - BLANK_SIDE;
            p_max_y = this.Size.Height - BLANK_TOP;

            calcSizes();
            Draw();
        }

        /// <summary>
        /// p_sizef, measured from "0", drives every calcSize width; p_zero_y leaves two text lines
        /// plus 4 pixels under the X axis for date labels, and p_zero_x is only a start value that
        /// setScale replaces on each draw. ScaleSync and RangeZero values set before loading are
        /// reset to false here.
        /// </summary>
        private void GrpCtrl_Load(object sender, EventArgs e)
        {
            g = this.CreateGraphics();
            p_font = new Font(FontFamily.GenericMonospace, 7);
            p_sizef = g.MeasureString("0", p_font);
            p_sync = false;
            p_zflg = false;
            p_zero_x = 40;
            p_zero_y = Convert.ToInt32(p_sizef.Height * 2) + 4;

            calcSizes();

            StrFmtCenter = new StringFormat();
            StrFmtCenter.Alignment = StringAlignment.Center;
            StrFmtCenter.LineAlignment = StringAlignment.Center;

            StrFmtRight = new StringFormat();
            StrFmtRight.Alignment = StringAlignment.Far;
            StrFmtRight.LineAlignment = StringAlignment.Center;

            pen_b = new Pen(Color.Black);
            pen_g = new Pen(Color.Gray);
            pen_g.DashStyle = DashStyle.Dash;
            brsh_b = new SolidBrush(Color.Black);

        }

        /// <summary>
        /// Redraws through g rather than through e.Graphics.
        /// </summary>
        private void GrpCtrl_Paint(object sender, PaintEventArgs e)
        {
            Draw();
        }

        /// <summary>
        /// Points g at the bitmap's graphics so Draw renders into it, then restores the control's
        /// graphics in finally even when drawing or the clipboard fails.
        /// </summary>
        private void BmpCopy()
        {
            using (Bitmap bmp = new Bitmap(this.Width, this.Height))
            {
                Graphics gp = g;
                g = Graphics.FromImage(bmp);
                try
                {
                    this.Draw();
                    Clipboard.SetData(DataFormats.Bitmap, bmp);
                }
                finally
                {
                    g.Dispose();
                    g = gp;
                }
            }
        }
        
        /// <summary>
        /// Same graphics swap as BmpCopy, with the chart drawn before the dialog opens; returns
        /// true only when the file is written, and reports save errors in a message box instead of
        /// throwing.
        /// </summary>
        private bool BmpSave()
        {
            bool bln = false;
            using (Bitmap bmp = new Bitmap(this.Width, this.Height)) 
            {
                Graphics gp = g;
                g = Graphics.FromImage(bmp);
                try
                {
                    this.Draw();

                    sfdGraph.FileName = mkDefFname();

                    if (sfdGraph.ShowDialog() == DialogResult.OK)
                    {
                        string fname = sfdGraph.FileName;
                        try
                        {
                            bmp.Save(fname, ImageFormat.Bmp);
                            bln = true;
                            MessageBox.Show("保存しました", "保存成功",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message, "保存失敗",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                finally
                {
                    g.Dispose();
                    g = gp;
                }
            }
            return (bln);
        }
        /// <summary>
        /// Uses the chart title as the file name when one is set, else a fixed name.
        /// </summary>
        private string mkDefFname()
        {
            string s = "modemGraph.bmp";
            if (TitleGraph.Length > 0)
                s = TitleGraph + ".bmp";
            return s;
        }

        #region 公開プロパティ
        /// <summary>
        /// The title label is shown only while its text is non-empty.
        /// </summary>
        public string TitleGraph
        {
            set
            {
                this.lblTitle.Text = value;
                if (value.Length > 0)
                {
                    lblTitle.Visible = true;
                }
                else
                {
                    lblTitle.Visible = false;
                }
            }

            get
            {
                return lblTitle.Text;
            }
        }

        /// <summary>
        /// Takes effect on the next Draw; setting it does not redraw.
        /// </summary>
        public bool ScaleSync
        {
            get
            {
                return p_sync;
            }
            set
            {
                this.p_sync = value;
            }
        }
        /// <summary>
        /// Also applied only on the next Draw.
        /// </summary>
        public bool RangeZero
        {
            get
            {
                return this.p_zflg;
            }
            set
            {
                this.p_zflg = value;
            }
        }
        /// <summary>
        /// Each element's DataSource must be a DataView; array order sets drawing order and click
        /// precedence.
        /// </summary>
        public GrpParam[] Graphs
        {
            get
            {
                return p_grps;
            }
            set
            {
                p_grps = value;
            }
        }


        private void mnuCopy_Click(object sender, EventArgs e)
        {
            BmpCopy();
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            BmpSave();
        }

        #endregion

        
    }

    /// <summary> グラフの描写に必要なパラメタ類をまとめたクラス </summary>
    public class GrpParam
    {
        public enum GrpTypes
        {
            BAR = 1,
            LINE = 2
        }

        private GrpTypes p_Type;
        private Color p_ForeColor;
        private object p_DataSource;
        private string p_Member_X;
        private string p_Member_Y;
        private string p_Member_C;
        private string p_NumName;
        private string p_Unit;
        private double p_stdNum;
        private bool p_stdLine;

        /// <summary>
        /// Defaults: bar type, black, and the memo column "CCMNT".
        /// </summary>
        public GrpParam()
        {
            this.p_Type = GrpTypes.BAR;
            this.p_ForeColor = Color.Black;
            this.p_Member_C = "CCMNT";
        }
        #region プロパティ定義

        public GrpTypes Type
        {
            get { return this.p_Type; }
            set { this.p_Type = value; }
        }
        public Color ForeColor
        {
            get { return this.p_ForeColor; }
            set { this.p_ForeColor = value; }
        }
        /// <summary>
        /// Drawn and included in the range only when StandardLine is true.
        /// </summary>
        public double StandardNum
        {
            get { return this.p_stdNum; }
            set { this.p_stdNum = value; }
        }
        public bool StandardLine
        {
            get { return this.p_stdLine; }
            set { this.p_stdLine = value; }
        }
        public object DataSource
        {
            get { return this.p_DataSource; }
            set { this.p_DataSource = value; }
        }
        public string Member_X
        {
            get { return this.p_Member_X; }
            set { this.p_Member_X = value; }
        }
        public string Member_Y
        {
            get { return this.p_Member_Y; }
            set { this.p_Member_Y = value; }
        }

        /// <summary> ポップアップ表示する際の備考のメンバ </summary>
        public string Member_C
        {
            get { return this.p_Member_C; }
            set { this.p_Member_C = value; }
        }
        public string NumName
        {
            get { return this.p_NumName; }
            set { this.p_NumName = value; }
        }
        public string Unit
        {
            get { return this.p_Unit; }
            set { this.p_Unit = value; }
        }
        #endregion
        
    }

    /// <summary>
    /// Accumulates bounds: each setter only moves its bound outward, and the constructor starts
    /// them inverted so the first assignment is always taken.
    /// </summary>
    public class GrpRange
    {
        private DateTime p_max_x;
        private DateTime p_min_x;
        private double p_max_y;
        private double p_min_y;

        public GrpRange()
        {
            this.p_max_x = DateTime.MinValue;
            this.p_max_y = double.MinValue;
            this.p_min_x = DateTime.MaxValue;
            this.p_min_y = double.MaxValue;
        }

        /// <summary>
        /// True once the bounds are ordered on both axes, as after at least one point or the
        /// setScale fallbacks.
        /// </summary>
        public bool vaild
        {
            get
            {
                bool bln = false;
                if ((p_max_x >= p_min_x) && (p_max_y >= p_min_y))
                    bln = true;
                return bln;
            }
        }

        /// <summary>
        /// Stores midnight of the day after a later value; feeding 3/5 14:00 stores 3/6 00:00, so
        /// the range covers the whole last day.
        /// </summary>
        public DateTime MaxX
        {
            get { return this.p_max_x; }
            set 
            {
                if (value > p_max_x) 
                    this.p_max_x = value.AddDays(1).Date; 
            }
        }
        /// <summary>
        /// Stores only the date part of an earlier value.
        /// </summary>
        public DateTime MinX
        {
            get { return this.p_min_x; }
            set 
            {
                if (value < p_min_x) 
                    this.p_min_x = value.Date;
            }
        }
        
        /// <summary>
        /// Only raises the maximum.
        /// </summary>
        public double MaxY
        {
            get { return this.p_max_y; }
            set 
            {
                if (value > p_max_y) 
                    this.p_max_y = value;
            }
        }
        /// <summary>
        /// Only lowers the minimum.
        /// </summary>
        public double MinY
        {
            get { return this.p_min_y; }
            set 
            {
                if (value < p_min_y)
                    this.p_min_y = value; 
            }
        }
    }
}
