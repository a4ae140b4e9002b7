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
       
        private static bool ChangePassword(string username, string newPassword)
        {
            try
            {
                using (PrincipalContext context = new PrincipalContext(ContextType.Machine))
                using (UserPrincipal user = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, username))
                {
                    if (user == null)
                    {
                        Console.WriteLine("Errors:");
                        Console.WriteLine("User not found.");
                        return false;
                    }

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
            if(txtResetPwd.Text.ToString()==""|| txtResetPwd.Text.ToString()==null)
            {
                MessageBox.Show("CyLock MFA - Invalid Password.");
            }
            else
            {
                bool reset = ChangePassword(username, txtResetPwd.Text.ToString());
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
