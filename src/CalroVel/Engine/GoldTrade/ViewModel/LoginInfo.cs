/*
 * Holds one shared role record for the logged-in user, whose user number callers read and set.
 */
namespace CalroVel.Engine.GoldTrade.ViewModel
{
    /// <summary>
    /// 当前登录信息
    /// </summary>
    public static class LoginInfo
    {
        public static readonly RoleInfo Role = new RoleInfo();
    }

    public class RoleInfo
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserNo { get; set; }
    }
}
