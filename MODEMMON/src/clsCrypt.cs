/*
 * Encrypts a string into Triple-DES bytes and decrypts such bytes back to text. Both the key and
 * the IV are derived from the single password string given to the constructor. Text is converted
 * as UTF-16 in both directions, so DesDecode yields the original string only for bytes that
 * DesEncode produced with the same password.
 */
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace MODEMMON
{
    public class clsCrypt
    {
        // Triple-DES暗号オブジェクト
        private TripleDESCryptoServiceProvider g_tDes;

        // Triple-DESキー
        private string p_key;

        // 初期化
        public clsCrypt(string key)
        {
            g_tDes = new TripleDESCryptoServiceProvider();

            // The key and IV lengths are taken from the provider's defaults of 24 and 8 bytes, so
            // the derived arrays match them.
            p_key = key;

            // 暗号化・復号で使用されるキーとベクタにパスワードを設定する
            // 共有鍵（24bytes）
            g_tDes.Key = CnvToFixSizeBytes(key, g_tDes.Key.Length, 0);
            // 初期化ベクトル（8bytes）
            g_tDes.IV = CnvToFixSizeBytes(key, g_tDes.IV.Length, 1);
        }

        // Private functions
        // インスタンス生成時に設定した暗号鍵を指定したサイズに置き換える
        // 共有鍵は24バイトの配列が必要
        // 初期化ベクトルは8バイトの配列が必要
        // 引数にはややサイズが小さい為繰り返し配列に格納するようにしている
        private static byte[] CnvToFixSizeBytes(string strIn, int size, int shift)
        {
            int i;
            byte[] kw = new byte[size];

            for (i = 0; i < size; i++)
            {
                //abc
                //kw[0]=a, kw[1]=b, kw[2]=c, kw[3]=a....
                //kw[n]=keyword[n % keyword.length]
                kw[i] = (byte)(strIn[i % strIn.Length] + shift);
            }
            return (kw);
        }

        // 暗号化
        public byte[] DesEncode(string strSource)
        {
            byte[] bytIn, bytEncript;
            //暗号化する文字列
            bytIn = System.Text.Encoding.Unicode.GetBytes(strSource);

            MemoryStream ms = new MemoryStream();

            // 変換ストリーム
            CryptoStream cs = new CryptoStream(
                ms,
                g_tDes.CreateEncryptor(),
                CryptoStreamMode.Write);

            cs.Write(bytIn, 0, bytIn.Length);
            // Close flushes the final padded block into ms, so it must come before ToArray or the
            // last block would be missing.
            cs.Close();

            bytEncript = ms.ToArray();
            ms.Close();

            return (bytEncript);
        }

        // 復号化
        public string DesDecode(byte[] byteSource)
        {
            byte[] result;
            string strDecrypt;
            //暗号化された値を復元
            MemoryStream ms = new MemoryStream();

            // 変換ストリーム
            CryptoStream cs = new CryptoStream(
                ms,
                g_tDes.CreateDecryptor(),
                CryptoStreamMode.Write);

            cs.Write(byteSource, 0, byteSource.Length);

            // 閉じていないCryptStreamをClose
            cs.Close();

            result = ms.ToArray();
            ms.Close();

            // UNICODEのバイト配列を文字列に変換
            strDecrypt = System.Text.Encoding.Unicode.GetString(result);

            return (strDecrypt);

        }

    }
}
