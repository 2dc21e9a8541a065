/*
 * Implements the calls that set up a session for the HTTP client: password login, activation-code
 * check and activation-code login, plus a paged order query that relies on them. Each login path
 * creates an AES key into _key and resets the request headers. It then posts a JSON body through
 * SendJsonRequest to an address taken from the current session. When the reply has errcode "0" and
 * errmsg "success", it decrypts the reply's data field with that same key. The token, openid and
 * indexid found there are kept in fields and sent as headers, and QueryOrderList copies them into
 * its body, so order queries depend on an earlier successful login. Failures come back as false or
 * null with a message in strError, not as exceptions.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using GlobalParams.HttpHelper;

namespace GlobalParams
{
    public partial class HttpUtil : HttpUtilBase
    {
        /// <summary>
        /// Returns true only when the reply is "0"/"success" and is_login_empty passes its check.
        /// netErr marks the failures that happen before any server verdict: key creation failing or
        /// no reply at all.
        /// </summary>
        public bool Login(string userID, string password, out string strError, out bool netErr)
        {
            Stopwatch methodStopwatch = new Stopwatch();
            // ResultCode is set to 1 before any work, and nothing later in this method changes it.
            ResultCode = 1;
            strError = "";
            netErr = false;
            
            try
            {
                methodStopwatch.Start();
                _key = "";
                // The same key decrypts the reply's data field further down, so it must exist
                // before the request and stay unchanged until the decryption.
                _key = CreateAESKey();
                // An empty key counts as a local environment problem and is reported with netErr
                // true. No request is sent.
                if (string.IsNullOrEmpty(_key))
                {
                    netErr = true;
                    strError = "由于当前电脑未获取到防火墙或安全软件或其他安全的读写权限，程序无法正常运行，请允许相关权限后再重试！";
                    return false;
                }
                UserId = userID;
                Password = password;
                JObject body = new JObject();
                body.Add(new JProperty("username", userID));
                // The password goes out as its Md5Hex digest, while the Password property keeps
                // the plain value.
                body.Add(new JProperty("password", Md5Hex(password)));
                body.Add(new JProperty("app_client_key", LoadStoredKey()));
                // action_type is 15 here and 14 in ActivationLogin. Otherwise both login bodies
                // carry the same kind of data.
                body.Add(new JProperty("action_type", 15));

                // Headers left from an activation or an earlier session are dropped so that they
                // do not go out with a password login.
                RemoveHeader("token");
                RemoveHeader("activate_code");
                RemoveHeader("app_client_key");
                AddHeader("Encrypt_Key", (string)GetVersion()); 
                AddHeader("Device_Type", "pc");
                AddHeader("Check_Version", "99001037"); 

                // The target address comes from GetSessionShop for the current session. A null
                // result means no usable reply.
                JObject result = SendJsonRequest((string)GetSessionShop(GetCurrentSession()), body);
                if (result == null)
                {
                    netErr = true;
                    strError = "网络连接异常";
                    return false;
                }

                var errcode = (string)result["errcode"];
                var message = (string)result["errmsg"];
                if (Equals("0", errcode) && Equals("success", message))
                {
                    // If decryption or parsing throws, the catch block turns it into the generic
                    // "登录出错" message.
                    JObject data = JObject.Parse((string)AesDecrypt(result["data"].ToString(), _key, false));
                    _token = (string)data["token"];
                    _openId = (string)data["openid"];
                    _indexId = (string)data["indexid"];
                    ShopId = (string)data["is_login_empty"];
                    // These headers let later requests made through this instance carry the
                    // session.
                    AddHeader("token", _token);
                    AddHeader("Device_Id", _indexId);
                    AddHeader("openid", _openId);
                    // expire_day is optional. When it is missing, an empty string is passed to
                    // SetRealName.
                    string activeDateStr = data["expire_day"] == null ? "" : data["expire_day"].ToString();
                    // If is_login_empty holds the literal "Device_Id", the login is rejected. At
                    // that point the token and headers above have already been set.
                    if (string.Equals(ShopId, "Device_Id"))
                    {
                        strError = "获取登录标识号失败，请重新登录！";
                        return false;
                    }
                    SetRealName(GetCurrentUser(), activeDateStr);
                    return true;
                }

                // The server's own errmsg becomes the message for the caller.
                strError = (string)result["errmsg"];
                return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged as fatal and reduced to a generic message, with netErr
                // left false.
                LogFatal("登录出错", ex);
                strError = "登录出错";
                return false;

            }
            finally
            {
                // The finally block runs on every return path and logs the elapsed milliseconds.
                methodStopwatch.Stop();
                
                LogInfo("执行耗时" + methodStopwatch.ElapsedMilliseconds.ToString() + "登录", null);
            }
        }

        /// <summary>
        /// Checks an activation code against the address from GetSessionToken. A key is created,
        /// but the reply data is never decrypted and no token, UserId or Password is stored, so
        /// success opens no session.
        /// </summary>
        public bool Activation(string userID, string activateCode, out string strError)
        {
            Stopwatch methodStopwatch = new Stopwatch();
            strError = "";
            try
            {
                methodStopwatch.Start();
                _key = "";
                _key = CreateAESKey();
                if (string.IsNullOrEmpty(_key))
                {
                    strError = "由于当前电脑未获取到防火墙或安全软件或其他安全的读写权限，程序无法正常运行，请允许相关权限后再重试！";
                    return false;
                }

                JObject body = new JObject();
                body.Add(new JProperty("activate_code", activateCode));
                // userID is sent as app_client_key, both in the body and in the header below.
                body.Add(new JProperty("app_client_key", userID));

                // Only the token header is removed. Device_Id and openid from an earlier login
                // stay in place.
                RemoveHeader("token");
                AddHeader("Encrypt_Key", (string)GetVersion()); 
                AddHeader("Device_Type", "pc");
                AddHeader("activate_code", activateCode);
                AddHeader("app_client_key", userID);
                AddHeader("Check_Version", "99001037");

                JObject result = SendJsonRequest((string)GetSessionToken(GetCurrentSession()), body);
                if (result == null)
                {
                    strError = "网络连接异常";
                    return false;
                }

                if ("0".Equals((string)result["errcode"]) && "success".Equals((string)result["errmsg"]))
                {
                    return true;
                }
                strError = (string)result["errmsg"];
                return false;
            }
            catch (Exception ex)
            {
                LogFatal("激活出错", ex);
                strError = "激活出错";
                return false;

            }
            finally
            {
                methodStopwatch.Stop();
                LogInfo("程序运行时间" + methodStopwatch.ElapsedMilliseconds.ToString() + "登录", null);
            }
        }

        /// <summary>
        /// Logs in with an activation code instead of a password. On success it also stores the
        /// device name, shop, role and store-selected flag. code returns the server's errcode on
        /// both success and failure, and stays empty when no reply arrives.
        /// </summary>
        public bool ActivationLogin(string userID, string activateCode, out string code, out string strError, out bool netErr)
        {
            Stopwatch methodStopwatch = new Stopwatch();
            strError = "";
            code = "";
            netErr = false;
            try
            {
                methodStopwatch.Start();
                _key = "";
                _key = CreateAESKey();
                if (string.IsNullOrEmpty(_key))
                {
                    netErr = true;
                    strError = "由于当前电脑未获取到防火墙或安全软件或其他安全的读写权限，程序无法正常运行，请允许相关权限后再重试！";
                    return false;
                }

                UserId = userID;
                // The activation code is stored as Password, so it takes the place of a password
                // for this session.
                Password = activateCode;
                JObject body = new JObject();
                body.Add(new JProperty("activate_code", activateCode));
                body.Add(new JProperty("app_client_key", userID));
                body.Add(new JProperty("action_type", 14));

                RemoveHeader("token");
                // Unlike Login, Device_Id and openid are removed too. They are added again from
                // the reply on success.
                RemoveHeader("Device_Id");
                RemoveHeader("openid");
                AddHeader("Encrypt_Key", (string)GetVersion());
                AddHeader("Device_Type", "pc");
                AddHeader("activate_code", activateCode);
                AddHeader("app_client_key", userID);
                AddHeader("Check_Version", "99001037");

                JObject result = SendJsonRequest((string)GetActivationLogin(GetCurrentSession()), body);
                if (result == null)
                {
                    netErr = true;
                    strError = "网络连接异常";
                    return false;
                }

                // code is read before the success check, so the caller gets the errcode even on
                // success.
                code = (string)result["errcode"];
                if ("0".Equals(code) && "success".Equals((string)result["errmsg"]))
                {

                    JObject data = JObject.Parse((string)AesDecrypt(result["data"].ToString(), _key, false));
                    _token = (string)data["token"];
                    _openId = (string)data["openid"];
                    _indexId = (string)data["indexid"];
                    ShopId = (string)data["is_login_empty"];
                    // The server's error_desc is kept in KfD93pNwin even on a successful reply.
                    KfD93pNwin = (string)data["error_desc"];
                    AddHeader("token", _token);
                    AddHeader("Device_Id", _indexId);
                    AddHeader("openid", _openId);
                    string activeDateStr = data["expire_day"] == null ? "" : data["expire_day"].ToString();
                    if (string.Equals(ShopId, "Device_Id"))
                    {
                        strError = "获取登录标识号失败，请重新登录！";
                        return false;
                    }

                    // The username field of the decrypted payload is what SetDeviceName receives.
                    SetDeviceName((string)data["username"]);
                    SetRealName(GetCurrentUser(), activeDateStr);
                    // GetGlobalStatic is read again before each SetLastLogin call. Shop number,
                    // shop name and role name are each applied to the current state and also
                    // recorded as last-login values.
                    object globalStatic = GetGlobalStatic();
                    // The payload keys for shop number and role name come from LookupText(16066)
                    // and LookupText(16118), not from literals.
                    string shopNumber = (string)data[(string)LookupText(16066)];
                    SetShopNumber(shopNumber);
                    SetLastLoginShopNo(globalStatic, shopNumber);
                    globalStatic = GetGlobalStatic();
                    string shopName = (string)data["shopname"];
                    SetShopName(shopName);
                    SetLastLoginShopName(globalStatic, shopName);
                    globalStatic = GetGlobalStatic();
                    object currentUser = GetCurrentUser();
                    string roleName = (string)data[(string)LookupText(16118)];
                    SetRollName(currentUser, roleName);
                    SetLastLoginRoleName(globalStatic, roleName);
                    // The store is marked as selected only after every field above has been
                    // applied.
                    SetIsSelectedStore(true);
                    return true;
                }
                // On the failure path, both code and strError come from the server reply.
                code = (string)result["errcode"];
                if (string.IsNullOrEmpty(code))
                {
                    code = (string)result["errcode"];
                }
                strError = (string)result["errmsg"];
                return false;

            }
            catch (Exception ex)
            {
                LogFatal("激活出错", ex);
                strError = "激活出错";
                return false;
            }
            finally
            {
                methodStopwatch.Stop();
                LogInfo("程序运行时间" + methodStopwatch.ElapsedMilliseconds.ToString() + "登录", null);

            }
        }


        /// <summary>
        /// 获取订单列表
        /// </summary>
        /// <param name="dtStart">开始时间</param>
        /// <param name="dtEnd">截止时间</param>
        /// <param name="_pageIndex">页数</param>
        /// <param name="_pageSize">每页条数</param>
        /// <param name="strError">返回错误信息</param>
        /// <param name="_Orderstatus">订单状态</param>
        /// <param name="_payWay">支付方式，多个以逗号分隔</param>
        /// <returns></returns>
        public JObject QueryOrderList(DateTime dtStart, DateTime dtEnd, int _pageIndex, int _pageSize, out string strError, string _Orderstatus, string _payWay)
        {
            // The body mixes the caller's filters with the token, openid and indexid from the last
            // login. None of these fields are checked here, so whatever values they hold are sent.
            JObject body = new JObject();
            JObject result = null;
            strError = "";
            string requestUrl;
            body.Add(new JProperty("orderFrom", "pc"));
            body.Add(new JProperty("page_index", _pageIndex));
            body.Add(new JProperty("page_size", _pageSize));
            // Both dates use DateFormat, so start and end share one text format.
            body.Add(new JProperty("start_date", dtStart.ToString(DateFormat)));
            body.Add(new JProperty("end_date", dtEnd.ToString(DateFormat)));
            var shopAry = new JArray();
            shopAry.Add(GetShopNumber());
            // The current shop number goes in as a one-element array under a key from
            // LookupText(16312).
            body.Add(new JProperty((string)LookupText(16312), shopAry));
            if(!string.IsNullOrEmpty(_payWay))
            {
                var paywayAry = new JArray(); 
                // Empty entries are dropped, so "1,,3," yields ["1","3"]. A value of only commas,
                // such as ",", still adds an empty "or" array.
                string[] strAry = _payWay.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < strAry.Length; i++)
                {
                    var tAny = strAry[i];
                    paywayAry.Add(tAny);
                }
                body.Add(new JProperty("or", paywayAry));
            }
            // The field array always holds "success" followed by LookupText(16356).
            var ary = new JArray();
            ary.Add("success");
            ary.Add(LookupText(16356));
            body.Add(new JProperty("field", ary));
            // A status filter is sent only when one is given, as a one-element "where" array.
            if (!string.IsNullOrEmpty(_Orderstatus))
            {
                var ary2 = new JArray();
                ary2.Add(_Orderstatus);
                body.Add(new JProperty("where", ary2));
            }
            body.Add(new JProperty("openid", _openId));
            body.Add(new JProperty("indexid", _indexId));
            body.Add(new JProperty("token", _token));
            SerializeJson2(body);

            requestUrl = (string)GetSessionKeyValue(GetCurrentSession());

            // SendRequestWithRetry can fill strError itself, and the checks below take that into
            // account.
            result = SendRequestWithRetry(requestUrl, body, out strError);

            // A null result is reported with the permissions message, replacing any text the retry
            // call set.
            if (result == null)
            {
                strError = "由于当前电脑未获取到防火墙或安全软件或其他安全的读写权限，程序无法正常运行，请允许相关权限后再重试！";
                return null;
            }
            // On a non-success errmsg, a message already set by the retry call is kept. Otherwise
            // the server's errmsg is used.
            if (!"success".Equals(result["errmsg"].ToString()))
            {
                if (!string.IsNullOrEmpty(strError))
                    return null;
                strError = result["errmsg"].ToString();
                return null;
            }

            // A reply without data returns null and adds no message of its own.
            if (result["data"] == null)
                return null;

            string decrypted = (string)AesDecrypt(result["data"].ToString(), CreateAESKey(), false);
            // Only the parse step is guarded. A parse failure is logged under "QueryOrderList" and
            // returns null.
            try
            {
                return JObject.Parse(decrypted);
            }
            catch (Exception ex)
            {
                LogError("QueryOrderList", ex);
                return null;
            }
        }
    }
}
