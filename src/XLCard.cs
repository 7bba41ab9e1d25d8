/*
 * Wraps a remote prepaid-card service reached through the XLFKServiceClient proxy. The public
 * methods forward to private ones, sometimes fixing a transaction-type constant or building a
 * payment entry first. Each private method checks its inputs and returns false with a message
 * before any network call. It then builds an anonymous object, serializes it to JSON, and sends it
 * over a new client that is closed after the call or aborted on an exception. The reply is
 * deserialized into ResultInfo, whose ResultNo decides success. Results leave through out
 * parameters, and the only shared state is the log writer.
 */
using BrireTo.BrasaTor.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using BrireTo.BrasaTor.XLCardWCFService;
using BFLogFactory;

namespace BrireTo.BrasaTor
{
    /// <summary>
    /// 预售卡封包接口类
    /// </summary>
    public class XLCard
    {
        #region 属性...
        #region 订单支付类型...
        /// <summary>
        /// 银行卡
        /// </summary>
        private const string order_zftype_YHK = "0";
        /// <summary>
        /// 支付宝
        /// </summary>
        private const string order_zftype_ZFB = "1";
        /// <summary>
        /// 微信
        /// </summary>
        private const string order_zftype_WX = "1";
        #endregion
        #region 卡交易类型
        /// <summary>
        /// 消费
        /// </summary>
        private const string card_jytype_Pay = "1";
        /// <summary>
        /// 退货
        /// </summary>
        private const string card_jytype_Refund = "2";
        #endregion

        /// <summary>
        /// 日志对象
        /// </summary>
        private LogWriter _log;
        #endregion

        #region 构造函数...
        /// <summary>
        /// 构造函数...
        /// </summary>
        public XLCard()
        {
            // Every method logs through this writer. Non-success replies go to Info with the
            // request and response JSON, and exceptions go to Error with the exception as well.
            _log = new LogWriter("BrasaTor");
        }
        #endregion

