/*
 * Builds and caches the full addresses of the server endpoints the program calls, each one formed
 * by appending a fixed path to the host in GlobalParams.GlobalStatic.Instance.URLHost. Callers get
 * the one shared object through GetInstance and then call one accessor per endpoint. On first use,
 * each accessor composes its address, stores it in a private field and returns the stored value
 * from then on. LogUrl writes each first composition when the LogUrlAddress switch is on. A few
 * paths and log labels are read by number through LookupString, and the rest are literal strings.
 * Since the host is read only when a field is empty, a later change to URLHost does not affect
 * addresses already cached.
 */
using System.Windows.Forms;

using Newtonsoft.Json;
using LogFileHelper;

namespace Auth.LoginUrls
{
    /// <summary>
    /// Holds one cached address per endpoint on a single shared instance, so every caller sees the
    /// same values once they are composed.
    /// </summary>
    internal class LoginUrlProvider
    {
        /// <summary>
        /// The shared object. It is null until the first GetInstance call and is never replaced
        /// afterwards.
        /// </summary>
        private static LoginUrlProvider instance;

        /// <summary>
        /// Each of these fields caches one composed address. Each starts as null and is filled by
        /// its own accessor on first use. Nothing in this class clears a field once it holds a
        /// non-blank value.
        /// </summary>
        private string loginUrl;
        private string refreshUrl;
        private string registerUrl;
        private string profileUrl;
        private string logoutUrl;
        private string passwordResetUrl;
        private string activationLoginUrl;
        private string loginByOpenIdUrl;
        private string packageListUrl;
        private string unbindAccountUrl;
        private string phoneLoginUrl;
        private string smsCodeUrl;
        private string qrCodeUrl;
        private string signListUrl;
        private string userInfoUrl;
        private string agreementUrl;
        private string privacyUrl;
        private string helpUrl;
        private string feedbackUrl;
        private string avatarUrl;
        private string noticeUrl;
        private string versionUrl;
        private string reportTypeStatisticsUrl;
        private string uploadUrl;
        private string shareUrl;
        private string reportUserCountUrl;
        private string searchUrl;
        private string cartUrl;
        private string orderUrl;
        private string paymentUrl;
        private string refundUrl;
        private string invoiceUrl;
        private string addressUrl;
        private string couponUrl;
        private string rewardUrl;
        private string messageUrl;
        private string contactUrl;
        private string friendUrl;
        private string groupUrl;

