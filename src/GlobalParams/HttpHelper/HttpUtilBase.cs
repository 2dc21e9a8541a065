/*
 * Base for HTTP clients that keep session credentials and a shared header set, and hand all
 * transfer, proxy and download work to one HttpTransferData instance. Derived classes supply the
 * encryption key by overriding GetKey. RequestKey posts plain serialized JSON with no headers.
 * RequestBase encrypts the payload with that key, wraps it together with the session ID, and posts
 * it with the stored headers.
 */
using Auth.LoginUrls;
using Welbeno;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;

namespace GlobalParams.HttpHelper
{
    public abstract partial class HttpUtilBase
    {
        /// <summary>
        /// Credential fields start as empty strings, not null; they are filled in by other code.
        /// </summary>
        protected string _token;
        protected string _openId;
        protected string _indexId;
        protected string _key;
        protected string _sessionId;
        /// <summary>
        /// Only RequestBase sends these headers; RequestKey passes null in their place.
        /// </summary>
        protected Dictionary<string, string> dicHeader;

        /// <summary>
        /// HTTP传输模块
        /// </summary>
        private readonly HttpTransferData s_HttpTransferData;

        protected HttpTransferData HttpBase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return s_HttpTransferData; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HttpUtilBase()
        {
            _token = "";
            _openId = "";
            _indexId = "";
            _key = "";
            _sessionId = "";
            dicHeader = new Dictionary<string, string>();
            // Initialize runs before s_HttpTransferData is assigned, so HttpBase still returns
            // null during that call.
            Initialize(this);
            s_HttpTransferData = new HttpTransferData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTimeout(int httpWebRequestTimeout)
        {
            // The value is passed through unchanged, with no range check at this level.
            s_HttpTransferData.Timeout = httpWebRequestTimeout;
        }
        public string ProxyURL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return s_HttpTransferData.ProxyURL; }
        }
        public string AutoProxyURL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return s_HttpTransferData.AutoProxyURL; }
        }
        public string ProxUrlPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return s_HttpTransferData.ProxUrlPort; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetProxy(string ip, int port)
        {
            s_HttpTransferData.SetProxy(ip, port);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAutoProxy(string ip, int port)
        {
            s_HttpTransferData.SetAutoProxy(ip, port);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DownFile(string url, string savePath)
        {
            return s_HttpTransferData.DownFile(url, savePath);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DownFileAsync(string url, string savePath, Action<DownloadProgressChangedEventArgs> DownloadProgressChanged, Action<bool, string, string> DownloadFileCompleted)
        {
            return s_HttpTransferData.DownFileAsync(url, savePath, DownloadProgressChanged, DownloadFileCompleted);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void AddHeader(string key, string value)
        {
            // Works as an upsert: adding an existing key replaces its value instead of throwing as
            // Dictionary.Add would.
            if (dicHeader.ContainsKey(key))
                dicHeader[key] = value;
            else
                dicHeader.Add(key, value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RemoveHeader(string key)
        {
            // Dictionary.Remove ignores a key that is not present, so removing an absent header is
            // harmless.
            dicHeader.Remove(key);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string RequestKey(string url, JObject _jobject)
        {
            return s_HttpTransferData.HttpPostRaw(url, JsonConvert.SerializeObject(_jobject), null, true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected string RequestBase(string url, JObject _jobject)
        {
            // GetKey is called here and again below. An empty or whitespace key returns an empty
            // string without sending anything, and a class that does not override GetKey throws
            // here.
            if (string.IsNullOrWhiteSpace(GetKey()))
                return "";
            string strKeyForRequest = EncryptHelper.AESEncrypt(JsonConvert.SerializeObject(_jobject), GetKey());
            JObject _postData = new JObject();
            _postData.Add(new JProperty("sessionID", _sessionId));
            _postData.Add(new JProperty("request", strKeyForRequest));
            // The last argument is false only when url exactly equals the provider's payment URL;
            // every other URL here passes true, as RequestKey always does.
            return s_HttpTransferData.HttpPostRaw(url, JsonConvert.SerializeObject(_postData), dicHeader, url != LoginUrlProvider.GetInstance().PaymentUrl());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual string GetKey()
        {
            // Derived classes must override this; the base version throws on every call, including
            // from RequestBase.
            throw new NotImplementedException("没有实现 'GetKey()'. 请检测程序是否存在漏洞！");
        }
    }
}
