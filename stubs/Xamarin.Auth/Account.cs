// Stand-in for Xamarin.Auth's Account: a signed-in user's name and the properties the sign-in returned
// (the access token among them).
using System.Collections.Generic;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account()
            : this(null, null)
        {
        }

        public Account(string username)
            : this(username, null)
        {
        }

        public Account(string username, IDictionary<string, string> properties)
        {
            Username = username;
            Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
        }

        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; }
    }

    public class AuthenticatorCompletedEventArgs : System.EventArgs
    {
        public AuthenticatorCompletedEventArgs(Account account)
        {
            Account = account;
        }

        // True when the sign-in gave an account, false when it was cancelled or failed.
        public bool IsAuthenticated
        {
            get { return Account != null; }
        }

        public Account Account { get; }
    }
}
