/*
 * Opens the MFA dialog for users and inputs that must fail, and checks that each callback result
 * is AUTH_FAIL along with the expected list of messages. The server fixture comes from the
 * AuthServer collection. Tests read delivered codes from it or restart it. The test that edits the
 * settings file puts it back in a finally block, so later tests in the collection see the real
 * key.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuavaBex.Tests
{
    /// <summary>The error paths the dialog's jobs rest on: each shows its message and fails.</summary>
    [Collection("AuthServer")]
    public class DialogErrorTests
    {
        private readonly AuthServerFixture server;

        public DialogErrorTests(AuthServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void WrongAuthorizationKeyFailsOnOpen()
        {
            string settings = File.ReadAllText(AuthServerFixture.SettingsFile);
            JObject wrong = JObject.Parse(settings);
            // Only the key changes; the server address that the fixture wrote stays, so the
            // request reaches the server and is refused.
            wrong["AuthorizationKey"] = "not-the-key";
            File.WriteAllText(AuthServerFixture.SettingsFile, wrong.ToString());
            try
            {
                // The server answers 401; the methods call hands back RestEngine's error text,
                // which the dialog parses as JSON before its 401 check, so the parser's message shows.
                var (results, messages) = Dialog.Open("push");

                Assert.Equal(new[] { "AUTH_FAIL" }, results);
                Assert.StartsWith("Unexpected character encountered while parsing value: R.", Assert.Single(messages));
            }
            finally
            {
                // Runs even when an assertion fails, because every test in the collection reads
                // this file.
                File.WriteAllText(AuthServerFixture.SettingsFile, settings);
            }
        }

        [Fact]
        public void BlockedAccountIsShownAndFails()
        {
            var (results, messages) = Dialog.Open("locked");

            // For "locked" the message is the code itself, shown before the single failure
            // callback.
            Assert.Equal(new[] { "ACCOUNT_LOCKED" }, messages);
            Assert.Equal(new[] { "AUTH_FAIL" }, results);
        }

        [Fact]
        public void PushRejectedOnThePhoneFails()
        {
            var (results, messages) = Dialog.Open("reject", form =>
            {
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
            });

            Assert.Equal(new[] { "AUTH_REJECTED" }, messages);
            Assert.Equal(new[] { "AUTH_FAIL" }, results);
        }

        [Fact]
        public void WrongCodeFails()
        {
            var (results, messages) = Dialog.Open("potpsms", form =>
            {
                // The six-character code was delivered on open; "0" is typed instead, so the check
                // must fail.
                Assert.Equal(6, server.Delivered("OTP", "potpsms", "code").Length);
                form.UserType("txtprefferdauth_resp", "0");
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
            });

            Assert.Equal(new[] { "INVALID_OTP" }, messages);
            Assert.Equal(new[] { "AUTH_FAIL" }, results);
        }

        [Fact]
        public void SetPinChecksRefuseABadPinOrXDigitAndKeepTheDialogOpen()
        {
            // Restarting drops any PIN that an earlier test set for "nogrid", so that user again
            // has none.
            server.Restart();
            // Builds one attempt: PIN and X-Digit are typed on the preferred tab, then the button
            // is pressed on the default tab.
            System.Action<System.Windows.Forms.Form> Try(string pin, string xDigit)
            {
                return form =>
                {
                    form.Tab("obsato_prefauth_tab");
                    form.UserType("txtprefferdauth_resp", pin);
                    form.UserType("txtprefferdxdigit_resp", xDigit);
                    form.Tab("obsato_default_tab");
                    form.UserClick("btnAuthentication");
                };
            }

            // Five attempts, then Cancel. Each bad attempt adds one message in order and leaves
            // the dialog open, so the only callback is the failure from Cancel. Length is checked
            // before digits: "12a4" has four characters, so it passes the length check and fails
            // the numeric one.
            var (results, messages) = Dialog.Open("nogrid",
                Try("", "7"), Try("123", "7"), Try("1234", "12"), Try("12a4", "7"), Try("1234", "x"),
                form => form.UserClick("btnCancel"));

            Assert.Equal(new[]
            {
                "Both PIN and X-Digit must be provided.",
                "PIN must be a 4-digit value.",
                "X-Digit must be a 1-digit value.",
                "PIN must be a numeric value.",
                "X-Digit must be a numeric value.",
            }, messages);
            Assert.Equal(new[] { "AUTH_FAIL" }, results);
        }

        [Fact]
        public void RecoveryPasswordMismatchFails()
        {
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("Recover_Login");
                form.UserType("txt_recover_pwd", "recover124");
                form.UserClick("btn_recover_login");
            });

            Assert.Equal(new[] { "Invalid Recover Password from ObsaTo. Contact your Administrator !!!" }, messages);
            Assert.Equal(new[] { "AUTH_FAIL" }, results);
        }
    }
}
