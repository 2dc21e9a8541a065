/*
 * Fetches the super-JJ account list and the device list for one account from a remote endpoint,
 * and wraps many single calls, casts and field accesses in static helpers that take object-typed
 * arguments. Both fetch methods follow the same path. They build a JSON body holding the
 * RegisterCode and send it with retry to a URL read from the current LoginUrlProvider. They then
 * check the reply's status field, AES-decrypt its Data field with _key, and parse the result as a
 * JArray. Any failure returns null and puts a message in strError. The helpers read or write
 * shared state in GlobalMemory, the GlobalStatic instance and LoginUrlProvider.
 */
using System;
using System.Linq;
using Hulu;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using GlobalParams.Properties;
using System.Threading;
using Auth.LoginUrls;
using Localization;

namespace GlobalParams
{
    public partial class HttpUtil : HttpHelper.HttpUtilBase
    {
        /// <summary>
        /// Runs once per application domain before HttpUtil is first used, creating one HttpUtil
        /// and storing it in instance.
        /// </summary>
        static HttpUtil()
        {
            instance = new HttpUtil();
        }

        /// <summary>
        /// 获取超级进进全部账户
        /// </summary>
        public JArray ChaoJiJJBUserList(out string strError)
        {
            // strError starts empty so that the later IsNullOrWhiteSpace test can tell whether the
            // send call itself reported an error. On success it stays empty.
            strError = "";

            JObject param = new JObject();

            // The body is a single-property object such as {"RegisterCode": value of KfD93pNwin}.
            param.Add(new JProperty("RegisterCode", KfD93pNwin));

            // The serialized request is logged at warning level after string table entry 22818.
            LogHelper.Log.Warn((string)LookupText(22818) + JsonConvert.SerializeObject(param));

            // SendRequestWithRetry may write its own message into strError even when it returns a
            // reply.
            var re = SendRequestWithRetry((string)ReadStoreValueP(LoginUrlProvider.GetInstance()), param, out strError);

            if (re == null)
            {
                // A null reply overrides any message the send call wrote with string table entry
                // 16472.
                strError = (string)LookupText(16472);
                return null;
            }

            // Success means the field named by entry 14758, turned to text, equals entry 14770. On
            // a mismatch, a message already written by the send call is kept, and only otherwise
            // is the reply's own message field (entry 15814) used.
            if (re[(string)LookupText(14758)].ToStringNew() != (string)LookupText(14770))
            {
                if (string.IsNullOrWhiteSpace(strError))
                    strError = re[(string)LookupText(15814)].ToStringNew();

                return null;
            }

            // The Data field is decrypted with _key and the flag false. The plain text must be a
            // JSON array for the parse below to succeed.
            string jsonstr = EncryptHelper.AESDecrypt(re["Data"].ToStringNew(), _key, false);

            // Only the length of the decrypted payload is written at warning level, so the
            // account records returned stay out of the log.
            LogHelper.Log.Warn("获取账户回参解密{0}".Frmt((jsonstr == null ? 0 : jsonstr.Length).ToString()));

            try
            {
                // The cast throws InvalidCastException when the top-level JSON is not an array,
                // for example an object. That is caught together with parse errors, so both give
                // the same -2 message.
                return (JArray)JsonConvert.DeserializeObject(jsonstr);
            }
            catch (Exception ex)
            {
                // The -2 text separates a payload that decrypted but could not be parsed from a
                // failed request or a rejected status.
                strError = "账户参数解析异常(-2)";
                LogHelper.Log.Error("获取超级进进全部账户", ex);
            }

            return null;
        }

