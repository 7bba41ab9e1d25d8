// Stand-in for the card service, which can't be had here: it answers the JSON requests that XLCard
// builds in the shape of the library's ResultInfo, keeping its cards, sales and payments in memory.
using BrireTo.BrasaTor.Model;
using BrireTo.BrasaTor.XLCardWCFService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace BrireTo.BrasaTor.XLFKService
{
    /// <summary>
    /// 预售卡服务替身
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class XLFKService : IXLFKService
    {
        #region 内部类型...
        private class Card
        {
            public string Pwd;
            public decimal Balance;
        }

        private class Sale
        {
            public string OrderBillId;
            public DateTime Day;
            public decimal Amount;
            public bool Back;
            public bool Active;
        }

        /// <summary>
        /// 一笔交易中一张卡的金额；退货行的 Paid 指向所退的消费行
        /// </summary>
        private class Line
        {
            public PayResultCardInfo Info;
            public decimal JE;
            public decimal Refunded;
            public Line Paid;
        }

        private class Trade
        {
            public string Type;
            public DateTime Day;
            public decimal Amount;
            public bool Reversed;
            public List<Line> Lines = new List<Line>();
        }
        #endregion

        #region 属性...
        private const string trade_Pay = "1";
        private const string trade_Refund = "2";
        private Dictionary<string, Card> _cards = new Dictionary<string, Card>();
        private Dictionary<string, Sale> _sales = new Dictionary<string, Sale>();
        private Dictionary<string, Trade> _trades = new Dictionary<string, Trade>();
        private int _seq = 0;
        #endregion

        /// <summary>
        /// 构造函数，每行一张卡：卡号,密码,余额
        /// </summary>
        public XLFKService(string cardsFile)
        {
            foreach (string line in File.ReadAllLines(cardsFile))
            {
                string[] f = line.Split(',');
                if (f.Length == 3)
                {
                    _cards[f[0].Trim()] = new Card { Pwd = f[1].Trim(), Balance = decimal.Parse(f[2].Trim(), CultureInfo.InvariantCulture) };
                }
            }
        }

        #region 内部方法...
        private static string Reply(string resultNo, string message)
        {
            return JsonConvert.SerializeObject(new ResultInfo { ResultNo = resultNo, ResultMessage = message });
        }

        private static string Refuse(string message)
        {
            return Reply("01", message);
        }

        private static bool TryAmount(string text, out decimal amount)
        {
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
        }

        private static string Text(decimal amount)
        {
            return amount.ToString(CultureInfo.InvariantCulture);
        }

        private string NextNo(string prefix)
        {
            return prefix + (++_seq).ToString("D8");
        }

        private Sale FindSale(string saleCardNo, string orderBillId)
        {
            Sale sale;
            return (_sales.TryGetValue(saleCardNo ?? "", out sale) && (sale.OrderBillId == orderBillId)) ? sale : null;
        }

        private Card FindCard(string cardNo, string cardPwd)
        {
            Card card;
            return (_cards.TryGetValue(cardNo ?? "", out card) && (card.Pwd == cardPwd)) ? card : null;
        }

        /// <summary>
        /// 查找未冲正、金额相符的消费或退货
        /// </summary>
        private Trade FindTrade(JObject p, string type, out string why)
        {
            Trade trade;
            decimal amount;
            why = "";
            if (!_trades.TryGetValue((string)p["OrderBillId"] ?? "", out trade) || (trade.Type != type))
                why = "交易不存在";
            else if (trade.Reversed)
                why = "交易已冲正";
            else if (!TryAmount((string)p["OrderAmount"], out amount) || (amount != trade.Amount))
                why = "交易金额不符";
            return (why == "") ? trade : null;
        }
        #endregion

        #region 服务方法...
        public string SaleCard(string parameter)
        {
            JObject p = JObject.Parse(parameter);
            string orderBillId = (string)p["OrderBillId"];
            JArray cardInfo = p["CardInfo"] as JArray;
            if (new[] { "Name", "PhoneNumber", "IdNumber", "OrderBillId" }.Any(f => string.IsNullOrEmpty((string)p[f])) ||
                (cardInfo == null) || (cardInfo.Count == 0))
                return Refuse("联系人信息、订单号和卡信息不能为空");
            if (_sales.Values.Any(s => s.OrderBillId == orderBillId))
                return Refuse("订单号已存在");
            decimal amount = 0, je;
            foreach (SaleZFInfo zf in p["ZFInfo"]?.ToObject<List<SaleZFInfo>>() ?? new List<SaleZFInfo>())
            {
                if ((zf == null) || !TryAmount(zf.ZFJE, out je))
                    return Refuse("支付金额格式不正确");
                amount += je;
            }
            string saleCardNo = NextNo("S");
            _sales.Add(saleCardNo, new Sale { OrderBillId = orderBillId, Day = DateTime.Today, Amount = amount });
            return JsonConvert.SerializeObject(new ResultInfo { ResultNo = "00", ResultMessage = "售卡成功", SaleCardNo = saleCardNo });
        }

        public string BackCard(string parameter)
        {
            JObject p = JObject.Parse(parameter);
            Sale sale = FindSale((string)p["SaleCardNo"], (string)p["OldOrderBillId"]);
            if (sale == null)
                return Refuse("售卡单不存在");
            if (sale.Back)
                return Reply("05", "该售卡单已退售");
            sale.Back = true;
            return Reply("00", "退售成功");
        }

        public string Activation(string parameter)
        {
            JObject p = JObject.Parse(parameter);
            Sale sale = FindSale((string)p["SaleCardNo"], (string)p["OrderBillId"]);
            if ((sale == null) || sale.Back)
                return Refuse("售卡单不存在或已退售");
            sale.Active = true;
            return Reply("00", "激活成功");
        }

        public string SearchBalance(string parameter)
        {
            JObject p = JObject.Parse(parameter);
            Card card = FindCard((string)p["CardNo"], (string)p["CardPwd"]);
            if (card == null)
                return Refuse("卡号不存在或密码错误");
            return JsonConvert.SerializeObject(new ResultInfo { ResultNo = "00", ResultMessage = "查询成功", CardBalance = Text(card.Balance) });
        }

        public string Consumption(string parameter)
        {
            JObject p = JObject.Parse(parameter);
            string orderBillId = (string)p["OrderBillId"];
            List<PayCardInfo> payCards = p["CardInfo"]?.ToObject<List<PayCardInfo>>();
            if (string.IsNullOrEmpty(orderBillId) || _trades.ContainsKey(orderBillId))
                return Refuse("订单号为空或已存在");
            if ((payCards == null) || (payCards.Count == 0))
                return Refuse("无支付的卡");
            Trade trade = new Trade { Type = trade_Pay, Day = DateTime.Today };
            string pch = NextNo("P");
            foreach (PayCardInfo c in payCards)
            {
                decimal je;
                if ((c == null) || (FindCard(c.CardNo, c.CardPwd) == null))
                    return Refuse("卡号不存在或密码错误");
                if (!TryAmount(c.ConsumptionJE, out je) || (je <= 0))
                    return Refuse("消费金额不正确");
                trade.Lines.Add(new Line { JE = je, Info = new PayResultCardInfo { CardNo = c.CardNo, JE = Text(je), PCH = pch, LSH = NextNo("L"), CKH = NextNo("C") } });
            }
            if (trade.Lines.GroupBy(l => l.Info.CardNo).Any(g => _cards[g.Key].Balance < g.Sum(l => l.JE)))
                return Refuse("卡余额不足");
            foreach (Line line in trade.Lines)
                _cards[line.Info.CardNo].Balance -= line.JE;
            trade.Amount = trade.Lines.Sum(l => l.JE);
            _trades.Add(orderBillId, trade);
            return JsonConvert.SerializeObject(new ResultInfo { ResultNo = "00", ResultMessage = "消费成功", CardInfo = trade.Lines.Select(l => l.Info).ToArray() });
        }

        public string SearchXFStatus(string parameter)
        {
            string why;
            JObject p = JObject.Parse(parameter);
            return (FindTrade(p, (string)p["OrderType"], out why) == null) ? Refuse(why) : Reply("00", "交易成功");
        }

        public string Correct(string parameter)
        {
            string why;
            JObject p = JObject.Parse(parameter);
            Trade trade = FindTrade(p, (string)p["CzType"], out why);
            if (trade == null)
                return Refuse(why);
            foreach (Line line in trade.Lines)
            {
                if (line.Paid == null)
                {
                    // 消费冲正：未退货的部分回到卡上
                    _cards[line.Info.CardNo].Balance += line.JE - line.Refunded;
                }
                else
                {
                    // 退货冲正：退回的金额重新扣除
                    _cards[line.Paid.Info.CardNo].Balance -= line.JE;
                    line.Paid.Refunded -= line.JE;
                }
            }
            trade.Reversed = true;
            return Reply("00", "冲正成功");
        }

        public string Refund(string parameter)
        {
            Trade paid;
            JObject p = JObject.Parse(parameter);
            string newOrderBillId = (string)p["NewOrderBillId"];
            List<PayResultCardInfo> backCards = p["CardInfo"]?.ToObject<List<PayResultCardInfo>>();
            if (!_trades.TryGetValue((string)p["OldOrderBillId"] ?? "", out paid) || (paid.Type != trade_Pay) || paid.Reversed)
                return Refuse("原消费交易不存在或已冲正");
            if (string.IsNullOrEmpty(newOrderBillId) || _trades.ContainsKey(newOrderBillId))
                return Refuse("退货订单号为空或已存在");
            if ((backCards == null) || (backCards.Count == 0))
                return Refuse("无接受退货的卡");
            Trade refund = new Trade { Type = trade_Refund, Day = DateTime.Today };
            foreach (PayResultCardInfo b in backCards)
            {
                decimal je;
                Line line = (b == null) ? null : paid.Lines.FirstOrDefault(l => (l.Info.CardNo == b.CardNo) && (l.Info.LSH == b.LSH));
                if (line == null)
                    return Refuse("退货卡不属于原消费交易");
                decimal left = line.JE - line.Refunded - refund.Lines.Where(r => r.Paid == line).Sum(r => r.JE);
                if (!TryAmount(b.JE, out je) || (je <= 0) || (je > left))
                    return Refuse("退货金额超出可退金额");
                refund.Lines.Add(new Line { JE = je, Paid = line });
            }
            foreach (Line line in refund.Lines)
            {
                line.Paid.Refunded += line.JE;
                _cards[line.Paid.Info.CardNo].Balance += line.JE;
            }
            refund.Amount = refund.Lines.Sum(l => l.JE);
            _trades.Add(newOrderBillId, refund);
            return Reply("00", "退货成功");
        }

        public string Reconciliation(string parameter)
        {
            DateTime day;
            JObject p = JObject.Parse(parameter);
            if (!DateTime.TryParseExact((string)p["ReconciliationDate"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
                return Refuse("对账日期格式不正确");
            List<Sale> sales = _sales.Values.Where(s => (s.Day == day) && !s.Back).ToList();
            List<Trade> pays = _trades.Values.Where(t => (t.Type == trade_Pay) && (t.Day == day) && !t.Reversed).ToList();
            return JsonConvert.SerializeObject(new ResultInfo
            {
                ResultNo = "00",
                ResultMessage = "对账成功",
                SaleCardCount = sales.Count.ToString(),
                SaleCardJE = Text(sales.Sum(s => s.Amount)),
                JYCount = pays.Count.ToString(),
                JYJE = Text(pays.Sum(t => t.Amount))
            });
        }
        #endregion
    }
}
