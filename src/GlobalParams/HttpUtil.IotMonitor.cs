/*
 * Sends requests for IoT device settings, the IoT on/off switch, the refund password setting,
 * remote log records and online status reports. Each method builds a JObject from fields of this
 * class (such as _openId, _indexId, _token and the shop number) and caller values. It sends the
 * object through SendRequestWithRetry to an address read from the current session. A response
 * counts as successful only when the field named by LookupText(14758) equals "00". On success the
 * field named by LookupText(15078) is AES-decrypted with _key and logged, and the reading methods
 * parse it as JSON; failed checks give null or false instead of a result.
 */
using M_Model;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GlobalParams
{
    #region HttpUtil

    /// <summary>
    /// 业务调用集合
    /// </summary>
    public partial class HttpUtil : HttpHelper.HttpUtilBase
    {
        /// <summary>
        /// 获取物联网设置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JObject GetIotDeviceList()
        {
            // SendRequestWithRetry fills msg as an out value, and it is the preferred error text.
            // The response's own message field is used only when msg comes back empty.
            string msg = "";
            
            JObject json = null;

            JObject header = null;
            JObject result = null;
            string dataStr = "";

            header = new JObject();
            // The key LookupText(14758) is sent here and is also read back below as the key of the
            // response's result code.
            header.Add(new JProperty((string)LookupText(14758), LookupText(18582)));
            header.Add(new JProperty("openId", _openId));
            header.Add(new JProperty("indexId", _indexId));
            header.Add(new JProperty((string)LookupText(18558), GetUserName(GetGlobalStatic())));

            // Each operation reads its address through its own reader (ReadStoreValueF here; G, H,
            // I, J and K in the later methods), always applied to the current session.
            result = this.SendRequestWithRetry((string)ReadStoreValueF(GetCurrentSession()), header, out msg);

            // A null response and a non-"00" code both return null, and only the log lines tell
            // them apart.
            if (result == null)
            {
                Log.Trace("Error:json is null");
                return json;

            }
            else if (CheckeUtil.ToString(result[(string)LookupText(14758)]) != "00")
            {
                if (string.IsNullOrEmpty(msg))
                    msg = CheckeUtil.ToString(result[(string)LookupText(15814)]);
                Log.Trace((string)LookupText(20662) + msg);
                return json;
            }

            // The payload is decrypted only after the "00" check. The plain text is logged before
            // parsing, so a failed parse can still be traced.
            dataStr = CrypHelper.AESDecrypt(CheckeUtil.ToString(result[(string)LookupText(15078)]), _key, false);

            Log.Trace("ResponseBody::" + dataStr);

            try
            {
                // If the payload does not parse, or parses to something other than a JObject, the
                // throw is caught and logged, and null is returned.
                json = (JObject)JsonHelper.Deserialize(dataStr);
            }
            catch (Exception ex)
            {
                LogHelper.Trace("Error:", ex);
            }

            return json;
        }

        /// <summary>
        /// 物联网开关
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JObject UpdateIotStatus(bool open)
        {
            string msg = "";

            JObject json = null;

            JObject header = null;
            JObject result = null;
            string dataStr = "";

            header = new JObject();
            header.Add(new JProperty((string)LookupText(14758), LookupText(18582)));
            header.Add(new JProperty("openId", _openId));
            header.Add(new JProperty("indexId", _indexId));
            header.Add(new JProperty((string)LookupText(18558), GetUserName(GetGlobalStatic())));
            // A true open sends LookupText(20760) and a false one sends LookupText(20750).
            // GetRefundPWDStatus compares its reply against the same LookupText(20760) value.
            header.Add(new JProperty("iotSwitch", open ? LookupText(20760) : LookupText(20750)));

            result = this.SendRequestWithRetry((string)ReadStoreValueG(GetCurrentSession()), header, out msg);

            if (result == null)
            {
                Log.Trace("Error:json is null");
                return json;

            }
            else if (CheckeUtil.ToString(result[(string)LookupText(14758)]) != "00")
            {
                // As in the list read, the transport message wins over the response's message
                // field.
                if (string.IsNullOrEmpty(msg))
                    msg = CheckeUtil.ToString(result[(string)LookupText(15814)]);
                // Failures here log under their own LookupText(20954) prefix, so this call's
                // errors can be told apart from the list read's in the trace.
                Log.Trace((string)LookupText(20954) + msg);
                return json;
            }

            dataStr = CrypHelper.AESDecrypt(CheckeUtil.ToString(result[(string)LookupText(15078)]), _key, false);

            Log.Trace("ResponseBody::" + dataStr);

            try
            {
                // The parse path is the same as in GetIotDeviceList: the caller gets the decrypted
                // reply object, or null if any step failed.
                json = (JObject)JsonHelper.Deserialize(dataStr);
            }
            catch (Exception ex)
            {
                LogHelper.Trace("Error:", ex);
            }

            return json;
        }

        /// <summary>
        /// 更新物联网设置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateIotDeviceList(JArray deviceList)
        {
            string msg = "";

            bool isSuccess = false;

            JObject header = null;
            JObject result = null;
            string dataStr = "";

            header = new JObject();
            header.Add(new JProperty("openId", _openId));
            header.Add(new JProperty("indexId", _indexId));
            header.Add(new JProperty((string)LookupText(18558), GetUserName(GetGlobalStatic())));
            header.Add(new JProperty((string)LookupText(14758), LookupText(18582)));
            // deviceList is embedded as the boxList value.
            header.Add(new JProperty("boxList", deviceList));

            result = this.SendRequestWithRetry((string)ReadStoreValueH(GetCurrentSession()), header, out msg);

            if (result == null)
            {
                Log.Trace("Error:json is null");
                return isSuccess;

            }
            else if (CheckeUtil.ToString(result[(string)LookupText(14758)]) != "00")
            {
                if (string.IsNullOrEmpty(msg))
                    msg = CheckeUtil.ToString(result[(string)LookupText(15814)]);
                Log.Trace((string)LookupText(21182) + msg);
                return isSuccess;
            }

            // The decrypted body is only logged. The true result is decided by the "00" code, not
            // by what the payload contains.
            dataStr = CrypHelper.AESDecrypt(CheckeUtil.ToString(result[(string)LookupText(15078)]), _key, false);

            Log.Trace("ResponseBody::" + dataStr);

            isSuccess = true;

            return isSuccess;
        }

        /// <summary>
        /// 获取退款设置
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetRefundPWDStatus()
        {
            string msg = "";

            bool isOpen = false;

            JObject json = null;

            JObject header = null;
            JObject result = null;
            string dataStr = "";

            header = new JObject();
            // Unlike the IoT calls, this request identifies the caller by GetShopNumber and _token
            // instead of the user name.
            header.Add(new JProperty((string)LookupText(17054), GetShopNumber()));
            header.Add(new JProperty("openId", _openId));
            header.Add(new JProperty("indexId", _indexId));
            header.Add(new JProperty("token", _token));

            result = this.SendRequestWithRetry((string)ReadStoreValueI(GetCurrentSession()), header, out msg);

            if (result == null)
            { return isOpen; }

            // A null response or a non-"00" code returns false with no log entry, so to callers a
            // closed setting looks the same as a failed request.
            if (CheckeUtil.ToString(result[(string)LookupText(14758)]) != "00") { return isOpen; }

            dataStr = CrypHelper.AESDecrypt(CheckeUtil.ToString(result[(string)LookupText(15078)]), _key, false);

            Log.Trace("ResponseBody::" + dataStr);

            try
            {
                json = (JObject)JsonHelper.Deserialize(dataStr);

                // isOpen becomes true only when the isOpen field's string form equals
                // LookupText(20760). If json is null, the indexer throws, and the catch leaves
                // isOpen false.
                isOpen = CheckeUtil.ToString(json["isOpen"]) == (string)LookupText(20760);
            }
            catch (Exception ex)
            {
                LogHelper.Trace("Error:", ex);
            }

            return isOpen;

        }

        #region 日志记录

       

        #region 服务器与客端
        /// <summary>
        /// 日志记录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecordLog(string key, string mess)
        {
            string msg = "";

            JObject body = null;

            body = new JObject();
            // The record carries the shop number, with UserId sent as businessType.
            body.Add(new JProperty((string)LookupText(17054), GetShopNumber()));
            body.Add(new JProperty("businessType", UserId));

            // Messages longer than 1000 characters are cut to their first 1000; for example, a
            // 1500-character message keeps characters 0 to 999. mess must not be null, because its
            // Length is read first.
            if (mess.Length > 1000)
            {
                mess = mess.Substring(0, 1000);
            }

            // The property name is key placed between two looked-up texts, and mess becomes its
            // value. JObject.Add throws if that name matches a property already in body.
            body.Add((string)LookupText(21356) + key + (string)LookupText(21366), mess);

            JObject json = this.SendRequestWithRetry((string)ReadStoreValueJ(GetCurrentSession()), body, out msg);

            // z is true only for a response that exists and carries code "00". Any other outcome
            // is logged with the transport message alone, which may be empty.
            bool z = json != null && CheckeUtil.ToString(json[(string)LookupText(14758)]) == "00";
            if (!z) 
            {
                Log.Trace((string)LookupText(21372) + msg);
            }

        }
        /// <summary>
        /// 在线状态上报
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnLineMonitor(string cpu, string memory, string mac, string os, string proxy)
        {
            string msg = "";

            JObject body = new JObject();

            body.Add(new JProperty((string)LookupText(18558), GetUserName(GetGlobalStatic())));
            // KfD93pNwin is sent unchanged under the LookupText(18770) key.
            body.Add(new JProperty((string)LookupText(18770), KfD93pNwin));
            body.Add(new JProperty((string)LookupText(21414), LookupText(18582)));
            body.Add(new JProperty((string)LookupText(14758), LookupText(21442)));
            body.Add(new JProperty((string)LookupText(21456), GetShopNumber()));
            body.Add(new JProperty((string)LookupText(15594), GetVersionMinor()));
            body.Add(new JProperty("os", os));
            body.Add(new JProperty("cpu", cpu));
            body.Add(new JProperty("memory", memory));
            body.Add(new JProperty("mac", mac));
            body.Add(new JProperty("proxy", proxy));
            // GetIpAddressSource is called anew for the IP and again for each of province, city
            // and area, so the four values come from separate calls.
            body.Add(new JProperty("ip", GetIp(GetIpAddressSource())));
            body.Add(new JProperty((string)LookupText(21540), GetProvince(GetIpAddressSource())));
            body.Add(new JProperty((string)LookupText(21560), GetCity(GetIpAddressSource())));
            body.Add(new JProperty((string)LookupText(21572), GetArea(GetIpAddressSource())));

            JObject json = this.SendRequestWithRetry((string)ReadStoreValueK(GetCurrentSession()), body, out msg);

            // Success returns without logging, so only failures reach the trace below.
            if (json != null && CheckeUtil.ToString(json[(string)LookupText(14758)]) == "00") { return; }

            if (string.IsNullOrEmpty(msg))
                msg = json != null ? CheckeUtil.ToString(json[(string)LookupText(15814)]) : null;

            Log.Trace((string)LookupText(21584) + msg);

        }
        #endregion
        #endregion
    }
    #endregion


}
