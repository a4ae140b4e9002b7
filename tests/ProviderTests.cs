using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyLock.CredentialProvider;
using Xunit;

namespace QuavaBex.Tests
{
    public class ProviderTests
    {
        // Builds the tiles as LogonUI does: the scenario set, then the generic tile and bob's tile.
        internal static List<CredentialTile> Tiles(UsageScenario scenario, string dnsDomain = null)
        {
            // Both variables are process-wide and read by the provider, so they must be set before
            // it is built. Passing null removes the domain, which the tests treat as a machine
            // that is not domain-joined.
            Environment.SetEnvironmentVariable("COMPUTERNAME", "TESTPC");
            Environment.SetEnvironmentVariable("STUB_DNS_DOMAIN", dnsDomain);
            var provider = new CyLockCP();
            Assert.True(provider.SetUsageScenario(scenario, CredUIWinFlags.None));
            return provider.GetTiles(new[] { new CredentialProviderUser("bob") });
        }

        private static string Fields(CredentialTile tile)
        {
            return string.Join(",", tile.Controls.Select(c => c.Id));
        }

        [Fact]
        public void SignInTileOffersPasswordSubmitResetLinkAndThisPc()
        {
            // Last() is bob's tile and First() is the generic tile, matching the order GetTiles is
            // expected to return.
            CredentialTile tile = Tiles(UsageScenario.Logon).Last();

            Assert.Equal("CredProviderLabel,ImageCredentialProvider,UerTileImage,InfoLabel,UsernameField,PasswordField,SubmitButton,CommandLinkUsername,SigninLabel", Fields(tile));
            Assert.Equal("Sign in to: TESTPC", tile.Controls.GetControl<SmallLabelControl>("SigninLabel").Label);
            Assert.Equal(FieldState.DisplayInSelectedTileOnly, tile.Controls.GetControl<SmallLabelControl>("InfoLabel").State);
            // Bob's tile has a fixed user name, so its box is disabled. The generic tile keeps it
            // editable, only when selected.
            Assert.Equal(FieldState.Disabled, tile.Controls.GetControl<TextboxControl>("UsernameField").State);
            Assert.Equal(FieldState.DisplayInSelectedTileOnly, Tiles(UsageScenario.Logon).First().Controls.GetControl<TextboxControl>("UsernameField").State);
            Assert.Equal("bob", tile.Controls.GetControl<TextboxControl>("UsernameField").Text);
            // Submit sits next to the last password box: PasswordField here, ConfirmPasswordField
            // in the change-password tile.
            Assert.Same(tile.Controls.GetControl<SecurePasswordTextboxControl>("PasswordField"), tile.Controls.GetControl<SubmitButtonControl>("SubmitButton").AdjacentControl);
        }

        [Fact]
        public void ChangePasswordTileOffersOldNewAndConfirmPasswords()
        {
            CredentialTile tile = Tiles(UsageScenario.ChangePassword).Last();

            // Unlike the sign-in tile, this list ends without SigninLabel.
            Assert.Equal("CredProviderLabel,ImageCredentialProvider,UerTileImage,InfoLabel,UsernameField,PasswordField,NewPasswordField,ConfirmPasswordField,SubmitButton,CommandLinkUsername", Fields(tile));
            Assert.Equal("OLD Password", tile.Controls.GetControl<SecurePasswordTextboxControl>("PasswordField").Label);
            Assert.Same(tile.Controls.GetControl<SecurePasswordTextboxControl>("ConfirmPasswordField"), tile.Controls.GetControl<SubmitButtonControl>("SubmitButton").AdjacentControl);
        }

        [Fact]
        public void DomainJoinedTilesSignInToTheDomainWithHiddenHelpLabels()
        {
            List<CredentialTile> tiles = Tiles(UsageScenario.Logon, "corp.example");
            CredentialTile generic = tiles.First(), user = tiles.Last();

            Assert.Equal("CredProviderLabel,ImageCredentialProvider,UerTileImage,InfoLabel,UsernameField,PasswordField,SubmitButton,CommandLinkUsername,SigninLabel,HowDoISigninLabel,HowDoISigninLabel1", Fields(user));
            Assert.Equal("Sign in to: corp.example", user.Controls.GetControl<SmallLabelControl>("SigninLabel").Label);
            var help = generic.Controls.GetControl<SmallLabelControl>("HowDoISigninLabel1");
            Assert.Equal("Type TESTPC\\local user name to\nsign in to this PC only (not a domain).", help.Label);
            Assert.Equal(FieldState.Hidden, help.State);
            Assert.Equal(FieldState.Hidden, generic.Controls.GetControl<SmallLabelControl>("HowDoISigninLabel").State);
            Assert.Equal(FieldState.DisplayInSelectedTileOnly, generic.Controls.GetControl<TextboxControl>("UsernameField").State);
            Assert.Equal(FieldState.Disabled, user.Controls.GetControl<TextboxControl>("UsernameField").State);
        }

