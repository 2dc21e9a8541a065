/*
 * Each method builds a JObject payload, sends it through SendRequestWithRetry and, when the
 * reply's "result" is "1", AES-decrypts the reply's "data" with _key and parses the text into the
 * returned JObject. The addresses come either from the ReadStoreValue helpers on the current
 * session or from LoginUrlProvider. Shared fields such as _key, _indexId and KfD93pNwin feed every
 * request. Errors go back through strError: a message from SendRequestWithRetry wins, and
 * otherwise the server's "info" is used. GetIpInfo instead does a plain GET and maps the JSON
 * reply into an M_IPAdress.
 */
using System;
using System.Collections.Generic;
using M_Model.DNYTData;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using Timer = System.Timers.Timer;
using M_Model.APIRespone;
using M_Model;
using M_Model.Sys;
using Welbeno;
using Auth.LoginUrls;

namespace GlobalParams
{
    public partial class HttpUtil : HttpHelper.HttpUtilBase
    {
        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="merNo"></param>
        /// <param name="address"></param>
        /// <param name="userInnerId"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JObject AddMaterial(string merNo, string address, string userInnerId, out string strError)
        {

            JObject data = null;

            strError = "";

            data = new JObject();
            // The property name and the value prefix both come from LookupText. The current user's
            // name from GetUserName(GetGlobalStatic()) is appended to the value.
            data.Add(new JProperty((string)LookupText(21610), (string)LookupText(21638) + GetUserName(GetGlobalStatic())));
            data.Add(new JProperty("address", address));
            data.Add(new JProperty("merNo", merNo));
            data.Add(new JProperty("indexId", _indexId));
            data.Add(new JProperty("userInnerId", userInnerId));
            // The "result" value is one JSON string, not a nested array, so the server receives
            // the array as escaped text inside a string property.
            data.Add(new JProperty("result", "[{\"imgMin\":\"0.9\",\"imgMax\":\"1.0\",\"imgType\":\"0\",\"imgUrl\":\"upload/antifog/2019/05/13/1557726975685.藏暖_副本.jpg\",\"imgResult\":\"10\"}]"));

            // SendRequestWithRetry may set strError. A null reply means no usable response came
            // back.
            var resData = this.SendRequestWithRetry((string)ReadStoreValueL(GetCurrentSession()), data, out strError);

            if (resData == null)
            {
                // Unlike the other methods, strError is not overwritten here, so whatever
                // SendRequestWithRetry left in it reaches the caller.
                LogHelper.LogInfo((string)LookupText(21690), null);
                return null;
            }

            if (resData["result"].ToStringNew() != "1")
            {
                // A transport error already in strError takes precedence. The server's "info" text
                // is used only when strError is blank.
                if (String.IsNullOrWhiteSpace(strError))
                {
                    strError = resData["info"].ToStringNew();
                }

                // After logging, control falls through to the final return null.
                LogHelper.LogInfo("---->" + strError, null);
            }
            else
            {
                // "data" holds ciphertext, and decrypting it with _key yields JSON text. The
                // decrypted text is logged in full.
                string key = Welbeno.EncryptHelper.AESDecrypt(resData["data"].ToStringNew(), _key, false);
                LogHelper.LogWarn((string)LookupText(21756) + key, null);

                try
                {

                    // If the text is a JSON array, DeserializeObject returns a JArray and the cast
                    // throws. That exception is caught below, like any parse error.
                    return (JObject)JsonConvert.DeserializeObject(key);
                }
                catch (Exception exx)
                {
                    // strError stays empty on this path, so the caller gets null with no message.
                    LogHelper.LogError("", exx);
                }

            }


            return null;
        }

        /// <summary>
        /// 获取IP信息
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public M_IPAdress GetIpInfo()
        {
            // This value gets one of two LookupText prefixes, and the combined string is the
            // second argument to HttpGetRawText.
            string ip = "203.0.113.10";
            // Version.Major above 5 means Windows NT 6.0 or later. Versions 5.x and earlier take
            // the else branch.
            if (Environment.OSVersion.Version.Major > 5)
            {
                ip = (string)LookupText(22026) + ip;
            }
            else
            {
                ip = (string)LookupText(22040) + ip;
            }

            string strRet = (string)HttpGetRawText(HttpBase, ip);

            // An empty or whitespace reply yields an M_IPAdress with default fields rather than
            // null, the same as the catch below.
            if (String.IsNullOrWhiteSpace(strRet))
            {
                return new M_IPAdress();
            }

            try
            {
                // A reply that is not a JSON object makes the cast throw, which lands in the
                // catch.
                JObject jsonResponse = (JObject)JsonConvert.DeserializeObject(strRet);
                LogHelper.LogInfo((string)LookupText(22052) + strRet, null);

                // With no "data" node, the ?. short-circuits the whole chain, so province, city
                // and area become null without an exception.
                return new M_IPAdress()
                {
                    ip = jsonResponse["ip"].ToStringNew(),
                    province = jsonResponse["data"]?[(string)LookupText(22086)].ToStringNew(),
                    city = jsonResponse["data"]?["City"].ToStringNew(),
                    area = jsonResponse["data"]?["Area"].ToStringNew()
                };
            }
            catch (Exception e)
            {
                // Any parse or cast failure is logged as fatal and turned into an empty
                // M_IPAdress.
                LogHelper.LogFatal("获取IP地址失败 ", e);
                return new M_IPAdress();
            }

        }







