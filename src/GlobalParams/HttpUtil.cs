/*
 * Sends JSON API requests through the base class's RequestBase. When a reply carries one of a few
 * known error texts, it renews the AES key or logs in again, then resends the request once. GetKey
 * negotiates the key and caches it in _key, and ExtractErrorMessage needs that key to decrypt
 * encrypted error payloads. The renewal and re-login helpers change the shared _key, _token,
 * _indexId and _openId. The request methods copy those values into the request body and headers
 * before the retry.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GlobalParams
{
    /// <summary>
    /// API处理插件
    /// </summary>
    public partial class HttpUtil : HttpHelper.HttpUtilBase
    {
        /// <summary>
        /// Static backing field for Instance; the code here only reads it.
        /// </summary>
        private static HttpUtil instance;
        /// <summary>
        /// UserId and Password are resent by TryAccountLogin when an account re-login is needed.
        /// </summary>
        private string UserId;
        private string Password;
        private string ShopId;
        /// <summary>
        /// TryAccountLogin reads this code before re-login; a value of 4 adds a role switch step.
        /// </summary>
        private int ResultCode;
        private string resultMessage;
        private string DateFormat;
        private JObject loginResult;
        private JArray pendingRoles;
        /// <summary>
        /// These three values are passed to ChangeRollLogin to restore the role after an account
        /// re-login.
        /// </summary>
        private string currentRoleId;
        private string currentGroupId;
        private string currentMerNo;

        /// <summary>
        /// 实例
        /// </summary>
        public static HttpUtil Instance { get { return instance; } }

        /// <summary>
        /// 读取注册码
        /// </summary>
        private string LoadStoredKey()
        {
            // Returns the register code from the global static object, cast to string.
            return (string)GetRegisterCode(GetGlobalStatic());
        }

        /// <summary>
        /// API请求用的Key，由系统自动生成
        /// </summary>
        protected override string GetKey() // 返回AES动态加密KEY
        {
            Stopwatch st = null;

            // The key is cached, so only the first call negotiates. TryRenewKey clears _key to
            // force a new negotiation.
            if (!string.IsNullOrEmpty(_key))
                return _key;

            st = new Stopwatch();
            try
            {
                st.Start();
                // This 16-character client random supplies the first 8 characters of the final key
                // and also decrypts the server's reply.
                string _cliRand = (string)GetRandomChar(16);
                // The client random is encrypted with CreateRsaEntry and the resource bundle, then
                // sent base64-encoded under Aes128RandKey.
                byte[] Aes128RandKey = (byte[])CreateRsaEntry(_cliRand, GetResourceBundle());

                JObject pack = new JObject();
                pack.Add(new JProperty("Aes128RandKey", ToBase64(Aes128RandKey)));
                
                var _rack = RequestKey((string)ReadSessionField(GetCurrentSession()), pack);
                if (string.IsNullOrEmpty(_rack))
                {
                    LogInfo("获取key失败！", null);
                }
                else
                {
                    pack = (JObject)JsonConvert.DeserializeObject(_rack);
                    // Only code "10000" is accepted. Any other reply is logged, and _key stays
                    // empty.
                    if (pack["code"].ToString() == "10000")
                    {
                        _sessionId = (string)pack["sessionId"];
                        var serverRandKey = (string)AesDecrypt((string)pack["Aes128RandKey"], _cliRand, false);
                        // Example: client random "ABCDEFGHIJKLMNOP" and decrypted server random
                        // "abcdefghijklmnop" give the key "ABCDEFGHijklmnop". A server string
                        // shorter than 16 characters throws, and the catch below handles it.
                        _key = _cliRand.Substring(0, 8) + serverRandKey.Substring(8, 8);
                    }
                    else
                        LogInfo("请求主键时报错！——" + _rack, null);
                }
            }
            catch (Exception ex)
            {
                // After an exception, _key keeps the value it had, so the caller still gets the
                // empty key.
                LogInfo("请求主键时异常,采用默认密钥！", ex);
            }
            finally
            {
                // The elapsed time is logged on every negotiation attempt, whether it succeeds or
                // fails.
                st.Stop();
                LogInfo("正在请求密钥耗时：" + st.ElapsedMilliseconds.ToString() + "ms", null);
            }
            return _key;
        }

        /// <summary>
        /// API请求
        /// </summary>
        /// <param name="url_path">API请求路径</param>
        /// <param name="objs">上传对象</param>
        /// <param name="error">输出错误信息</param>
        /// <returns></returns>
        private JObject SendRequestWithRetry(string url_path, JObject objs, out string error)
        {
            string response = "";
            JObject rack = null;

            error = "";
            // The token header is set only after this send, so it affects later sends, such as the
            // retry below.
            response = RequestBase(url_path, objs);
            if (!string.IsNullOrEmpty(_token))
                AddHeader((string)LookupText(14920), _token);

            if (string.IsNullOrEmpty(response))
            {
                // An empty response returns null, and error stays "".
                return null;
            }
            else
            {
                try
                {
                    string info;
                    string message = "";
                    bool keyRenewed;
                    bool openIdLogin;
                    bool accountLogin;

                    rack = (JObject)JsonConvert.DeserializeObject(response);

                    // The extracted error text is checked by each of the three recovery paths.
                    // Each path acts only on its own error texts and otherwise returns false.
                    info = ExtractErrorMessage(rack);
                    keyRenewed = TryRenewKey(info);
                    openIdLogin = TryOpenIdLogin(info, out message);
                    if (!string.IsNullOrEmpty(message) && !openIdLogin)
                        error = message;
                    accountLogin = TryAccountLogin(info, out message);
                    if (!string.IsNullOrEmpty(message) && !accountLogin)
                        error = message;
                    // If no recovery took place, the original parsed response is returned
                    // unchanged.
                    if (!(keyRenewed | openIdLogin | accountLogin))
                        return rack;

                    // Only fields already present in the body are refreshed with the new token,
                    // index id and OpenId; missing fields are not added.
                    if (objs[(string)LookupText(14920)] != null)
                        objs[(string)LookupText(14920)] = _token;
                    AddHeader((string)LookupText(14920), _token);
                    if (objs[(string)LookupText(14934)] != null)
                        objs[(string)LookupText(14934)] = _indexId;
                    if (objs[(string)LookupText(14952)] != null)
                        objs[(string)LookupText(14952)] = _openId;
                    AddHeader((string)LookupText(14952), _openId);

                    // Only one retry is made. Its response is returned even if it reports the same
                    // error again.
                    response = RequestBase(url_path, objs);
                    if (string.IsNullOrEmpty(response))
                        return null;
                    rack = (JObject)JsonConvert.DeserializeObject(response);
                }
                catch (Exception ex)
                {
                    // A parse or recovery exception is logged and returns null; error keeps any
                    // login message set before it.
                    LogError("请求API异常", ex);
                    return null;
                }
            }
            return rack;
        }

        /// <summary>
        /// API请求
        /// </summary>
        /// <param name="url_path">API请求路径</param>
        /// <param name="objs">上传对象</param>
        /// <returns></returns>
        private JObject SendJsonRequest(string url_path, JObject objs)
        {
            string response;
            JObject rack = null;

            // This variant recovers only from key expiry. It does no re-login and does not set the
            // OpenId header.
            response = RequestBase(url_path, objs);
            if (!string.IsNullOrEmpty(_token))
                AddHeader((string)LookupText(14920), _token);

            if (string.IsNullOrEmpty(response))
                return null;
            else
            {
                try
                {
                    string info;

                    rack = (JObject)JsonConvert.DeserializeObject(response);

                    info = ExtractErrorMessage(rack);
                    if (!TryRenewKey(info))
                        return rack;

                    if (objs[(string)LookupText(14920)] != null)
                        objs[(string)LookupText(14920)] = _token;
                    AddHeader((string)LookupText(14920), _token);
                    if (objs[(string)LookupText(14934)] != null)
                        objs[(string)LookupText(14934)] = _indexId;
                    if (objs[(string)LookupText(14952)] != null)
                        objs[(string)LookupText(14952)] = _openId;

                    response = RequestBase(url_path, objs);
                    // An empty retry response yields null instead of the first response.
                    if (string.IsNullOrEmpty(response))
                        rack = null;
                    else
                        rack = (JObject)JsonConvert.DeserializeObject(response);
                }
                catch (Exception ex)
                {
                    LogError("请求API异常", ex);
                    rack = null;
                }
            }

            return rack;
        }

        /// <summary>
        /// 提取错误信息
        /// </summary>
        /// <param name="obj">json对象</param>
        /// <returns></returns>
        private string ExtractErrorMessage(JObject obj)
        {
            string result;
            string message;
            string encrypted;

            try
            {
                // A null object yields "".
                if (obj == null)
                {
                    result = "";
                    return "";
                }

                // A message nested inside an "error" object takes priority over the top-level
                // fields.
                if (obj["error"] != null && obj["error"][(string)LookupText(15066)] != null)
                    return (string)obj["error"][(string)LookupText(15066)];

                // With neither a plain field nor an encrypted field, there is no error text.
                if (obj[(string)LookupText(15066)] == null && obj[(string)LookupText(15078)] == null)
                    return "";

                message = (string)obj[(string)LookupText(15066)];
                encrypted = (string)obj[(string)LookupText(15078)];
                if (string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(encrypted))
                    message = (string)((JObject)JsonConvert.DeserializeObject((string)AesDecrypt(encrypted, GetKey(), false)))[(string)LookupText(15066)];
                result = message;
            }
            catch
            {
                // Any failure while reading or decrypting is treated as no error text.
                result = "";
            }

            return result;
        }

        /// <summary>
        /// 密钥失效时重新请求密钥
        /// </summary>
        /// <param name="error">错误信息</param>
        /// <returns></returns>
        private bool TryRenewKey(string error)
        {
            int i;
            bool result = false;

            // Only three specific error texts trigger renewal; anything else returns false at
            // once.
            if (error != (string)LookupText(15106) && error != (string)LookupText(15122) && error != (string)LookupText(15138))
                return false;

            // Clearing the cache makes GetKey negotiate again instead of returning the stale key.
            _key = "";
            // Up to 3 attempts, with 100 ms pauses between them, stopping at the first non-empty
            // key.
            for (i = 0; i < 3; i++)
            {
                _key = GetKey();
                if (!string.IsNullOrEmpty(_key))
                    break;
                Thread.Sleep(100);
            }

            result = !string.IsNullOrEmpty(_key);
            LogInfo((string)LookupText(15154) + result.ToString(), null);
            return result;
        }

        /// <summary>
        /// 通过OpenId重新登录
        /// </summary>
        /// <param name="error">错误信息</param>
        /// <param name="message">输出登录信息</param>
        /// <returns></returns>
        private bool TryOpenIdLogin(string error, out string message)
        {
            int i;
            bool result = false;
            bool retry;
            string action = "";

            message = "";
            if (error == (string)LookupText(15192))
            {
                // LoginByOpenId decides whether to retry. The loop allows up to 3 attempts and
                // keeps the last result and message.
                for (i = 0; i < 3; i++)
                {
                    result = LoginByOpenId(out message, out retry);
                    if (!retry)
                        break;
                    Thread.Sleep(100);
                }
                action = (string)LookupText(15208);
            }

            // A log line is written only when a login was actually attempted.
            if (!string.IsNullOrEmpty(action))
                LogInfo(string.Concat(new string[] { (string)LookupText(15238), action, (string)LookupText(15258), result.ToString(), message }), null);

            return result;
        }

        /// <summary>
        /// 通过账号重新登录
        /// </summary>
        /// <param name="error">错误信息</param>
        /// <param name="message">输出登录信息</param>
        /// <returns></returns>
        private bool TryAccountLogin(string error, out string message)
        {
            string detail = "";
            int i = 0;
            bool result = false;
            bool retry;
            string action = "";
            string summary = "";
            JObject roleResult = null;

            message = "";
            // Login type 0 uses account login and type 1 uses activation login. Any other type
            // does nothing and returns false without logging.
            if (error == (string)LookupText(15280) || error == (string)LookupText(15296) || error == (string)LookupText(15312))
            {
                i = 0;
                if (GetLoginType(GetGlobalStatic()) == 0)
                {
                    // ResultCode is captured before Login runs, so the role step depends on the
                    // state before re-login.
                    int lastCode = ResultCode;

                    while (i < 3)
                    {
                        result = Login(UserId, Password, out message, out retry);
                        if (!retry)
                            break;
                        i++;
                        Thread.Sleep(100);
                    }
                    action = (string)LookupText(15328);

                    if (lastCode == 4)
                    {
                        roleResult = null;
                        // The role switch continues the same counter i. Example: Login retries
                        // once and then succeeds, so i is 1 and the role switch gets attempts at
                        // i=1 and i=2. If Login used all 3 attempts, the role switch never runs
                        // and result is false.
                        while (i < 3)
                        {
                            roleResult = ChangeRollLogin(currentRoleId, currentGroupId, currentMerNo, out message, out retry);
                            if (!retry)
                                break;
                            i++;
                            Thread.Sleep(100);
                        }
                        action = action + (string)LookupText(15344);
                        // Success now depends only on the role switch; the Login result is
                        // overwritten.
                        result = roleResult != null;
                    }
                }
                else if (GetLoginType(GetGlobalStatic()) == 1)
                {
                    while (i < 3)
                    {
                        result = ActivationLogin(UserId, Password, out detail, out message, out retry);
                        if (!retry)
                            break;
                        i++;
                        Thread.Sleep(100);
                    }
                    action = (string)LookupText(15378);
                }

                // A failure summary is built only on failure. The detail text is filled only by
                // the activation path.
                summary = result ? "" : string.Concat((string)LookupText(15412), detail, (string)LookupText(15434), message);
            }

            if (!string.IsNullOrEmpty(action))
                LogInfo(string.Concat(new string[] { (string)LookupText(15238), action, (string)LookupText(15258), result.ToString(), summary }), null);

            return result;
        }
    }
}
