/*
 * Contact details for a prepaid-card sale order. SaleCard refuses the order unless name, phone
 * number and ID number are non-empty, and sends all four values as top-level JSON fields.
 */
namespace BrireTo.BrasaTor.Model
{
    public class RyxxInfo
    {
        /// <summary>
        /// 姓名
        /// </summary>
        private string nameField;

        /// <summary>
        /// 预管手机
        /// </summary>
        private string phoneNumberField;
        /// <summary>
        /// ID
        /// </summary>
        private string IdNumberField;
        /// <summary>
        /// 发票
        /// </summary>
        private string fpField;
        public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        public string PhoneNumber
        {
            get { return phoneNumberField; }
            set { phoneNumberField = value; }
        }

        public string IdNumber
        {
            get { return IdNumberField; }
            set { IdNumberField = value; }
        }

        /// <summary>
        /// Optional. SaleCard replaces a null value with "" on this same object before building the
        /// request.
        /// </summary>
        public string FP
        {
            get { return fpField; }
            set { fpField = value; }
        }
    }
}
