/*
 * Holds one card's result from a consumption response: card number, amount and three identifiers
 * returned by the service. XLCard deserializes these from ResultInfo.CardInfo and can serialize
 * them again as the CardInfo of a refund request.
 */
namespace BrireTo.BrasaTor.Model
{
    public class PayResultCardInfo
    {
        private string cardNoField;

        private string pchField;
        private string lshField;
        private string ckhField;
    
        /// <summary>
        /// 使用余额
        /// </summary>
        private string jeField;


        public string CardNo
        {
            get { return cardNoField; }
            set { cardNoField = value; }
        }
        public string JE
        {
            get 
            {
                // A null or empty amount reads as "0". Json.NET serializes through this getter, so
                // a card stored with JE "" goes out in a refund request as "0".
                return ((jeField == null) || (jeField == "")) ? "0" : jeField;
            }
            set 
            { 
                jeField = value;
            }
        }
        public string PCH
        {
            get { return pchField; }
            set { pchField = value; }
        }
        public string LSH
        {
            get { return lshField; }
            set { lshField = value; }
        }
        public string CKH
        {
            get { return ckhField; }
            set { ckhField = value; }
        }
    }
}