        [Fact]
        public void SignInLabelFollowsTheTypedUserName()
        {
            CredentialTile tile = Tiles(UsageScenario.Logon, "corp.example").First();
            var userName = tile.Controls.GetControl<TextboxControl>("UsernameField");
            var signIn = tile.Controls.GetControl<SmallLabelControl>("SigninLabel");

            // A ".\" prefix targets the local machine. A domain prefix switches the label back to
            // the DNS domain.
            userName.Text = ".\\bob";
            Assert.Equal("Sign in to: TESTPC", signIn.Label);

            userName.Text = "corp\\bob";
            Assert.Equal("Sign in to: corp.example", signIn.Label);
        }

        // UAC is served only while C:\Cylock.json (in the working directory) says "EnableUAC": "1".
        private static bool UacSupported(CyLockCP provider, bool enabled)
        {
            if (enabled)
            {
                // Overwrite is allowed, so a config left behind by an earlier run does not make
                // the copy throw.
                File.Copy("Cylock.json", "C:\\Cylock.json", true);
            }
            try
            {
                return provider.IsUsageScenarioSupported(UsageScenario.Uac, CredUIWinFlags.None);
            }
            finally
            {
                // This runs even for enabled == false, so UAC is never checked with a leftover
                // config. File.Delete does not throw when the file is absent.
                File.Delete("C:\\Cylock.json");
            }
        }

        [Fact]
        public void ServesLogonUnlockAndChangePasswordAndUacOnlyWhenEnabled()
        {
            var provider = new CyLockCP();

            Assert.True(provider.SetUsageScenario(UsageScenario.Logon, CredUIWinFlags.None));
            Assert.True(provider.SetUsageScenario(UsageScenario.Unlock, CredUIWinFlags.None));
            Assert.True(provider.SetUsageScenario(UsageScenario.ChangePassword, CredUIWinFlags.None));
            Assert.False(provider.SetUsageScenario(UsageScenario.CredUI, CredUIWinFlags.None));
            Assert.False(UacSupported(provider, false));
            Assert.True(UacSupported(provider, true));
        }

        [Fact]
        public void DomainJoinedMachineLeavesUserTilesOutOnceUacWasAccepted()
        {
            // Before any UAC check, the generic tile and bob's tile are both listed.
            Assert.Equal(2, Tiles(UsageScenario.Logon, "corp.example").Count);

            var provider = new CyLockCP();
            // STUB_DNS_DOMAIN is still "corp.example" from the call above, so this provider sees a
            // domain-joined machine.
            Assert.True(UacSupported(provider, true));
            var bob = new CredentialProviderUser("bob");
            Assert.True(provider.ShouldIncludeGenericTile());
            Assert.False(provider.ShouldIncludeUserTile(bob));
            // Clearing the domain brings user tiles back on the same provider instance.
            Environment.SetEnvironmentVariable("STUB_DNS_DOMAIN", null);
            Assert.True(provider.ShouldIncludeUserTile(bob));
        }

        [Fact]
        public void FilterAllowsOnlyThisProviderInItsFourScenarios()
        {
            var provider = new CyLockCP();
            Guid own = typeof(CyLockCP).GUID, other = Guid.NewGuid();

            foreach (var scenario in new[] { UsageScenario.Logon, UsageScenario.Unlock, UsageScenario.Uac, UsageScenario.ChangePassword })
            {
                Assert.True(provider.IsProviderAllowed(scenario, CredUIWinFlags.None, ref own));
                Assert.False(provider.IsProviderAllowed(scenario, CredUIWinFlags.None, ref other));
            }
            // CredUI is refused even for this provider's own GUID.
            Assert.False(provider.IsProviderAllowed(UsageScenario.CredUI, CredUIWinFlags.None, ref own));
        }
    }
}
