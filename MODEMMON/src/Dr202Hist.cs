/*
 * Keeps the monitor's history as a comma-separated text file next to the executable. StartHist,
 * EndHist and AddHist each open the file in append mode, write one line and close it again.
 * Reading goes through one shared reader in a fixed order: ReadStart, then ReadOne or ReadAll,
 * then ReadEnd. ReadOne splits each line into fields that the read-only properties expose, and
 * Delete and Rename remove the file or move it aside.
 */
using System;
using System.IO;

namespace MODEMMON
{
    public class Dr202Hist
    {
        /// <summary>
        /// These hold the fields of the line last read by ReadOne, and they keep their old values
        /// when ReadOne returns false.
        /// </summary>
        private string p_dtime;
        private string p_stat;
        private string p_speed;
        private string p_ip;
        private string p_info;
        private string p_up;
        /// <summary>
        /// ReadOne sets every slot, using "" where the line has no value for that option.
        /// </summary>
        private string[] p_opts = new string[MdmXml.MAX_OPT];

        // モデムモニタ用 履歴ファイル関連

        public const string      FN_HIST	    = "modemhst.log";       // モニタ用履歴ファイル名
        private const string     FMT_DATE   = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// This is the limit passed to Split, so when a line has more columns the last element
        /// keeps the rest of the line, commas included.
        /// </summary>
        public const int         MAX_COLUMN = 15;

        private string           fpath;
        /// <summary>
        /// ReadStart opens this reader, ReadAll and ReadOne use it, and ReadEnd closes it, so it
        /// stays null until ReadStart succeeds.
        /// </summary>
        private StreamReader sRead;

        private clsCommon cCom;

        public Dr202Hist()
        {
            cCom = new clsCommon();
            // The path is resolved once here, so every write, read, delete and rename acts on the
            // same file.
            fpath = cCom.getExePath(FN_HIST);
        }

        // 起動時の履歴
        public void StartHist(MdmXml mxml)
        {
            StreamWriter s = new StreamWriter(fpath, true, cCom.getEncode());

            string stxt = DateTime.Now.ToString(FMT_DATE);
            stxt += ",起動,,,モデムモニターを起動しました。";
            // This pads the line with empty columns so it has as many columns as lines that carry
            // up and option values.
            stxt += putCnm(mxml);
            s.WriteLine(stxt);

            s.Close();
        }

        // 終了時の履歴
        public void EndHist(MdmXml mxml)
        {
            StreamWriter s = new StreamWriter(fpath, true, cCom.getEncode());

            string stxt = DateTime.Now.ToString(FMT_DATE);
            stxt += ",終了,,,モデムモニターを終了します。";
            stxt += putCnm(mxml);
            s.WriteLine(stxt);

            s.Close();
        }

        /// <summary>
        /// The result is one comma for the up column plus one for each option. For example, optnum
        /// 2 gives ",,,", which adds three empty columns, while optnum 0 gives "" and the line ends
        /// at the info column.
        /// </summary>
        private string putCnm(MdmXml mxml)
        {
            int i;
            string rtn = "";

            if (mxml.optnum > 0)
            {
                rtn = ",";
                for (i = 0; i < mxml.optnum; i++)
                {
                    rtn += ",";
                }
            }

            return(rtn);

        }

        // 履歴追記
        public void AddHist(int stat, int speed, string ip, string info)
        {
            StreamWriter s = new StreamWriter(fpath, true, cCom.getEncode());

            // 変なデータは？に置き換える
            if( ip.IndexOf("\n") >= 0 )
            {
                ip = "????.????.????.????";
            }
            if( info.IndexOf("\n") >= 0 )
            {
                info = info.Replace("\n", " ");
                info = info.Replace("\r", " ");
            }

            string stxt = DateTime.Now.ToString(FMT_DATE);

            stxt +=  ",";

            // For stat 1 and speed 9600 the line becomes "time,接続,9600,ip,info", and for stat 2 it
            // becomes "time,切断,,,info". Each case yields exactly five fields, which is the minimum
            // ReadOne accepts.
            switch (stat)
            {
                case 1:
                    stxt += "接続,";
                    stxt += speed.ToString();
                    stxt += ",";
                    stxt += ip;
                    break;
                case 2:
                    stxt += "切断,,";
                    break;
                case 3:
                    stxt += "ERR,,";
                    break;
                default:
                    stxt += "例外,,";
                    break;
            }

            stxt += ",";
            stxt += info;

            s.WriteLine(stxt);

            s.Close();
        }
        
        public bool ReadStart()
        {
            bool bl = true;

            try
            {
                sRead = new StreamReader(fpath, cCom.getEncode());
            }
            catch
            {
                // If the file cannot be opened, for example before anything has been written, the
                // method returns false and sRead is left unchanged.
                bl = false;
            }

            return (bl);
        }

        public string ReadAll()
        {
            string str;

            // This reads from the current position, so after some ReadOne calls it returns only
            // the lines that remain.
            str = sRead.ReadToEnd();

            return(str);
        }

        public bool ReadOne()
        {
            string str;
            string[] ptxt;

            bool bl = false;

            // False is returned both at end of file and for a line with fewer than five fields.
            str = sRead.ReadLine();
            if (str != null)
            {
                int j = 0;
                int i = 0;
                char[] sep = { ',' };
                ptxt = str.Split(sep, MAX_COLUMN);

                if (ptxt.Length >= 5)
                {
                    p_dtime = ptxt[j++];
                    p_stat = ptxt[j++];
                    p_speed = ptxt[j++];
                    p_ip = ptxt[j++];
                    p_info = ptxt[j++];
                    p_up = "";
                    // Lines written by AddHist have no sixth field, so for them up stays "".
                    if (ptxt.Length > j)
                    {
                        p_up = ptxt[j++];
                    }
                    for (i = 0; i < MdmXml.MAX_OPT; i++)
                    {
                        if (j < ptxt.Length)
                        {
                            p_opts[i] = ptxt[j++];
                        }
                        else
                        {
                            p_opts[i] = "";
                        }

                    }
                    bl = true;
                }
            }

            return (bl);
        }

        public void ReadEnd()
        {
            sRead.Close();
        }

        public void Delete()
        {
            File.Delete(fpath);
        }

        // 退避される際のファイル名を返す
        public string Rename()
        {
            // The milliseconds keep renames within the same second distinct. Only the file name is
            // returned, not the full path used by File.Move.
            string sname = FN_HIST + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmssfff");
            string tfile = cCom.getExePath(sname);
            File.Move(fpath, tfile);
            return (sname);
        }

        public string dtime
        {
            get { return (p_dtime); }
        }
        public string stat
        {
            get { return (p_stat); }
        }
        public string speed
        {
            get { return (p_speed); }
        }
        public string ip
        {
            get { return (p_ip); }
        }
        public string info
        {
            get { return (p_info); }
        }
        public string up
        {
            get { return (p_up); }
        }
        public string[] opts
        {
            get { return (p_opts); }
        }

    }
}
