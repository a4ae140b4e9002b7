// Stand-in for the .NET Framework's System.DirectoryServices.AccountManagement (Mono has none):
// only what the provider calls, to find a local or domain user by name and set its password. Both
// kinds of context use the one account store that the Win32 stand-ins use: the file named by
// STUB_ACCOUNTS, one `user:password` a line (user names match whatever their case); a domain's
// accounts are the lines `DOMAIN\user:password`, which the Win32 stand-ins do not tell apart.
using System;
using System.IO;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
    }

    public enum IdentityType
    {
        SamAccountName = 0,
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType)
        {
        }

        public PrincipalContext(ContextType contextType, string name)
        {
            Prefix = contextType == ContextType.Domain ? name + "\\" : "";
        }

        /// <summary>What the account store puts before the user names of this context.</summary>
        internal string Prefix { get; } = "";

        public void Dispose()
        {
        }
    }

    public class UserPrincipal : IDisposable
    {
        private readonly string account;

        private UserPrincipal(string account)
        {
            this.account = account;
            SamAccountName = account.Substring(account.IndexOf('\\') + 1);
        }

        public string SamAccountName { get; }

        /// <summary>The user of that name in the account store, or null.</summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            string line = File.ReadAllLines(Store).FirstOrDefault(l => IsUser(l, context.Prefix + identityValue));
            return line == null ? null : new UserPrincipal(line.Substring(0, line.IndexOf(':')));
        }

        public void SetPassword(string newPassword)
        {
            File.WriteAllLines(Store, File.ReadAllLines(Store)
                .Select(l => IsUser(l, account) ? account + ":" + newPassword : l));
        }

        public void Dispose()
        {
        }

        private static string Store => Environment.GetEnvironmentVariable("STUB_ACCOUNTS");

        private static bool IsUser(string line, string name)
        {
            return line.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase);
        }
    }
}
