/*
 * Drives credential tiles through sign in, password change and the reset link against a per-test
 * account file, and checks the processor id that the dialog form reports. Each test gets its own
 * instance, so the constructor writes a fresh file with three accounts and points STUB_ACCOUNTS at
 * it, and Dispose deletes the file. Tile fills a tile's fields, and Submit runs the tile's Submit
 * under Ui.Run while the given steps act on the MFA dialog. Accounts rereads the file so a test
 * can see what was written. The class belongs to the AuthServer collection and shares its server
 * fixture with the dialog tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Windows.Forms;
using CyLock.CredentialProvider;
using FensaNo;
using Xunit;

namespace QuavaBex.Tests
{
    /// <summary>
    /// Sign in, change password and the reset link through a tile as LogonUI drives
    /// it, on the account store stand-in (a temporary file named by STUB_ACCOUNTS), with the MFA
    /// dialog passed or failed as a user does: "push" accepts the push sent by Authenticate,
    /// "reject" rejects it, the recovery password passes, Cancel fails. And the processor id.
    /// </summary>
    [Collection("AuthServer")]
    public class AccountTests : IDisposable
    {
        /// <summary>
        /// A fresh empty file per instance; xUnit builds a new instance for every test, so no test
        /// sees another test's password changes.
        /// </summary>
        private readonly string store = Path.GetTempFileName();

        public AccountTests()
        {
            File.WriteAllLines(store, new[] { "alice:alice123", "push:push123", "reject:reject123" });
            // Set after the file holds its accounts, so the code under test finds all three users
            // as soon as it reads the variable.
            Environment.SetEnvironmentVariable("STUB_ACCOUNTS", store);
        }

        public void Dispose()
        {
            File.Delete(store);
        }

        /// <summary>
        /// Dialog steps: Authenticate presses the default tab's button, which passes for "push" and
        /// fails for "reject"; Cancel fails; Recover types the recovery password that the dialog
        /// tests show passing.
        /// </summary>
        private static readonly Action<Form> Authenticate = f => { f.Tab("obsato_default_tab"); f.UserClick("btnAuthentication"); };
        private static readonly Action<Form> Cancel = f => { f.Tab("obsato_default_tab"); f.UserClick("btnCancel"); };
        private static readonly Action<Form> Recover = f => { f.Tab("Recover_Login"); f.UserType("txt_recover_pwd", "recover123"); f.UserClick("btn_recover_login"); };

        // The user's tile of the scenario with the user name and passwords typed in.
        private static CredentialTile Tile(UsageScenario scenario, string user, params string[] passwords)
        {
            // The last tile that ProviderTests returns for the scenario is the one filled in.
            CredentialTile tile = ProviderTests.Tiles(scenario).Last();
            tile.Controls.GetControl<TextboxControl>("UsernameField").Text = user;
            // Passwords fill these fields in order: one password for sign in, three (old, new,
            // confirm) for a change. More than three would index past the array. For example
            // ("push123", "new456", "new456") sets all three fields.
            string[] fields = { "PasswordField", "NewPasswordField", "ConfirmPasswordField" };
            for (int i = 0; i < passwords.Length; i++)
            {
                var password = new SecureString();
                // SecureString has no constructor that takes a string, so each character is
                // appended in turn.
                passwords[i].ToList().ForEach(password.AppendChar);
                tile.Controls.GetControl<SecurePasswordTextboxControl>(fields[i]).Password = password;
            }
            return tile;
        }

        private static CredentialResponseBase Submit(CredentialTile tile, params Action<Form>[] steps)
        {
            // Captured by the lambda, so it holds whatever tile.Submit returned while Ui.Run ran
            // it with the steps; it stays null if Submit never completes.
            CredentialResponseBase response = null;
            Ui.Run(() => response = tile.Submit(), steps);
            return response;
        }

        /// <summary>
        /// Read anew on each access, so an assertion sees the file as it is after the submit.
        /// </summary>
        private string[] Accounts => File.ReadAllLines(store);

        // Sign in

        [Fact]
        public void SignInWithTheRightPasswordAndMfaPassedSucceeds()
        {
            var response = (CredentialResponseSecure)Submit(Tile(UsageScenario.Logon, "push", "push123"), Authenticate);

            Assert.True(response.IsSuccess);
            Assert.Equal("CyLock MFA - Authentication Success.", response.StatusText);
            Assert.Equal("push", response.Username);
            Assert.Equal(Environment.MachineName, response.Domain);
            // NetworkCredential turns the returned SecureString back into plain text for the
            // comparison.
            Assert.Equal("push123", new NetworkCredential("", response.Password).Password);
        }

        [Fact]
        public void SignInWithAWrongPasswordIsRefusedWithoutMfa()
        {
            // No steps are passed: the wrong password is refused before the MFA dialog would need
            // any.
            var response = Submit(Tile(UsageScenario.Logon, "push", "push124"));

            Assert.False(response.IsSuccess);
            Assert.Equal("Invalid Credentials / User locked !!", response.StatusText);
        }

        [Fact]
        public void SignInWithMfaFailedIsRejected()
        {
            var response = Submit(Tile(UsageScenario.Logon, "reject", "reject123"), Authenticate);

            Assert.False(response.IsSuccess);
            Assert.Equal("CyLock MFA -Authentication Rejected.", response.StatusText);
        }

        // Change password

        [Fact]
        public void ChangePasswordWithMfaPassedWritesTheNewPassword()
        {
            var response = Submit(Tile(UsageScenario.ChangePassword, "push", "push123", "new456", "new456"), Authenticate);

            Assert.True(response.IsSuccess);
            Assert.Equal("Password Changed Successfully.", response.StatusText);
            Assert.Contains("push:new456", Accounts);
        }

        [Fact]
        public void ChangePasswordWithAWrongOldPasswordIsRefused()
        {
            var response = Submit(Tile(UsageScenario.ChangePassword, "push", "push124", "new456", "new456"));

            Assert.Equal("Invalid OLD Password.", response.StatusText);
            // The old line is still present, so nothing was written after the refusal.
            Assert.Contains("push:push123", Accounts);
        }

        [Fact]
        public void ChangePasswordWithNewAndConfirmDifferingIsRefused()
        {
            var response = Submit(Tile(UsageScenario.ChangePassword, "push", "push123", "new456", "new457"));

            Assert.Equal("New Password and Confirm Password Should Match.", response.StatusText);
            Assert.Contains("push:push123", Accounts);
        }

        [Fact]
        public void ChangePasswordWithMfaCancelledKeepsTheOldPassword()
        {
            var response = Submit(Tile(UsageScenario.ChangePassword, "push", "push123", "new456", "new456"), Cancel);

            Assert.False(response.IsSuccess);
            Assert.Equal("CyLock MFA - Authentication Failed.", response.StatusText);
            Assert.Contains("push:push123", Accounts);
        }

        [Fact]
        public void ChangePasswordFailsWhenThePasswordChangedElsewhereDuringMfa()
        {
            // This step runs while the dialog is open and before Authenticate. It replaces the
            // whole file, so the old password no longer matches when the change is written.
            Action<Form> changedElsewhere = f => File.WriteAllLines(store, new[] { "push:other789" });
            var response = Submit(Tile(UsageScenario.ChangePassword, "push", "push123", "new456", "new456"), changedElsewhere, Authenticate);

            Assert.False(response.IsSuccess);
            Assert.Equal("Unable To Change Password.", response.StatusText);
            Assert.Contains("push:other789", Accounts);
        }

        // Reset link

        [Fact]
        public void ResetLinkAfterMfaSetsTheTypedPassword()
        {
            // A domain account with the same short name as the local "push" line, so the reset
            // must pick the line for the exact name given.
            File.AppendAllLines(store, new[] { "CORP\\push:corp123" });
            foreach (string user in new[] { "push", "CORP\\push" })
            {
                CredentialTile tile = Tile(UsageScenario.Logon, user);

                // The reset starts from the tile's username command link. After Authenticate, the
                // next step types the user name plus "789", giving "push789" and "CORP\push789".
                var messages = Ui.Run(tile.Controls.GetControl<CommandLinkControl>("CommandLinkUsername").OnClick,
                    Authenticate,
                    f => { f.UserType("txtResetPwd", user + "789"); f.UserClick("btnResetPwd"); });

                Assert.Equal(new[] { "CyLock MFA - Password changed successfully." }, messages);
            }
            // The domain user's account is the domain's, not the local one of the same name.
            Assert.Equal(new[] { "alice:alice123", "push:push789", "reject:reject123", "CORP\\push:CORP\\push789" }, Accounts);
        }

        [Fact]
        public void ResetWithAnEmptyPasswordShowsItsMessage()
        {
            CredentialTile tile = Tile(UsageScenario.Logon, "push");

            // Recover passes the MFA, then the reset button is pressed with the box left empty,
            // then the form is closed.
            var messages = Ui.Run(tile.Controls.GetControl<CommandLinkControl>("CommandLinkUsername").OnClick,
                Recover,
                f => f.UserClick("btnResetPwd"),
                f => f.Close());

            Assert.Equal(new[] { "ObsaTo Recover Mode Success !!!", "CyLock MFA - Invalid Password." }, messages);
            Assert.Contains("push:push123", Accounts);
        }

        // Processor id

        [Fact]
        public void ProcessorIdIsTheMachinesProcessor()
        {
            // Takes the first blank-line-separated block of /proc/cpuinfo that begins with
            // "processor" and splits it into lines.
            string[] block = File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.None)
                .First(b => b.StartsWith("processor")).Split('\n');
            // Returns the value after the first colon, trimmed; First throws if the block lacks
            // the field.
            string Field(string name) => block.First(l => l.StartsWith(name)).Split(new[] { ':' }, 2)[1].Trim();
            // A machine that lists a model name uses it. Otherwise the expected id is the
            // implementer, variant, part and revision values joined by single spaces.
            string processor = block.Any(l => l.StartsWith("model name"))
                ? Field("model name")
                : string.Join(" ", Field("CPU implementer"), Field("CPU variant"), Field("CPU part"), Field("CPU revision"));

            // The form is built for user "push" and disposed after the check.
            using (var form = new SolbeLorForm("push"))
            {
                string processorId = form.GetProcessorId();
                Assert.NotEmpty(processorId);
                Assert.Equal(processor, processorId);
            }
        }
    }
}
