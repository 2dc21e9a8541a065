/*
 * Wraps several backend calls of HttpUtil: shift-handover record detail and history, goods list,
 * merchant, employee and terminal lists, and device status. Every method follows one pipeline. It
 * builds a JObject request and sends it with SendRequestWithRetry to an endpoint string read from
 * the current session. It then accepts only retCode "000000", AES-decrypts the payload field with
 * the shared _key, and parses the plaintext as JSON. Any failure yields null; the two handover
 * methods also report the reason through strError, while the others only log. The instance fields
 * _openId, _indexId, _token and _key are shared state read by these calls.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GlobalParams.HttpHelper;
using System.Runtime.CompilerServices;

namespace GlobalParams
{
    public partial class HttpUtil : HttpUtilBase
    {
        #region ttHttp

        /// <summary>
        /// 终端交接班流水
        /// </summary>
        /// <param name="terminalHandRecordId">交接班流水号</param>
        /// <param name="strError">错误信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JObject JiaoJieBanLieBiaoXiangQing(string terminalHandRecordId, out string strError)
        {
            // strError starts empty so the later IsNullOrBlank check can tell whether
            // SendRequestWithRetry supplied its own message.
            strError = "";
            JObject reqObj = new JObject();

            reqObj.Add(new JProperty("terminalHandRecordId", terminalHandRecordId));
            LogWarn(LookupText(19242) + SerializeJson2(reqObj), null);
            // The endpoint comes from GetSessionAuth of the current session; the out parameter
            // replaces the empty strError with whatever the send step reports.
            var repObj = SendRequestWithRetry((string)GetSessionAuth(GetCurrentSession()), reqObj, out strError);

            // A null reply means no usable response; strError is overwritten with a fixed
            // looked-up message, so any message from the send step is discarded here.
            if (repObj == null)
            {
                strError = (string)LookupText(16472);
                return null;
            }
            // Any retCode other than "000000" is a failure; a message from the send step takes
            // precedence, and the server's retMsg is used only when strError is still null or
            // blank.
            if (repObj["retCode"].ToString() != "000000")
            {
                if (IsNullOrBlank(strError))
                    strError = repObj["retMsg"].ToString();
                return null;
            }

            // The encrypted payload sits in the response field named by LookupText(15078); it is
            // decrypted with _key and the plaintext is logged before parsing.
            var strVal = (string)AesDecrypt(repObj[(string)LookupText(15078)].ToString(), _key, false);
            LogWarn(LookupText(19286) + strVal, null);
            try
            {
                // The cast requires an object at the top level; a JSON array or scalar payload
                // throws InvalidCastException, which the catch handles like malformed JSON,
                // returning null with an error message.
                return (JObject)JsonConvert.DeserializeObject(strVal);
            }
            catch (Exception ex)
            {
                strError = (string)LookupText(16496);
                LogError(LookupText(19348), ex);
                return null;
            }
        }

        /// <summary>
        /// 终端交接班流水
        /// </summary>
        /// <param name="terminalInnerId">终端内部号</param>
        /// <param name="startTime">查询开始时间</param>
        /// <param name="endTime">查询结束时间</param>
        /// <param name="strError">错误信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JObject JiaoJieBanLiuShui(string terminalInnerId, string startTime, string endTime, out string strError)
        {
            strError = "";
            JObject reqObj = new JObject();

            // A null, empty or whitespace terminalInnerId is replaced by the value of KfD93pNwin
            // before sending.
            reqObj.Add(new JProperty("terminalInnerId", IsNullOrBlank(terminalInnerId) ? KfD93pNwin : terminalInnerId));
            // startTime and endTime are passed through as given strings with no format check in
            // this method.
            reqObj.Add(new JProperty("startTime", startTime));
            reqObj.Add(new JProperty("endTime", endTime));
            // This method uses the same pipeline as JiaoJieBanLieBiaoXiangQing, but the endpoint
            // is read with GetSessionLicense.
            var repObj = SendRequestWithRetry((string)GetSessionLicense(GetCurrentSession()), reqObj, out strError);
            if (repObj == null)
            {
                strError = (string)LookupText(16472);
                return null;
            }
            if (repObj["retCode"].ToString() != "000000")
            {
                if (IsNullOrBlank(strError))
                    strError = repObj["retMsg"].ToString();
                return null;
            }

            var strVal = (string)AesDecrypt(repObj[(string)LookupText(15078)].ToString(), _key, false);
            LogWarn(LookupText(19422) + strVal, null);
            try
            {
                return (JObject)JsonConvert.DeserializeObject(strVal);
            }
            catch (Exception ex)
            {
                strError = (string)LookupText(16496);
                LogError(LookupText(19480), ex);
                return null;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public JArray GetGoodsList()
        {
            // tipInfo only collects the send error or retMsg for logging; it is never returned, so
            // the caller sees just null on failure.
            string tipInfo = "";
            JObject reqObj = new JObject();

            var lstShopCode = new JArray();
            // shopCode is sent as a one-element array holding this shop's number from
            // GetShopNumber.
            lstShopCode.Add(GetShopNumber());
            reqObj.Add(new JProperty("shopCode", lstShopCode));
            reqObj.Add(new JProperty("openId", _openId));
            reqObj.Add(new JProperty("indexId", _indexId));
            reqObj.Add(new JProperty("token", _token));

            var repObj = SendRequestWithRetry((string)ReadStoreValueA(GetCurrentSession()), reqObj, out tipInfo);
            // A null reply returns null without logging anything here.
            if (repObj == null)
                return null;
            if (repObj["retCode"].ToString() != "000000")
            {
                if (IsNullOrBlank(tipInfo))
                    tipInfo = repObj["retMsg"].ToString();
                LogInfo(LookupText(19664) + tipInfo, null);
                return null;
            }

            var content = (string)AesDecrypt(repObj[(string)LookupText(15078)].ToString(), _key, false);
            LogWarn(LookupText(19536) + content, null);
            try
            {
                // The list is taken from a named property of the parsed object; if that property
                // is absent, the JObject indexer yields null and the cast passes it through, so
                // null can mean either failure or no list.
                return (JArray)((JObject)JsonConvert.DeserializeObject(content))[(string)LookupText(19596)];
            }
            catch (Exception ex)
            {
                LogError("获取组合产品模板列表，转换错误", ex);
                return null;
            }
        }

        /// <summary>
        /// 代理商下的直连商户列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JArray GetMerList()
        {
            #region 签名

            string strError = "";
            JObject reqObj = new JObject();

            // The request carries nothing but _indexId.
            reqObj.Add(new JProperty("indexId", this._indexId));

            #endregion

            var repObj = SendRequestWithRetry((string)ReadStoreValueB(GetCurrentSession()), reqObj, out strError);

            if (repObj == null)
                return null;
            if (repObj["retCode"].ToString() != "000000")
            {
                if (IsNullOrBlank(strError))
                    strError = repObj["retMsg"].ToString();
                LogInfo(LookupText(19818) + strError, null);
                return null;
            }

            var strVal = (string)AesDecrypt(repObj[(string)LookupText(15078)].ToString(), _key, false);
            LogWarn(LookupText(19720) + strVal, null);

            try
            {
                // Unlike GetGoodsList, the decrypted payload itself must be the array; a non-array
                // result makes the cast throw and is logged as a conversion error.
                return (JArray)DeserializeJson(strVal);
            }
            catch (Exception ex)
            {
                LogError("获取商户清单转换出错", ex);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JArray GetEmployeeList(string merNo)
        {
            #region 签名

            string strError = "";
            JObject reqObj = new JObject();

            var lstMerNo = new JArray();
            lstMerNo.Add(merNo);
            // merNo goes out as a one-element shopCode array, the same shape GetGoodsList uses for
            // the shop number.
            reqObj.Add(new JProperty("shopCode", lstMerNo));
            reqObj.Add(new JProperty("indexId", this._indexId));

            #endregion

            var repObj = SendRequestWithRetry((string)ReadStoreValueC(GetCurrentSession()), reqObj, out strError);

            if (repObj == null)
                return null;
            if (repObj["retCode"].ToString() != "000000")
            {
                if (IsNullOrBlank(strError))
                    strError = repObj["retMsg"].ToString();
                LogInfo(LookupText(19982) + strError, null);
                return null;
            }

            var strVal = (string)AesDecrypt(repObj[(string)LookupText(15078)].ToString(), _key, false);
            LogWarn(LookupText(19870) + strVal, null);

            try
            {
                return (JArray)DeserializeJson(strVal);
            }
            catch (Exception ex)
            {
                LogError("获取员工清单转换出错", ex);
                return null;
            }
        }

        /// <summary>
        /// 代理商下的所有终端号列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JArray GetTermialList(string merNo, string userNo)
        {
            #region 签名

            string strError = "";
            JObject reqObj = new JObject();

            var lstMerNo = new JArray();

            lstMerNo.Add(merNo);
            reqObj.Add(new JProperty("shopCode", lstMerNo));

            var lstUserNo = new JArray();
            lstUserNo.Add(userNo);
            // userNo is wrapped the same way, as a one-element userIds array.
            reqObj.Add(new JProperty("userIds", lstUserNo));

            reqObj.Add(new JProperty("indexId", this._indexId));
            // Two further fields with looked-up names are both set to the same looked-up value,
            // LookupText(4650).
            reqObj.Add(new JProperty((string)LookupText(16236), LookupText(4650)));
            reqObj.Add(new JProperty((string)LookupText(16252), LookupText(4650)));

            #endregion

            var repObj = SendRequestWithRetry((string)ReadStoreValueD(GetCurrentSession()), reqObj, out strError);

            if (repObj == null)
                return null;
            if (repObj["retCode"].ToString() != "000000")
            {
                if (IsNullOrBlank(strError))
                    strError = repObj["retMsg"].ToString();
                LogInfo(LookupText(20170) + strError, null);
                return null;
            }

            var strVal = (string)AesDecrypt(repObj[(string)LookupText(15078)].ToString(), _key, false);
            LogWarn(LookupText(20068) + strVal, null);

            try
            {
                // The terminal list is read from the property named by LookupText(16792); a
                // missing property returns null instead of throwing.
                return (JArray)((JObject)JsonConvert.DeserializeObject(strVal))[(string)LookupText(16792)];
            }
            catch (Exception ex)
            {
                LogError("获取终端号清单转换出错", ex);
                return null;
            }
        }


        /// <summary>
        /// 获取物联网设备状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JObject GetIotStatus()
        {
            // repObj's initial empty object is replaced by the result of SendRequestWithRetry
            // below.
            JObject reqObj = new JObject(), repObj = new JObject();
            string strError = "";

            reqObj.Add(new JProperty("openId", this._openId));
            reqObj.Add(new JProperty("indexId", this._indexId));
            // userNo is taken from GetUserName applied to GetGlobalStatic, not from a parameter.
            reqObj.Add(new JProperty("userNo", GetUserName(GetGlobalStatic())));

            repObj = SendRequestWithRetry((string)ReadStoreValueE(GetCurrentSession()), reqObj, out strError);
            if (repObj == null)
            {
                LogInfo("GetIotStatus>C4物联网接口返回空>", null);
                return null;
            }
            if (repObj["retCode"].ToString() != "000000")
            {
                if (IsNullOrBlank(strError))
                    strError = repObj["retMsg"].ToString();
                LogInfo(LookupText(20416) + strError, null);
                return null;
            }
            var strVal = (string)AesDecrypt(repObj[(string)LookupText(15078)].ToString(), _key, false);
            LogWarn("GetIotStatus>C4返回数据>" + strVal, null);
            try
            {
                return (JObject)JsonConvert.DeserializeObject(strVal);
            }
            catch (Exception ex)
            {
                // A parse failure is only logged; control falls through to the final return null.
                LogError("GetIotStatus>C4返回数据解析错误>", ex);
            }
            return null;
        }

        #endregion
    }
}
