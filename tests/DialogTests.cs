/*
 * Drives the MFA dialog through each way of passing or failing it, against the server fixture. The
 * static Dialog class opens CyLockCP.PerformMFA under Ui.Run with a list of steps and gathers the
 * callback results. It also gives steps user-like helpers: switching tabs, clicking or typing only
 * into controls that are on top at their centre, reading the enabled method buttons, rendering a
 * control and decoding a QR code from it, and computing the current TOTP for a sample user. The
 * tests compare what the dialog shows with what the fixture's outbox says was delivered. They
 * restart the server before tests that need "nogrid" to have no PIN.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuavaBex.Tests
{
    /// <summary>Opens the MFA dialog the way the provider does and keeps what it answered.</summary>
    internal static class Dialog
    {
        /// <summary>CyLockCP.PerformMFA for the user, driven by the steps: the callbacks and the messages shown.</summary>
        public static (List<string> Results, List<string> Messages) Open(string user, params Action<Form>[] steps)
        {
            var results = new List<string>();
            // PerformMFA reports through results.Add, and the list that Ui.Run returns is kept as
            // the messages shown.
            List<string> messages = Ui.Run(() => CyLockCP.PerformMFA(user, results.Add), steps);
            return (results, messages);
        }

        /// <summary>Brings a tab page to the front, as a user clicking its tab does.</summary>
        public static void Tab(this Form form, string page)
        {
            var tabs = form.Find<TabControl>("obsato_options_tab");
            tabs.SelectedTab = tabs.TabPages[page];
        }

        /// <summary>Whether the control is what a user finds on the screen at its centre (shown and not covered).</summary>
        public static bool Reachable(this Form form, string name)
        {
            Control target = form.Find<Control>(name);
            // The target's centre in screen coordinates, so it can be converted into each parent's
            // client coordinates as the walk descends.
            Point centre = target.PointToScreen(new Point(target.Width / 2, target.Height / 2));
            Control at = form;
            // Descends from the form one level at a time to the child under the point, skipping
            // invisible controls; the loop stops at the deepest control there. A hidden target is
            // never reached, and a target covered by a sibling drawn above it yields that sibling,
            // so the result is false.
            for (Control child; (child = at.GetChildAtPoint(at.PointToClient(centre), GetChildAtPointSkip.Invisible)) != null;)
            {
                at = child;
            }
            return at == target;
        }

        /// <summary>Clicks the button as a user does: only if it can be seen.</summary>
        public static void UserClick(this Form form, string button)
        {
            // The assertion stops the test before the press when the button is hidden or covered,
            // so a step cannot click what a user could not.
            Assert.True(form.Reachable(button), button + " cannot be reached");
            form.Press(button);
        }

        /// <summary>Types into the box as a user does: only if it can be seen.</summary>
        public static void UserType(this Form form, string textBox, string text)
        {
            Assert.True(form.Reachable(textBox), textBox + " cannot be reached");
            form.Type(textBox, text);
        }

        public static string[] EnabledMethods(this Form form)
        {
            // Names of the enabled buttons in the methods panel, sorted so they compare with lists
            // written in order, such as AllMethods; Cast throws if the panel holds any other kind
            // of control.
            return form.Find<Panel>("tryoutPanel").Controls.Cast<Button>().Where(b => b.Enabled).Select(b => b.Name).OrderBy(n => n).ToArray();
        }

        /// <summary>The control as it draws itself on the screen.</summary>
        public static Bitmap Drawn(Control control)
        {
            var image = new Bitmap(control.Width, control.Height);
            // DrawToBitmap captures the control's own painting rather than reading its Image
            // property.
            control.DrawToBitmap(image, new Rectangle(0, 0, control.Width, control.Height));
            return image;
        }

        /// <summary>The text of the QR code in the image (the dialog draws it with no quiet zone, so one is added).</summary>
        public static string QrText(Image image)
        {
            // Adds a 20-pixel white border on every side: a 100×100 image becomes 140×140, with
            // the image at (20, 20).
            using (var padded = new Bitmap(image.Width + 40, image.Height + 40))
            {
                using (Graphics g = Graphics.FromImage(padded))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, 20, 20, image.Width, image.Height);
                }
                // Decode returns null when no code is found, and the result is then null.
                return new ZXing.BarcodeReader().Decode(padded)?.Text;
            }
        }

        /// <summary>The code the user's phone app shows now (RFC 6238, the secret from the sample users).</summary>
        public static string Totp(string user)
        {
            // The user's base32 secret, read from the same users.json that the fixture's server
            // loads.
            string secret = (string)JObject.Parse(File.ReadAllText("users.json"))["users"][user]["secret"];
            var key = new List<byte>();
            int buffer = 0, bits = 0;
            foreach (char c in secret)
            {
                // Base32 decoding: each character adds its 5-bit index to the buffer, kept to 16
                // bits. Once 8 or more bits are pending, the top 8 become a byte. Two characters
                // give 10 bits: one byte, with 2 bits left over.
                buffer = (buffer << 5 | "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567".IndexOf(c)) & 0xFFFF;
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    key.Add((byte)(buffer >> bits));
                }
            }
            // The time step is whole 30-second periods since the Unix epoch. It is reversed below
            // so the 8-byte counter is big-endian on a little-endian machine, as the HMAC input
            // requires.
            byte[] counter = BitConverter.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30);
            Array.Reverse(counter);
            byte[] hash = new HMACSHA1(key.ToArray()).ComputeHash(counter);
            // Dynamic truncation: the low four bits of the last byte pick an offset from 0 to 15.
            // The four bytes from there form a 31-bit number with the top bit cleared.
            int offset = hash[hash.Length - 1] & 0x0f;
            int binary = (hash[offset] & 0x7f) << 24 | hash[offset + 1] << 16 | hash[offset + 2] << 8 | hash[offset + 3];
            // Keeps the last six decimal digits, zero-padded: 1284755224 gives "755224" and
            // 1000042 gives "000042".
            return (binary % 1000000).ToString("D6");
        }
    }

    /// <summary>The MFA dialog's jobs, each through the dialog against the server stand-in.</summary>
    [Collection("AuthServer")]
    public class DialogTests
    {
        /// <summary>
        /// All fourteen method buttons, in the order that EnabledMethods sorts them, for a user who
        /// is offered every method.
        /// </summary>
        private static readonly string[] AllMethods = { "btnCrDisplay", "btnCrEmail", "btnCrSms", "btnGrid", "btnPotpEmail", "btnPotpSms", "btnPush", "btnPushBio", "btnPushPin", "btnQrAccept", "btnQrBio", "btnQrPin", "btnTotp", "btnVoice" };
        private readonly AuthServerFixture server;

        public DialogTests(AuthServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void WithoutTheSettingsFileTheDialogSaysSoAndNeverPasses()
        {
            string settings = File.ReadAllText(AuthServerFixture.SettingsFile);
            // The file is removed for this test only and rewritten in finally, because other tests
            // share it.
            File.Delete(AuthServerFixture.SettingsFile);
            try
            {
                var (results, messages) = Dialog.Open("alice");

                Assert.Equal(new[] { "ObsaTo Configuration File Not Found" }, messages);
                Assert.Equal(new[] { "AUTH_FAIL" }, results);
            }
            finally
            {
                File.WriteAllText(AuthServerFixture.SettingsFile, settings);
            }
        }

        [Fact]
        public void OpeningShowsTheServerUpAndTheDevicesAndOffersTheUsersMethods()
        {
            // The server-up image is read by reflection from the dialog's assembly, since the
            // resource property is not public; a matching pixel at (0, 0) stands for showing that
            // image.
            var serverOn = (Bitmap)typeof(CyLockCP).Assembly.GetType("QuavaBex.SolbeLorResource")
                .GetProperty("server_on", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

            var (results, messages) = Dialog.Open("alice", form =>
            {
                var status = (Bitmap)form.Find<PictureBox>("picserverstatus").Image;
                Assert.Equal(serverOn.GetPixel(0, 0), status.GetPixel(0, 0));
                // The user's devices are shown on one comma-separated line.
                Assert.Equal("Pixel 7, iPad", form.Find<TextBox>("txtDefaultDevice").Text);
                Assert.Equal(AllMethods, form.EnabledMethods());
                form.Tab("obsato_default_tab");
                Assert.False(form.Find<Panel>("qrpanel").Visible);
                form.UserClick("btnCancel");
            });

            Assert.Equal(new[] { "AUTH_FAIL" }, results);
            // Cancel yields the failure callback with no message.
            Assert.Empty(messages);
        }

        [Fact]
        public void PreferredPushPassesWhenThePhoneAccepts()
        {
            var (results, messages) = Dialog.Open("push", form =>
            {
                Assert.Equal("Your Preferred Autentication Mode is : ONLINE  and Type is : AUTH PUSH", form.Find<Label>("lblpreferred_auth").Text);
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void PreferredQrPushShowsTheServersPayloadAndPassesOnceScanned()
        {
            string scanned = null;
            var (results, messages) = Dialog.Open("qr", form =>
            {
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
                // Read from the picture box's Image property, unlike the other QR checks, which
                // render the control.
                scanned = Dialog.QrText(form.Find<PictureBox>("picprederredqr").Image);
            });

            // Only the user id field is checked in the scanned payload, which is JSON text.
            Assert.Contains("\"uid_sp\":\"qr\"", scanned);
            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void PreferredCrOtpDisplayShowsTheChallengeAndPassesWithItsResponse()
        {
            var (results, messages) = Dialog.Open("crdisplay", form =>
            {
                // Challenge and response are read from the outbox while the dialog is open, after
                // the server has delivered them.
                string challenge = server.Delivered("CROTP", "crdisplay", "challenge");
                Label shown = form.Find<Label>("lblpreferredauthQRDisplay");
                Assert.True(form.Reachable("lblpreferredauthQRDisplay"));
                Assert.Equal(challenge, shown.Text);
                // The challenge text is shown in red.
                Assert.Equal(Color.Red.ToArgb(), shown.ForeColor.ToArgb());
                Assert.Equal(challenge, Dialog.QrText(Dialog.Drawn(form.Find<PictureBox>("picprederredqr"))));
                form.UserType("txtprefferdauth_resp", server.Delivered("CROTP", "crdisplay", "response"));
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void PreferredTotpPassesWithTheAppsCode()
        {
            var (results, messages) = Dialog.Open("totp", form =>
            {
                // Computed from the shared secret, as the user's phone app would compute it, at
                // the moment the step runs.
                form.UserType("txtprefferdauth_resp", Dialog.Totp("totp"));
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void EnforcedTotpTakesThePlaceOfThePreferredPush()
        {
            var (results, messages) = Dialog.Open("enforced", form =>
            {
                // The label shows the enforced TOTP method, so the TOTP code typed below is what
                // passes.
                Assert.Equal("Your Preferred Autentication Mode is : OFFLINE  and Type is : TOTP AUTH", form.Find<Label>("lblpreferred_auth").Text);
                form.UserType("txtprefferdauth_resp", Dialog.Totp("enforced"));
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void PreferredGridPassesWithTheCodeFromThePin()
        {
            var (results, messages) = Dialog.Open("grid", form =>
            {
                form.UserType("txtprefferdauth_resp", server.Delivered("GRID", "grid", "code"));
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void WithoutAGridPinThePreferredTabSetsOneAndAsksToSignInAgain()
        {
            // Restarts so "nogrid" has no PIN left from an earlier test, and the preferred tab
            // offers to set one.
            server.Restart();
            var (results, messages) = Dialog.Open("nogrid", form =>
            {
                form.UserType("txtprefferdauth_resp", "4321");
                form.UserType("txtprefferdxdigit_resp", "7");
                form.Tab("obsato_default_tab");
                // Without a PIN, the default tab's button reads "Set GRID PIN".
                Assert.Equal("Set GRID PIN", form.Find<Button>("btnAuthentication").Text);
                form.UserClick("btnAuthentication");
            });

            Assert.Equal(new[] { "GRID PIN & X-Digit Set Successfully. Press OK button to re-login" }, messages);
            // Setting the PIN does not sign the user in: the callback is a failure, and the
            // message asks the user to sign in again.
            Assert.Equal(new[] { "AUTH_FAIL" }, results);
            // Signing in again gets a grid made for the new PIN.
            Dialog.Open("nogrid", form =>
            {
                form.Tab("obsato_default_tab");
                form.UserClick("btnCancel");
            });
            // The second open made the server deliver a grid code; that code is checked to have
            // four characters.
            Assert.Equal(4, server.Delivered("GRID", "nogrid", "code").Length);
        }

        [Fact]
        public void WithoutADeviceTheRegistrationQrShowsAndQrCompletedFails()
        {
            var (results, messages) = Dialog.Open("nodevice", form =>
            {
                form.Tab("obsato_default_tab");
                // The registration token that the server issued for this user is what both the QR
                // code and its label must carry.
                string token = server.Delivered("REGTOKEN", "nodevice", "token");
                PictureBox qr = form.Find<PictureBox>("picqr");
                Assert.True(form.Reachable("picqr") && form.Reachable("lblqrvalue"));
                Assert.Equal(token, Dialog.QrText(Dialog.Drawn(qr)));
                Assert.Equal(token, form.Find<Label>("lblqrvalue").Text);
                Assert.Equal("No Devices Found.", form.Find<TextBox>("txtDefaultDevice").Text);
                // With no device, the main button is disabled and only five methods remain
                // enabled.
                Assert.False(form.Find<Button>("btnAuthentication").Enabled);
                Assert.Equal(new[] { "btnGrid", "btnPotpEmail", "btnPotpSms", "btnPush", "btnVoice" }, form.EnabledMethods());
                // Pressing the scan-completed button still leads to a failure callback with no
                // message.
                form.UserClick("btnQRScanCompleted");
            });

            Assert.Equal(new[] { "AUTH_FAIL" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void WithoutADeviceTheEnforcedMethodIsStarted()
        {
            var (results, messages) = Dialog.Open("nodevenforced", form =>
            {
                Assert.Equal("Your Preferred Autentication Mode is : OFFLINE  and Type is : POTP SMS", form.Find<Label>("lblpreferred_auth").Text);
                // The enforced SMS OTP was sent on open, before any button is pressed; its code
                // has six characters.
                Assert.Equal(6, server.Delivered("OTP", "nodevenforced", "code").Length);
                form.Tab("obsato_default_tab");
                form.UserClick("btnCancel");
            });

            Assert.Equal(new[] { "AUTH_FAIL" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void TryOtherPushPasses()
        {
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("tryOtherOption");
                // Try-other push with PIN passes for alice as soon as the button is pressed, with
                // no further step.
                form.UserClick("btnPushPin");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void TryOtherQrPushShowsTheServersPayloadAndPasses()
        {
            foreach (string button in new[] { "btnQrAccept", "btnQrPin", "btnQrBio" })
            {
                string scanned = null;
                // Reset for each button, since each pass of the loop opens a new dialog.
                bool painted = false, paintedBeforeTheScan = false;
                var (results, messages) = Dialog.Open("alice", form =>
                {
                    PictureBox qr = form.Find<PictureBox>("pictryotherqr");
                    // Records only paints that happen while the picture box holds an image, so an
                    // empty paint does not count.
                    qr.Paint += (s, e) => painted |= qr.Image != null;
                    form.Tab("tryOtherOption");
                    form.UserClick(button);
                    // The click returns after the validation, which waits for the phone to scan the QR painted before it.
                    paintedBeforeTheScan = painted;
                    // Decoded after the click returns, from what the box draws.
                    scanned = Dialog.QrText(Dialog.Drawn(qr));
                });

                // The button name is the assertion message, which shows which of the three buttons
                // failed.
                Assert.True(paintedBeforeTheScan, button);
                Assert.Contains("\"uid_sp\":\"alice\"", scanned);
                Assert.Equal(new[] { "AUTH_PASS" }, results);
                Assert.Empty(messages);
            }
        }

        [Fact]
        public void TryOtherCrOtpDisplayShowsTheChallengeAndPassesWithItsResponse()
        {
            // The click and the checks are separate steps. The second step reads the challenge,
            // checks the label, the QR code and the hidden methods panel, then types the response.
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("tryOtherOption");
                form.UserClick("btnCrDisplay");
            }, form =>
            {
                string challenge = server.Delivered("CROTP", "alice", "challenge");
                Label shown = form.Find<Label>("lbltryotherauthQRDisplay");
                // The methods panel is hidden while the challenge and its QR code are on screen.
                Assert.True(form.Reachable("lbltryotherauthQRDisplay") && form.Reachable("pictryotherqr") && !form.Find<Panel>("tryoutPanel").Visible);
                Assert.Equal(challenge, shown.Text);
                Assert.Equal(Color.Red.ToArgb(), shown.ForeColor.ToArgb());
                Assert.Equal(challenge, Dialog.QrText(Dialog.Drawn(form.Find<PictureBox>("pictryotherqr"))));
                form.UserType("txttryauthresp", server.Delivered("CROTP", "alice", "response"));
                form.UserClick("btntry_auth_offline");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void TryOtherVoiceOtpPassesWithTheCodeCalledOut()
        {
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("tryOtherOption");
                form.UserClick("btnVoice");
            }, form =>
            {
                Assert.Equal("OTP sent by VOICE", form.Find<Label>("lblotherauthdisplay").Text);
                // The voice code is read from the outbox, as if it had been heard on the call.
                form.UserType("txttryauthresp", server.Delivered("OTP", "alice", "code"));
                form.UserClick("btntry_auth_offline");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void TryOtherTotpPassesWithTheAppsCode()
        {
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("tryOtherOption");
                form.UserClick("btnTotp");
                // TOTP needs no delivered code, so the code is typed in the same step as the
                // click.
                form.UserType("txttryauthresp", Dialog.Totp("alice"));
                form.UserClick("btntry_auth_offline");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void TryOtherGridPassesWithTheCodeFromThePin()
        {
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("tryOtherOption");
                form.UserClick("btnGrid");
            }, form =>
            {
                form.UserType("txttryauthresp", server.Delivered("GRID", "alice", "code"));
                form.UserClick("btntry_auth_offline");
            });

            Assert.Equal(new[] { "AUTH_PASS" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void WithoutAGridPinTryOtherGridSetsOneAndAsksToSignInAgain()
        {
            // Restarts, as in the preferred-tab case, so "nogrid" again has no PIN.
            server.Restart();
            var (results, messages) = Dialog.Open("nogrid", form =>
            {
                form.Tab("tryOtherOption");
                form.UserClick("btnGrid");
                // For a user without a PIN, picking the grid method shows the PIN and X-Digit
                // labels and changes the try-other button's text.
                Assert.True(form.Reachable("lbltryothergridpin") && form.Reachable("lbltryotherxdigit"));
                Assert.Equal("Set GRID PIN", form.Find<Button>("btntry_auth_offline").Text);
                form.UserType("txttryauthresp", "8642");
                form.UserType("txttryauthxdigit", "1");
                form.UserClick("btntry_auth_offline");
            });

            Assert.Equal(new[] { "GRID PIN & X-Digit Set Successfully. Press OK button to re-login" }, messages);
            Assert.Equal(new[] { "AUTH_FAIL" }, results);
        }

        [Fact]
        public void TryOtherCancelFails()
        {
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("tryOtherOption");
                form.UserClick("btnCrEmail");
            }, form =>
            {
                // Cancelling after picking a method fails with no message.
                form.UserClick("BtnOtherAuthCancel");
            });

            Assert.Equal(new[] { "AUTH_FAIL" }, results);
            Assert.Empty(messages);
        }

        [Fact]
        public void RecoveryPasswordMatchingTheSettingPasses()
        {
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("Recover_Login");
                // The recovery box masks its text.
                Assert.True(form.Find<TextBox>("txt_recover_pwd").UseSystemPasswordChar);
                form.UserType("txt_recover_pwd", "recover123");
                form.UserClick("btn_recover_login");
            });

            // A correct recovery password shows a success message and passes.
            Assert.Equal(new[] { "ObsaTo Recover Mode Success !!!" }, messages);
            Assert.Equal(new[] { "AUTH_PASS" }, results);
        }

        [Fact]
        public void CancelFails()
        {
            var (results, messages) = Dialog.Open("alice", form =>
            {
                form.Tab("obsato_default_tab");
                form.UserClick("btnCancel");
            });

            Assert.Equal(new[] { "AUTH_FAIL" }, results);
            Assert.Empty(messages);
        }

        // SPI_GETxxx of the filter, toggle, mouse, sticky and high-contrast keys; SPI_SETxxx is one more.
        private static readonly uint[] Hotkeys = { 0x32, 0x34, 0x36, 0x3A, 0x42 };

        /// <summary>
        /// The P/Invoke takes the settings structure as a uint array, marshalled in and out so the
        /// get action can fill it.
        /// </summary>
        [DllImport("libwin32stub.so")]
        private static extern bool SystemParametersInfo(uint action, uint size, [In, Out] uint[] param, uint ini);

        /// <summary>
        /// Reads one setting's current flags through its get action.
        /// </summary>
        private static uint HotkeyFlags(uint get)
        {
            // Seven 4-byte values, 28 bytes in all, matching the size passed in the call; element
            // 1 is the value the test compares as the flags.
            var setting = new uint[7];
            SystemParametersInfo(get, 28, setting, 0);
            return setting[1];
        }

        private static object TaskManagerDisabled()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\System"))
            {
                // Null when the policy key does not exist; otherwise the boxed value that is
                // compared with 1 or 0 below.
                return key?.GetValue("DisableTaskMgr");
            }
        }

        [Fact]
        public void WhileOpenHotkeysAndTaskManagerAreOffAndBothComeBackWhenItFailsOrPasses()
        {
            foreach (uint get in Hotkeys)
            {
                // Every setting starts from 0x7F, so the dialog's changes and their undoing can be
                // seen; the first element, 28, is the structure size.
                SystemParametersInfo(get + 1, 28, new uint[] { 28, 0x7F, 0, 0, 0, 0, 0 }, 0);
            }
            Action<Form> lockedDown = form =>
            {
                // While the dialog is open, every setting reads 0x73 (0x7F with the 0x0C bits
                // cleared), and the Task Manager policy is 1.
                Assert.All(Hotkeys, get => Assert.Equal(0x73u, HotkeyFlags(get)));
                Assert.Equal(1, TaskManagerDisabled());
            };
            // Checked after each dialog closes: the settings are back at 0x7F and the policy is
            // back at 0.
            Action restored = () =>
            {
                Assert.All(Hotkeys, get => Assert.Equal(0x7Fu, HotkeyFlags(get)));
                Assert.Equal(0, TaskManagerDisabled());
            };

            // Runs once failing and once passing, so both ways out are shown to restore the
            // settings.
            var failed = Dialog.Open("alice", lockedDown, form =>
            {
                form.Tab("obsato_default_tab");
                form.UserClick("btnCancel");
            });
            Assert.Equal(new[] { "AUTH_FAIL" }, failed.Results);
            restored();

            var passed = Dialog.Open("push", lockedDown, form =>
            {
                form.Tab("obsato_default_tab");
                form.UserClick("btnAuthentication");
            });
            Assert.Equal(new[] { "AUTH_PASS" }, passed.Results);
            restored();
        }
    }
}
