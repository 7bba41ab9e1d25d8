/*
 * Checks the argument rules that XLCard applies to its inputs. Each case passes a missing, empty,
 * null or malformed value and expects false plus a fixed refusal text in rMsg, and where one is
 * set, the value left in the out parameter. The class starts no service host of its own, and it
 * reuses order ids such as B1 and P1 freely from case to case.
 */
using BrireTo.BrasaTor.Model;
using System.Collections.Generic;
using Xunit;

namespace BrireTo.BrasaTor.Tests
{
    /// <summary>
    /// The input checks that stop a call before the service is reached.
    /// </summary>
    public class XLCardInputTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// XLCard.
        /// </summary>
        private readonly XLCard _card = new XLCard();

        /// <summary>
        /// Gives one well-formed card line, so that in tests about other arguments the card list is
        /// not what causes the refusal.
        /// </summary>
        private static List<SaleCardInfo> OneCard()
        {
            return new List<SaleCardInfo> { new SaleCardInfo { CardType = "1", JE = "100", CardCount = "1" } };
        }

        [Fact]
        public void OrderBuildRefusesIncompleteContact()
        {
            string saleCardNo, rMsg;
            // Name and id number are set and only the phone is missing, yet the refusal text is
            // the same one that a null contact gets below.
            RyxxInfo noPhone = new RyxxInfo { Name = "张三", IdNumber = "110101199001011234" };
            Assert.False(_card.XLCardOrderBuild(noPhone, "B1", "100", OneCard(), out saleCardNo, out rMsg));
            Assert.Equal("联系人信息不完整", rMsg);
            Assert.False(_card.XLCardOrderBuild(null, "B1", "100", OneCard(), out saleCardNo, out rMsg));
            Assert.Equal("联系人信息不完整", rMsg);
        }

        [Fact]
        public void BadAmountsAreRefused()
        {
            string saleCardNo, rMsg;
            RyxxInfo ryxx = new RyxxInfo { Name = "张三", PhoneNumber = "13800000000", IdNumber = "110101199001011234" };
            // The total is not a number. The test also expects saleCardNo to come back as an empty
            // string rather than null.
            Assert.False(_card.XLCardOrderBuild(ryxx, "B1", "一百", OneCard(), out saleCardNo, out rMsg));
            Assert.Equal("总金额输入格式不正确", rMsg);
            Assert.Equal("", saleCardNo);
            // An empty amount and a non-numeric amount ("abc") both give the same amount-format
            // refusal.
            Assert.False(_card.XLCardPayCheck("P1", "", out rMsg));
            Assert.Equal("金额格式输入不正确", rMsg);
            Assert.False(_card.XLCardPayRefundCancel("R1", "01", "abc", out rMsg));
            Assert.Equal("金额格式输入不正确", rMsg);
        }

        [Fact]
        public void EmptyCardListsAreRefused()
        {
            string saleCardNo, rMsg;
            List<PayResultCardInfo> payResultCardList;
            RyxxInfo ryxx = new RyxxInfo { Name = "张三", PhoneNumber = "13800000000", IdNumber = "110101199001011234" };
            // An empty but non-null sale list is refused, and so is a null pay list below, which
            // leaves payResultCardList null.
            Assert.False(_card.XLCardOrderBuild(ryxx, "B1", "100", new List<SaleCardInfo>(), out saleCardNo, out rMsg));
            Assert.Equal("cardInfoLIist 不能为空", rMsg);
            Assert.False(_card.XLCardPay("P1", "01", null, out payResultCardList, out rMsg));
            Assert.Equal("无支付的卡", rMsg);
            Assert.Null(payResultCardList);
            Assert.False(_card.XLCardPayRefund("R1", "P1", "01", new List<PayResultCardInfo>(), out rMsg));
            Assert.Equal("无接受退货的卡", rMsg);
        }

        [Fact]
        public void MissingNumbersAreRefused()
        {
            string cardBalance, rMsg;
            // An empty original order id, a null sale number and an empty password are each
            // refused. On the balance refusal, cardBalance is set to "0".
            Assert.False(_card.XLCardOrderRefund("T1", "", "S1", out rMsg));
            Assert.Equal("原订单号不能为空", rMsg);
            Assert.False(_card.XLCardOrderActive("B1", null, out rMsg));
            Assert.Equal("预售卡单号不能为空", rMsg);
            Assert.False(_card.XLCardSearchBalance("8800000001", "", out cardBalance, out rMsg));
            Assert.Equal("支付密码不能为空", rMsg);
            Assert.Equal("0", cardBalance);
            // An empty second argument is refused; the other calls fill it with "01".
            Assert.False(_card.XLCardPayCancel("P1", "", "10", out rMsg));
            Assert.Equal("收款台不能为空", rMsg);
        }
    }
}
