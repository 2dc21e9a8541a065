/*
 * Sends encrypted-reply JSON requests for login, shift handover, material listing and outbound
 * statistics. Each method builds a JObject body, posts it to a URL from CommUrl, and accepts the
 * reply only when its status (and for login and statistics, also its code) matches the OK
 * constants. It then AES-decrypts the ciphertext field and parses the result as JSON, returning
 * null or false with strError set on any failure. LoginByOpenId stores token, openId and indexId
 * from its reply into fields and request headers, and the later requests send _indexId in their
 * bodies.
 */
using System;
using GlobalParams.HttpHelper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GlobalParams.MyLogFile;
using GlobalParams.HelperClasses;

namespace GlobalParams
{
    /// <summary>
    /// http接口请求物料类
    /// </summary>
    public partial class HttpUtil:HttpUtilBase
    {
        #region 登录界面调用
        /// <summary>
        /// Returns true on success; netErr is set only when no reply arrives at all, so callers can
        /// tell network loss from a rejected login.
        /// </summary>
        public bool LoginByOpenId(out string strError,out bool netErr)
        {
            strError = "";
            netErr = false;
            string u = "";
            string url = CommUrl.Instance.GetUrl(CommUrl.LoginByOpenId);
            JObject o = new JObject();
            o.Add(new JProperty("openId", _openId));
            // Login type 0 sends the value from LoadStoredKey as userId; any other type sends the
            // UserId property.
            if (GetLoginType(ManageForm.getGlobalParams()) != 0)
                o.Add(new JProperty("userId", UserId));
            else
                o.Add(new JProperty("userId", LoadStoredKey()));
            // Uses SendJsonRequest without the retry wrapper, so no transport error text comes
            // back here; a null reply is treated as a network error.
            JObject b = SendJsonRequest(url, o);
            if (b == null)
            {
                netErr = true;
                return false;
            }
            string code = Convert.ToString(b[ConstParams.code]);
            string a =Convert.ToString(b[ConstParams.status]);
            string strq=Convert.ToString(b[ConstParams.msg]);
            if (code.Equals(ConstParams.codeOk) && a.Equals(ConstParams.ok))
            {
                // Login and the statistics query decrypt with GetDecryptKey(), while the handover
                // calls below use the _key field.
                u = (string)AesDecrypt(Convert.ToString(b[ConstParams.ciphertext]), GetDecryptKey(), false);
            }
            else
            {
                // A rejected login falls back to TryAccountLogin with the server's error text; if
                // that succeeds the method returns true without decrypting, so the token and
                // headers below are not set on this path.
                if (TryAccountLogin(ExtractErrorMessage(b), out strError))
                {
                    return true;
                }
                // Keeps any message TryAccountLogin produced and only otherwise shows the server's
                // msg field.
                if (string.IsNullOrEmpty(strError))
                    strError = strq;
                return false;
            }
            #region 解密
            // The try covers only parsing of the decrypted text; the decrypt call above sits
            // outside it.
            try
            {
                JObject f = (JObject)JsonConvert.DeserializeObject(u);
                _token = Convert.ToString(f["token"]);
                _openId = Convert.ToString(f["openId"]);
                _indexId = Convert.ToString(f["indexId"]);
                // ShopId is filled from the payload's "time" field, and the value "2" is checked
                // below as the frozen-device case.
                ShopId = Convert.ToString(f["time"]);
                // Headers are added before the frozen check, so on the frozen path they are
                // already set even though the method returns false.
                AddHeader("token", _token);
                AddHeader(HttpHelper.ConstParams._headerIndexId, _indexId);
                AddHeader("openId", _openId);
                if(ShopId.Equals("2")){
                    strError = "设备被冻结！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                strError = "解析返回结果异常";
                LogFileHelper.LogOutput("登录失败：参数错误", ex);
                return false;
            }

            #endregion
            return true;
        }
        #endregion
        #region 角色更新
        /// <summary>
        /// 角色更新
        /// </summary>
        /// <param name="terminalInnerId"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject JiaoJieBanPre(string terminalInnerId, out string strError)
        {
            strError = "";
            string u = "";
            string url = CommUrl.Instance.GetUrl(CommUrl.GetJiaoJieBanPre);
            JObject o = new JObject();
            // An empty or null terminalInnerId is replaced by KfD93pNwin.
            o.Add(new JProperty("terminalInnerId", string.IsNullOrEmpty(terminalInnerId)?KfD93pNwin:terminalInnerId));
            LogFileHelper.LogOutput("角色获取参数：" + JsonConvert.SerializeObject(o), null);
            // strError may already hold text from the retry helper; when the reply is null it is
            // overwritten with the generic network message.
            JObject b = SendRequestWithRetry(url, o, out strError);
            if (b == null)
            {
                strError =tips.netError;
                return null;
            }
            string a = Convert.ToString(b[ConstParams.status]);
            string strq = Convert.ToString(b[ConstParams.msg]);
            // Only the status field is checked here, unlike login, which also requires the code
            // field.
            if (a.Equals(ConstParams.ok))
            {
                // The decrypted payload is written to the log in full.
                u = (string)AesDecrypt(Convert.ToString(b[ConstParams.ciphertext]), _key, false);
                LogFileHelper.LogOutput("角色获取：" +u,null);
            }
            else
            {
                // A non-empty error from the send step wins over the server's msg.
                if (string.IsNullOrEmpty(strError))
                    strError =strq;
                return null;
            }
            #region 解密
            try
            {
                JObject backo = (JObject)JsonConvert.DeserializeObject(u);
                return backo;
            }
            catch (Exception ex)
            {
                strError = "解析返回结果异常";
                LogFileHelper.LogOutput("角色获取失败 解析返回结果异常", ex);
                return null;
            }
            #endregion
        }
        /// <summary>
        /// 角色确认
        /// </summary>
        /// <param name="terminalInnerId"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject JiaoJieBanSave(string terminalInnerId, out string strError)
        {
            strError = "";
            string u = "";
            string url = CommUrl.Instance.GetUrl(CommUrl.PostJiaoJieBanSave);
            JObject o = new JObject();
            // Same fallback as the pre-query: an empty terminalInnerId becomes KfD93pNwin.
            o.Add(new JProperty("terminalInnerId", string.IsNullOrEmpty(terminalInnerId) ? KfD93pNwin : terminalInnerId));
            LogFileHelper.LogOutput("角色保存参数：" + JsonConvert.SerializeObject(o), null);
            JObject b = SendRequestWithRetry(url, o, out strError);
            if (b == null)
            {
                strError =tips.netError;
                return null;
            }
            string a =Convert.ToString(b[ConstParams.status]);
            string strq = Convert.ToString(b[ConstParams.msg]);
            // Success requires only the status field to match ConstParams.ok.
            if (a.Equals(ConstParams.ok))
            {
                u = (string)AesDecrypt(Convert.ToString(b[ConstParams.ciphertext]), _key, false);
                LogFileHelper.LogOutput("角色保存：" +u, null);
            }
            else
            {
                if (string.IsNullOrEmpty(strError))
                    strError = strq;
                return null;
            }
            #region 解密
            try
            {
                // The decrypted text must be a JSON object; the cast fails on other shapes and the
                // catch turns that into a null return.
                JObject backo = (JObject)JsonConvert.DeserializeObject(u);
                return backo;
            }
            catch (Exception ex)
            {
                strError = "解析返回结果异常";
                LogFileHelper.LogOutput("角色保存失败 解析返回结果异常", ex);
                return null;
            }
            #endregion
        }
        /// <summary>
        /// 查询交接班记录
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="pageNo"></param>
        /// <param name="pageSize"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject JiaoJieBanLieBiao(DateTime startTime,DateTime endTime,int pageNo,int pageSize,out string strError)
        {
            strError = "";
            string u = "";
            JObject o = new JObject();
            // terminalInnerId is sent only for login type 1, a narrower test than the non-zero
            // check in LoginByOpenId.
            if (GetLoginType(ManageForm.getGlobalParams()) == 1)
                o.Add(new JProperty("terminalInnerId", KfD93pNwin));
            o.Add(new JProperty("indexId", _indexId));
            // Both bounds are formatted with DateFormat, so the server receives text rather than
            // DateTime values.
            o.Add(new JProperty("startTime", startTime.ToString(DateFormat)));
            o.Add(new JProperty("endTime", endTime.ToString(DateFormat)));
            // pageNo and pageSize are passed through unchecked.
            o.Add(new JProperty("pageNo", pageNo));
            o.Add(new JProperty("pageSize", pageSize));
            JObject b = SendRequestWithRetry(CommUrl.Instance.GetUrl(CommUrl.PostJiaoJieBanLieBiao), o, out strError);
            if (b == null)
            {
                strError = tips.netError;
                return null;
            }
            string a = Convert.ToString(b[ConstParams.status]);
            string strq = Convert.ToString(b[ConstParams.msg]);
            // A non-OK status returns null with the send-step error or the server msg.
            if (a.Equals(ConstParams.ok))
            {
                u = (string)AesDecrypt(Convert.ToString(b[ConstParams.ciphertext]), _key, false);
            }
            else
            {
                if (string.IsNullOrEmpty(strError))
                    strError = strq;
                return null;
            }
            #region 解密
            try
            {
                JObject backo = (JObject)JsonConvert.DeserializeObject(u);
                return backo;
            }
            catch (Exception ex)
            {
                strError = "解析返回结果异常";
                LogFileHelper.LogOutput("交接班记录查询失败 解析返回结果异常", ex);
                return null;
            }
            #endregion
        }
        /// <summary>
        /// 查询可用物料列表
        /// </summary>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JArray queryMaterialList(out string strError)
        {
            strError = "";
            string u = "";
            string url = CommUrl.Instance.GetUrl(CommUrl.QueryInventoryList);
            JObject o = new JObject();
            o.Add(new JProperty("indexId", _indexId));
            // storeId comes from the global CustomerInfo, which must be populated before this
            // call.
            o.Add(new JProperty("storeId", ManageForm.getGlobalParams().CustomerInfo.storeId));
            // The status key in the request carries ConstParams.available, limiting the query to
            // that state.
            o.Add(new JProperty(ConstParams.status, ConstParams.available));
            o.Add(new JProperty("v", ManageForm.getPlatFormVersion()));
            JObject b = SendRequestWithRetry(url, o, out strError);
            if (b == null)
            {
                strError =tips.netError;
                return null;
            }
            string a = Convert.ToString(b[ConstParams.status]);
            string strq =Convert.ToString(b[ConstParams.msg]);
            if (a.Equals(ConstParams.ok))
            {
                // Uses GetDecryptKey() like login, not the _key field used by the handover
                // methods.
                u = (string)AesDecrypt(Convert.ToString(b[ConstParams.ciphertext]), GetDecryptKey(), false);
            }
            else {
                if (string.IsNullOrEmpty(strError))
                    strError = strq;
                return null;
            }
            #region 解密
            try
            {
                // Unlike the other methods, the payload is expected to be a JSON array; an object
                // payload fails the cast and is reported as a parse error.
                JArray backo = (JArray)JsonConvert.DeserializeObject(u);
                return backo;
            }
            catch (Exception ex)
            {
                strError = "解析返回结果异常";
                LogFileHelper.LogOutput("物料查询失败 解析返回结果异常", ex);
                return null;
            }
            #endregion
        }
        #endregion
        #region 统计查询
        /// <summary>
        /// 查询出库统计
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <param name="platDeviceNoList"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public JObject SumStatic(DateTime dtStart,DateTime dtEnd,JArray platDeviceNoList,out string strError)
        {
            strError = "";
            string u = "";
            JObject o = new JObject();
            o.Add(new JProperty("startTime", dtStart.ToString(DateFormat)));
            o.Add(new JProperty("endTime", dtEnd.ToString(DateFormat)));
            o.Add(new JProperty("v", ManageForm.getPlatFormVersion()));
            o.Add(new JProperty("indexId", _indexId));
            // The device list is embedded as given.
            o.Add(new JProperty("platDeviceNoList", platDeviceNoList));
            JObject b = SendRequestWithRetry(CommUrl.Instance.GetUrl(CommUrl.PostMaterialSumStatic), o, out strError);

            if (b == null)
            {
                strError = tips.netError;
                return null;
            }
            string code = Convert.ToString(b[ConstParams.code]);
            string a = Convert.ToString(b[ConstParams.status]);
            string strq = Convert.ToString(b[ConstParams.msg]);
            // Both code and status must match, as in login; either mismatch returns null.
            if (code.Equals(ConstParams.codeOk) && a.Equals(ConstParams.ok))
            {
                u = (string)AesDecrypt(Convert.ToString(b[ConstParams.ciphertext]), GetDecryptKey(), false);
            }
            else
            {
                // Prefers the send-step error over the server's msg when both exist.
                if (string.IsNullOrEmpty(strError))
                    strError = strq;
                return null;
            }
            #region 解密
            try
            {
                // The parsed statistics object is returned as is, with field access left to the
                // caller.
                JObject backo = (JObject)JsonConvert.DeserializeObject(u);
                return backo;
            }
            catch (Exception ex)
            {
                strError = "解析返回结果异常";
                LogFileHelper.LogOutput("物料统计 解析返回结果异常", ex);
                return null;
            }
            #endregion
        }
        #endregion
    }
}