        /// <summary>
        /// 获取账户下设备信息
        /// </summary>
        public JArray ChaoJiJJBDeviceList(string userInnerId, out string strError)
        {
            // Cleared first for the same reason as in ChaoJiJJBUserList: an empty strError after
            // the send means the call reported no error.
            strError = "";

            JObject param = new JObject();

            param.Add(new JProperty("RegisterCode", KfD93pNwin));

            // userInnerId is passed through unchanged, giving a body like {"RegisterCode": …,
            // "UserInnerId": …}.
            param.Add(new JProperty("UserInnerId", userInnerId));

            LogHelper.Log.Warn((string)LookupText(23004) + JsonConvert.SerializeObject(param));

            // The URL comes from ReadStoreValueQ, not the ReadStoreValueP used for the account
            // list. Everything else follows the same send, status check and decrypt steps.
            var re = SendRequestWithRetry((string)ReadStoreValueQ(LoginUrlProvider.GetInstance()), param, out strError);

            if (re == null)
            {
                strError = (string)LookupText(16472);
                return null;
            }

            if (re[(string)LookupText(14758)].ToStringNew() != (string)LookupText(14770))
            {
                if (string.IsNullOrWhiteSpace(strError))
                    strError = re[(string)LookupText(15814)].ToStringNew();

                return null;
            }

            string jsonstr = EncryptHelper.AESDecrypt(re["Data"].ToStringNew(), _key, false);

            // Unlike the account list, this writes the whole decrypted text to the log, not just
            // its length.
            LogHelper.Log.Warn("获取账户下设备信息回参解密{0}".Frmt(jsonstr));

            try
            {
                // Parse and cast failures are caught below and reported as the same -2 message the
                // account list uses.
                return (JArray)JsonConvert.DeserializeObject(jsonstr);
            }
            catch (Exception ex)
            {
                strError = "账户参数解析异常(-2)";
                LogHelper.Log.Error("获取账户下设备信息", ex);
            }

            return null;
        }

        /// <summary>
        /// Each static helper from here on does one call, cast or property access. An argument of
        /// the wrong runtime type throws InvalidCastException at its cast.
        /// </summary>
        internal static object GetGlobalStatic()
        {
            return GlobalStatic.Instance;
        }

        internal static object GetRegisterCode(object globalStatic)
        {
            return ((GlobalStatic)globalStatic).RegisterCode;
        }

        internal static bool IsNullOrBlank(object text)
        {
            // A null string counts as blank and returns true, but a non-string argument throws.
            return string.IsNullOrWhiteSpace((string)text);
        }

        internal static void StartStopwatch(object stopwatch)
        {
            ((Stopwatch)stopwatch).Start();
        }

        internal static object GetRandomChar(int length)
        {
            return PublicHelper.GetRandomChar(length);
        }

        internal static object GetResourceBundle()
        {
            return Resources.GetResourceBytes();
        }

        internal static object CreateRsaEntry(object text, object keyBytes)
        {
            return EncryptHelper.RSAEntryFromByte((string)text, (byte[])keyBytes);
        }

        internal static object LookupText(int id)
        {
            // Every LookupText call in the fetch methods above goes through here to get text from
            // StringTable by numeric id.
            return StringTable.pkt8wwbFkI(id);
        }

        internal static object ToBase64(object bytes)
        {
            return Convert.ToBase64String((byte[])bytes);
        }

        internal static void AddToContainer2(object container, object content)
        {
            ((JContainer)container).Add(content);
        }

        internal static object GetCurrentSession()
        {
            return LoginUrlProvider.GetInstance();
        }

        internal static object ReadSessionField(object provider)
        {
            return ((LoginUrlProvider)provider).LoginUrl();
        }

        internal static void LogInfo(object message, object exception)
        {
            LogHelper.Log.Info((string)message, (Exception)exception);
        }

        internal static object ParseJObject(object json)
        {
            return JObject.Parse((string)json);
        }

        internal static object GetJsonValue(object json, object key)
        {
            return ((JObject)json)[(string)key];
        }

        internal static bool AreEqual(object left, object right)
        {
            // Compares ordinally by value, and two nulls count as equal.
            return (string)left == (string)right;
        }

        internal static object ToText(object value)
        {
            return HuluCoreExtensions.ToStringNew(value);
        }

        internal static object AesDecrypt(object text, object key, bool flag)
        {
            return EncryptHelper.AESDecrypt((string)text, (string)key, flag);
        }

