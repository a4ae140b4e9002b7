using CyLock.CredentialProvider;
using FensaNo;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
namespace QuavaBex
{
    /// <summary>
    /// The Guid here must match the one compared in IsProviderAllowed, or every scenario there is
    /// refused.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("QuavaBex")]
    [Guid("844233A6-C02B-4025-89DF-01E6C0F63D63")]

    public class CyLockCP : CredentialProviderBase
    {
        /// <summary>
        /// This is set to 1 only when the UAC scenario is accepted, and nothing resets it. After
        /// that, ShouldIncludeUserTile returns false on domain-joined machines for the life of this
        /// instance.
        /// </summary>
        private int uac_flag;
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, StringBuilder lpBuffer, ref uint lpnSize);

        private bool IsComputerInDomain()
        {
            uint capacity = 512;
            StringBuilder sb = new StringBuilder((int)capacity);
            GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsDomain, sb, ref capacity);
            // An empty DNS domain name is taken to mean the machine is not domain-joined.
            return sb.Length > 0;
        }

        private static string InnerGetComputerName(COMPUTER_NAME_FORMAT nameType)
        {
            // Only the text is used. The length written back into outSbSize is not read.
            var outSb = new StringBuilder(1024);
            var outSbSize = (uint)outSb.Capacity;
            GetComputerNameEx(nameType, outSb, ref outSbSize);

            return outSb.ToString();
        }

        public override CredentialTile CreateGenericTile()
        {
            return new CyLockTile(this);
        }
        public override CredentialTile2 CreateUserTile(CredentialProviderUser user)
        {
            return new CyLockTile(this, user);
        }
        // Perform MFA using the SolbeLorForm
        public static void PerformMFA(string username, Action<string> resultCallback)
        {
            // ShowDialog blocks until the form closes. The callback is assigned before it so no
            // result is missed, and the form is disposed on return.
            using (var mfaForm = new SolbeLorForm(username))
            {
                mfaForm.TopMost = true;
                mfaForm.AuthenticationResultCallback = resultCallback;
                mfaForm.ShowDialog();
            }
        }

        private enum COMPUTER_NAME_FORMAT
        {
            ComputerNameNetBIOS,            // NetBIOS name of the local computer.
            ComputerNameDnsHostname,        // DNS name of the local computer.
            ComputerNameDnsDomain,          // DNS name of the domain to which the local computer is joined.
            ComputerNameDnsFullyQualified,  // Fully qualified DNS name that uniquely identifies the local computer.
            ComputerNamePhysicalNetBIOS,    // NetBIOS name of the local computer that is physically bound to the node.
            ComputerNamePhysicalDnsHostname,// DNS name of the local computer that is physically bound to the node.
            ComputerNamePhysicalDnsDomain,  // DNS name of the domain to which the local computer is joined.
            ComputerNamePhysicalDnsFullyQualified // Fully qualified DNS name that uniquely identifies the computer.
        }

        // Get the built-in Administrator username
        static string GetBuiltInAdministratorUsername()
        {
            try
            {
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                NTAccount ntAccount = (NTAccount)sid.Translate(typeof(NTAccount));
                // Returns the part after the backslash of the translated account name. A name
                // without a backslash throws at index 1 and ends in the catch, returning null.
                return ntAccount.Value.Split('\\')[1];
            }
            catch (Exception ex)
            {
                // Handle any exceptions here
                Console.WriteLine("An error occurred while retrieving the built-in Administrator username: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Three outcomes: the sAM account name, a fixed "not found" message when no match exists
        /// (not null), or null when any exception is thrown.
        /// </summary>
        static string GetDomainAdministratorUsername(string domainName)
        {
            try
            {
                using (PrincipalContext domainContext = new PrincipalContext(ContextType.Domain, domainName))
                {
                    UserPrincipal user = UserPrincipal.FindByIdentity(domainContext, IdentityType.SamAccountName, "Administrator");

                    if (user != null)
                    {
                        return user.SamAccountName;
                    }
                    else
                    {
                        return "Administrator not found in the domain.";
                    }
                }
            }
            catch (Exception ex)
            {
                // Handle any exceptions here
                Console.WriteLine("An error occurred while retrieving the domain Administrator username: " + ex.Message);
                return null;
            }
        }

        // Define the controls that will be used in the credential provider
        public override IEnumerable<ControlBase> GetControls(UsageScenario cpus)
        {
            //This is our Group that will hold our controls 
            yield return new CredentialProviderLabelControl("CredProviderLabel", "CyLock");

            yield return new CredentialProviderLogoControl(
                "ImageCredentialProvider",
                "Credential provider logo", SolbeLorResource.CyLock_48_48);

            yield return new CredentialProviderLogoControl(
               "UerTileImage",
               "User tile image", SolbeLorResource.CyLock_72_72);




            // Check if the current usage scenario is ChangePassword
            if (cpus == UsageScenario.ChangePassword)
            {
                SmallLabelControl infoLabel = new SmallLabelControl("InfoLabel", "CyLock 2.0.0");
                infoLabel.State = FieldState.DisplayInSelectedTileOnly;
                yield return infoLabel;

                // Add controls for changing password scenario
                yield return new TextboxControl("UsernameField", "Username");
                // The old password reuses the "PasswordField" ID, so code keyed on that ID reads
                // the old password when changing a password.
                yield return new SecurePasswordTextboxControl("PasswordField", "OLD Password");

                yield return new SecurePasswordTextboxControl(
                    "NewPasswordField",
                    "New Password");

                SecurePasswordTextboxControl confirmPasswordField = new SecurePasswordTextboxControl(
                    "ConfirmPasswordField",
                    "Confirm password");
                yield return confirmPasswordField;

                // The submit button is anchored to the last password field of its branch.
                yield return new SubmitButtonControl(
                    "SubmitButton",
                    "Submit",
                    confirmPasswordField);

                yield return new CommandLinkControl("CommandLinkUsername", "Click this link to reset password");
            }
            else
            {
                SmallLabelControl infoLabel = new SmallLabelControl("InfoLabel", "CyLock 2.0.0");
                infoLabel.State = FieldState.DisplayInSelectedTileOnly;
                yield return infoLabel;

                // Add controls for other scenarios

                yield return new TextboxControl("UsernameField", "Username");

                SecurePasswordTextboxControl passwordField = new SecurePasswordTextboxControl(
                    "PasswordField",
                    "Password");
                yield return passwordField;

                yield return new SubmitButtonControl(
                    "SubmitButton",
                    "Submit",
                    passwordField);
                yield return new CommandLinkControl("CommandLinkUsername", "Click this link to reset password");
                
                if (IsComputerInDomain())
                {


                    var domain = InnerGetComputerName(COMPUTER_NAME_FORMAT.ComputerNameDnsDomain);
                    yield return new SmallLabelControl("SigninLabel", "Sign in to: " + domain.ToString());

                    //these controls are only created when the machine's in a domain
                    string howToSigninLabelMessage = "Type domain\\domain user name to\nsign in to another domain.";
                    SmallLabelControl howDoISigninLabel = new SmallLabelControl("HowDoISigninLabel",
                        howToSigninLabelMessage);
                    // Both help labels start hidden and only appear if other code changes their
                    // state.
                    howDoISigninLabel.State = FieldState.Hidden;
                    yield return howDoISigninLabel;

                    string computerName = Environment.GetEnvironmentVariable("COMPUTERNAME");
                    string howToSigninLabelMessage1 =
                        "Type " + computerName + "\\local user name to\nsign in to this PC only (not a domain).";
                    SmallLabelControl howDoISigninLabel1 = new SmallLabelControl("HowDoISigninLabel1",
                        howToSigninLabelMessage1);
                    howDoISigninLabel1.State = FieldState.Hidden;
                    yield return howDoISigninLabel1;
                }
                else
                {
                    string computerName = Environment.GetEnvironmentVariable("COMPUTERNAME");
                    yield return new SmallLabelControl("SigninLabel",
                        "Sign in to: " + computerName.ToString());
                }
            }
        }
        /// <summary>
        /// Any failure returns false, including a missing file, invalid JSON or a missing
        /// "EnableUAC" key (the null indexer result throws in the call). Only the exact string "1"
        /// enables UAC.
        /// </summary>
        private static bool ReadEnableUACFromJson(string filePath)
        {
            bool enableUAC = false;

            try
            {
                string jsonContent = File.ReadAllText(filePath);
                JObject jsonObject = JObject.Parse(jsonContent);

                string enableUACValue = jsonObject["EnableUAC"].ToObject<string>();
                enableUAC = (enableUACValue == "1"); // Assuming "1" is true and "0" is false in JSON
            }
            catch (FileNotFoundException)
            {
                Console.WriteLine("File not found.");
                enableUAC = false; // Set it to false if the file is not found
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
                enableUAC = false; // Set it to false if any other exception occurs
            }

            return enableUAC;
        }




        // Define the scenarios that this credential provider will support  
        public override bool IsUsageScenarioSupported(UsageScenario cpus, CredUIWinFlags dwFlags)
        {
            switch (cpus)
            {
                case UsageScenario.Logon:
                    return true;
                // Support logon scenario


                case UsageScenario.Unlock:
                    return true; // Support unlock scenario

                // scenario to support the UAC of a user
                case UsageScenario.Uac:
                    // The settings file is read again on every query for the UAC scenario.
                    if (ReadEnableUACFromJson("C:\\Cylock.json") == true)
                    {
                        uac_flag = 1;
                        return true; // Support UAC scenario
                    }
                    else
                    {
                        return false;

                    }
                    
                case UsageScenario.ChangePassword:
                    return true; // Support change password scenario

                default:
                    return false; // Do not support any other scenarios
            }
        }

        // Test if this credential provider should include and display its generic credential
        public override bool ShouldIncludeGenericTile()
        {
            return true;
        }

        // Test if this credential provider should include and display its user credential
        public override bool ShouldIncludeUserTile(CredentialProviderUser user)
        {
            if (IsComputerInDomain())
            {
                // On a domain-joined machine, user tiles are shown only until the UAC scenario has
                // been accepted by this instance.
                if(uac_flag==0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        // Test if this credential provider is allowed for the specified usage scenario.
        public override bool IsProviderAllowed(UsageScenario scenario, CredUIWinFlags uiFlags, ref Guid clsIdProvider)
        {
            // Each allowed scenario passes only when the provider being asked about is this
            // provider itself, that is, its Guid equals this class's own.
            switch (scenario)
            {
                // Allow for logon and unlock scenarios
                case UsageScenario.Logon:
                    return clsIdProvider == new Guid("844233A6-C02B-4025-89DF-01E6C0F63D63");
                case UsageScenario.Unlock:
                    return clsIdProvider == new Guid("844233A6-C02B-4025-89DF-01E6C0F63D63");
                case UsageScenario.Uac:
                    return clsIdProvider == new Guid("844233A6-C02B-4025-89DF-01E6C0F63D63");
                case UsageScenario.ChangePassword:
                    return clsIdProvider == new Guid("844233A6-C02B-4025-89DF-01E6C0F63D63");
                default:
                    return false;
            }
        }
    }
}
