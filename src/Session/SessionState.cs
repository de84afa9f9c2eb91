/*
 * Holds process-wide session values in static fields behind plain getter and setter methods. These
 * cover the current user, user name, timeout, last login time, the expired and locked flags, and
 * the default port. The static constructor seeds them, reading the login time through
 * ReadLoginTime and the port through ResolvePort. Several getters return null in place of a value.
 */
namespace Session
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using CalroVel.Domain.GoldTrade;

    internal partial class SessionState
    {
        private static User currentUser;
        private static int timeoutMinutes;
        private static DateTime lastLoginTime;
        private static bool isExpired;
        /// <summary>
        /// Public and typed as object, so callers read it through ToString(), as ConfigHelper does
        /// when no servers.ini line matches.
        /// </summary>
        public static object DefaultPort;
        private static string userName;
        private static bool isLocked;

        static SessionState()
        {
            currentUser = new User();
            // The session timeout is 20 minutes until SetTimeoutMinutes changes it.
            timeoutMinutes = 20;
            lastLoginTime = ReadLoginTime();
            isExpired = false;
            // The first use of SessionState runs this constructor, including ConfigHelper's read
            // of DefaultPort, so the port is resolved before anyone reads it.
            DefaultPort = ResolvePort(14860);
            userName = "";
            isLocked = false;
        }

        public static Encoding GetTextEncoding()
        {
            return Encoding.UTF8;
        }

        public static string GetAuthToken()
        {
            return null;
        }

        public static void SetSessionData(object value)
        {
            // The cast throws InvalidCastException for a non-string value. A null is accepted, and
            // GetUserName then returns null rather than the initial empty string.
            userName = (string) value;
        }

        public static User GetCurrentUser()
        {
            return currentUser;
        }

        public static void SetSessionHandle(object value)
        {
            // Replaces the User created in the static constructor; a value that is not a User
            // throws InvalidCastException.
            currentUser = (User) value;
        }

        public static int GetTimeoutMinutes()
        {
            return timeoutMinutes;
        }

        public static void SetTimeoutMinutes(int value)
        {
            timeoutMinutes = value;
        }

        public static DateTime GetLastLoginTime()
        {
            return lastLoginTime;
        }

        public static void SetLastLoginTime(DateTime value)
        {
            lastLoginTime = value;
        }

        public static bool IsExpired()
        {
            return isExpired;
        }

        public static void SetExpiredFlag(bool value)
        {
            isExpired = value;
        }

        public static string GetUserName()
        {
            return userName;
        }

        public static string GetUserCode()
        {
            return null;
        }

        public static string GetRefreshToken()
        {
            return null;
        }

        public static void SetLocked(bool value)
        {
            isLocked = value;
        }

        public static bool IsLocked()
        {
            return isLocked;
        }

        public static string GetServerUrl()
        {
            return null;
        }
    }
}
