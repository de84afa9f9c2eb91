/*
 * Carries a customer's name, mobile phone number and a note text as three plain settable strings.
 */
namespace CalroVel.Domain.GoldTrade
{
    /// <summary>
    /// 用户信息类
    /// </summary>
    public class User
    {
        /// <summary>
        /// No field has an initialiser, so each getter returns null until its setter has been
        /// called.
        /// </summary>
        string userName;// 客户姓名
        string mobilePhone;     // 手机号
        string tipNote;  // 交易记录的备注 

        /// <summary>
        /// 客户姓名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public string MobilePhone
        {
            get { return mobilePhone; }
            set { mobilePhone = value; }
        }
        public string TipNote
        {
            get { return tipNote; }
            set { tipNote = value; }
        }

    }
}
