// The example host: does LogonUI's part for the provider, through the framework stand-in in
// stubs/CredentialProvider. It sets the scenario, builds the tiles, prints their fields, types the
// given user name and passwords into the user's tile and presses Submit (or the reset link), then
// prints the answer. The MFA dialog shows on the X display.
using System;
using System.Linq;
using System.Security;
using CyLock.CredentialProvider;
using QuavaBex;

static class Program
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment for the MFA dialog.
    /// </summary>
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: LogonHost logon|unlock|changepassword|uac|reset USER [PASSWORD [NEW CONFIRM]]");
            return 2;
        }
        // Any first word other than unlock, changepassword or uac runs the Logon scenario,
        // including "reset" and misspellings, so the reset path below always starts from a logon
        // tile.
        UsageScenario scenario =
            args[0] == "unlock" ? UsageScenario.Unlock :
            args[0] == "changepassword" ? UsageScenario.ChangePassword :
            args[0] == "uac" ? UsageScenario.Uac : UsageScenario.Logon;

        var provider = new CyLockCP();
        Guid clsid = typeof(CyLockCP).GUID;
        Console.WriteLine("Scenario supported: " + provider.IsUsageScenarioSupported(scenario, CredUIWinFlags.None));
        Console.WriteLine("Provider allowed: " + provider.IsProviderAllowed(scenario, CredUIWinFlags.None, ref clsid));
        if (!provider.SetUsageScenario(scenario, CredUIWinFlags.None))
        {
            Console.WriteLine("Scenario refused.");
            return 1;
        }

        var tiles = provider.GetTiles(new[] { new CredentialProviderUser(args[1]) });
        foreach (var t in tiles)
        {
            Console.WriteLine(t.IsGenericTile ? "Generic tile:" : "User tile:");
            foreach (var control in t.Controls)
            {
                Console.WriteLine($"  {control.Id,-24} {control.State,-26} {control.Label?.Replace("\n", " ")}");
            }
        }

        CredentialTile tile = tiles.Last();
        tile.Controls.GetControl<TextboxControl>("UsernameField").Text = args[1];
        Console.WriteLine("Typed user name; " + tile.Controls.GetControl<SmallLabelControl>("SigninLabel")?.Label);
        string[] passwordFields = { "PasswordField", "NewPasswordField", "ConfirmPasswordField" };
        // Arguments after USER fill the password fields by position: args[2] goes to
        // PasswordField, args[3] to NewPasswordField and args[4] to ConfirmPasswordField. With
        // four arguments only the first two fields are set, and anything past the fifth is
        // ignored.
        for (int i = 0; i < passwordFields.Length && i + 2 < args.Length; i++)
        {
            var password = new SecureString();
            foreach (char c in args[i + 2])
            {
                password.AppendChar(c);
            }
            tile.Controls.GetControl<SecurePasswordTextboxControl>(passwordFields[i]).Password = password;
        }

        // This path returns before Submit, so passwords typed above are never submitted.
        if (args[0] == "reset")
        {
            tile.Controls.GetControl<CommandLinkControl>("CommandLinkUsername").OnClick();
            Console.WriteLine("Reset link done.");
            return 0;
        }

        CredentialResponseBase response = tile.Submit();
        Console.WriteLine("IsSuccess: " + response.IsSuccess);
        Console.WriteLine("StatusText: " + response.StatusText);
        if (response is CredentialResponseSecure secure)
        {
            Console.WriteLine("Username: " + secure.Username);
            Console.WriteLine("Domain: " + secure.Domain);
        }
        // The exit code is 0 on success, 1 for a refused scenario or failed submit, and 2 for a
        // usage error.
        return response.IsSuccess ? 0 : 1;
    }
}
