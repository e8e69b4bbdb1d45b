/*
 * Reads and writes text files on the school web server for the rest of the suite. Reads go over
 * HTTP to the base URL from inis.ini [server] web: one file by a direct GET on the escaped path,
 * or several through one read_filenae*.php query. Writes, deletes and uploads go over anonymous
 * FTP to the [server] ftp base, and an upload the server refuses is retried once after its folders
 * are made. Every request uses the same four-second timeout. Read errors come back as "ロ" or a
 * per-call missing-file reply, and write errors as false or an early stop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace dravalio.web_hamsu
{
    /// <summary>
    /// The suite's web module: reads the school web server's text files over HTTP (batches
    /// through the server's read_filenae*.php, joined by '$') and writes them over FTP.
    /// Never shown; failures return "ロ" (reads) or false (writes).
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Both bases are read once, when the object is built, and joined to esc(path) with no
        /// separator, so each must end in '/' for paths to land under it.
        /// </summary>
        string webbase = "";
        string ftpbase = "";
        /// <summary>
        /// Milliseconds, used as both the connect and the read/write timeout of every HTTP and FTP
        /// request.
        /// </summary>
        const int TO = 4000;

        public Form1(int kind)
        {
            webbase = inicls.IniControl.getIni(".\\inis.ini", "server", "web");
            ftpbase = inicls.IniControl.getIni(".\\inis.ini", "server", "ftp");
        }

        #region---------------읽기(HTTP)-
        /// <summary>
        /// Each segment is escaped on its own so slashes stay separators: "\data\my file" becomes
        /// "data/my%20file" once backslashes turn into slashes and leading slashes are dropped.
        /// </summary>
        private static string esc(string path)
        {
            string[] a = path.Replace('\\', '/').TrimStart('/').Split('/');
            for (int i = 0; i < a.Length; i++) a[i] = Uri.EscapeDataString(a[i]);
            return string.Join("/", a);
        }
        // miss: reply for 404 (null = failure)
        private string http_get(string url, string miss, Encoding enc, string method = "GET")
        {
            try
            {
                HttpWebRequest q = (HttpWebRequest)WebRequest.Create(url);
                q.Method = method;
                q.Timeout = TO;
                q.ReadWriteTimeout = TO;
                using (HttpWebResponse r = (HttpWebResponse)q.GetResponse())
                using (StreamReader sr = new StreamReader(r.GetResponseStream(), enc))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (WebException e)
            {
                HttpWebResponse r = e.Response as HttpWebResponse;
                if (miss != null && r != null && r.StatusCode == HttpStatusCode.NotFound) return miss;
            }
            catch { }
            // Reached for any failure other than a 404 with miss set, including a 404 when miss is
            // null.
            return "ロ";
        }
        private string read_one(string path, string miss)
        {
            return http_get(webbase + esc(path), miss, Encoding.UTF8);
        }
        private string read_batch(params string[] paths)
        {
            int n = paths.Length;
            // Picks the script by path count: 2 uses read_filenae22.php; 0, 1 and 3 use
            // read_filenae4.php; 4 to 7 use their own number; 8 uses read_filenae7.php. The query
            // still carries a1 to an for all n paths.
            string php = n == 2 ? "22" : n < 4 ? "4" : n > 7 ? "7" : n.ToString();
            StringBuilder sb = new StringBuilder(webbase + "read_filenae" + php + ".php?");
            for (int i = 0; i < n; i++)
            {
                // Unlike esc, the whole path is escaped as one value, so its slashes travel as %2F
                // inside the query.
                sb.Append((i == 0 ? "a" : "&a") + (i + 1) + "=" + Uri.EscapeDataString(paths[i].Replace('\\', '/').TrimStart('/')));
            }
            // A null miss makes a 404 count as failure, so a batch returns either the server's
            // reply or "ロ".
            return http_get(sb.ToString(), null, Encoding.UTF8);
        }

        public bool file_exist(string path)
        {
            // HEAD gives an empty body on success. Passing "ロ" as the 404 reply makes a missing
            // file and a failed request both read as false.
            return http_get(webbase + esc(path), "ロ", Encoding.UTF8, "HEAD") != "ロ";
        }
        public string get_web_textfile_loadingform(string path, Encoding enc)
        {
            return http_get(webbase + esc(path), "", enc);
        }
        public string read_web_textfile_nae(string path)
        {
            // A missing file reads as "#0" here and as "&" in the _noform variant, so callers can
            // tell it from a failed request.
            return read_one(path, "#0");
        }
        public string read_web_textfile1_nae_noform(string path)
        {
            return read_one(path, "&");
        }
        public string read_web_textfile22_nae(string p1, string p2)
        {
            return read_batch(p1, p2);
        }
        public string read_web_textfile3_nae(string p1, string p2, string p3)
        {
            return read_batch(p1, p2, p3);
        }
        public string read_web_textfile4_nae(string p1, string p2, string p3, string p4)
        {
            return read_batch(p1, p2, p3, p4);
        }
        public string read_web_textfile5_nae(string p1, string p2, string p3, string p4, string p5)
        {
            return read_batch(p1, p2, p3, p4, p5);
        }
        public string read_web_textfile6_nae(string p1, string p2, string p3, string p4, string p5, string p6)
        {
            return read_batch(p1, p2, p3, p4, p5, p6);
        }
        public string read_web_textfile7_nae(string p1, string p2, string p3, string p4, string p5, string p6, string p7)
        {
            return read_batch(p1, p2, p3, p4, p5, p6, p7);
        }
        public string read_web_textfile8_nae(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8)
        {
            return read_batch(p1, p2, p3, p4, p5, p6, p7, p8);
        }
        public string read_web_textfile5_nae_noform(string p1, string p2, string p3, string p4, string p5)
        {
            return read_batch(p1, p2, p3, p4, p5);
        }
        public string read_web_textfile6_nae_noform(string p1, string p2, string p3, string p4, string p5, string p6)
        {
            return read_batch(p1, p2, p3, p4, p5, p6);
        }
        public string read_web_textfile7_nae_noform(string p1, string p2, string p3, string p4, string p5, string p6, string p7)
        {
            return read_batch(p1, p2, p3, p4, p5, p6, p7);
        }
        public string read_web_textfile8_nae_noform(string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8)
        {
            return read_batch(p1, p2, p3, p4, p5, p6, p7, p8);
        }
        #endregion

        #region---------------쓰기(FTP)-
        // 0 = done, 1 = the server refused the command, 2 = no answer
        private int ftp(string path, string method, byte[] data)
        {
            try
            {
                FtpWebRequest q = (FtpWebRequest)WebRequest.Create(ftpbase + esc(path));
                q.Method = method;
                // Every request logs in anonymously. UseBinary keeps uploaded bytes unchanged, and
                // KeepAlive false closes the control connection after each request.
                q.Credentials = new NetworkCredential("anonymous", "anonymous@");
                q.UseBinary = true;
                q.UsePassive = true;
                q.KeepAlive = false;
                q.Timeout = TO;
                q.ReadWriteTimeout = TO;
                if (data != null)
                {
                    // The body is written before GetResponse completes the upload; with null data
                    // nothing is written.
                    using (Stream s = q.GetRequestStream()) s.Write(data, 0, data.Length);
                }
                using (q.GetResponse()) { }
                return 0;
            }
            catch (WebException e)
            {
                // ProtocolError means the server answered with an error reply, which put treats as
                // a missing folder; timeouts, connection errors and other exceptions count as no
                // answer.
                return e.Status == WebExceptionStatus.ProtocolError ? 1 : 2;
            }
            catch
            {
                return 2;
            }
        }
        // Stores data at path; when the folder is missing, makes it level by level and retries.
        private bool put(string path, byte[] data)
        {
            int k = ftp(path, WebRequestMethods.Ftp.UploadFile, data);
            // Success or no answer ends here; only a refusal goes on to the folder step.
            if (k != 1) return k == 0;
            string[] a = path.Replace('\\', '/').TrimStart('/').Split('/');
            string d = "";
            // Creates each parent in turn, so "data/hakgo/26/x" gives data, data/hakgo, then
            // data/hakgo/26. A refusal, as for a folder that exists, is passed over, but no answer
            // stops with false.
            for (int i = 0; i < a.Length - 1; i++)
            {
                d += (i == 0 ? "" : "/") + a[i];
                if (ftp(d, WebRequestMethods.Ftp.MakeDirectory, null) == 2) return false;
            }
            return ftp(path, WebRequestMethods.Ftp.UploadFile, data) == 0;
        }
        private static string local(string f)
        {
            return f.Replace('\\', '/');
        }

        public bool edit_web_textfile(string path, string text)
        {
            // UTF-8 without a byte-order mark; null text writes an empty file.
            return put(path, new UTF8Encoding(false).GetBytes(text ?? ""));
        }
        public bool edit_web_textfile2(string p1, string t1, string p2, string t2)
        {
            // The second file is not written when the first fails.
            return edit_web_textfile(p1, t1) && edit_web_textfile(p2, t2);
        }
        public void del_files(List<string> dirs, List<string> names)
        {
            // Pairs dirs and names by index up to the shorter list and joins them with no
            // separator. A refused delete, as for a missing file, is passed over, while no answer
            // stops the remaining deletes.
            for (int i = 0; i < dirs.Count && i < names.Count; i++)
            {
                if (ftp(dirs[i] + names[i], WebRequestMethods.Ftp.DeleteFile, null) == 2) return;
            }
        }
        public void up_file(string remotedir, List<string> localfiles, string msg1, string msg2)
        {
            foreach (string f in localfiles)
            {
                try
                {
                    // A put failure stops the remaining files. An exception from reading the local
                    // file is caught and skips only that file.
                    if (!put(remotedir + Path.GetFileName(local(f)), File.ReadAllBytes(local(f)))) return;
                }
                catch { }
            }
        }
        public void up_file_zip(List<string> dirs, List<string> localfiles, string pw, List<string> remotenames, bool zip, string msg1, string msg2)
        {
            // Pairs the three lists by index up to the shortest and uploads each local file's
            // bytes to dirs[i] + remotenames[i], with the same stop and skip rules as up_file.
            for (int i = 0; i < dirs.Count && i < localfiles.Count && i < remotenames.Count; i++)
            {
                try
                {
                    if (!put(dirs[i] + remotenames[i], File.ReadAllBytes(local(localfiles[i])))) return;
                }
                catch { }
            }
        }
        #endregion
    }
}