        /// <summary>
        /// Writes the label, a line break, the "Url：" prefix, the address and a trailing string
        /// read from table entry 23328. The switch is checked on every call, so turning it on later
        /// only logs addresses composed after that point.
        /// </summary>
        private void LogUrl(string name, string url)
        {
            if (GlobalParams.GlobalStatic.Instance.LogUrlAddress)
                LogHelper.Log.Info(name + "\r\nUrl：" + url + LookupString(23328));
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on later calls.
        /// Because the cache fields live on the instance, all callers share one set of cached
        /// addresses.
        /// </summary>
        public static LoginUrlProvider GetInstance()
        {
            if (instance == null)
                instance = new LoginUrlProvider();
            return instance;
        }

        /// <summary>
        /// Both the path and the log label come from the string table, by ids 23334 and 23406. The
        /// pattern is the same as in the literal-path accessors further down.
        /// </summary>
        public string LoginUrl()
        {
            // The blank test decides whether to compose. If URLHost is null at this moment, the
            // concatenation still yields just the path, which is not blank, so that host-less
            // value is cached and not rebuilt after the host is set. The address is rebuilt on
            // every call only while the whole result stays blank.
            if (string.IsNullOrWhiteSpace(loginUrl))
            {
                // Plain concatenation adds no separator, so the result is exactly the host text
                // immediately followed by the table path.
                loginUrl = GlobalParams.GlobalStatic.Instance.URLHost + LookupString(23334);
                LogUrl(LookupString(23406), loginUrl);
            }
            return loginUrl;
        }

        /// <summary>
        /// Refresh address built from table entries 23418 (path) and 23494 (label), cached in
        /// refreshUrl.
        /// </summary>
        public string RefreshUrl()
        {
            if (string.IsNullOrWhiteSpace(refreshUrl))
            {
                refreshUrl = GlobalParams.GlobalStatic.Instance.URLHost + LookupString(23418);
                LogUrl(LookupString(23494), refreshUrl);
            }
            return refreshUrl;
        }

        /// <summary>
        /// Register address from table entries 23520 and 23604, following the same compose-once
        /// pattern.
        /// </summary>
        public string RegisterUrl()
        {
            if (string.IsNullOrWhiteSpace(registerUrl))
            {
                registerUrl = GlobalParams.GlobalStatic.Instance.URLHost + LookupString(23520);
                LogUrl(LookupString(23604), registerUrl);
            }
            return registerUrl;
        }

        /// <summary>
        /// Profile address from table entries 23630 and 23706.
        /// </summary>
        public string ProfileUrl()
        {
            if (string.IsNullOrWhiteSpace(profileUrl))
            {
                profileUrl = GlobalParams.GlobalStatic.Instance.URLHost + LookupString(23630);
                LogUrl(LookupString(23706), profileUrl);
            }
            return profileUrl;
        }

        /// <summary>
        /// Logout address from table entries 23732 and 23822.
        /// </summary>
        public string LogoutUrl()
        {
            if (string.IsNullOrWhiteSpace(logoutUrl))
            {
                logoutUrl = GlobalParams.GlobalStatic.Instance.URLHost + LookupString(23732);
                LogUrl(LookupString(23822), logoutUrl);
            }
            return logoutUrl;
        }

        /// <summary>
        /// Password-reset address from table entries 23844 and 23912. This is the last accessor
        /// whose path comes from the string table; the following ones use literal paths.
        /// </summary>
        public string PasswordResetUrl()
        {
            if (string.IsNullOrWhiteSpace(passwordResetUrl))
            {
                passwordResetUrl = GlobalParams.GlobalStatic.Instance.URLHost + LookupString(23844);
                LogUrl(LookupString(23912), passwordResetUrl);
            }
            return passwordResetUrl;
        }

        /// <summary>
        /// Exposed as a read-only property rather than a method, so callers read it without
        /// parentheses. It still composes on first read and caches like the methods.
        /// </summary>
        public string ActivationLogin
        {
            get
            {
                if (string.IsNullOrWhiteSpace(activationLoginUrl))
                {
                    // The literal path starts with a slash. With plain concatenation, the host
                    // text should carry no trailing slash if a single separator is wanted.
                    activationLoginUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/OpenIdExist";
                    // The label names the final path segment, so log lines identify endpoints by
                    // server path rather than by accessor name.
                    LogUrl("URL地址 [OpenIdExist]", activationLoginUrl);
                }
                return activationLoginUrl;
            }
        }

        /// <summary>
        /// Also a property. It composes the OpenIdLogin address once and caches it in
        /// loginByOpenIdUrl.
        /// </summary>
        public string LoginByOpenId
        {
            get
            {
                if (string.IsNullOrWhiteSpace(loginByOpenIdUrl))
                {
                    loginByOpenIdUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/OpenIdLogin";
                    LogUrl("URL地址 [OpenIdLogin]", loginByOpenIdUrl);
                }
                return loginByOpenIdUrl;
            }
        }

        /// <summary>
        /// Composes the PackageList address.
        /// </summary>
        public string PackageListUrl()
        {
            if (string.IsNullOrWhiteSpace(packageListUrl))
            {
                packageListUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/PackageList";
                LogUrl("URL地址 [PackageList]", packageListUrl);
            }
            return packageListUrl;
        }

        /// <summary>
        /// Returns the WorkTime path, as the composed string shows. Callers get that address
        /// whatever the method name suggests.
        /// </summary>
        public string UnbindAccountUrl()
        {
            if (string.IsNullOrWhiteSpace(unbindAccountUrl))
            {
                unbindAccountUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/WorkTime";
                LogUrl("URL地址 [WorkTime]", unbindAccountUrl);
            }
            return unbindAccountUrl;
        }

        /// <summary>
        /// Returns the UserInfo path.
        /// </summary>
        public string PhoneLoginUrl()
        {
            if (string.IsNullOrWhiteSpace(phoneLoginUrl))
            {
                phoneLoginUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/UserInfo";
                LogUrl("URL地址 [UserInfo]", phoneLoginUrl);
            }
            return phoneLoginUrl;
        }

        /// <summary>
        /// Returns the SignIn path.
        /// </summary>
        public string SmsCodeUrl()
        {
            if (string.IsNullOrWhiteSpace(smsCodeUrl))
            {
                smsCodeUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/SignIn";
                LogUrl("URL地址 [SignIn]", smsCodeUrl);
            }
            return smsCodeUrl;
        }

        /// <summary>
        /// Returns the SignState path.
        /// </summary>
        public string QrCodeUrl()
        {
            if (string.IsNullOrWhiteSpace(qrCodeUrl))
            {
                qrCodeUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/SignState";
                LogUrl("URL地址 [SignState]", qrCodeUrl);
            }
            return qrCodeUrl;
        }

        public string SignListUrl()
        {
            if (string.IsNullOrWhiteSpace(signListUrl))
            {
                signListUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/SignList";
                LogUrl("URL地址 [SignList]", signListUrl);
            }
            return signListUrl;
        }

        /// <summary>
        /// Returns the SubUserList path.
        /// </summary>
        public string UserInfoUrl()
        {
            if (string.IsNullOrWhiteSpace(userInfoUrl))
            {
                userInfoUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/SubUserList";
                LogUrl("URL地址 [SubUserList]", userInfoUrl);
            }
            return userInfoUrl;
        }

        /// <summary>
        /// Returns the WorkList path.
        /// </summary>
        public string AgreementUrl()
        {
            if (string.IsNullOrWhiteSpace(agreementUrl))
            {
                agreementUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/WorkList";
                LogUrl("URL地址 [WorkList]", agreementUrl);
            }
            return agreementUrl;
        }

        /// <summary>
        /// Returns the ReportList path.
        /// </summary>
        public string PrivacyUrl()
        {
            if (string.IsNullOrWhiteSpace(privacyUrl))
            {
                privacyUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportList";
                LogUrl("URL地址 [ReportList]", privacyUrl);
            }
            return privacyUrl;
        }

        /// <summary>
        /// Returns the ReportUser path.
        /// </summary>
        public string HelpUrl()
        {
            if (string.IsNullOrWhiteSpace(helpUrl))
            {
                helpUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportUser";
                LogUrl("URL地址 [ReportUser]", helpUrl);
            }
            return helpUrl;
        }

        /// <summary>
        /// Returns the ReportDetail path.
        /// </summary>
        public string FeedbackUrl()
        {
            if (string.IsNullOrWhiteSpace(feedbackUrl))
            {
                feedbackUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportDetail";
                LogUrl("URL地址 [ReportDetail]", feedbackUrl);
            }
            return feedbackUrl;
        }

        /// <summary>
        /// Returns the ReportSubUserList path.
        /// </summary>
        public string AvatarUrl()
        {
            if (string.IsNullOrWhiteSpace(avatarUrl))
            {
                avatarUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportSubUserList";
                LogUrl("URL地址 [ReportSubUserList]", avatarUrl);
            }
            return avatarUrl;
        }

        /// <summary>
        /// Returns the ReportGroupStatisticsByUser path.
        /// </summary>
        public string NoticeUrl()
        {
            if (string.IsNullOrWhiteSpace(noticeUrl))
            {
                noticeUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportGroupStatisticsByUser";
                LogUrl("URL地址 [ReportGroupStatisticsByUser]", noticeUrl);
            }
            return noticeUrl;
        }

        /// <summary>
        /// Composes the same ReportGroupStatisticsByReportType address as ReportTypeStatisticsUrl.
        /// The value is cached in its own field, so each of the two accessors logs once on its own
        /// first use.
        /// </summary>
        public string VersionUrl()
        {
            if (string.IsNullOrWhiteSpace(versionUrl))
            {
                versionUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportGroupStatisticsByReportType";
                LogUrl("URL地址 [ReportGroupStatisticsByReportType]", versionUrl);
            }
            return versionUrl;
        }

        /// <summary>
        /// Same address as VersionUrl, held separately in reportTypeStatisticsUrl.
        /// </summary>
        public string ReportTypeStatisticsUrl()
        {
            if (string.IsNullOrWhiteSpace(reportTypeStatisticsUrl))
            {
                reportTypeStatisticsUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportGroupStatisticsByReportType";
                LogUrl("URL地址 [ReportGroupStatisticsByReportType]", reportTypeStatisticsUrl);
            }
            return reportTypeStatisticsUrl;
        }

        /// <summary>
        /// Returns the WorkRecordAdd path.
        /// </summary>
        public string UploadUrl()
        {
            if (string.IsNullOrWhiteSpace(uploadUrl))
            {
                uploadUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/WorkRecordAdd";
                LogUrl("URL地址 [WorkRecordAdd]", uploadUrl);
            }
            return uploadUrl;
        }

        /// <summary>
        /// Returns the WorkRecordList path.
        /// </summary>
        public string ShareUrl()
        {
            if (string.IsNullOrWhiteSpace(shareUrl))
            {
                shareUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/WorkRecordList";
                LogUrl("URL地址 [WorkRecordList]", shareUrl);
            }
            return shareUrl;
        }

        public string ReportUserCountUrl()
        {
            if (string.IsNullOrWhiteSpace(reportUserCountUrl))
            {
                reportUserCountUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportUserCount";
                LogUrl("URL地址 [ReportUserCount]", reportUserCountUrl);
            }
            return reportUserCountUrl;
        }

        /// <summary>
        /// Returns the ReportRecordsbyDay path; the spelling is kept exactly as the server path is
        /// written here.
        /// </summary>
        public string SearchUrl()
        {
            if (string.IsNullOrWhiteSpace(searchUrl))
            {
                searchUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportRecordsbyDay";
                LogUrl("URL地址 [ReportRecordsbyDay]", searchUrl);
            }
            return searchUrl;
        }

        /// <summary>
        /// Returns the ReportGoodAdd path.
        /// </summary>
        public string CartUrl()
        {
            if (string.IsNullOrWhiteSpace(cartUrl))
            {
                cartUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportGoodAdd";
                LogUrl("URL地址 [ReportGoodAdd]", cartUrl);
            }
            return cartUrl;
        }

        /// <summary>
        /// Returns the ReportGoodRemove path.
        /// </summary>
        public string OrderUrl()
        {
            if (string.IsNullOrWhiteSpace(orderUrl))
            {
                orderUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportGoodRemove";
                LogUrl("URL地址 [ReportGoodRemove]", orderUrl);
            }
            return orderUrl;
        }

        /// <summary>
        /// Returns the ReportGoodExist path.
        /// </summary>
        public string PaymentUrl()
        {
            if (string.IsNullOrWhiteSpace(paymentUrl))
            {
                paymentUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportGoodExist";
                LogUrl("URL地址 [ReportGoodExist]", paymentUrl);
            }
            return paymentUrl;
        }

        /// <summary>
        /// Returns the ReportGoodList path.
        /// </summary>
        public string RefundUrl()
        {
            if (string.IsNullOrWhiteSpace(refundUrl))
            {
                refundUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/ReportGoodList";
                LogUrl("URL地址 [ReportGoodList]", refundUrl);
            }
            return refundUrl;
        }

        /// <summary>
        /// Returns the AttachmentAdd path.
        /// </summary>
        public string InvoiceUrl()
        {
            if (string.IsNullOrWhiteSpace(invoiceUrl))
            {
                invoiceUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/AttachmentAdd";
                LogUrl("URL地址 [AttachmentAdd]", invoiceUrl);
            }
            return invoiceUrl;
        }

        /// <summary>
        /// Returns the AttachmentGoodAdd path.
        /// </summary>
        public string AddressUrl()
        {
            if (string.IsNullOrWhiteSpace(addressUrl))
            {
                addressUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/AttachmentGoodAdd";
                LogUrl("URL地址 [AttachmentGoodAdd]", addressUrl);
            }
            return addressUrl;
        }

        /// <summary>
        /// Returns the AttachmentGoodRemove path.
        /// </summary>
        public string CouponUrl()
        {
            if (string.IsNullOrWhiteSpace(couponUrl))
            {
                couponUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/AttachmentGoodRemove";
                LogUrl("URL地址 [AttachmentGoodRemove]", couponUrl);
            }
            return couponUrl;
        }

        /// <summary>
        /// Returns the AttachmentGoodList path.
        /// </summary>
        public string RewardUrl()
        {
            if (string.IsNullOrWhiteSpace(rewardUrl))
            {
                rewardUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/AttachmentGoodList";
                LogUrl("URL地址 [AttachmentGoodList]", rewardUrl);
            }
            return rewardUrl;
        }

        /// <summary>
        /// Returns the AttachmetList path. The segment is spelled as written, and the composed
        /// address uses it exactly as it stands.
        /// </summary>
        public string MessageUrl()
        {
            if (string.IsNullOrWhiteSpace(messageUrl))
            {
                messageUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/AttachmetList";
                LogUrl("URL地址 [AttachmetList]", messageUrl);
            }
            return messageUrl;
        }

        /// <summary>
        /// Returns the VideoAdd path.
        /// </summary>
        public string ContactUrl()
        {
            if (string.IsNullOrWhiteSpace(contactUrl))
            {
                contactUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/VideoAdd";
                LogUrl("URL地址 [VideoAdd]", contactUrl);
            }
            return contactUrl;
        }

        /// <summary>
        /// Returns the VideoList path.
        /// </summary>
        public string FriendUrl()
        {
            if (string.IsNullOrWhiteSpace(friendUrl))
            {
                friendUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/VideoList";
                LogUrl("URL地址 [VideoList]", friendUrl);
            }
            return friendUrl;
        }

        /// <summary>
        /// Returns the VideoRemove path. It is cached in groupUrl and logged once when first
        /// composed.
        /// </summary>
        public string GroupUrl()
        {
            if (string.IsNullOrWhiteSpace(groupUrl))
            {
                groupUrl = GlobalParams.GlobalStatic.Instance.URLHost + "/Newtonsoft/OpenApiNewton/VideoRemove";
                LogUrl("URL地址 [VideoRemove]", groupUrl);
            }
            return groupUrl;
        }

        /// <summary>
        /// Passes the numeric id to the string table and casts the result to string. A null result
        /// stays null, while a non-string object makes the cast throw. It is internal and static,
        /// so other code in the assembly can read entries without an instance.
        /// </summary>
        internal static string LookupString(int id)
        {
            return (string)Localization.StringTable.pkt8wwbFkI(id);
        }
    }
}
