namespace BrireTo.BrasaTor.Model
{
    /// <summary>
    /// These values are not used to build requests; XLCard sets SaleZFInfo.ZFFS from a string
    /// constant instead.
    /// </summary>
    public enum SaleZFType
    {
        /// <summary>
        /// 现金
        /// </summary>
        ByCash = 1,
        /// <summary>
        /// 银行卡
        /// </summary>
        ByBankCard = 2,
        /// <summary>
        /// 支票(现金入账)
        /// </summary>
        ByCheck = 3
    }

    /// <summary>
    /// One payment entry of a card sale; the amount is kept as a string and sent without
    /// conversion.
    /// </summary>
    public class SaleZFInfo
    {
        /// <summary>
        /// 支付方式
        /// 1 现金
        /// 2 银行卡
        /// 3 支票（现金入账）
       ///默认 ‘0’
        /// </summary>
        private string ZFFSField;
        /// <summary>
        /// 支付金额
        /// </summary>
        private string ZFJEField;
        public string ZFFS
        {
            get { return ZFFSField; }
            set { ZFFSField = value; }
        }

        public string ZFJE
        {
            get { return ZFJEField; }
            set { ZFJEField = value; }
        }
    }
}