        internal static object Substring3(object text, int startIndex, int length)
        {
            // For example, "abcdef" with 1 and 3 gives "bcd". A range past the end throws
            // ArgumentOutOfRangeException.
            return ((string)text).Substring(startIndex, length);
        }

        internal static object Concat2(object first, object second)
        {
            // string.Concat treats a null part as empty, so Concat2(null, "x") returns "x".
            return string.Concat((string)first, (string)second);
        }

        internal static void StopStopwatch(object stopwatch)
        {
            ((Stopwatch)stopwatch).Stop();
        }

        internal static long GetElapsedMilliseconds(object stopwatch)
        {
            // The total grows over every Start/Stop pair until the stopwatch is reset.
            return ((Stopwatch)stopwatch).ElapsedMilliseconds;
        }

        internal static object Concat3(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        internal static object ToJToken(object text)
        {
            return (JToken)(string)text;
        }

        internal static void SetJsonValue(object json, object key, object value)
        {
            ((JObject)json)[(string)key] = (JToken)value;
        }

        internal static void LogError(object message, object exception)
        {
            LogHelper.Log.Error((string)message, (Exception)exception);
        }

        internal static object GetJTokenValue(object token, object key)
        {
            // A JObject expects a string key and a JArray an integer index. Other token kinds
            // throw when indexed.
            return ((JToken)token)[key];
        }

        internal static object GetBaseKey(object util)
        {
            return ((HttpHelper.HttpUtilBase)util).GetKey();
        }

        internal static void Sleep(int milliseconds)
        {
            // Blocks the calling thread for the whole period.
            Thread.Sleep(milliseconds);
        }

        internal static object ConcatArray(object parts)
        {
            // Null elements of the array are treated as empty strings.
            return string.Concat((string[])parts);
        }

        internal static int GetLoginType(object globalStatic)
        {
            return ((GlobalStatic)globalStatic).LoginType;
        }

        internal static object Concat4(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        internal static object Md5Hex(object text)
        {
            return EncryptHelper.Md5Hex((string)text);
        }

        internal static object GetVersion()
        {
            return GlobalMemory.Version;
        }

        internal static object GetSessionShop(object provider)
        {
            // Each Session* helper returns the LoginUrlProvider member called in its body,
            // whatever the helper name suggests. For example, this one returns RefreshUrl().
            return ((LoginUrlProvider)provider).RefreshUrl();
        }

        internal static object GetCurrentUser()
        {
            return GlobalMemory.CurrentUser;
        }

        internal static void SetRealName(object people, object realName)
        {
            ((M_Model.M_People)people).RealName = (string)realName;
        }

        internal static void LogFatal(object message, object exception)
        {
            LogHelper.Log.Fatal((string)message, (Exception)exception);
        }

        internal static object GetSessionToken(object provider)
        {
            return ((LoginUrlProvider)provider).PasswordResetUrl();
        }

        internal static object GetActivationLogin(object provider)
        {
            return ((LoginUrlProvider)provider).ActivationLogin;
        }

        internal static void SetDeviceName(object deviceName)
        {
            // GlobalMemory setters like this change process-wide values that all later readers
            // see, such as GetShopNumber.
            GlobalMemory.ChajianDeviceName = (string)deviceName;
        }

        internal static void SetShopNumber(object shopNumber)
        {
            GlobalMemory.ShopNumber = (string)shopNumber;
        }

        internal static void SetLastLoginShopNo(object globalStatic, object shopNo)
        {
            ((GlobalStatic)globalStatic).LastLoginShopNo = (string)shopNo;
        }

        internal static void SetShopName(object shopName)
        {
            GlobalMemory.ShopName = (string)shopName;
        }

        internal static void SetLastLoginShopName(object globalStatic, object shopName)
        {
            ((GlobalStatic)globalStatic).LastLoginShopName = (string)shopName;
        }

        internal static void SetRollName(object people, object rollName)
        {
            ((M_Model.M_People)people).RollName = (string)rollName;
        }

        internal static void SetLastLoginRoleName(object globalStatic, object roleName)
        {
            ((GlobalStatic)globalStatic).LastLoginRoleName = (string)roleName;
        }

        internal static void SetIsSelectedStore(bool value)
        {
            // Sets the process-wide flag in GlobalMemory.
            GlobalMemory.IsSelectedStore = value;
        }

        internal static object GetShopNumber()
        {
            return GlobalMemory.ShopNumber;
        }

        internal static void AddToArray(object array, object item)
        {
            ((JArray)array).Add((JToken)item);
        }

        internal static object SplitString(object text, object separators, StringSplitOptions options)
        {
            // For example, "a,,b" split on ',' gives ["a", "", "b"] with None and ["a", "b"] with
            // RemoveEmptyEntries.
            return ((string)text).Split((char[])separators, options);
        }

        internal static object SerializeJson2(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        internal static object GetSessionKeyValue(object provider)
        {
            return ((LoginUrlProvider)provider).k4bmInatni();
        }

        internal static bool AreNotEqual(object left, object right)
        {
            return (string)left != (string)right;
        }

        internal static object GetSessionHash(object provider)
        {
            return ((LoginUrlProvider)provider).RegisterUrl();
        }

        internal static object GetSessionNonce(object provider)
        {
            return ((LoginUrlProvider)provider).ProfileUrl();
        }

        internal static object GetSessionSecret(object provider)
        {
            return ((LoginUrlProvider)provider).LogoutUrl();
        }

        internal static object ToUpperText(object text)
        {
            // ToUpper uses the current culture, so the result can differ between machine locales.
            return ((string)text).ToUpper();
        }

        internal static object TrimText(object text)
        {
            return ((string)text).Trim();
        }

        internal static void AddJsonProperty(object json, object name, object value)
        {
            ((JObject)json).Add((string)name, (JToken)value);
        }

        internal static void LogWarn(object message, object exception)
        {
            LogHelper.Log.Warn((string)message, (Exception)exception);
        }

        internal static object GetSessionTicket(object provider)
        {
            return ((LoginUrlProvider)provider).UnbindAccountUrl();
        }

        internal static DateTime GetNow()
        {
            // Returns local time, not UTC.
            return DateTime.Now;
        }

        internal static object FormatDateTime(DateTime value)
        {
            return HuluCoreExtensions.ToDateTimeFormat(value);
        }

        internal static object GetSessionTimestamp(object provider)
        {
            return ((LoginUrlProvider)provider).UserInfoUrl();
        }

        internal static object GetSessionOpenId(object provider)
        {
            return ((LoginUrlProvider)provider).PhoneLoginUrl();
        }

        internal static object GetUserName(object globalStatic)
        {
            return ((GlobalStatic)globalStatic).UserName;
        }

        internal static object GetSessionRole(object provider)
        {
            return ((LoginUrlProvider)provider).SmsCodeUrl();
        }

        internal static object DeserializeJson(object json)
        {
            // With no target type the result is a JToken tree, such as a JObject or JArray, or a
            // plain value for scalar JSON.
            return JsonConvert.DeserializeObject((string)json);
        }

        internal static object GetSessionId(object provider)
        {
            return ((LoginUrlProvider)provider).QrCodeUrl();
        }

        internal static object GetLoginByOpenId(object provider)
        {
            return ((LoginUrlProvider)provider).LoginByOpenId;
        }

        internal static object GetSessionAccount(object provider)
        {
            return ((LoginUrlProvider)provider).AgreementUrl();
        }

        internal static object GetSessionProfile(object provider)
        {
            return ((LoginUrlProvider)provider).PrivacyUrl();
        }

        internal static object GetSessionDevice(object provider)
        {
            return ((LoginUrlProvider)provider).HelpUrl();
        }

        internal static object GetSessionAuth(object provider)
        {
            return ((LoginUrlProvider)provider).FeedbackUrl();
        }

        internal static object GetSessionLicense(object provider)
        {
            return ((LoginUrlProvider)provider).AvatarUrl();
        }
    }
}
