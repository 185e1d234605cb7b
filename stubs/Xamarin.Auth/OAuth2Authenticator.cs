// Stand-in for Xamarin.Auth's OAuth2Authenticator: keeps the sign-in settings, hands the device a
// sign-in screen through GetUI, and reports the outcome through Completed.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;

namespace Xamarin.Auth
{
    public class OAuth2Authenticator
    {
        // The intent extra that names the authenticator a sign-in screen works for.
        public const string IdExtra = "xamarin.auth.authenticator_id";

        private static readonly ConcurrentDictionary<string, OAuth2Authenticator> _pending =
            new ConcurrentDictionary<string, OAuth2Authenticator>();

        private int _completed;

        public OAuth2Authenticator(string clientId, string scope, Uri authorizeUrl, Uri redirectUrl,
            Func<IDictionary<string, string>, Task<string>> getUsernameAsync = null)
        {
            Id = Guid.NewGuid().ToString("N");
            ClientId = clientId;
            Scope = scope;
            AuthorizeUrl = authorizeUrl;
            RedirectUrl = redirectUrl;
            GetUsernameAsync = getUsernameAsync;
        }

        // Authenticators whose screen has been asked for and that have not completed yet, by Id.
        public static IReadOnlyDictionary<string, OAuth2Authenticator> Pending
        {
            get { return _pending; }
        }

        public event EventHandler<AuthenticatorCompletedEventArgs> Completed;

        public string Id { get; }

        public string ClientId { get; }

        public string Scope { get; }

        public Uri AuthorizeUrl { get; }

        public Uri RedirectUrl { get; }

        public Func<IDictionary<string, string>, Task<string>> GetUsernameAsync { get; }

        public bool IsCompleted
        {
            get { return _completed != 0; }
        }

        // The intent that opens the sign-in screen for this authenticator.
        public Intent GetUI(Context context)
        {
            _pending[Id] = this;
            var intent = new Intent(context, typeof(AuthenticatorActivity));
            intent.PutExtra(IdExtra, Id);
            return intent;
        }

        public void OnSucceeded(Account account)
        {
            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }
            Complete(account);
        }

        public void OnCancelled()
        {
            Complete(null);
        }

        public void OnError(string message)
        {
            Error = message;
            Complete(null);
        }

        // The message given to OnError, if the sign-in failed.
        public string Error { get; private set; }

        // Completes once: later outcomes of the same sign-in are ignored.
        private void Complete(Account account)
        {
            if (System.Threading.Interlocked.Exchange(ref _completed, 1) != 0)
            {
                return;
            }
            OAuth2Authenticator removed;
            _pending.TryRemove(Id, out removed);
            Completed?.Invoke(this, new AuthenticatorCompletedEventArgs(account));
        }
    }
}
