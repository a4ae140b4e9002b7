// Stand-in for the credential provider framework (namespace CyLock.CredentialProvider) that the
// provider in src/QuavaBex builds on. Windows' LogonUI loads the real one through COM; it is not
// to be had here. This holds only the members the provider calls, plus the few a host calls to do
// LogonUI's part: set the usage scenario, get the tiles, type into fields, press Submit or a link,
// and read the answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security;

namespace CyLock.CredentialProvider
{
    public enum UsageScenario
    {
        Logon,
        Unlock,
        ChangePassword,
        CredUI,
        Uac
    }

    [Flags]
    public enum CredUIWinFlags
    {
        None = 0
    }

    public enum FieldState
    {
        DisplayInBothTiles,
        DisplayInSelectedTileOnly,
        Hidden,
        Disabled
    }

    public abstract class ControlBase
    {
        protected ControlBase(string id, string label)
        {
            Id = id;
            Label = label;
        }

        public string Id { get; }

        public string Label { get; set; }

        public FieldState State { get; set; } = FieldState.DisplayInBothTiles;
    }

    public class CredentialProviderLabelControl : ControlBase
    {
        public CredentialProviderLabelControl(string id, string label) : base(id, label) { }
    }

    public class CredentialProviderLogoControl : ControlBase
    {
        public CredentialProviderLogoControl(string id, string label, Bitmap image) : base(id, label)
        {
            Image = image;
        }

        public Bitmap Image { get; }
    }

    public class SmallLabelControl : ControlBase
    {
        public SmallLabelControl(string id, string label) : base(id, label) { }
    }

    public class TextboxControl : ControlBase, INotifyPropertyChanged
    {
        private string text;

        public TextboxControl(string id, string label) : base(id, label) { }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
            }
        }
    }

    public class SecurePasswordTextboxControl : ControlBase
    {
        public SecurePasswordTextboxControl(string id, string label) : base(id, label) { }

        public SecureString Password { get; set; } = new SecureString();
    }

    public class SubmitButtonControl : ControlBase
    {
        public SubmitButtonControl(string id, string label, ControlBase adjacentControl) : base(id, label)
        {
            AdjacentControl = adjacentControl;
        }

        public ControlBase AdjacentControl { get; }
    }

    public class CommandLinkControl : ControlBase
    {
        public CommandLinkControl(string id, string label) : base(id, label) { }

        public Action OnClick { get; set; }
    }

    public class ControlCollection : IEnumerable<ControlBase>
    {
        private readonly List<ControlBase> controls;

        public ControlCollection(IEnumerable<ControlBase> controls)
        {
            this.controls = controls.ToList();
        }

        public T GetControl<T>(string id) where T : ControlBase
        {
            return controls.OfType<T>().FirstOrDefault(c => c.Id == id);
        }

        public IEnumerator<ControlBase> GetEnumerator() => controls.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CredentialProviderUser
    {
        public CredentialProviderUser(string qualifiedUserName)
        {
            QualifiedUserName = qualifiedUserName;
        }

        public string QualifiedUserName { get; }
    }

    public class CredentialResponseBase
    {
        public bool IsSuccess { get; set; }

        public string StatusText { get; set; }
    }

    public class CredentialResponseSecure : CredentialResponseBase
    {
        public string Username { get; set; }

        public string Domain { get; set; }

        public SecureString Password { get; set; }
    }

    public class ChangePasswordResponse : CredentialResponseBase
    {
    }

    public abstract class CredentialTile
    {
        protected CredentialTile(CredentialProviderBase credentialProvider)
        {
            CredentialProvider = credentialProvider;
        }

        public CredentialProviderBase CredentialProvider { get; }

        public ControlCollection Controls { get; private set; }

        public UsageScenario UsageScenario { get; private set; }

        public virtual bool IsGenericTile => true;

        public abstract void Initialize();

        protected abstract CredentialResponseBase GetCredentials();

        protected abstract ChangePasswordResponse ChangePassword();

        // What LogonUI does when a tile is shown: give it its own controls, then initialize it.
        internal void Load(UsageScenario scenario)
        {
            UsageScenario = scenario;
            Controls = new ControlCollection(CredentialProvider.GetControls(scenario));
            Initialize();
        }

        // What LogonUI does when Submit is pressed: a password change in that scenario, else a
        // sign-in.
        public CredentialResponseBase Submit()
        {
            if (UsageScenario == UsageScenario.ChangePassword)
            {
                return ChangePassword();
            }
            return GetCredentials();
        }
    }

    public abstract class CredentialTile2 : CredentialTile
    {
        protected CredentialTile2(CredentialProviderBase credentialProvider) : base(credentialProvider) { }

        protected CredentialTile2(CredentialProviderBase credentialProvider, CredentialProviderUser user)
            : base(credentialProvider)
        {
            User = user;
        }

        public CredentialProviderUser User { get; }

        public override bool IsGenericTile => User == null;
    }

    public abstract class CredentialProviderBase
    {
        public UsageScenario UsageScenario { get; private set; }

        public abstract CredentialTile CreateGenericTile();

        public abstract CredentialTile2 CreateUserTile(CredentialProviderUser user);

        public abstract IEnumerable<ControlBase> GetControls(UsageScenario cpus);

        public abstract bool IsUsageScenarioSupported(UsageScenario cpus, CredUIWinFlags dwFlags);

        public abstract bool ShouldIncludeGenericTile();

        public abstract bool ShouldIncludeUserTile(CredentialProviderUser user);

        public abstract bool IsProviderAllowed(UsageScenario scenario, CredUIWinFlags uiFlags, ref Guid clsIdProvider);

        // LogonUI's SetUsageScenario: refused when the provider does not serve the scenario.
        public bool SetUsageScenario(UsageScenario scenario, CredUIWinFlags flags)
        {
            if (!IsUsageScenarioSupported(scenario, flags))
            {
                return false;
            }
            UsageScenario = scenario;
            return true;
        }

        // LogonUI's tile enumeration: the generic tile and one tile per user, as the provider says.
        public List<CredentialTile> GetTiles(IEnumerable<CredentialProviderUser> users)
        {
            var tiles = new List<CredentialTile>();
            if (ShouldIncludeGenericTile())
            {
                tiles.Add(CreateGenericTile());
            }
            tiles.AddRange(users.Where(ShouldIncludeUserTile).Select(CreateUserTile));
            foreach (var tile in tiles)
            {
                tile.Load(UsageScenario);
            }
            return tiles;
        }
    }
}
