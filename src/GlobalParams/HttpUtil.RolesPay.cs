/*
 * Implements the role and payment calls of HttpUtil against an HTTP service whose replies carry
 * retCode, dry and an AES-encrypted data field, which is decrypted with _key and parsed as JSON.
 * GetUserRollListNew fetches the role list and keeps it in loginResult. GetStoreNew reads one
 * entry of that list by index and stores the returned dataList in pendingRoles. ChangeRollLogin
 * does nothing while loginResult is null; on success it replaces _token, _openId, _indexId and the
 * matching headers. Pay and the other requests send those shared values, so they run under the
 * most recent successful role switch.
 */
using M_Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WebApp._log;
using System.Runtime.CompilerServices;
using Hulu;
using GlobalParams.HttpHelper;
using Auth.LoginUrls;

namespace GlobalParams
{
    /// <summary>
    /// 对HTTP服务器进行POST、GET业务请求的共通代码，支持Json格式
    /// </summary>
    public partial class HttpUtil : HttpUtilBase
    {
        /// <summary>
        /// Fetches the role list for UserId. A reply counts as success only when retCode is
        /// "S00000" and dry is "1". The decrypted object then becomes loginResult, which
        /// GetStoreNew and ChangeRollLogin depend on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]//不内敛  保证方法调用不失效
        public JObject GetUserRollListNew(out string strError)
        {
            Stopwatch s = new Stopwatch();    //计时器
            try
            {
                StartStopwatch(s);
                // loginResult is cleared before sending, so any failure below leaves it null, and
                // ChangeRollLogin refuses to switch roles until a later call succeeds.
                ResultCode = 2;
                loginResult = null;
                strError = "";

                JObject jsonRq = new JObject();
                jsonRq.Add(new JProperty("reqtime", LoadStoredKey()));
                jsonRq.Add(new JProperty("dry", UserId));
                jsonRq.Add(new JProperty("openId", _openId));
                jsonRq.Add(new JProperty("index", _indexId));
                SerializeJson2(jsonRq);

                // SendRequestWithRetry may already fill strError. The failure branch below keeps
                // that text and falls back to the reply's rtMsg only when it is blank.
                JObject jsonRs = SendRequestWithRetry((string)GetSessionHash(GetCurrentSession()), jsonRq, out strError);
                if (jsonRs == null)
                {
                    strError = "调用HTTP接口失败";
                    return null;
                }

                string retCode = jsonRs["retCode"].ToString();
                string dry = jsonRs["dry"].ToString();
                if (retCode == "S00000" && dry == "1")
                {
                    // A decrypted payload that is not a JSON object makes the JObject cast throw,
                    // which the catch turns into a parse error with a null result.
                    string retData = EncryptHelper.AESDecrypt(jsonRs["data"].ToString(), _key, false);
                    try
                    {
                        JObject result = (JObject)JsonConvert.DeserializeObject(retData);
                        loginResult = result;
                        return result;
                    }
                    catch (Exception exception)
                    {
                        strError = "解析登录返回数据异常";
                        LogHelper.Log.Error("总返回1", exception);
                        return null;
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(strError))
                    {
                        strError = jsonRs["rtMsg"].ToString();
                    }
                    return null;
                }
            }
            finally
            {
                // The finally block runs on every exit, including exceptions that leave the outer
                // block uncaught, so the elapsed time is logged either way.
                StopStopwatch(s);
                LogInfo("登录免登" + s.ElapsedMilliseconds.ToString() + "ms", null);
            }
        }

