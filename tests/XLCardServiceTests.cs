using BrireTo.BrasaTor.Model;
using BrireTo.BrasaTor.XLFKService;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using Xunit;

namespace BrireTo.BrasaTor.Tests
{
    /// <summary>
    /// Hosts the card service stand-in at the endpoint that App.config gives the client.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        private readonly ServiceHost _host;

        /// <summary>
        /// Through IClassFixture, xUnit creates this once before the first test of
        /// XLCardServiceTests and disposes it after the last one.
        /// </summary>
        public ServiceFixture()
        {
            ClientSection client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            _host = Program.Start(client.Endpoints[0].Address.ToString());
        }

        public void Dispose()
        {
            _host.Close();
        }
    }

    /// <summary>
    /// Each job of XLCard through the service, then the rules the jobs rest on.
    /// </summary>
    public class XLCardServiceTests : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// This card takes every debit and credit in the money tests. The fixed-balance test uses
        /// 8800000002 instead, which no test here pays with, so its balance does not move.
        /// </summary>
        private const string payCardNo = "8800000003";
        private const string payCardPwd = "333333";
        private readonly XLCard _card = new XLCard();
        private string rMsg;

        private static string NewId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Parses with the invariant culture, so "12.50" reads the same whatever the machine's
        /// culture is.
        /// </summary>
        private static decimal Number(string text)
        {
            return decimal.Parse(text, CultureInfo.InvariantCulture);
        }

        private decimal Balance()
        {
            string cardBalance;
            // C# evaluates arguments left to right, so the call sets rMsg before rMsg is read as
            // the assertion message. A failure therefore shows this call's reason.
            Assert.True(_card.XLCardSearchBalance(payCardNo, payCardPwd, out cardBalance, out rMsg), rMsg);
            return Number(cardBalance);
        }

        private string Sell(string orderBillId, string orderAmount)
        {
            string saleCardNo;
            RyxxInfo ryxx = new RyxxInfo { Name = "张三", PhoneNumber = "13800000000", IdNumber = "110101199001011234" };
            // The single card line carries the whole order total as its amount.
            List<SaleCardInfo> cards = new List<SaleCardInfo> { new SaleCardInfo { CardType = "1", JE = orderAmount, CardCount = "1" } };
            Assert.True(_card.XLCardOrderBuild(ryxx, orderBillId, orderAmount, cards, out saleCardNo, out rMsg), rMsg);
            return saleCardNo;
        }

        private List<PayResultCardInfo> Pay(string orderBillId, string je)
        {
            List<PayResultCardInfo> payResultCardList;
            List<PayCardInfo> payCards = new List<PayCardInfo> { new PayCardInfo { CardNo = payCardNo, CardPwd = payCardPwd, ConsumptionJE = je } };
            Assert.True(_card.XLCardPay(orderBillId, "01", payCards, out payResultCardList, out rMsg), rMsg);
            return payResultCardList;
        }

        /// <summary>
        /// Pays 20 and refunds 5 of it.
        /// </summary>
        private string PayAndRefundFive()
        {
            string payId = NewId("P"), refundId = NewId("R");
            List<PayResultCardInfo> paid = Pay(payId, "20");
            paid[0].JE = "5";
            Assert.True(_card.XLCardPayRefund(refundId, payId, "01", paid, out rMsg), rMsg);
            return refundId;
        }

        [Fact]
        public void XLCardOrderBuildGetsSaleCardNo()
        {
            Assert.NotEqual(Sell(NewId("B"), "100"), Sell(NewId("B"), "100"));
            // rMsg here is the message left by the second successful sale.
            Assert.Equal("", rMsg);
        }

        [Fact]
        public void XLCardOrderActiveActivatesSale()
        {
            string orderBillId = NewId("B");
            string saleCardNo = Sell(orderBillId, "100");
            Assert.True(_card.XLCardOrderActive(orderBillId, saleCardNo, out rMsg), rMsg);
        }

        [Fact]
        public void XLCardOrderRefundTakesSaleBackAndPassesServiceMessage()
        {
            string orderBillId = NewId("B");
            string saleCardNo = Sell(orderBillId, "100");
            Assert.True(_card.XLCardOrderRefund(NewId("T"), orderBillId, saleCardNo, out rMsg));
            Assert.Equal("退售成功", rMsg);
            // The service answers "05" for a sale already taken back, which counts as success.
            Assert.True(_card.XLCardOrderRefund(NewId("T"), orderBillId, saleCardNo, out rMsg));
            Assert.Equal("该售卡单已退售", rMsg);
        }

        [Fact]
        public void XLCardSearchBalanceReadsCardBalance()
        {
            string cardBalance;
            Assert.True(_card.XLCardSearchBalance("8800000002", "222222", out cardBalance, out rMsg), rMsg);
            Assert.Equal("300.00", cardBalance);
        }

        [Fact]
        public void XLCardPayDebitsCard()
        {
            decimal before = Balance();
            List<PayResultCardInfo> paid = Pay(NewId("P"), "12.50");
            Assert.Single(paid);
            Assert.Equal(payCardNo, paid[0].CardNo);
            Assert.Equal("12.50", paid[0].JE);
            Assert.False(string.IsNullOrEmpty(paid[0].LSH));
            Assert.Equal(before - 12.50m, Balance());
        }

        [Fact]
        public void XLCardPayCheckFindsPayment()
        {
            string orderBillId = NewId("P");
            Pay(orderBillId, "5");
            Assert.True(_card.XLCardPayCheck(orderBillId, "5.00", out rMsg), rMsg);
        }

        [Fact]
        public void XLCardPayCancelGivesAmountBack()
        {
            string orderBillId = NewId("P");
            decimal before = Balance();
            Pay(orderBillId, "7");
            Assert.True(_card.XLCardPayCancel(orderBillId, "01", "7", out rMsg), rMsg);
            Assert.Equal(before, Balance());
        }

        [Fact]
        public void XLCardPayRefundCreditsCard()
        {
            decimal before = Balance();
            PayAndRefundFive();
            // The payment debits 20 and the refund credits 5, so the balance ends 15 below where
            // it started.
            Assert.Equal(before - 15, Balance());
        }

        [Fact]
        public void XLCardPayRefundCheckFindsRefund()
        {
            Assert.True(_card.XLCardPayRefundCheck(PayAndRefundFive(), "5", out rMsg), rMsg);
        }

        [Fact]
        public void XLCardPayRefundCancelTakesRefundAgain()
        {
            decimal before = Balance();
            string refundId = PayAndRefundFive();
            Assert.True(_card.XLCardPayRefundCancel(refundId, "01", "5", out rMsg), rMsg);
            // Reversing the refund debits its 5 again: −20 + 5 − 5 = −20 against the starting
            // balance.
            Assert.Equal(before - 20, Balance());
        }

        [Fact]
        public void XLCardDzCountsTodaysSalesAndPayments()
        {
            string saleCardCount, saleCardJE, jyCount, jyje, count2, je2, jyCount2, jyje2;
            // Reads today's totals first because earlier tests add sales and payments to them.
            // xUnit runs the tests of one class one at a time, so only the sale and payment below
            // change the totals between the two readings.
            Assert.True(_card.XLCardDz(DateTime.Now, out saleCardCount, out saleCardJE, out jyCount, out jyje, out rMsg), rMsg);
            Sell(NewId("B"), "200");
            Pay(NewId("P"), "10");
            Assert.True(_card.XLCardDz(DateTime.Now, out count2, out je2, out jyCount2, out jyje2, out rMsg), rMsg);
            Assert.Equal(Number(saleCardCount) + 1, Number(count2));
            Assert.Equal(Number(saleCardJE) + 200, Number(je2));
            Assert.Equal(Number(jyCount) + 1, Number(jyCount2));
            Assert.Equal(Number(jyje) + 10, Number(jyje2));
        }

        [Fact]
        public void RefusedCallsReturnServiceMessageAndLogPasswordMasked()
        {
            string cardBalance;
            List<PayResultCardInfo> payResultCardList;
            // The path follows the LogWriter naming: a Log folder beside the program, with the
            // writer name BrasaTor and today's date.
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "BrasaTor_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            // Remembers how long the file already is, or 0 if it does not exist, so that only
            // entries written by this test are searched.
            int logged = File.Exists(logFile) ? File.ReadAllText(logFile).Length : 0;

            Assert.False(_card.XLCardSearchBalance("8800000002", "999999", out cardBalance, out rMsg));
            Assert.Equal("卡号不存在或密码错误", rMsg);
            List<PayCardInfo> payCards = new List<PayCardInfo> { new PayCardInfo { CardNo = "8800000004", CardPwd = "444444", ConsumptionJE = "80" } };
            Assert.False(_card.XLCardPay(NewId("P"), "01", payCards, out payResultCardList, out rMsg));
            Assert.Equal("卡余额不足", rMsg);
            Assert.Null(payResultCardList);

            string entries = File.ReadAllText(logFile).Substring(logged);
            Assert.Contains("[INFO] 查询卡余额-SearchBalance", entries);
            Assert.Contains("[INFO] 卡消费-Consumption", entries);
            // The logged request JSON must show the password as six asterisks, and neither
            // password may appear anywhere in the new entries.
            Assert.Contains("\"CardPwd\":\"******\"", entries);
            Assert.DoesNotContain("999999", entries);
            Assert.DoesNotContain("444444", entries);
        }
    }
}
