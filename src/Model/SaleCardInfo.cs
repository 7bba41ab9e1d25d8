/*
 * One line of a card sale order: card type, amount and card count. It is serialized unchanged as
 * an element of the sale request's CardInfo array.
 */
namespace BrireTo.BrasaTor.Model
{
    public class SaleCardInfo
    {
        /// <summary>
        /// 卡类型
        /// </summary>
        private string cardTypeField;
        /// <summary>
        /// 金额
        /// </summary>
        private string jeField;
        /// <summary>
        /// 基础卡数量
        /// </summary>
        private string cardCountField;
        public string CardType
        {
            get { return cardTypeField; }
            set { cardTypeField = value; }
        }

        /// <summary>
        /// The amount and count are strings sent as given. Nothing compares them with the order
        /// total passed to XLCardOrderBuild.
        /// </summary>
        public string JE
        {
            get { return jeField; }
            set { jeField = value; }
        }

        public string CardCount
        {
            get { return cardCountField; }
            set { cardCountField = value; }
        }
    }
}
