/*
 * Holds the settings of one option entry as a property bag with a title, a url, two keys and a
 * count. The strings start empty and the count starts at 1.
 */
namespace MODEMMON
{
    /// <summary>
    /// オプション情報格納用クラス
    /// </summary>
    public class OptPara
    {
        private string p_title;
        private string p_url;
        private string p_key1;
        private string p_key2;
        // key2に分割文字が含まれていなかった場合の文字数
        private int p_key2Cnt;

        public OptPara()
        {
            p_title = "";
            p_url = "";
            p_key1 = "";
            p_key2 = "";
            p_key2Cnt = 1;
        }

        /// <summary>
        /// frmLinkRep2 shows this text as the grid row name for the option's graph series.
        /// </summary>
        public string title
        {
            get { return p_title; }
            set { p_title = value; }
        }
        public string url
        {
            get { return p_url; }
            set { p_url = value; }
        }
        public string key1
        {
            get { return p_key1; }
            set { p_key1 = value; }
        }
        public string key2
        {
            get { return p_key2; }
            set { p_key2 = value; }
        }
        public int key2Cnt
        {
            get { return p_key2Cnt; }
            set { p_key2Cnt = value; }
        }
	}
}
