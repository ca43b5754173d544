using System;
using System.Drawing;
using System.Windows.Forms;

namespace misaRo
{
    /// <summary> グラフの点をクリックした時に値を表示するポップアップ </summary>
    public class GrpPopup : UserControl
    {
        private Label lblName;
        private Label lblDate;
        private Label lblNum;
        private Label lblMemo;

        private double p_num;
        private string p_unit;
        private string p_graphName;
        private DateTime p_date;
        private string p_memo;

        public GrpPopup()
        {
            InitializeComponent();

            p_unit = "";
            p_graphName = "";
            p_memo = "";
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblDate = new Label();
            this.lblNum = new Label();
            this.lblMemo = new Label();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Font = new Font("Tahoma", 8F, FontStyle.Bold);
            this.lblName.Location = new Point(2, 2);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(130, 14);
            // 
            // lblDate
            // 
            this.lblDate.Font = new Font("Tahoma", 8F);
            this.lblDate.Location = new Point(2, 17);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new Size(130, 14);
            // 
            // lblNum
            // 
            this.lblNum.Font = new Font("Tahoma", 8F);
            this.lblNum.Location = new Point(2, 32);
            this.lblNum.Name = "lblNum";
            this.lblNum.Size = new Size(130, 14);
            // 
            // lblMemo
            // 
            this.lblMemo.Font = new Font("Tahoma", 8F);
            this.lblMemo.Location = new Point(2, 47);
            this.lblMemo.Name = "lblMemo";
            this.lblMemo.Size = new Size(130, 14);
            // 
            // GrpPopup
            // 
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblNum);
            this.Controls.Add(this.lblMemo);
            this.Name = "GrpPopup";
            this.Size = new Size(134, 64);
            this.ResumeLayout(false);
        }

        /// <summary> 設定された値をラベルに表示する </summary>
        public void SetLabel()
        {
            lblName.Text = p_graphName;
            lblDate.Text = p_date.ToString("yyyy/MM/dd HH:mm");
            lblNum.Text = p_num.ToString() + " " + p_unit;
            lblMemo.Text = p_memo;
        }

        #region プロパティ定義
        public double num
        {
            get { return this.p_num; }
            set { this.p_num = value; }
        }
        public string unit
        {
            get { return this.p_unit; }
            set { this.p_unit = value; }
        }
        public string graphName
        {
            get { return this.p_graphName; }
            set { this.p_graphName = value; }
        }
        public DateTime date
        {
            get { return this.p_date; }
            set { this.p_date = value; }
        }
        public string memo
        {
            get { return this.p_memo; }
            set { this.p_memo = value; }
        }
        #endregion
    }
}
