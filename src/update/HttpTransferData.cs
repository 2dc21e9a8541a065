/*
 * Downloads a file or fetches text over HTTP for the update code. Both methods can go through a
 * proxy built from GlobalParam.ProxyIP and GlobalParam.ProxyPort, joined with strings from
 * srKC6QnZ2H. DownloadFile streams a response body to disk and returns a bool. GetData either
 * posts form fields or sends a plain request, and returns the body as UTF-8 text, with success
 * reported through its out flag. Both catch every exception, log it through Log.LogFile.WriteLog
 * and return a failure value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using static NKvX13dBpdEGTurWEr.cUGVcu0oOgjFDAt1FF;

namespace update
{
    public class HttpTransferData
    {
        /// <summary> 
        /// 文件下载 
        /// </summary> 
        /// <param name="url">文件的url</param> 
        /// <param name="savePath">保存的文件名</param> 
        public static bool DownloadFile(string url, string savePath)
        {
            try
            {
                string proxyUrl = "";
                // A blank or whitespace-only ProxyIP leaves proxyUrl empty, so no proxy is
                // assigned to the request below.
                if (!string.IsNullOrWhiteSpace(GlobalParam.ProxyIP))
                {
                    proxyUrl = srKC6QnZ2H(0) + GlobalParam.ProxyIP + srKC6QnZ2H(18) + GlobalParam.ProxyPort;
                }

                // This sets the process-wide ServicePointManager callback, so it affects every
                // later HTTPS request in the process, not only this download.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);

                // The target directory is created when missing, so the FileStream below can be
                // opened.
                FileInfo saveFile = new FileInfo(savePath);
                DirectoryInfo dirInfo = saveFile.Directory;
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                // The old file is deleted first because the stream below opens in Append mode;
                // without this, new bytes would follow the previous content.
                if (System.IO.File.Exists(savePath))
                {
                    System.IO.File.Delete(savePath);
                }

                using (FileStream fs = new FileStream(savePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;

                    // This is 100000 ms, or 100 seconds, for obtaining the response.
                    request.Timeout = 100000;

                    if (!string.IsNullOrEmpty(proxyUrl)) request.Proxy = new WebProxy(proxyUrl);

                    using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                    {
                        using (Stream responseStream = response.GetResponseStream())
                        {
                            // The body is copied in 1024-byte chunks until Read returns 0. A
                            // 3000-byte body takes reads of 1024, 1024 and 952 bytes, then a
                            // fourth read returning 0.
                            byte[] bytes = new byte[1024];

                            int bytesRead = 0;
                            

                            while (true)
                            {
                                bytesRead = responseStream.Read(bytes, 0, bytes.Length);

                                if (bytesRead <= 0)
                                {
                                    break;
                                }

                                fs.Write(bytes, 0, bytesRead);

                                responseStream.ReadTimeout = 100000;
                            }
                        }
                    }
                }

                // True means the whole body was written without an exception; GetResponse throws a
                // WebException for error statuses, so those reach the catch.
                return true;
            }
            catch (Exception ex)
            {
                // Network, proxy and file errors all end here as a logged false.
                Log.LogFile.WriteLog(srKC6QnZ2H(24), ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when SslPolicyErrors is None, so any name mismatch or chain problem
        /// rejects the connection.
        /// </summary>
        private static bool CheckValidationResult(object sender, Object certificate, Object chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// 向服务端请求数据
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="formData">提交的表单数据</param>
        /// <param name="result">结果标志</param>
        /// <returns></returns>
        public static string GetData(string url, Dictionary<string, string> formData, out bool result)
        {
            // Set before the try; the catch below sets it to false when the request fails.
            result = true;

            try
            {
                string proxyUrl = "";
                if (!string.IsNullOrWhiteSpace(GlobalParam.ProxyIP))
                {
                    proxyUrl = srKC6QnZ2H(0) + GlobalParam.ProxyIP + srKC6QnZ2H(18) + GlobalParam.ProxyPort;
                }

                string strResText = "";
                // A non-null dictionary selects the form upload, even an empty one; only null
                // selects the plain request below.
                if (formData != null)
                {
                    // This WebClient branch sets no timeout, unlike the branch below.
                    using (WebClient client = new WebClient())
                    {
                        if (!string.IsNullOrEmpty(proxyUrl)) client.Proxy = new WebProxy(proxyUrl);
                        System.Collections.Specialized.NameValueCollection values = new System.Collections.Specialized.NameValueCollection();
                        foreach (var kv in formData)
                        {
                            values.Add(kv.Key, kv.Value);
                        }
                        // UploadValues sends the fields form-encoded with the method from
                        // srKC6QnZ2H(58) and returns raw bytes, decoded here as UTF-8 whatever
                        // charset the response declares.
                        strResText = Encoding.UTF8.GetString(client.UploadValues(url, srKC6QnZ2H(58), values));
                    }
                }
                else
                {
                    HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
                    req.Timeout = 100000;
                    // The method comes from srKC6QnZ2H(70), and the body is read to the end as
                    // UTF-8 text.
                    req.Method = srKC6QnZ2H(70);
                    if (!string.IsNullOrEmpty(proxyUrl)) req.Proxy = new WebProxy(proxyUrl);

                    using (HttpWebResponse response = req.GetResponse() as HttpWebResponse)
                    {
                        using (System.IO.Stream streamReceive = response.GetResponseStream())
                        {
                            using (var streamReader = new StreamReader(streamReceive, Encoding.UTF8))
                            {
                                strResText = streamReader.ReadToEnd();
                            }
                        }
                    }
                }

                return strResText;
            }
            catch (Exception ex)
            {
                // The logged message contains the requested url between two strings from
                // srKC6QnZ2H.
                update.Log.LogFile.WriteLog(srKC6QnZ2H(80) + url + srKC6QnZ2H(110), ex);
                // An empty string is returned on failure, and the result flag reports the failure.
                result = false;
                return "";
            }
        }
    }
}