        /// <summary>
        /// Requests store data for the role entry at index in the list stored by
        /// GetUserRollListNew, sending that entry's merchantGroupId as storeCode. loginResult must
        /// hold a data array with more than index entries. result starts true and is set false on
        /// every failure path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]//不内敛  保证方法调用不失效
        public JArray GetStoreNew(int index, out bool result, out string message)
        {
            Stopwatch s = new Stopwatch();    //计时器
            try
            {
                StartStopwatch(s);
                ResultCode = 3;
                result = true;
                message = "";

                JObject Data = loginResult["data"][index] as JObject;

                JObject jsonRq = new JObject();
                jsonRq.Add(new JProperty("reqtime", LoadStoredKey()));
                jsonRq.Add(new JProperty("merType", "PT"));
                jsonRq.Add(new JProperty("approFlag", ""));
                jsonRq.Add(new JProperty("operatorNo", ""));
                jsonRq.Add(new JProperty("injectionFlag", "0"));
                jsonRq.Add(new JProperty("storeType", "10001"));   // 填固定值
                jsonRq.Add(new JProperty("openId", _openId));
                jsonRq.Add(new JProperty("index", _indexId));
                jsonRq.Add(new JProperty("token", _token));
                jsonRq.Add(new JProperty("storeCode", Data["merchantGroupId"].ToString()));
                // The token, openId and index sent here are the ones set by the latest successful
                // ChangeRollLogin, or their earlier values if no switch has happened.
                JObject jsonRs = SendRequestWithRetry((string)GetSessionNonce(GetCurrentSession()), jsonRq, out message);
                if (jsonRs == null)
                {
                    result = false;
                    message = "调用HTTP接口失败";
                    return null;
                }
                if (jsonRs["retCode"].ToString() == "S00000")
                {
                    string retData = EncryptHelper.AESDecrypt(jsonRs["data"].ToString(), _key, false);
                    try
                    {
                        JObject result2 = (JObject)JsonConvert.DeserializeObject(retData);
                        // DeserializeObject yields null for a payload that is the JSON literal
                        // null; this is reported as bad data rather than read further.
                        if (result2 == null)
                        {
                            message = "返回数据异常";
                            result = false;
                            return null;
                        }
                        // dataList is both returned and kept in pendingRoles. A dataList that is
                        // present but not an array makes the cast throw into the catch below.
                        var dataArray = (JArray)result2["dataList"];
                        pendingRoles = dataArray;
                        return dataArray;
                    }
                    catch (Exception exception)
                    {
                        LogHelper.Log.Error("返回数据异常", exception);
                        message = "返回数据异常";
                        result = false;
                        return null;
                    }
                }
                else
                {
                    result = false;
                    // Message priority is: text already set by SendRequestWithRetry, then the
                    // reply's rtMsg, then the generic HTTP failure text.
                    if (string.IsNullOrWhiteSpace(message))
                    {
                        message = jsonRs["rtMsg"].ToString();
                        if (string.IsNullOrWhiteSpace(message))
                        {
                            message = "调用HTTP接口失败";
                        }
                    }
                    return null;
                }
            }
            finally
            {
                StopStopwatch(s);
                LogInfo("登录查询" + s.ElapsedMilliseconds.ToString() + "ms", null);
            }
        }

