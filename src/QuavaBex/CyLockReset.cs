/*
 * Resets a local or domain account's password from a small dialog. The constructor splits a
 * qualified name into domain and account. The button handler checks the typed text and passes it
 * to ChangePassword, which picks a machine or domain store, finds the account by SAM name and sets
 * the password. The form then reports the outcome and closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.DirectoryServices.AccountManagement;

namespace QuavaBex
{
    public partial class CyLockReset : Form
    {
        private string username;
        private string domain;
        
        /// <summary>
        /// A name such as CORP\alice gives domain CORP and account alice, while a bare alice is
        /// treated as a local account on this machine.
        /// </summary>
        public CyLockReset(string Username)
        {
            if (Username.Contains("\\"))
            {
                domain = Username.Split('\\')[0];
                username = Username.Split('\\')[1];
            }
            else
            {
                username = Username;
                domain = System.Environment.MachineName;
            }
            InitializeComponent();
        }
       
        private static bool ChangePassword(string domain, string username, string newPassword)
        {
            try
            {
                // Both "." and this machine's name in any case select the local account store;
                // e.g. PC01\bob on PC01 uses a Machine context, CORP\bob a Domain context for
                // CORP.
                bool local = domain == "." || string.Equals(domain, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase);
                using (PrincipalContext context = local ? new PrincipalContext(ContextType.Machine) : new PrincipalContext(ContextType.Domain, domain))
                using (UserPrincipal user = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, username))
                {
                    if (user == null)
                    {
                        Console.WriteLine("Errors:");
                        Console.WriteLine("User not found.");
                        return false;
                    }

                    // SetPassword assigns the new password without the old one; any lookup or set
                    // failure is caught below, written to the console and reported as false.
                    user.SetPassword(newPassword);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Errors:");
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        private void btnResetPwd_Click(object sender, EventArgs e)
        {
            // Empty input is rejected with a message and the form stays open for another try.
            if(txtResetPwd.Text.ToString()==""|| txtResetPwd.Text.ToString()==null)
            {
                MessageBox.Show("CyLock MFA - Invalid Password.");
            }
            else
            {
                bool reset = ChangePassword(domain, username, txtResetPwd.Text.ToString());
                if (reset==true)
                {
                    Console.WriteLine("Password changed successfully.");
                    MessageBox.Show("CyLock MFA - Password changed successfully.");
                    this.Close();
                }
                else
                {
                    Console.WriteLine("Password change failed.");
                    MessageBox.Show("CyLock MFA - Password change failed.");
                    this.Close();
                }
            }
            
            
        }
    }
}
