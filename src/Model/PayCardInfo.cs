/*
 * Holds one card's number, payment password and amount for a consumption request. XLCard
 * serializes a list of these as the CardInfo array and logs a copy with the password masked.
 */
namespace BrireTo.BrasaTor.Model
{
    /// <summary>
    /// 卡号
    /// </summary>
    public class PayCardInfo
    {
        /// <summary>
        /// 卡号
        /// </summary>
        private string cardNoField;
        /// <summary>
        /// 支付密码
        /// </summary>
        private string cardPwdField;
        /// <summary>
        /// 消费金额
        /// </summary>
        private string consumptionJEField;

        public string CardNo
        {
            get { return cardNoField; }
            set { cardNoField = value; }
        }

        public string CardPwd
        {
            get { return cardPwdField; }
            set { cardPwdField = value; }
        }

        /// <summary>
        /// The amount stays a string and is forwarded as given, with no parsing or range check.
        /// </summary>
        public string ConsumptionJE
        {
            get { return consumptionJEField; }
            set { consumptionJEField = value; }
        }
    }
}