        #region 超级缴接口
        /// <summary>
        /// 超级缴支付体系-接口
        /// </summary>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject ChaoJiJiaoJieBanPre(out string strError)
        {
            JObject data = null;

            strError = "";

            data = new JObject();
            // The only request field is the terminals value taken from KfD93pNwin.
            data.Add(new JProperty("terminals", KfD93pNwin));

            // Logs the outgoing payload before sending.
            LogHelper.LogWarn("---->返回值---->" + JsonConvert.SerializeObject(data), null);
            var resData = this.SendRequestWithRetry((string)ReadStoreValueM(GetCurrentSession()), data, out strError);
            if (resData == null)
            {
                // A fixed message replaces anything SendRequestWithRetry put in strError, unlike
                // AddMaterial.
                strError = "返回值为Null";
                return null;
            }

            if (resData["result"].ToStringNew() != "1")
            {
                if (String.IsNullOrWhiteSpace(strError))
                {
                    strError = resData["info"].ToStringNew();
                }

                // A non-"1" result returns early, so decryption is never attempted.
                return null;
            }
            else
            {
                string key = Welbeno.EncryptHelper.AESDecrypt(resData["data"].ToStringNew(), _key, false);

                try
                {
                    LogHelper.LogWarn("----->数据解密完成返回值---->" + key, null);
                    JObject data2 = (JObject)JsonConvert.DeserializeObject(key);
                    return data2;
                }
                catch (Exception ex)
                {
                    // Decryption and parse failures share this message. Both reach the final
                    // return null.
                    strError = "数据解密失败";
                    LogHelper.LogError("数据解密失败", ex);
                }

            }

            return null;
        }


        /// <summary>
        /// 超级缴支付体系-接口返回授权的openId列表
        /// 用于在取患者列表时，根据患者基础档案基表的user_innerID查询到相应的openId值
        /// </summary>
        /// <param name="terminalInnerIdList">终端设备标识(即基础档案表xoijk_user的user_innerID值)</param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject ChaoJiJiaoJieBanPre2(List<string> terminalInnerIdList, out string strError)
        {
            strError = "";

            JObject data = new JObject();
            data.Add(new JProperty("terminals", KfD93pNwin));
            // userInnerIdList is added only for a non-empty list, and entries are copied in order
            // with duplicates kept. For example, ["a","b"] sends "userInnerIdList":["a","b"],
            // while null or an empty list sends terminals alone.
            if (terminalInnerIdList != null && terminalInnerIdList.Count > 0)
            {
                JArray terminalList = new JArray();
                foreach (var userInnerId in terminalInnerIdList)
                {
                    terminalList.Add(userInnerId);
                }
                data.Add(new JProperty("userInnerIdList", terminalList));
            }
            LogHelper.Log.Warn("-->getAuthorizeWithUserInnerId输入值--" + JsonConvert.SerializeObject(data));
            // The address comes from LoginUrlProvider.CouponUrl instead of the session store used
            // by the other methods.
            var resData = this.SendRequestWithRetry(LoginUrlProvider.GetInstance().CouponUrl(), data, out strError);

            if (resData == null)
            {
                strError = "返回值为Null";
                return null;
            }

            // The branches are reversed compared with the other methods, but the outcomes are the
            // same: decrypt on "1", otherwise report "info".
            if (resData["result"].ToStringNew() == "1")
            {
                string key = Welbeno.EncryptHelper.AESDecrypt(resData["data"].ToStringNew(), _key, false);
                LogHelper.Log.Warn("返回解密值--" + key);
                try
                {
                    // JObject.Parse throws on anything that is not a JSON object. The catch turns
                    // that into strError and a null return.
                    JObject data2 = JObject.Parse(key);
                    return data2;
                }
                catch (Exception ex)
                {
                    strError = "数据解密失败";
                    LogHelper.Log.Error("数据解密失败", ex);
                }
            }
            else
            {
                if (String.IsNullOrWhiteSpace(strError))
                {
                    strError = resData["info"].ToStringNew();
                }

                return null;
            }

            // Reached only after a caught parse failure, with strError already set.
            return null;
        }


