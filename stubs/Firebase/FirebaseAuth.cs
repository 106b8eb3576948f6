// Stand-in for the Firebase.Auth sign-in service (FirebaseAuthentication.net, not served by the registry):
// an in-memory user table of this process. Only the members the client calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    /// <summary>
    /// Accounts and issued tokens sit in two static tables shared by every provider in the process,
    /// guarded by one lock. Sign-in and account creation each issue a new token that lasts an hour,
    /// and deleting an account removes it along with all of its tokens.
    /// </summary>
    public class FirebaseConfig
    {
        /// <summary>
        /// The key is dropped here, whereas the library keeps it for the requests it sends.
        /// </summary>
        public FirebaseConfig(string apiKey)
        {
        }
    }

    public class FirebaseAuthLink
    {
        internal string Email;
        internal DateTime Created = DateTime.UtcNow;
        internal const int ExpiresIn = 3600;

        public string FirebaseToken { get; internal set; }

        public bool IsExpired()
        {
            return DateTime.UtcNow >= Created.AddSeconds(ExpiresIn);
        }

        /// <summary>A new token for the same account; refused once the account is deleted.</summary>
        public Task<FirebaseAuthLink> GetFreshAuthAsync()
        {
            return FirebaseAuthProvider.Run(() => FirebaseAuthProvider.Issue(Email));
        }
    }

    public class FirebaseAuthProvider
    {
        static readonly object Gate = new object();
        static readonly Dictionary<string, string> Users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, FirebaseAuthLink> Tokens = new Dictionary<string, FirebaseAuthLink>();

        public FirebaseAuthProvider(FirebaseConfig config)
        {
        }

        public Task<FirebaseAuthLink> SignInWithEmailAndPasswordAsync(string email, string password)
        {
            return Run(() =>
            {
                lock (Gate)
                {
                    if (email == null || !Users.TryGetValue(email, out string stored) || stored != password)
                        throw new InvalidOperationException("INVALID_LOGIN_CREDENTIALS");
                }
                return Issue(email);
            });
        }

        /// <summary>
        /// This stub ignores displayName and sendVerificationEmail, whereas the library sets the
        /// display name and can send a verification email.
        /// </summary>
        public Task<FirebaseAuthLink> CreateUserWithEmailAndPasswordAsync(string email, string password, string displayName = "", bool sendVerificationEmail = false)
        {
            return Run(() =>
            {
                lock (Gate)
                {
                    if (string.IsNullOrWhiteSpace(email) || password == null)
                        throw new InvalidOperationException("INVALID_EMAIL");
                    if (Users.ContainsKey(email))
                        throw new InvalidOperationException("EMAIL_EXISTS");
                    Users[email] = password;
                }
                return Issue(email);
            });
        }

        public Task DeleteUserAsync(string firebaseToken)
        {
            return Run(() =>
            {
                lock (Gate)
                {
                    if (firebaseToken == null || !Tokens.TryGetValue(firebaseToken, out FirebaseAuthLink link) || link.IsExpired())
                        throw new InvalidOperationException("INVALID_ID_TOKEN");
                    Users.Remove(link.Email);
                    foreach (var token in new List<string>(Tokens.Keys))
                        if (string.Equals(Tokens[token].Email, link.Email, StringComparison.OrdinalIgnoreCase))
                            Tokens.Remove(token);
                }
                return true;
            });
        }

        internal static FirebaseAuthLink Issue(string email)
        {
            lock (Gate)
            {
                if (email == null || !Users.ContainsKey(email))
                    throw new InvalidOperationException("USER_NOT_FOUND");
                // Every request signs in again, so expired tokens leave the table as new ones come.
                foreach (var expired in Tokens.Where(t => t.Value.IsExpired()).Select(t => t.Key).ToList())
                    Tokens.Remove(expired);
                var link = new FirebaseAuthLink { Email = email, FirebaseToken = Guid.NewGuid().ToString("N") };
                Tokens[link.FirebaseToken] = link;
                return link;
            }
        }

        /// <summary>True for a token this table issued, whose account stands and which has not expired.</summary>
        internal static bool IsValidToken(string token)
        {
            lock (Gate)
            {
                return token != null && Tokens.TryGetValue(token, out FirebaseAuthLink link) && !link.IsExpired() && Users.ContainsKey(link.Email);
            }
        }

        internal static Task<T> Run<T>(Func<T> work)
        {
            try
            {
                return Task.FromResult(work());
            }
            catch (Exception e)
            {
                return Task.FromException<T>(e);
            }
        }
    }
}