        /// <summary>
        /// Switches the session to the given role, group and merchant number. It uses
        /// SendJsonRequest, which has no error output, so a null reply is flagged through netErr.
        /// This lets callers tell a missing reply from a rejected or unreadable one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JObject ChangeRollLogin(string _roleId, string _groupId, string _merNo, out string strError, out bool netErr)
        {
            strError = "";
            netErr = false;

            // Needs a role list from GetUserRollListNew; without one, nothing is sent.
            if (loginResult == null)
            {
                strError = "当前未查询到任何角色";
                return null;
            }

            ResultCode = 4;

            JObject jsonRq = new JObject();
            jsonRq.Add(new JProperty("merchantGroupId", _groupId));
            jsonRq.Add(new JProperty("dry", UserId));
            jsonRq.Add(new JProperty("roleId", _roleId));
            jsonRq.Add(new JProperty("reqtime", LoadStoredKey()));
            jsonRq.Add(new JProperty("merNo", _merNo));
            SerializeJson2(jsonRq);

            JObject jsonRs = SendJsonRequest((string)GetSessionSecret(GetCurrentSession()), jsonRq);
            if (jsonRs == null)
            {
                netErr = true;
                strError = (string)LookupText(16940);
                return null;
            }

            string dry = jsonRs["dry"]?.ToString();
            string retCode = jsonRs["retCode"].ToString();
            if (dry == "1" && retCode == "S00000")
            {
                // The selected identifiers are recorded as soon as the reply reports success,
                // before its data is decrypted and parsed.
                currentRoleId = _roleId;
                currentGroupId = _groupId;
                currentMerNo = _merNo;
                string retData = EncryptHelper.AESDecrypt(jsonRs["data"].ToString(), _key, false);
                try
                {
                    JObject result = (JObject)JsonConvert.DeserializeObject(retData);
                    // The new token, openId and index replace the session values and are also set
                    // as headers, so later calls such as GetStoreNew and Pay run under the
                    // switched role. ShopId takes the reply's roleId.
                    _token = result["token"].ToString();
                    _openId = result["openId"].ToString();
                    _indexId = result["index"].ToString();
                    ShopId = result["roleId"].ToString();
                    AddHeader("token", _token);
                    AddHeader("index", _indexId);
                    AddHeader("openId", _openId);
                    // When the reply has no operatorNo, the operator number passed to SetRealName
                    // defaults to "0000".
                    SetRealName(GetCurrentUser(), result["operatorNo"] == null ? "0000" : result["operatorNo"].ToString());//自带的操作员编号
                    return result;
                }
                catch (Exception exception)
                {
                    LogHelper.Log.Error("总返回2", exception);
                    strError = "解析角色切换数据异常";
                    return null;
                }
            }
            else
            {
                // Error text is first taken from the rtMsg nested under the key returned by
                // LookupText(15038). If the reply has a dry field, its top-level rtMsg then
                // overwrites it, so the top-level message wins when both exist.
                if (jsonRs[(string)LookupText(15038)] != null && jsonRs[(string)LookupText(15038)]["rtMsg"] != null)
                {
                    strError = jsonRs[(string)LookupText(15038)]["rtMsg"].ToString();
                }
                if (jsonRs["dry"] != null)
                {
                    strError = jsonRs["rtMsg"].ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// 支付公共
        /// </summary> 
        /// <param name="code">付款码</param>
        /// <param name="_money">金额  两位小数点</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PayResult Pay(string code, decimal _money, List<M_Goods> goodsDetail, out string _orderNo, out string _transIndex, out string _errorMessage, out SubTradeStatus _subTradeStatus, out string operatorName)
        {
            // All outputs start as empty strings with sub status WCXD, so every return path leaves
            // them defined.
            _subTradeStatus = SubTradeStatus.WCXD;
            _errorMessage = _orderNo = _transIndex = operatorName = "";

            JObject jsonRq = new JObject();
            jsonRq.Add("shopNumber", GlobalMemory.ShopNumber);
            // The amount is sent as text with two decimals; for example, 12.5m becomes "12.50".
            jsonRq.Add("txAmt", _money.ToString("f2"));
            jsonRq.Add("tradeCode", code);
            jsonRq.Add(new JProperty("reqtime", LoadStoredKey()));
            if (goodsDetail != null)
            {
                JArray goodsArray = new JArray();
                JObject goodsObject = null;
                foreach (M_Goods m_Goods in goodsDetail)
                {
                    // Only goods with a positive count are listed. The list is added as a
                    // serialized JSON string, not a nested array, and is still sent when it ends
                    // up empty, as "[]".
                    if (m_Goods.goodsCount > 0)
                    {
                        goodsObject = new JObject();
                        goodsObject.Add("goodsCode", m_Goods.goodsCode);
                        goodsObject.Add("goodsName", m_Goods.goodsName);
                        goodsObject.Add("goodNum", m_Goods.goodsCount.ToString() == "" ? string.Empty : m_Goods.goodsCount.ToString());
                        goodsObject.Add("goodsPrice", m_Goods.goodsPrice);
                        goodsArray.Add(goodsObject);
                    }
                }
                jsonRq.Add("goodsDetail", Newtonsoft.Json.JsonConvert.SerializeObject(goodsArray));
            }
            // The request is logged before openId, index and token are appended, so those session
            // values do not appear in this log entry.
            LogHelper.Log.Warn("商品" + Newtonsoft.Json.JsonConvert.SerializeObject(jsonRq));
            jsonRq.Add("openId", _openId);
            jsonRq.Add("index", _indexId);
            jsonRq.Add("token", _token);

            AddHeader("openId", _openId);
            // A null reply returns WCXD, the same value used for unparseable data, whereas a reply
            // rejected by retCode or dry returns PayResult.E.
            JObject jsonRs = SendRequestWithRetry(LoginUrlProvider.GetInstance().GetPaymentUrl(), jsonRq, out _errorMessage);
            if (jsonRs == null)
            {
                _errorMessage = "调用HTTP接口失败";
                return PayResult.WCXD;
            }

            string retCode = jsonRs["retCode"].ToStringNew();
            string dry = jsonRs["dry"].ToStringNew();
            if (retCode == "S00000" && dry == "1")
            {
                string retData = EncryptHelper.AESDecrypt(jsonRs["data"].ToString(), _key, false);

                LogHelper.Log.Warn("支付返回" + retData);

                try
                {
                    JObject result = JObject.Parse(retData);
                    // The reply's transNo is returned through _transIndex.
                    _orderNo = result["orderNo"].ToStringNew();
                    _transIndex = result["transNo"].ToStringNew();

                    operatorName = result["operatorName"].ToStringNew();

                    var tradeStatus = result["tradeStatus"].ToStringNew();

                    // tradeStatus maps to the sub status, while the overall PayResult comes from
                    // ParseRefundResult applied to the whole decrypted object.
                    _subTradeStatus = ParseSubTradeStatus(tradeStatus);

                    var payMentResult = ParseRefundResult(result);

                    // An rtMsg inside the decrypted data replaces any message left by
                    // SendRequestWithRetry, even when the payment result is not a failure.
                    if (result["rtMsg"] != null)
                    {
                        _errorMessage = result["rtMsg"].ToStringNew();
                    }

                    return payMentResult;
                }
                catch (Exception exception)
                {
                    // Order, transaction and operator values read before the exception stay in
                    // their out parameters; only the message and result are set here.
                    LogHelper.Log.Error("返回数据异常1-", exception);

                    _errorMessage = "返回数据异常";

                    return PayResult.WCXD;
                }
            }
            else
            {
                // The retry helper's message takes priority; the reply's rtMsg is used only when
                // that message is blank.
                if (string.IsNullOrWhiteSpace(_errorMessage))
                {
                    _errorMessage = jsonRs["rtMsg"].ToStringNew();
                }
                return PayResult.E;
            }
        }
    }
}