        /// <summary>
        /// 超级缴支付体系-接口保存定时器的openId值
        /// </summary>
        /// <param name="terminalInnerIdList">终端设备标识(即基础档案表xoijk_user的user_innerID值)</param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject ChaoJiJiaoJieBanSave(List<string> terminalInnerIdList, out string strError)
        {
            strError = "";

            JObject data = new JObject();
            // The payload shape matches ChaoJiJiaoJieBanPre2 exactly, and only the destination
            // address differs.
            data.Add(new JProperty("terminals", KfD93pNwin));
            if (terminalInnerIdList != null && terminalInnerIdList.Count > 0)
            {
                JArray terminalList = new JArray();
                foreach (var userInnerId in terminalInnerIdList)
                {
                    terminalList.Add(userInnerId);
                }
                data.Add(new JProperty("userInnerIdList", terminalList));
            }
            LogHelper.Log.Warn("-->wechatOpenIdSave输入值--" + JsonConvert.SerializeObject(data));
            // Posts to LoginUrlProvider.RewardUrl. Reply handling mirrors ChaoJiJiaoJieBanPre2
            // step for step.
            var resData = this.SendRequestWithRetry(LoginUrlProvider.GetInstance().RewardUrl(), data, out strError);

            if (resData == null)
            {
                strError = "返回值为Null";
                return null;
            }

            if (resData["result"].ToStringNew() == "1")
            {
                string key = Welbeno.EncryptHelper.AESDecrypt(resData["data"].ToStringNew(), _key, false);
                LogHelper.Log.Warn("返回解密值--" + key);
                try
                {
                    // A non-object or undecryptable payload ends in the catch below, leaving
                    // strError set and returning null.
                    JObject data2 = JObject.Parse(key);
                    return data2;
                }
                catch (Exception ex)
                {
                    strError = "数据解密失败";
                    LogHelper.Log.Error("数据解密失败", ex);
                }
            }
            else
            {
                if (String.IsNullOrWhiteSpace(strError))
                {
                    strError = resData["info"].ToStringNew();
                }

                return null;
            }

            return null;
        }



        /// <summary>
        /// 超级缴支付体系-接口列表
        /// </summary>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject ChaoJiJiaoJieBanLieBiao(DateTime startTime, DateTime endTime, int pageNo, int pageSize, out string strError)
        {
            strError = "";

            JObject data = null;

            data = new JObject();
            data.Add(new JProperty("terminals", KfD93pNwin));
            data.Add(new JProperty("indexId", _indexId));
            // Both bounds are sent as text formatted with DateFormat. The order of startTime and
            // endTime is not checked here.
            data.Add(new JProperty("startTime", startTime.ToString(DateFormat)));
            data.Add(new JProperty("endTime", endTime.ToString(DateFormat)));
            // pageNo and pageSize pass through unchanged as JSON numbers, with no range checks.
            data.Add(new JProperty("pageNo", pageNo));
            data.Add(new JProperty("pageSize", pageSize));

            // The list address is read from the current session via ReadStoreValueN.
            var resData = this.SendRequestWithRetry((string)ReadStoreValueN(GetCurrentSession()), data, out strError);

            if (resData == null)
            {
                strError = "返回值为Null";
                return null;
            }

            if (resData["result"].ToStringNew() != "1")
            {
                if (String.IsNullOrWhiteSpace(strError))
                {
                    strError = resData["info"].ToStringNew();
                }

                return null;
            }
            else
            {
                string key = Welbeno.EncryptHelper.AESDecrypt(resData["data"].ToStringNew(), _key, false);

                try
                {
                    // A decrypted payload that is not a JSON object fails the cast and is reported
                    // as a decryption failure.
                    JObject data2 = (JObject)JsonConvert.DeserializeObject(key);
                    return data2;
                }
                catch (Exception ex)
                {
                    strError = "数据解密失败";
                    LogHelper.LogError("数据解密失败", ex);
                }
            }


            return null;
        }

        /// <summary>
        /// 超级缴支付体系-接口列表详情
        /// </summary>
        /// <param name="terminalHandRecordId">门诊缴费记录ID</param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject ChaoJiJiaoJieBanLieBiaoXiangQing(string terminalHandRecordId, out string strError)
        {
            JObject data = null;

            strError = "";

            data = new JObject();
            // The record id is the only field. A null id is sent as a JSON null.
            data.Add(new JProperty("terminalHandRecordId", terminalHandRecordId));

            LogHelper.LogWarn("---->签名值:" + JsonConvert.SerializeObject(data), null);


            // The detail address is read from the current session via ReadStoreValueO.
            var resData = this.SendRequestWithRetry((string)ReadStoreValueO(GetCurrentSession()), data, out strError);

            if (resData == null)
            {
                strError = "返回值为Null";
                return null;
            }

            if (resData["result"].ToStringNew() != "1")
            {
                if (String.IsNullOrWhiteSpace(strError))
                {
                    strError = resData["info"].ToStringNew();
                }

                return null;
            }
            else
            {
                string key = Welbeno.EncryptHelper.AESDecrypt(resData["data"].ToStringNew(), _key, false);
                // The decrypted detail text is logged in full before parsing.
                LogHelper.LogWarn("---->解密值:"+key,null);
                try
                {
                    // A parse or cast failure falls to the catch and then to the final return
                    // null.
                    JObject data2 = (JObject)JsonConvert.DeserializeObject(key);
                    return data2;
                }
                catch (Exception ex)
                {
                    strError = "数据解密失败";
                    LogHelper.LogError("数据解密失败", ex);
                }
            }


            return null;
        }

        #endregion
    }

}
