/*
 * One response shape is deserialized from every service call in XLCard, and each operation reads
 * only the members it needs. ResultNo decides success and ResultMessage carries the failure text.
 * SearchBalance and Reconciliation pass their numeric strings out with blanks replaced by "0". A
 * member that is missing from the reply JSON stays null.
 */
namespace BrireTo.BrasaTor.Model
{
    public class ResultInfo
    {
        /// <summary>
        /// Compared as a string. "00" means success, BackCard also accepts "05", and any other
        /// value, null included, is a failure.
        /// </summary>
        private string resultNoField;
        /// <summary>
        /// 售卡代码
        /// </summary>
        private string saleCardNoField;

        /// <summary>
        /// 结果信息
        /// </summary>
        private string resultMessageField;

        /// <summary>
        /// 卡余额
        /// </summary>
        private string cardBalanceField;

        /// <summary>
        /// 预售卡销售笔数
        /// </summary>
        private string saleCardCountField;

        /// <summary>
        /// 预售卡销售金额
        /// </summary>
        private string saleCardJEField;
        /// <summary>
        /// 消费笔数
        /// </summary>
        private string jyCountField;

        /// <summary>
        /// 消费金额
        /// </summary>
        private string jyjeField;

        /// <summary>
        /// A public field rather than a property. Json.NET fills public fields too, so a response's
        /// CardInfo array lands here; only the consumption path reads it.
        /// </summary>
        public  PayResultCardInfo[] CardInfo;
        public string ResultNo
        {
            get { return resultNoField; }
            set { resultNoField = value; }
        }

        public string SaleCardNo
        {
            get { return saleCardNoField; }
            set { saleCardNoField = value; }
        }

        public string ResultMessage
        {
            get { return resultMessageField; }
            set { resultMessageField = value; }
        }

        public string CardBalance
        {
            get { return cardBalanceField; }
            set { cardBalanceField = value; }
        }

        public string SaleCardCount
        {
            get { return saleCardCountField; }
            set { saleCardCountField = value; }
        }

        public string SaleCardJE
        {
            get { return saleCardJEField; }
            set { saleCardJEField = value; }
        }

        public string JYCount
        {
            get { return jyCountField; }
            set { jyCountField = value; }
        }

        public string JYJE
        {
            get { return jyjeField; }
            set { jyjeField = value; }
        }
    }
}
