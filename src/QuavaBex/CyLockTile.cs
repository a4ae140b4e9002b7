/*
 * Implements a Windows sign-in tile that adds a second authentication step to password logon and
 * password change. Initialize binds the tile's named controls and sets labels according to the
 * usage scenario, domain membership and whether the tile is generic. GetCredentials and
 * ChangePassword both split the typed name into domain and account, check the password with
 * LogonUser, then run PerformMFA. PerformMFA's modal form reports through a callback that sets a
 * captured status string, which the caller reads afterwards. A command link runs the same second
 * step and, on success, opens the CyLockReset dialog.
 */
namespace QuavaBex
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using CyLock.CredentialProvider;
    using System.Security;
    using FensaNo;
    using System.Text;

    /// <summary>
    /// Tile for quavaBex
    /// </summary>
    internal class CyLockTile : CredentialTile2
    {
        // control for signing in user name
        private TextboxControl UsernameControl;

        // control for signing in password
        private SecurePasswordTextboxControl PasswordControl;

        // control for confirming the new password
        private SecurePasswordTextboxControl PasswordConfirmControl;

        // control for the new password
        private SecurePasswordTextboxControl NewPasswordControl;

        /// <summary>
        /// Filled in Initialize and used in the sign-in labels; computerName comes from the
        /// COMPUTERNAME environment variable, dnsDomainName from GetComputerNameEx and is empty
        /// when the machine has no DNS domain.
        /// </summary>
        private string computerName;
        private string dnsDomainName;

        /// <summary>
        /// Represents small label control so that we can display sign in to control type.
        /// </summary>
        private SmallLabelControl InfoLabelControl { get; set; }
        /// <summary>
        /// Fetched from the SigninLabel control whenever a sign-in target label is written.
        /// </summary>
        private SmallLabelControl DomainlabelControl { get; set; }
        private CommandLinkControl HowdoiSign { get; set; }
        private SmallLabelControl HowDoISignLabelControl { get; set; }
        private SmallLabelControl HowDoISignLabelControl1 { get; set; }

        /// <summary>
        /// Called with logon type 2 (interactive) and provider 0 (default) to check a name and
        /// password; the token it returns is closed at once.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);
        /// <summary>
        /// Returns 0 on success; ChangePassword treats any other value as failure.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetUserChangePassword(string domainName, string userName, string oldPassword, string newPassword);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);


        /// <summary>
        /// An empty DNS domain name is read as not joined to a domain; the API's return value is
        /// ignored and only the buffer's length decides.
        /// </summary>
        private bool IsComputerInDomain()
        {
            uint bufferSize = 512;
            StringBuilder domainName = new StringBuilder((int)bufferSize);
            GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsDomain, domainName, ref bufferSize);

            return domainName.Length > 0;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, System.Text.StringBuilder lpBuffer, ref uint lpnSize);
        /// <summary>
        /// Passed to GetComputerNameEx as its integer value, so member order fixes the number sent,
        /// e.g. ComputerNameDnsDomain is 2.
        /// </summary>
        private enum COMPUTER_NAME_FORMAT
        {
            ComputerNameNetBIOS,
            ComputerNameDnsHostname,
            ComputerNameDnsDomain,
            ComputerNameDnsFullyQualified,
            ComputerNamePhysicalNetBIOS,
            ComputerNamePhysicalDnsHostname,
            ComputerNamePhysicalDnsDomain,
            ComputerNamePhysicalDnsFullyQualified
        }

        /// <summary>
        /// Uses a 1024-character buffer whose capacity is passed as the size and returns whatever
        /// text the call wrote, or an empty string if it wrote none.
        /// </summary>
        private static string InnerGetComputerName(COMPUTER_NAME_FORMAT nameType)
        {

            StringBuilder buffer = new StringBuilder(1024);
            uint bufferSize = (uint)buffer.Capacity;

            GetComputerNameEx(nameType, buffer, ref bufferSize);
            return buffer.ToString();
        }
        private static (string username, string companyCode) UPN(string emailAddress)
        {
            string[] parts = emailAddress.Split('@');
            if (parts.Length == 2)
            {
                string username = parts[0];
                string companyCode = parts[1];


                return (username, companyCode);
            }
            else
            {
                Console.WriteLine("Invalid email address format.");
                return (null, null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CyLockTile"/> class.
        /// </summary>
        public CyLockTile(CredentialProviderBase credentialProvider) 
            : base(credentialProvider)
        {
        }

        public CyLockTile(CredentialProviderBase credentialProvider, CredentialProviderUser user) 
            : base(credentialProvider, user)
        {
        }

        /// <summary>
        /// Gets or sets Username property
        /// </summary>
        public string Username
        {
            // Reads and writes the control bound in Initialize, so these accessors throw until
            // Initialize has run.
            get { return this.UsernameControl.Text; }
            set { this.UsernameControl.Text = value; }
        }

        /// <summary>
        /// Gets or sets Password property
        /// </summary>
        public SecureString Password
        {
            get { return this.PasswordControl.Password; }
            set { this.PasswordControl.Password = value; }
        }

        /// <summary>
        /// NewPasswordControl and PasswordConfirmControl are bound only in the ChangePassword usage
        /// scenario, so these two properties work only there.
        /// </summary>
        public SecureString NewPassword
        {
            get { return this.NewPasswordControl.Password; }

            set { this.NewPasswordControl.Password = value; }
        }

        public SecureString ConfirmPassword
        {
            get { return this.PasswordConfirmControl.Password; }

            set { this.PasswordConfirmControl.Password = value; }
        }

        /// <summary>
        /// Fetch username, password, domain from controls 
        /// </summary>
        public override void Initialize()
        {
            // Captured by the command-link handler below and set by its second-step callback; the
            // handler reads it after PerformMFA returns to decide whether to open the reset
            // dialog.
            int reset_pwd = 0;

            // Get password, username and domain controls
            this.PasswordControl =
                this.Controls.GetControl<SecurePasswordTextboxControl>("PasswordField");

            this.UsernameControl =
                this.Controls.GetControl<TextboxControl>("UsernameField");

            this.InfoLabelControl =
                this.Controls.GetControl<SmallLabelControl>("InfoLabel");

            this.InfoLabelControl.Label = "CyLock 2.0.0";

            // Fills the username box with the tile user's qualified name, or null on a tile with
            // no user.
            this.Username = this.User?.QualifiedUserName;

            // Both names are read before the branches below, which build label text from them.
            dnsDomainName = InnerGetComputerName(COMPUTER_NAME_FORMAT.ComputerNameDnsDomain);
            computerName = Environment.GetEnvironmentVariable("COMPUTERNAME");

            var isInDomain = IsComputerInDomain();


            // The change-password screen needs the new and confirm boxes but none of the sign-in
            // labels or the username change handler.
            if (this.UsageScenario == UsageScenario.ChangePassword)
            {
                // Get new and confirm password controls
                this.NewPasswordControl =
                    this.Controls.GetControl<SecurePasswordTextboxControl>("NewPasswordField");
                this.PasswordConfirmControl =
                    this.Controls.GetControl<SecurePasswordTextboxControl>("ConfirmPasswordField");
            }
            else
            {
                if (isInDomain == true)
                {
                    // A generic tile lets the user type any name, so the box shows only while the
                    // tile is selected and two hint labels are prepared but hidden.
                    if (this.IsGenericTile)
                    {
                        // The user name is typed on the generic tile
                        this.UsernameControl.State = FieldState.DisplayInSelectedTileOnly;

                        this.HowDoISignLabelControl = this.Controls.GetControl<SmallLabelControl>("HowDoISigninLabel");
                        this.HowDoISignLabelControl.Label = "Type domain\\domain user name to\nsign in to another domain.";
                        this.HowDoISignLabelControl.State = FieldState.Hidden;

                        this.HowDoISignLabelControl1 = this.Controls.GetControl<SmallLabelControl>("HowDoISigninLabel1");
                        this.HowDoISignLabelControl1.Label = "Type " + computerName + "\\local user name to\nsign in to this PC only (not a domain).";
                        this.HowDoISignLabelControl1.State = FieldState.Hidden;
                    }
                    else
                    {
                        // Disable username text box
                        this.UsernameControl.State = FieldState.Disabled;
                        // A name containing this machine's name, e.g. PC01\bob, shows PC01 as the
                        // target; any other name shows the DNS domain.
                        if (this.Username.Contains(computerName))
                        {
                            this.DomainlabelControl = this.Controls.GetControl<SmallLabelControl>("SigninLabel");
                            this.DomainlabelControl.Label = "Sign in to: " + computerName.ToString();
                        }
                        else
                        {
                            this.DomainlabelControl = this.Controls.GetControl<SmallLabelControl>("SigninLabel");
                            this.DomainlabelControl.Label = "Sign in to: " + dnsDomainName.ToString();
                        }
                    }
                }
                else
                {
                    // Off a domain no target label is set; only the box's visibility differs by
                    // tile kind.
                    this.UsernameControl.State = this.IsGenericTile ? FieldState.DisplayInSelectedTileOnly : FieldState.Disabled;
                }

                // Keeps the sign-in target label in step with the typed name.
                this.UsernameControl.PropertyChanged += this.UsernameControl_PropertyChanged;
            }

            // The link runs the second step for the account part of the name and, only if it
            // passes, opens the reset dialog with the full name, which that dialog splits itself.
            this.Controls.GetControl<CommandLinkControl>("CommandLinkUsername").OnClick = () =>
            {


                string username;
                if (this.IsGenericTile)
                {
                    if (this.Username.Contains("\\"))
                    {
                        username = this.Username.Split('\\')[1];
                    }
                    else
                    {
                        UPN(this.Username);
                        username = this.Username;
                    }
                }
                else
                {
                    if (this.Username.Contains("\\"))
                    {
                        username = this.Username.Split('\\')[1];
                    }
                    else
                    {
                        username = this.Username;
                    }
                }               

                PerformMFA(username, authenticationResult =>
                {
                    if (authenticationResult == "AUTH_PASS")
                    {
                        
                        reset_pwd = 1;
                    }
                    else
                    {
                        reset_pwd = 0;
                    }

                });
                if (reset_pwd == 1)
                {
                    var resetForm = new CyLockReset(this.Username);
                    resetForm.TopMost = true;
                    resetForm.ShowDialog();
                }
            };
        }

        /// <summary>
        /// A name containing .\ (e.g. .\bob) shows this machine as the target; any other text,
        /// including a bare name, shows the DNS domain. The label control is fetched here on each
        /// change, so the handler does not depend on Initialize having fetched it.
        /// </summary>
        private void UsernameControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (this.Username.Contains(".\\"))
            {
                this.DomainlabelControl = this.Controls.GetControl<SmallLabelControl>("SigninLabel");
                this.DomainlabelControl.Label = "Sign in to: " + computerName.ToString();
            }
            else
            {
                this.DomainlabelControl = this.Controls.GetControl<SmallLabelControl>("SigninLabel");
                this.DomainlabelControl.Label = "Sign in to: " + dnsDomainName.ToString();
            }
        }

        /// <summary>
        /// Shows the second-step form modally and on top. The callback is assigned before
        /// ShowDialog, and the form is disposed once it closes; callers read whatever the callback
        /// set after this returns.
        /// </summary>
        public static void PerformMFA(string username, Action<string> resultCallback)
        {
            // Launch CyLock MFA - Second Phase Authentication -[USERNAME+OTP]
            using (SolbeLorForm solbeLorForm = new SolbeLorForm(username))
            {
                solbeLorForm.TopMost = true;
                solbeLorForm.AuthenticationResultCallback = resultCallback;
                solbeLorForm.ShowDialog();
            }
        }

        /// <summary>
        /// Get user credential
        /// </summary>
        /// <returns>Credential response object</returns>
        protected override CredentialResponseBase GetCredentials()
        {
            // Stays AUTH_FAIL unless the second-step callback reports AUTH_PASS.
            string status = "AUTH_FAIL";

            string username,domain;
            // CORP\alice gives CORP and alice on either tile kind; a bare name gets an empty
            // domain on a generic tile and this machine's name on a user tile.
            if (this.IsGenericTile)
            {
                if (this.Username.Contains("\\"))
                {
                    domain = this.Username.Split('\\')[0];
                    username = this.Username.Split('\\')[1];
                }
                else
                {
                    UPN(this.Username);
                    domain = "";
                    username = this.Username;
                }
            }
            else
            {
                if (this.Username.Contains("\\"))
                {
                    domain = this.Username.Split('\\')[0];
                    username = this.Username.Split('\\')[1];
                }
                else
                {
                    username = this.Username;
                    domain = System.Environment.MachineName;
                }
            }
            // Read straight from the control and turned into plain text only for the LogonUser
            // check.
            SecureString password = this.Controls.GetControl<SecurePasswordTextboxControl>("PasswordField").Password;
            string plainTextPassword = GetPlainTextPasswordFromSecureString(password);

            IntPtr tokenHandle;

                // The password is checked before the second step, so a wrong password or locked
                // account never opens the MFA form.
                if (LogonUser(username, domain, plainTextPassword, 2, 0, out tokenHandle))
                {
                    CloseHandle(tokenHandle);
                    PerformMFA(username, authenticationResult =>
                        {
                            if (authenticationResult == "AUTH_PASS")
                            {
                               
                                status = "AUTH_PASS";
                              
                            }
                            else
                            {
                                status = "AUTH_FAIL";
                               
                            }

                        });
                // Both outcomes return the same name, domain and password; only IsSuccess and the
                // status text differ.
                if (status == "AUTH_PASS")
                {
                    var authenticationResult = new CredentialResponseSecure
                    {
                        IsSuccess = true,
                        Password = password,
                        Domain = domain,
                        Username = username,
                        StatusText = "CyLock MFA - Authentication Success."

                    };
                    return authenticationResult;
                }
                else
                {
                    var authenticationResult = new CredentialResponseSecure
                    {
                        IsSuccess = false,
                        Password = password,
                        Domain = domain,
                        Username = username,
                        StatusText = "CyLock MFA -Authentication Rejected."

                    };
                    return authenticationResult;
                }
                }
                else
                {
                   
                    var authenticationResult = new CredentialResponseSecure
                    {
                        IsSuccess = false,
                        Password = password,
                        Domain = domain,
                        Username = username,
                        StatusText = "Invalid Credentials / User locked !!"
                    
                };
                    return authenticationResult;
                }
        }

        /// <summary>
        /// Change password
        /// </summary>
        /// <returns>ChangePassword Resonse</returns>
        protected override ChangePasswordResponse ChangePassword()
        {
            // Stays AUTH_FAIL unless the second step passes.
            string status = "AUTH_FAIL";
            string username,domain;
            // A bare name is taken as a local account on this machine, as in the reset dialog.
            if (this.Username.Contains("\\"))
            {
                domain = this.Username.Split('\\')[0];
                username = this.Username.Split('\\')[1];
            }
            else
            {
                username = this.Username;
                domain = System.Environment.MachineName;
            }
            SecureString password = this.Controls.GetControl<SecurePasswordTextboxControl>("PasswordField").Password;
            string plainTextPassword = GetPlainTextPasswordFromSecureString(password);

            SecureString newpassword = this.Controls.GetControl<SecurePasswordTextboxControl>("NewPasswordField").Password;
            string plainTextnewPassword = GetPlainTextPasswordFromSecureString(newpassword);

            SecureString confirmpassword = this.Controls.GetControl<SecurePasswordTextboxControl>("ConfirmPasswordField").Password;
            string plainTextconfirmPassword = GetPlainTextPasswordFromSecureString(confirmpassword);

            IntPtr tokenHandle;
            // The old password must pass LogonUser first; only then are the new entries compared
            // and the second step run.
            if (LogonUser(username, domain, plainTextPassword, 2, 0, out tokenHandle))
            {
                CloseHandle(tokenHandle);
                // A mismatch returns before the MFA form is shown.
                if (plainTextnewPassword != plainTextconfirmPassword)
                {
                    return new ChangePasswordResponse { IsSuccess = false, StatusText = "New Password and Confirm Password Should Match." };
                }

                PerformMFA(username, authenticationResult =>
                {
                    if (authenticationResult == "AUTH_PASS")
                    {
                        status = "AUTH_PASS";
                    }
                    else
                    {
                        status = "AUTH_FAIL";
                    }

                });
                if (status == "AUTH_PASS")
                {
                    // The confirm value equals the new one at this point, so passing it sets the
                    // password the user typed twice.
                    if (NetUserChangePassword(domain, username, plainTextPassword, plainTextconfirmPassword)==0)
                    {
                        return new ChangePasswordResponse { IsSuccess = true, StatusText = "Password Changed Successfully." };
                    }
                    else
                    {
                        return new ChangePasswordResponse { IsSuccess = false, StatusText = "Unable To Change Password." };
                    }
                }
                else
                {
                    return new ChangePasswordResponse { IsSuccess = false, StatusText = "CyLock MFA - Authentication Failed." };
                }
            }
            else
            {
                // Any LogonUser failure ends here, not only a wrong old password.
                return new ChangePasswordResponse { IsSuccess = false, StatusText = "Invalid OLD Password." };
            }

            
        }

        /// <summary>
        /// Copies the SecureString into unmanaged UTF-16 memory, builds a managed string from it
        /// and frees that buffer in finally even if building the string throws; if allocation
        /// itself fails, ptr stays zero and nothing is freed.
        /// </summary>
        private string GetPlainTextPasswordFromSecureString(SecureString s)
        {
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.SecureStringToGlobalAllocUnicode(s);
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
        }
    }
}
