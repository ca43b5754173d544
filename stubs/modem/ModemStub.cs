// Stand-in for the ADSL modem (a device): a small HTTP server on 127.0.0.1 that asks for HTTP
// Basic user and password (401 otherwise) and serves the page files of a folder, read anew on
// each request, so that editing a file (say 接続中 -> 切断) is how a drop is made. The files are
// UTF-8 and are sent in the encoding given (the one the settings' エンコード names).
//   mono ModemStub.exe <port> <folder> <user> <password> [encoding]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace ModemStub
{
	public static class Modem
	{
		public static void Main(string[] args)
		{
			Start(int.Parse(args[0]), args[1], args[2], args[3], args.Length > 4 ? args[4] : "utf-8");
			Console.WriteLine("modem stand-in: http://127.0.0.1:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Start(int port, string folder, string user, string passwd, string encoding)
		{
			HttpListener l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + port + "/");
			l.Start();
			string auth = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + passwd));
			Encoding enc = Encoding.GetEncoding(encoding);
			new Thread(() => {
				while (l.IsListening) {
					HttpListenerContext c;
					try { c = l.GetContext(); } catch { return; }
					HttpListenerResponse res = c.Response;
					string path = Path.Combine(folder, c.Request.Url.AbsolutePath.TrimStart('/'));
					byte[] body;
					if (c.Request.Headers["Authorization"] != auth) {
						res.StatusCode = 401;
						res.AddHeader("WWW-Authenticate", "Basic realm=\"modem\"");
						body = enc.GetBytes("401 Unauthorized");
					} else if (!File.Exists(path)) {
						res.StatusCode = 404;
						body = enc.GetBytes("404 Not Found");
					} else {
						res.ContentType = "text/html; charset=" + enc.WebName;
						body = enc.GetBytes(File.ReadAllText(path, Encoding.UTF8));
					}
					try {
						res.OutputStream.Write(body, 0, body.Length);
						res.Close();
					} catch { }
				}
			}) { IsBackground = true }.Start();
			return l;
		}
	}
}
