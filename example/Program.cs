// The library's example: runs the eleven calls of XLCard in order against the card service named in
// App.config (the stand-in in stubs/XLFKService), on card 8800000001 of its cards.txt.
using BrireTo.BrasaTor;
using BrireTo.BrasaTor.Model;
using System;
using System.Collections.Generic;

namespace XLCardExample
{
    public static class Program
    {
        /// <summary>
        /// Card number and password used for the payment and the balance reads.
        /// </summary>
        private const string cardNo = "8800000001";
        private const string cardPwd = "111111";
        private static XLCard _card = new XLCard();

        /// <summary>
        /// Prints one line per call: its name, the returned bool, any out values and the message.
        /// </summary>
        private static void Show(string call, bool rlt, string rMsg, string outValues)
        {
            Console.WriteLine(call + ": " + rlt + " " + outValues + " rMsg=" + rMsg);
        }

        /// <summary>
        /// Called after each step that moves money, so the effect on the card's balance shows right
        /// after that step.
        /// </summary>
        private static void Balance()
        {
            string cardBalance, rMsg;
            bool rlt = _card.XLCardSearchBalance(cardNo, cardPwd, out cardBalance, out rMsg);
            Show("XLCardSearchBalance", rlt, rMsg, "cardBalance=" + cardBalance);
        }

        public static void Main()
        {
            string stamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            string saleCardNo, rMsg, saleCardCount, saleCardJE, jyCount, jyje;
            List<PayResultCardInfo> payResultCardList;
            RyxxInfo ryxx = new RyxxInfo { Name = "张三", PhoneNumber = "13800000000", IdNumber = "110101199001011234" };
            List<SaleCardInfo> saleCards = new List<SaleCardInfo> { new SaleCardInfo { CardType = "1", JE = "100", CardCount = "2" } };

            Show("XLCardOrderBuild", _card.XLCardOrderBuild(ryxx, "B" + stamp, "200", saleCards, out saleCardNo, out rMsg), rMsg, "saleCardNo=" + saleCardNo);
            // Activation needs the sale number that XLCardOrderBuild just returned, together with
            // the same order id.
            Show("XLCardOrderActive", _card.XLCardOrderActive("B" + stamp, saleCardNo, out rMsg), rMsg, "");
            Balance();

            List<PayCardInfo> payCards = new List<PayCardInfo> { new PayCardInfo { CardNo = cardNo, CardPwd = cardPwd, ConsumptionJE = "30.50" } };
            Show("XLCardPay", _card.XLCardPay("P" + stamp, "01", payCards, out payResultCardList, out rMsg), rMsg,
                (payResultCardList == null) ? "" : "JE=" + payResultCardList[0].JE + " LSH=" + payResultCardList[0].LSH);
            Balance();
            Show("XLCardPayCheck", _card.XLCardPayCheck("P" + stamp, "30.50", out rMsg), rMsg, "");

            // Asks for 10 of the 30.50 back by rewriting the amount on the returned line. The
            // line's LSH still names the original payment line.
            payResultCardList[0].JE = "10";
            Show("XLCardPayRefund", _card.XLCardPayRefund("R" + stamp, "P" + stamp, "01", payResultCardList, out rMsg), rMsg, "");
            Balance();
            Show("XLCardPayRefundCheck", _card.XLCardPayRefundCheck("R" + stamp, "10", out rMsg), rMsg, "");
            Show("XLCardPayRefundCancel", _card.XLCardPayRefundCancel("R" + stamp, "01", "10", out rMsg), rMsg, "");
            Balance();

            Show("XLCardDz", _card.XLCardDz(DateTime.Now, out saleCardCount, out saleCardJE, out jyCount, out jyje, out rMsg), rMsg,
                "saleCardCount=" + saleCardCount + " saleCardJE=" + saleCardJE + " jyCount=" + jyCount + " jyje=" + jyje);
            Show("XLCardPayCancel", _card.XLCardPayCancel("P" + stamp, "01", "30.50", out rMsg), rMsg, "");
            Balance();
            // Takes the sale back, naming it by its order id and its sale number.
            Show("XLCardOrderRefund", _card.XLCardOrderRefund("T" + stamp, "B" + stamp, saleCardNo, out rMsg), rMsg, "");
        }
    }
}