        #region 内部方法...
        /// <summary>
        /// 卡订单生成接口
        /// </summary>
        /// <param name="ryxxInfo">人员信息</param>
        /// <param name="orderBillId">订单号</param>
        /// <param name="cardInfoList">卡信息</param>
        /// <param name="zfInfoList">支付信息</param>
        /// <param name="saleCardNo">预售卡单号</param>
        /// <param name="rMsg">返回信息</param>
        private bool SaleCard(RyxxInfo ryxxInfo, string orderBillId, List<SaleCardInfo> cardInfoList, List<SaleZFInfo> zfInfoList,
            out string saleCardNo, out string rMsg)
        {
            bool rlt = false;
            string _request = "";
            string _resp = "";
            // Out parameters are assigned before validation. Every early return therefore leaves
            // saleCardNo as "" and only rMsg filled.
            rMsg = "";
            saleCardNo = "";

            #region 条件检查...
            // The invoice field is not part of this check. A null one is tolerated and normalized
            // below.
            if ((ryxxInfo == null) || string.IsNullOrEmpty(ryxxInfo.Name) || string.IsNullOrEmpty(ryxxInfo.PhoneNumber) ||
                string.IsNullOrEmpty(ryxxInfo.IdNumber))
            {
                rMsg = "联系人信息不完整";
                return false;
            }
            if ((cardInfoList == null) || (cardInfoList.Count == 0))
            {
                rMsg = "cardInfoLIist 不能为空";
                return false;
            }
            if ((zfInfoList == null) || (zfInfoList.Count == 0))
            {
                rMsg = "zfInfoList 不能为空";
                return false;
            }
            // This writes "" back into the caller's RyxxInfo, so the JSON always carries FP as an
            // empty string rather than null.
            if (ryxxInfo.FP == null)
            {
                ryxxInfo.FP = "";
            }
            #endregion

            //格式封包
            var request = new
            {
                Name = ryxxInfo.Name,//联系人
                PhoneNumber = ryxxInfo.PhoneNumber,//预管手机
                IdNumber = ryxxInfo.IdNumber,//id
                FP = ryxxInfo.FP,//发票
                OrderBillId = orderBillId, //订单号
                CardInfo = cardInfoList,
                ZFInfo = zfInfoList
            };
            // The client is declared outside the try block so the catch can reach it. It stays
            // null if the failure happens before the client is constructed.
            XLFKServiceClient client = null;
            try
            {
                // Serialization sits inside the try block, so its exceptions are reported like
                // service failures. In that case _request is still "" when logged.
                _request = JsonConvert.SerializeObject(request);
                //调用接口
                client = new XLFKServiceClient();
                // Both the argument and the return value are JSON strings. Anonymous-type member
                // names become the keys, so renaming a member changes the payload.
                _resp = client.SaleCard(_request);
                // If the call throws, the catch aborts the client rather than closing it.
                client.Close();

                // A null reply or one that deserializes to null makes this line or the next throw.
                // That exception is caught below and reported as the generic exception message.
                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                // Only "00" counts as success here. The returned sale-card number is the value
                // that BackCard and Activation later require as saleCardNo.
                if (resultInfo.ResultNo == "00")//成功
                {
                    rlt = true;
                    saleCardNo = resultInfo.SaleCardNo;
                }
                else
                {
                    rlt = false;
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("售卡-SaleCard", _request, _resp);
                }
            }
            catch (Exception ex)
            {
                // Abort rather than Close is used after a failure. It releases the channel without
                // the orderly shutdown that a faulted channel cannot complete.
                if (client != null)
                    client.Abort();
                _log.Error("售卡-SaleCard", _request, _resp, ex);
                rlt = false;
                // The exception text is not returned to the caller. rMsg gets a fixed message and
                // the details go only to the Error log.
                rMsg = "售卡接口发生异常";
            }
            return rlt;
        }
        /// <summary>
        /// 退售
        /// </summary>
        /// <param name="newOrderBillId">退单号</param>
        /// <param name="oldOrderBillId">原订单号</param>
        /// <param name="saleCardNo">预售卡单号</param>
        /// <param name="rMsg">返回信息</param>
        private bool BackCard(string newOrderBillId, string oldOrderBillId, string saleCardNo, out string rMsg)
        {
            bool rlt=false;
            string _request = "";
            string _resp = "";
            // Out value first, so each validation return carries only the message.
            rMsg = "";

            #region 检查参数...
            if (string.IsNullOrEmpty(newOrderBillId))
            {
                rMsg = "退单号不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(oldOrderBillId))
            {
                rMsg = "原订单号不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(saleCardNo))
            {
                rMsg = "预售卡单号不能为空";
                return false;
            }
            #endregion
            // Anonymous-type names are sent as JSON keys, so the new-order field goes out under
            // exactly the spelling NewOderBillId. Changing it changes the payload.
            var request = new
            {
                NewOderBillId = newOrderBillId, //新订单单号
                OldOrderBillId = oldOrderBillId, //旧订单单号
                SaleCardNo = saleCardNo//预售卡单号
            };
            XLFKServiceClient client = null;
            try
            {
                //封包
                _request = JsonConvert.SerializeObject(request);
                //调用接口
                client = new XLFKServiceClient();
                _resp = client.BackCard(_request);
                client.Close();

                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                // Both "00" and "05" are accepted as success. In either branch rMsg holds the
                // service's message, so a caller can see a non-empty rMsg together with true.
                if ((resultInfo.ResultNo == "00") || (resultInfo.ResultNo== "05"))//成功
                {
                    rlt = true;
                    rMsg = resultInfo.ResultMessage;
                }
                else
                {
                    rlt = false;
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("退售-BackCard", _request, _resp);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                _log.Error("退售-BackCard", _request, _resp, ex);
                rlt = false;
                rMsg = "退售接口发生异常";
            }
            return rlt;
        }
        /// <summary>
        /// 卡激活
        /// </summary>
        /// <param name="orderBillId">订单号</param>
        /// <param name="saleCardNo">预售卡单号</param>
        /// <param name="rMsg">返回信息</param>
        private bool Activation(string orderBillId, string saleCardNo, out string rMsg)
        {
            bool rlt = false;
            string _request = "";
            string _resp = "";
            rMsg = "";
            #region 检查参数...
            if (string.IsNullOrEmpty(orderBillId))
            {
                rMsg = "订单号不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(saleCardNo))
            {
                rMsg = "预售卡单号不能为空";
                return false;
            }
            #endregion

            var request = new
            {
                OrderBillId = orderBillId, //订单号
                SaleCardNo = saleCardNo //预售卡单号
            };
            XLFKServiceClient client = null;
            try
            {
                //封包
                _request = JsonConvert.SerializeObject(request);
                //调用接口
                client = new XLFKServiceClient();
                _resp = client.Activation(_request);
                client.Close();

                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                // No data comes back on success. The caller learns only the flag, and rMsg stays
                // "".
                if (resultInfo.ResultNo == "00")//成功
                {
                    rlt = true;
                }
                else
                {
                    rlt = false;
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("卡激活-Activation", _request, _resp);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                _log.Error("卡激活-Activation", _request, _resp, ex);
                rlt = false;
                rMsg = "卡激活接口发生异常";
            }
            return rlt;
        }
        /// <summary>
        /// 查询卡余额
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="cardPwd">卡密码</param>
        /// <param name="cardBalance">卡余额</param>
        /// <param name="rMsg">返回信息</param>
        private bool SearchBalance(string cardNo, string cardPwd, out string cardBalance, out string rMsg)
        {
            bool rlt=false;
            string _request = "";
            string _logRequest = "";
            string _resp = "";
            // The balance defaults to "0", so every failure path, validation and exception
            // included, reports zero rather than null.
            cardBalance = "0";
            rMsg = "";
            #region 检查参数...
            if (string.IsNullOrEmpty(cardNo))
            {
                rMsg = "卡号不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(cardPwd))
            {
                rMsg = "支付密码不能为空";
                return false;
            }
            #endregion

            var request = new
            {
                CardNo = cardNo, //卡号
                CardPwd = cardPwd //支付密码
            };
            XLFKServiceClient client = null;
            try
            {
                //封包
                _request = JsonConvert.SerializeObject(request);
                // This masked copy is the only request form that reaches the logs. The real
                // password exists only in _request, which goes to the service.
                _logRequest = JsonConvert.SerializeObject(new { CardNo = cardNo, CardPwd = "******" });
                //调用接口
                client = new XLFKServiceClient();
                _resp = client.SearchBalance(_request);
                client.Close();

                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                if (resultInfo.ResultNo == "00")//成功
                {
                    rlt = true;
                    // An empty balance in a success reply is reported as "0". Otherwise the string
                    // is passed through unparsed.
                    cardBalance = string.IsNullOrEmpty(resultInfo.CardBalance) ? "0" : resultInfo.CardBalance;
                }
                else
                {
                    rlt = false;
                    cardBalance = "0";
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("查询卡余额-SearchBalance", _logRequest, _resp);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                // The masked request is logged here too. If serialization failed, _logRequest is
                // still "".
                _log.Error("查询卡余额-SearchBalance", _logRequest, _resp, ex);
                rlt = false;
                rMsg = "查询卡余额接口发生异常";
            }
            return rlt;
        }
        /// <summary>
        /// 卡消费
        /// </summary>
        /// <param name="orderBillId">订单号</param>
        /// <param name="sktNo">收款台</param>
        /// <param name="payCardList">消费的支付卡号</param>
        /// <param name="payResultCardList">消费结果</param>
        /// <param name="rMsg">返回信息</param>
        private bool Consumption(string orderBillId, string sktNo, List<PayCardInfo> payCardList,
            out List<PayResultCardInfo> payResultCardList, out string rMsg)
        {
            bool rlt=false;
            string _request = "";
            string _logRequest = "";
            string _resp = "";
            rMsg = "";
            // The result list stays null for validation failures, non-success replies and
            // exceptions raised before success is recognized.
            payResultCardList = null;
            #region 条件检查...
            if (string.IsNullOrEmpty(orderBillId))
            {
                rMsg = "订单号不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(sktNo))
            {
                rMsg = "收款台不能为空";
                return false;
            }
            if ((payCardList == null) || (payCardList.Count == 0))
            {
                rMsg = "无支付的卡";
                return false;
            }
            #endregion

            var request = new
            {
                OrderBillId = orderBillId, //订单号
                SktNo = sktNo, //收款台号
                CardInfo = payCardList  //卡信息
            };
            XLFKServiceClient client = null;
            try
            {
                //封包
                _request = JsonConvert.SerializeObject(request);
                // The log copy keeps the order ID, the till number and each card's number and
                // amount, and replaces every password with asterisks.
                _logRequest = JsonConvert.SerializeObject(new
                {
                    OrderBillId = orderBillId,
                    SktNo = sktNo,
                    CardInfo = payCardList.Select(c => c == null ? null : new { CardNo = c.CardNo, CardPwd = "******", ConsumptionJE = c.ConsumptionJE }).ToList()
                });
                //调用接口
                client = new XLFKServiceClient();
                _resp = client.Consumption(_request);
                client.Close();
                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                if (resultInfo.ResultNo == "00")//成功
                {
                    rlt = true;
                    // The list is created before the loop. If a success reply carries no CardInfo
                    // array, Length throws, and the catch returns false with the generic message
                    // while payResultCardList is already an empty list.
                    payResultCardList=new List<PayResultCardInfo>();
                    for (int i = 0; i < resultInfo.CardInfo.Length; i++)
                    {
                        // Entries are the deserialized objects themselves. Their JE getter yields
                        // "0" for blank amounts when the caller reads them or passes them on to
                        // XLCardPayRefund.
                        payResultCardList.Add(resultInfo.CardInfo[i]);
                    }
                }
                else
                {
                    rlt = false;
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("卡消费-Consumption", _logRequest, _resp);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                _log.Error("卡消费-Consumption", _logRequest, _resp, ex);
                rlt = false;
                rMsg = "卡消费接口发生异常";
            }
            return rlt;
        }
        /// <summary>
        /// 交易状态查询
        /// </summary>
        /// <param name="orderBillId">订单号</param>
        /// <param name="OrderAmount">金额</param>
        /// <param name="OrderType">交易类型</param>
        /// <param name="rMsg">返回信息</param>
        private bool SearchXFStatus(string orderBillId,string OrderAmount, string OrderType, out string rMsg)
        {
            bool rlt=false;
            string _request = "";
            string _resp = "";
            rMsg = "";
            #region 检查参数...
            if (string.IsNullOrEmpty(orderBillId))
            {
                rMsg = "订单号不能为空";
                return false;
            }
            // float.TryParse uses the current culture. "12.5" passes and "abc" fails. Only the
            // format is checked: the original string is sent, not the parsed number.
            if (string.IsNullOrEmpty(OrderAmount) || !float.TryParse(OrderAmount, out _))
            {
                rMsg = "金额格式输入不正确";
                return false;
            }
            // Only the two card transaction constants "1" (pay) and "2" (refund) are accepted.
            // XLCardPayCheck and XLCardPayRefundCheck each pass one of them.
            if ((OrderType != card_jytype_Pay) && (OrderType != card_jytype_Refund))
            {
                rMsg = "交易类型未知";
                return false;
            }
            #endregion
            var request = new
            {
                OrderBillId = orderBillId, //订单号
                OrderAmount = OrderAmount, //订单金额
                OrderType=OrderType //订单类型
            };
            XLFKServiceClient client = null;
            try
            {
                //封包
                _request = JsonConvert.SerializeObject(request);
                //调用接口
                client = new XLFKServiceClient();
                _resp = client.SearchXFStatus(_request);
                client.Close();

                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                // A "00" reply yields true. Any other code returns false with the service's
                // message, so a false result does not by itself tell a failed call from an
                // unfinished transaction.
                if (resultInfo.ResultNo == "00")//成功
                {
                    rlt = true;
                }
                else
                {
                    rlt = false;
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("交易状态查询-SearchXFStatus", _request, _resp);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                _log.Error("交易状态查询-SearchXFStatus", _request, _resp, ex);
                rlt = false;
                rMsg = "交易状态查询接口发生异常";
            }
            return rlt;
        }
        /// <summary>
        /// 冲正
        /// </summary>
        private bool Correct(string orderBillId, string sktNo, string OrderAmount, string CzType, out string rMsg)
        {
            bool rlt = false;
            string _request = "";
            string _resp = "";
            rMsg = "";
            #region 检查参数...
            if (string.IsNullOrEmpty(orderBillId))
            {
                rMsg = "订单号不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(sktNo))
            {
                rMsg = "收款台不能为空";
                return false;
            }
            // The same culture-dependent format check as the status query. The amount is forwarded
            // as the caller's original string.
            if (string.IsNullOrEmpty(OrderAmount) || !float.TryParse(OrderAmount, out _))
            {
                rMsg = "金额格式输入不正确";
                return false;
            }
            // The correction type uses the same "1"/"2" constants. XLCardPayCancel passes the pay
            // value and XLCardPayRefundCancel the refund value.
            if ((CzType != card_jytype_Pay) && (CzType != card_jytype_Refund))
            {
                rMsg = "冲正类型未知";
                return false;
            }
            #endregion
            var request = new
            {
                OrderBillId = orderBillId, //订单号
                SktNo = sktNo, //收款台号
                OrderAmount = OrderAmount, //订单金额
                CzType = CzType 
            };
            XLFKServiceClient client = null;
            try
            {
                //封包
                _request = JsonConvert.SerializeObject(request);
                //调用接口
                client = new XLFKServiceClient();
                _resp = client.Correct(_request);
                client.Close();

                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                if (resultInfo.ResultNo == "00")//成功
                {
                    rlt = true;
                }
                else
                {
                    rlt = false;
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("交易冲正-Correct", _request, _resp);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                _log.Error("交易冲正-Correct", _request, _resp, ex);
                rlt = false;
                rMsg = "交易冲正接口发生异常";
            }
            return rlt;
        }
        /// <summary>
        /// 退货
        /// </summary>
        private bool Refund(string newOrderBillId, string oldOrderBillId, string sktNo,
            List<PayResultCardInfo> payResultCardList, out string rMsg)
        {
            bool rlt = false;
            string _request = "";
            string _resp = "";
            rMsg = "";
            #region 检查参数...
            if (string.IsNullOrEmpty(newOrderBillId))
            {
                rMsg = "退货订单号不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(oldOrderBillId))
            {
                rMsg = "原订单号不能为空";
                return false;
            }
            if (string.IsNullOrEmpty(sktNo))
            {
                rMsg = "收款台不能为空";
                return false;
            }
            // At least one card entry is required. The entries themselves, and their amounts, are
            // not checked here.
            if ((payResultCardList == null) || (payResultCardList.Count == 0))
            {
                rMsg = "无接受退货的卡";
                return false;
            }
            #endregion
            // CardInfo serializes each PayResultCardInfo through its getters. A blank JE goes out
            // as "0", and the PCH, LSH and CKH values are sent back exactly as they were received.
            var request = new
            {
                NewOrderBillId = newOrderBillId,//新订单单号
                OldOrderBillId = oldOrderBillId, //原订单单号
                SktNo = sktNo, //收款台
                CardInfo=payResultCardList  //卡支付信息
            };
            XLFKServiceClient client = null;
            try
            {
                //封包
                _request = JsonConvert.SerializeObject(request);
                //调用接口
                client = new XLFKServiceClient();
                _resp = client.Refund(_request);
                client.Close();

                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                if (resultInfo.ResultNo == "00")//成功
                {
                    rlt = true;
                }
                else
                {
                    rlt = false;
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("退货-Refund", _request, _resp);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                _log.Error("退货-Refund", _request, _resp, ex);
                rlt = false;
                rMsg = "退货接口发生异常";
            }
            return rlt;
        }
        /// <summary>
        /// 对账
        /// </summary>
        private bool Reconciliation( DateTime date, out string saleCardCount,
            out string saleCardJE, out string jyCount, out string jyje, out string rMsg)
        {
            bool rlt=false;
            string _request = "";
            string _resp = "";
            // All four totals default to "0", so failure paths never hand back null strings.
            saleCardCount = "0";
            saleCardJE = "0";
            jyCount = "0";
            jyje = "0";
            rMsg = "";

            // The time of day is dropped. Only the year, month and day are sent, formatted
            // four-digit year, two-digit month and two-digit day joined by hyphens. There are no
            // input checks, because a DateTime cannot be null.
            var request = new
            {
                ReconciliationDate = date.ToString("yyyy-MM-dd")//对账时间
            };
            XLFKServiceClient client = null;
            try
            {
                //封包
                _request = JsonConvert.SerializeObject(request);
                //调用接口
                client = new XLFKServiceClient();
                _resp = client.Reconciliation(_request);
                client.Close();
                ResultInfo resultInfo = JsonConvert.DeserializeObject<ResultInfo>(_resp);
                if (resultInfo.ResultNo == "00")//成功
                {
                    rlt = true;
                    // Each total missing or empty in a success reply becomes "0". Present values
                    // are passed through as strings without parsing.
                    saleCardCount = string.IsNullOrEmpty(resultInfo.SaleCardCount) ? "0" : resultInfo.SaleCardCount;
                    saleCardJE = string.IsNullOrEmpty(resultInfo.SaleCardJE) ? "0" : resultInfo.SaleCardJE;
                    jyCount = string.IsNullOrEmpty(resultInfo.JYCount) ? "0" : resultInfo.JYCount;
                    jyje = string.IsNullOrEmpty(resultInfo.JYJE) ? "0" : resultInfo.JYJE;
                }
                else
                {
                    rlt = false;
                    rMsg = resultInfo.ResultMessage;
                    _log.Info("对账-Reconciliation", _request, _resp);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                _log.Error("对账-Reconciliation", _request, _resp, ex);
                rlt = false;
                rMsg = "对账接口发生异常";
            }
            return rlt;
        }
        #endregion

        #region 方法...
        #region 预售卡销售、退售、激活
        /// <summary>
        /// 预售卡订单生成
        /// </summary>
        /// <param name="ryxxInfo">人员信息</param>
        /// <param name="orderBillId">订单号</param>
        /// <param name="orderAmount">总金额</param>
        /// <param name="cardInfoLIist">信息</param>
        /// <param name="saleCardNo">预售卡单号</param>
        /// <param name="rMsg">返回信息</param>
        public  bool XLCardOrderBuild(RyxxInfo ryxxInfo, string orderBillId, string orderAmount,
            List<SaleCardInfo> cardInfoLIist, out string saleCardNo, out string rMsg)
        {
            // The total amount is checked here because SaleCard does not take it directly. This
            // early return must set both out parameters itself.
            if (string.IsNullOrEmpty(orderAmount) || !float.TryParse(orderAmount, out _))
            {
                rMsg = "总金额输入格式不正确";
                saleCardNo = "";
                return false;
            }
            List<SaleZFInfo> zfInfoList = new List<SaleZFInfo>();
            // The whole order total becomes one payment entry with ZFFS order_zftype_YHK ("0").
            // For example, orderAmount "300" is sent as ZFInfo [{ZFFS:"0", ZFJE:"300"}], whatever
            // the card lines add up to.
            zfInfoList.Add(new SaleZFInfo()
            {
                ZFFS = order_zftype_YHK,
                ZFJE = orderAmount
            });
            // Contact, card-list and payment checks happen inside SaleCard. A valid amount can
            // still be rejected there.
            return SaleCard(ryxxInfo, orderBillId, cardInfoLIist, zfInfoList, out saleCardNo, out rMsg);
        }
        /// <summary>
        /// 退售
        /// </summary>
        /// <param name="newOrderBillId">退单号</param>
        /// <param name="oldOrderBillId">原订单号</param>
        /// <param name="saleCardNo">预售卡单号</param>
        /// <param name="rMsg">返回信息</param>
        public  bool XLCardOrderRefund(string newOrderBillId, string oldOrderBillId, string saleCardNo, out string rMsg)
        {
            // A direct pass-through. The reply code "05" also yields true.
            return BackCard(newOrderBillId, oldOrderBillId, saleCardNo, out rMsg);
        }
        /// <summary>
        /// 卡激活
        /// </summary>
        /// <param name="orderBillId">订单号</param>
        /// <param name="saleCardNo">预售卡单号</param>
        /// <param name="rMsg">返回信息</param>
        public  bool XLCardOrderActive(string orderBillId, string saleCardNo, out string rMsg)
        {
            // Needs the sale-card number returned by XLCardOrderBuild, together with the order ID.
            return Activation(orderBillId, saleCardNo, out rMsg);
        }
        /// <summary>
        /// 查询卡余额
        /// </summary>
        /// <param name="cardNo">卡号</param>
        /// <param name="cardPwd">卡密码</param>
        /// <param name="cardBalance">卡余额</param>
        /// <param name="rMsg">返回信息</param>
        public bool XLCardSearchBalance(string cardNo, string cardPwd, out string cardBalance, out string rMsg)
        {
            // Returns the balance as a string, with "0" on any failure.
            return SearchBalance(cardNo, cardPwd, out cardBalance, out rMsg);
        }
        #endregion
        #region 卡支付类
        /// <summary>
        /// 卡消费
        /// </summary>
        /// <param name="orderBillId">订单号</param>
        /// <param name="sktNo">收款台</param>
        /// <param name="payCardList">消费的支付卡号</param>
        /// <param name="payResultCardList">消费结果</param>
        /// <param name="rMsg">返回信息</param>
        public bool XLCardPay(string orderBillId, string sktNo, List<PayCardInfo> payCardList,
            out List<PayResultCardInfo> payResultCardList, out string rMsg)
        {
            // The PayResultCardInfo list returned here has the same type that XLCardPayRefund
            // takes.
            return Consumption(orderBillId, sktNo, payCardList, out payResultCardList, out rMsg);
        }
        /// <summary>
        /// 订单状态查询
        /// </summary>
        public bool XLCardPayCheck(string orderBillId, string OrderAmount, out string rMsg)
        {
            // Fixes the transaction type to pay ("1"). The refund counterpart below differs only
            // in this constant.
            return SearchXFStatus(orderBillId, OrderAmount, card_jytype_Pay, out rMsg);
        }
        /// <summary>
        /// 冲正
        /// </summary>
        public bool XLCardPayCancel(string orderBillId, string sktNo, string OrderAmount, out string rMsg)
        {
            // A correction with type pay ("1"). Validation requires a non-empty till number and an
            // amount that parses as a float.
            return Correct(orderBillId, sktNo, OrderAmount, card_jytype_Pay, out rMsg);
        }
        #endregion
        #region 卡退货...
        /// <summary>
        /// 退货
        /// </summary>
        public bool XLCardPayRefund(string newOrderBillId,string oldOrderBillId,string sktNo,
            List<PayResultCardInfo> payResultCardList,out string rMsg)
        {
            // Takes the same PayResultCardInfo objects that XLCardPay returns, so the card
            // identifiers from the payment reply can be sent back unchanged.
            return Refund(newOrderBillId, oldOrderBillId, sktNo, payResultCardList, out rMsg);
        }
        /// <summary>
        /// 退货状态查询
        /// </summary>
        public bool XLCardPayRefundCheck(string orderBillId, string OrderAmount, out string rMsg)
        {
            // The same status query as XLCardPayCheck, with the type fixed to refund ("2").
            return SearchXFStatus(orderBillId, OrderAmount, card_jytype_Refund, out rMsg);
        }
        /// <summary>
        /// 退货冲正
        /// </summary>
        public bool XLCardPayRefundCancel(string orderBillId, string sktNo, string OrderAmount, out string rMsg)
        {
            // A correction with type refund ("2"). The other checks are the same as for
            // XLCardPayCancel.
            return Correct(orderBillId, sktNo, OrderAmount, card_jytype_Refund, out rMsg);
        }
        #endregion
        /// <summary>
        /// 对账
        /// </summary>
        public bool XLCardDz(DateTime date, out string saleCardCount,
            out string saleCardJE, out string jyCount, out string jyje, out string rMsg)
        {
            // Reconciliation for one calendar day. All four totals come back as strings, with "0"
            // whenever the call fails or a value is blank.
            return Reconciliation(date, out saleCardCount, out saleCardJE, out jyCount, out jyje, out rMsg);
        }
        #endregion
    }
}
