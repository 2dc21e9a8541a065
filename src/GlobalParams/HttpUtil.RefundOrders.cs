/*
 * Wraps the payment platform's refund, order query and update-document calls as members of the
 * partial HttpUtil class. RefundMoney posts a refund and reads the decrypted reply, while
 * QueryRefundStatus and QueryOrderStatus both go through QueryOrderDetails, which posts the order
 * number, checks resultCode and decrypts the data field. Each of these turns the reply's status
 * code into a PayResult with ParseRefundResult, and QueryOrderStatus also maps it to a
 * SubTradeStatus. They share the instance's _openId, _token, _indexId and the shop number, so
 * those must be set before any call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using M_Model;
using System.Windows.Forms;
using Core;

namespace GlobalParams
{
    /// <summary>
    /// 分转账平台http接口
    /// </summary>
    public partial class HttpUtil : HttpHelper.HttpUtilBase
    {
        #region 发起退款 2019-02-26
        /// <summary>
        /// 发起退款
        /// 交易金额+渠道优惠金额=退款金额
        /// </summary>
        /// <param name="_money">退款金额</param>
        /// <param name="_orderNo">原交易订单号</param>
        /// <param name="pwd">操作员密码</param>
        /// <param name="_refundNo">退款单号</param>
        /// <param name="strError">错误信息</param>
        /// <returns>PayResult</returns>
        public PayResult RefundMoney(decimal _money, string _orderNo, string pwd, out string _refundNo, out string strError)
        {
            // Outputs start empty so every early return leaves them defined; _refundNo is only
            // filled from a successful decrypted reply.
            strError = "";
            _refundNo = "";
            #region 报文
            JObject data = new JObject();
            data.Add(GlobalEnums.RequestParams.userId.ToString(), UserId);
            data.Add(GlobalEnums.RequestParams.openId.ToString(), _openId);//子商户appid+mercId下用户的openId
            data.Add(GlobalEnums.RequestParams.transNo.ToString(), _orderNo);//原交易单号

            // The password field is only sent when one is given, and is sent as its MD5 hex rather
            // than in plain text.
            if (ParamChecker.IsNotNullOrEmpty(pwd))
                data.Add(GlobalEnums.RequestParams.pwd.ToString(), Md5Hex(pwd));//操作员密码

            // F2 always gives two decimals, so a refund of 12.5m is sent as "12.50".
            data.Add(GlobalEnums.RequestParams.transAmt.ToString(), _money.ToString("F2"));//退款金额，注，若渠道只有电子现金券支付的订单，退款金额不可为0。
            data.Add(GlobalEnums.RequestParams.indexId.ToString(), _indexId);
            data.Add(GlobalEnums.RequestParams.shopNo.ToString(), GetShopNumber());
            #endregion
            LogWarn("发起退款", null);
            // Logging works on a deep copy, so removing pwd for the log does not strip it from the
            // request itself.
            JObject logData = (JObject)data.DeepClone();
            logData.Remove(GlobalEnums.RequestParams.pwd.ToString());
            LogWarn("请求：" + JsonConvert.SerializeObject(logData), null);
            // The token is added only after the request was logged, so it never appears in the
            // logged JSON.
            data.Add(GlobalEnums.RequestParams.token.ToString(), _token);
            string _url = GetSessionTicket(GetCurrentSession()).ToString();
            // strError may already be filled here by the retrying sender, and a null reply means
            // no answer was read at all.
            JObject objData = SendRequestWithRetry(_url, data, out strError);
            try
            {
                // With no reply the refund may or may not have happened, so the result is WCXD
                // (undetermined) rather than a failure.
                if (objData == null)
                {
                    strError = "未获取到退款结果";
                    return PayResult.WCXD;//不能确定退款结果
                }
                // A missing resultCode casts to null and fails this comparison, which sends the
                // reply down the failure path.
                if ((string)objData[GlobalEnums.RequestParams.resultCode.ToString()] == ResultCode.SUCCESS.ToString())
                {
                    string ret_data = AesDecrypt((string)objData[GlobalEnums.RequestParams.data.ToString()], staticHttpUrl, false);
                    LogWarn("解密后：" + ret_data, null);
                    JObject ret_jo = (JObject)JObject.Parse(ret_data);
                    strError = (string)ret_jo[GlobalEnums.RequestParams.resultMsg.ToString()];
                    _refundNo = (string)ret_jo[GlobalEnums.RequestParams.refundNo.ToString()];
                    // The decrypted body decides the final outcome: status "4" gives S, "5" gives
                    // R, and anything else gives WCXD.
                    return ParseRefundResult(ret_jo);
                }
                // A transport error message from the sender takes precedence; the server's
                // resultMsg is only used when none was set.
                if (strError.ParaIsNull())
                {
                    strError = (string)objData[GlobalEnums.RequestParams.resultMsg.ToString()];
                }
                return PayResult.E;//退款失败
            }
            catch
            {
                // Any exception while decrypting or parsing counts as a failed refund, even if
                // _refundNo was already read.
                return PayResult.E;//退款失败
            }
            finally
            {
                LogWarn("退款结束", null);
            }
        }
        #endregion

        #region 状态类型

        /// <summary>
        /// 返回支付结果
        /// </summary>
        /// <param name="o">返回的Json格式数据</param>
        /// <returns></returns>
        private PayResult ParseRefundResult(JObject o)
        {
            PayResult value;
            // The code is read from status first and falls back to refundStatus when ParaIsNull
            // reports status as empty, so refund replies and order replies can both be parsed
            // here.
            string _status = (string)o[GlobalEnums.RequestParams.status.ToString()];
            if (_status.ParaIsNull())
                _status = (string)o[GlobalEnums.RequestParams.refundStatus.ToString()];
            // A status equal to the name of SubTradeStatus.WCXD is treated as failed (E) before
            // the numeric codes are checked.
            if (_status == GlobalEnums.SubTradeStatus.WCXD.ToString())
                return PayResult.E;
            switch (_status)
            {
                case "4":
                    value = PayResult.S; //success
                    break;
                case "5":
                    value = PayResult.R; //fail
                    break;
                default:
                    value = PayResult.WCXD; //unknown
                    break;
            }
            return value;
        }

        /// <summary>
        ///  支付状态： 0-待支付 1-正在支付 2--支付退款中 4---支付成功 5--支付失败  
        ///  6--支付撤销 7--支付关闭 8--支付处理中 21--支付完成 30--主订单关闭  
        ///  31--部分子订单关闭 999--订单异常
        /// </summary>
        /// <param name="_status">交易状态</param>
        /// <returns></returns>
        private SubTradeStatus ParseSubTradeStatus(string _status)  //订单状态
        {
            // Trimmed and upper-cased before matching, so " 4 " maps like "4"; a null status
            // is treated as empty.
            _status = (_status ?? "").ToUpper().Trim();
            SubTradeStatus _value;
            switch (_status)
            {
                case "0"://订单提交，等待订单处理
                    _value = SubTradeStatus.WCXD;//"未处理"
                    break;
                case "1":
                    _value = SubTradeStatus.PAYING;//"支付中"
                    break;
                case "2":
                    _value = SubTradeStatus.REFUNDING;//"开始退款"
                    break;
                // Codes "2" and "3" both map to REFUNDING, and "1" and "8" both map to PAYING, so
                // callers cannot tell those pairs apart.
                case "3":
                    _value = SubTradeStatus.REFUNDING;//"开始退款"
                    break;
                case "4":
                    _value = SubTradeStatus.COMPLETE;//"支付成功"
                    break;
                case "5":
                    _value = SubTradeStatus.FAILED;//"交易失败"
                    break;
                case "6":
                    _value = SubTradeStatus.CANCEL;//"支付撤销"
                    break;
                case "7":
                    _value = SubTradeStatus.CLOSE;//"关闭订单处理完成"
                    break;
                case "8":
                    _value = SubTradeStatus.PAYING;//支付处理中
                    break;
                case "21":
                    _value = SubTradeStatus.COMPLETE;//"支付完成"
                    break;
                case "30":
                    _value = SubTradeStatus.ALL_REFUND;//"主订单订单关闭"
                    break;
                case "31":
                    _value = SubTradeStatus.PART_REFUND;//"部分子订单关闭"
                    break;
                // Unknown codes share WCXD with "0", so an unrecognised status is
                // indistinguishable from an unprocessed one.
                default:
                    _value = SubTradeStatus.WCXD;//"未处理"
                    break;
            }
            return _value;
        }
        #endregion

        #region 查询退款状态-根据退款订单号查询退款状态  2019-02-26
        /// <summary>
        /// 根据退款订单号查询退款状态
        /// </summary>
        /// <param name="_orderNo">退款订单号</param>
        /// <param name="transIndex">退款流水号</param>
        /// <param name="_strError">错误信息</param>
        /// <param name="tradeTime">退款时间</param>
        /// <returns>PayResult</returns>
        public PayResult QueryRefundStatus(string _orderNo, out string transIndex, out string _strError, out string tradeTime)
        {
            _strError = transIndex = "";
            // tradeTime starts as the local current time, so it is only this placeholder when the
            // query returns nothing; if the reply lacks refundTime it becomes null instead.
            tradeTime = DateTime.Now.ToString();
            // The continue-search flag from QueryOrderDetails is discarded here, so callers only
            // see WCXD when the reply is null.
            JObject o = QueryOrderDetails(_orderNo, out bool rs, out _strError);//查询退款状态
            if (o == null) return PayResult.WCXD; //不能确定交易结果

            // Both fields are read straight from the decrypted reply and are null if the server
            // omitted them.
            tradeTime = (string)o[GlobalEnums.RequestParams.refundTime.ToString()];
            transIndex = (string)o[GlobalEnums.RequestParams.transIndex.ToString()];
            // The same status mapping as a refund reply is used, so "4" means the refund succeeded
            // and "5" means it failed.
            return ParseRefundResult(o);
        }
        #endregion

        #region 查询交易状态-比如订单提交中断，响应码无返回，导致无法确认交易是否成功 2019-02-26
        /// <summary>
        /// 根据订单号查询交易状态
        ///  0-待处理
        ///  1-支付中
        ///  2--退款中
        ///  4---支付成功
        ///  5--支付失败
        ///  6--支付撤销
        ///  7--支付关闭（但可支付）
        ///  21--支付完成
        ///  30--订单关闭
        ///  31--部分退款
        /// </summary>
        /// <param name="_orderNo">订单号</param>
        /// <param name="strError">错误信息</param>
        /// <returns>PayResult</returns>
        public PayResult QueryOrderStatus(string _orderNo, out string transIndex, out SubTradeStatus _status, out string strError, out string operatorName,out string disAmount,out string merPaidin,out string payAmount)
        {
            // All outputs default to undetermined or empty, which is what callers receive when the
            // query yields no reply.
            _status = SubTradeStatus.WCXD;
            strError =transIndex= operatorName= disAmount= merPaidin = payAmount= "";
            JObject o = QueryOrderDetails(_orderNo, out bool rs, out strError);//查询订单状态
            if (o == null) return PayResult.WCXD; //不能确定交易结果
            string trade_status = (string)o[GlobalEnums.RequestParams.status.ToString()];//交易状态
            // The same status string feeds two mappings: _status gets the detailed order state,
            // while the return value uses ParseRefundResult, which may fall back to refundStatus.
            _status = ParseSubTradeStatus(trade_status);
            operatorName = (string)o[GlobalEnums.RequestParams.operatorName.ToString()];
            disAmount= (string)o[GlobalEnums.RequestParams.disAmount.ToString()];
            merPaidin = (string)o[GlobalEnums.RequestParams.merPaidin.ToString()];
            transIndex = (string)o[GlobalEnums.RequestParams.transIndex.ToString()];
            // The amount fields stay as the server's strings, and each is null when absent from
            // the reply.
            payAmount = (string)o[GlobalEnums.RequestParams.payAmount.ToString()];
            return ParseRefundResult(o);
        }
        #endregion

        #region 根据订单号查询订单详情 2019-02-25
        /// <summary>
        /// 根据订单号查询订单详情
        /// </summary>
        /// <param name="_orderNo">订单号</param>
        /// <param name="isContinueFind">是否继续查询</param>
        /// <param name="strError">错误信息</param>
        /// <returns></returns>
        public JObject QueryOrderDetails(string _orderNo,out bool isContinueFind, out string strError)
        {
            // isContinueFind stays true on a missing reply or a missing data field, so callers may
            // query again; it only turns false when the server answers with a non-success code or
            // the order status equals WCXD.
            isContinueFind = true;
            strError = "";
            JObject data = new JObject();
            data.Add(GlobalEnums.RequestParams.openId.ToString(), _openId);
            data.Add(GlobalEnums.RequestParams.token.ToString(), _token);
            data.Add(GlobalEnums.RequestParams.transNo.ToString(), _orderNo);
            data.Add(GlobalEnums.RequestParams.shopNo.ToString(), GetShopNumber());
            data.Add(GlobalEnums.RequestParams.indexId.ToString(), _indexId);
            // Unlike RefundMoney, no userId or password is sent; the token goes in at build time.
            string _url = GetSessionTimestamp(GetCurrentSession()).ToString();

            JObject objData = SendRequestWithRetry(_url, data, out strError);

            if (objData == null)
            {
                return null;
            }

            // Example: if resultCode is not SUCCESS, the method returns null with isContinueFind
            // false and strError set from resultMsg unless the sender already set one.
            if (objData[GlobalEnums.RequestParams.resultCode.ToString()].ToString() != ResultCode.SUCCESS.ToString())
            {
                isContinueFind = false;
                if (strError.ParaIsNull())
                {
                    strError = objData[GlobalEnums.RequestParams.resultMsg.ToString()].ToString();
                }
                return null;
            }

            if (objData[GlobalEnums.RequestParams.data.ToString()] == null)
            {
                return null;
            }

            // The payload is decrypted before the try block, so only parsing failures are caught
            // and reported below.
            string ret_data = AesDecrypt((string)objData[GlobalEnums.RequestParams.data.ToString()], staticHttpUrl, false);
            try
            {
                JObject ret_jo = (JObject)JObject.Parse(ret_data);
                // Even when the status marks the order as unprocessed, the parsed object is still
                // returned; only the flag and the message change.
                if (ret_jo[GlobalEnums.RequestParams.status.ToString()] != null && (string)ret_jo[GlobalEnums.RequestParams.status.ToString()] == GlobalEnums.SubTradeStatus.WCXD.ToString())
                {
                    isContinueFind = false;//订单不存在的，终止查询订单
                    strError = (string)ret_jo[GlobalEnums.RequestParams.resultMsg.ToString()];
                }
                return ret_jo;
            }
            catch (Exception ex)
            {
                // A body that does not parse as a JSON object returns null and leaves
                // isContinueFind true.
                strError = "转换报文失败";
                LogError("查询日志1：", ex);
                return null;
            }
        }
        #endregion

        #region 获取系统更新文档链接  2019-05-20
        /// <summary>
        /// 获取系统更新文档链接
        /// </summary>
        /// <returns></returns>
        public JObject GetUpdateNew()
        {
            JObject ret_jo = null;
            try
            {
                JObject data = new JObject();
                data.Add(GlobalEnums.RequestParams.version.ToString(), GetVersion());
                data.Add(GlobalEnums.RequestParams.server_type.ToString(), StaticRowSeriver.ServerType.EBOSS.ToString()); //接口类型，EBOSS，EMC
                // update_time comes from LoadStoredKey and, with the client version and the server
                // type, makes up the whole request.
                data.Add(GlobalEnums.RequestParams.update_time.ToString(), LoadStoredKey());
                // The error text from the sender is not used; failure only shows up as a null
                // result.
                JObject objData = SendRequestWithRetry(GetSessionOpenId(GetCurrentSession()).ToString(), data, out string strError);

                if (objData != null && objData[GlobalEnums.RequestParams.data.ToString()] != null)
                {
                    // Only a reply that has a data field is decrypted and parsed; any exception
                    // during this gives null.
                    ret_jo = (JObject)JObject.Parse(AesDecrypt((string)objData[GlobalEnums.RequestParams.data.ToString()], staticHttpUrl, false));
                }
                else
                {
                    // A missing reply or data field is logged with the raw reply, if any, before
                    // null is returned.
                    LogError("分转账测试下载地址:" + (objData == null ? null : objData.ToString()), null);
                    ret_jo = null;
                }
            }
            catch 
            {
                return null;
            }
            return ret_jo;
        }
        #endregion
    }

}
