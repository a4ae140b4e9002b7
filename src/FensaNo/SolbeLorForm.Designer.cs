namespace FensaNo
{
    partial class SolbeLorForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolbeLorForm));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.obsato_options_tab = new System.Windows.Forms.TabControl();
            this.obsato_prefauth_tab = new System.Windows.Forms.TabPage();
            this.picprederredqr = new System.Windows.Forms.PictureBox();
            this.panel_processpreferredauth = new System.Windows.Forms.Panel();
            this.lblpreferredxdigit = new System.Windows.Forms.Label();
            this.lblpreferredgridpin = new System.Windows.Forms.Label();
            this.webpreferred = new System.Windows.Forms.WebBrowser();
            this.txtprefferdxdigit_resp = new System.Windows.Forms.TextBox();
            this.lblpreferredauthQRDisplay = new System.Windows.Forms.Label();
            this.lblsuperuser = new System.Windows.Forms.Label();
            this.lbluserlogin = new System.Windows.Forms.Label();
            this.txtproblemscanning_pref = new System.Windows.Forms.RichTextBox();
            this.lblpreferred_auth = new System.Windows.Forms.Label();
            this.lblpreferreddisplay = new System.Windows.Forms.Label();
            this.txtprefferdauth_resp = new System.Windows.Forms.TextBox();
            this.obsato_default_tab = new System.Windows.Forms.TabPage();
            this.btnQRScanCompleted = new System.Windows.Forms.Button();
            this.txtproblemscanning = new System.Windows.Forms.RichTextBox();
            this.lblqrvalue = new System.Windows.Forms.Label();
            this.picqr = new System.Windows.Forms.PictureBox();
            this.qrpanel = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.lblotherauthdisplay = new System.Windows.Forms.Label();
            this.labelauthname = new System.Windows.Forms.Label();
            this.txtdefaultxdigit_resp = new System.Windows.Forms.TextBox();
            this.lbldefaultxdigit = new System.Windows.Forms.Label();
            this.webdefault = new System.Windows.Forms.WebBrowser();
            this.lbldefaultgridpin = new System.Windows.Forms.Label();
            this.labeluserlogin = new System.Windows.Forms.Label();
            this.lblcylockuserrole = new System.Windows.Forms.Label();
            this.picserverstatus = new System.Windows.Forms.PictureBox();
            this.txtdefaultduration_resp = new System.Windows.Forms.TextBox();
            this.btnAuthentication = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtDefaultDevice = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtdefaultauthtype_resp = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtdefaultauthmode_resp = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtdefaultresult_resp = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtotherauthtype_resp = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtotherauthmode_resp = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtotherauthresul_resp = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.lblpreferedqr = new System.Windows.Forms.Label();
            this.lbldefaultduration = new System.Windows.Forms.Label();
            this.lbldefaultcylockdevice = new System.Windows.Forms.Label();
            this.tryOtherOption = new System.Windows.Forms.TabPage();
            this.tryoutPanel = new System.Windows.Forms.Panel();
            this.btnPush = new System.Windows.Forms.Button();
            this.btnPushPin = new System.Windows.Forms.Button();
            this.btnPushBio = new System.Windows.Forms.Button();
            this.btnQrAccept = new System.Windows.Forms.Button();
            this.btnQrPin = new System.Windows.Forms.Button();
            this.btnQrBio = new System.Windows.Forms.Button();
            this.btnCrDisplay = new System.Windows.Forms.Button();
            this.btnCrEmail = new System.Windows.Forms.Button();
            this.btnCrSms = new System.Windows.Forms.Button();
            this.btnPotpEmail = new System.Windows.Forms.Button();
            this.btnPotpSms = new System.Windows.Forms.Button();
            this.btnVoice = new System.Windows.Forms.Button();
            this.btnTotp = new System.Windows.Forms.Button();
            this.btnGrid = new System.Windows.Forms.Button();
            this.processotherauthpanel = new System.Windows.Forms.Panel();
            this.pictryotherqr = new System.Windows.Forms.PictureBox();
            this.lbltryotherauthQRDisplay = new System.Windows.Forms.Label();
            this.pictryothergrid = new System.Windows.Forms.WebBrowser();
            this.lbltryothergridpin = new System.Windows.Forms.Label();
            this.lbltryotherxdigit = new System.Windows.Forms.Label();
            this.txttryauthresp = new System.Windows.Forms.TextBox();
            this.txttryauthxdigit = new System.Windows.Forms.TextBox();
            this.txtotherauthsteps = new System.Windows.Forms.RichTextBox();
            this.btntry_auth_offline = new System.Windows.Forms.Button();
            this.BtnOtherAuthCancel = new System.Windows.Forms.Button();
            this.Recover_Login = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt_recover_pwd = new System.Windows.Forms.TextBox();
            this.btn_recover_login = new System.Windows.Forms.Button();
            this.obsato_options_tab.SuspendLayout();
            this.obsato_prefauth_tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picprederredqr)).BeginInit();
            this.obsato_default_tab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picqr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picserverstatus)).BeginInit();
            this.qrpanel.SuspendLayout();
            this.tryOtherOption.SuspendLayout();
            this.tryoutPanel.SuspendLayout();
            this.processotherauthpanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictryotherqr)).BeginInit();
            this.Recover_Login.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            // 
            // obsato_options_tab
            // 
            this.obsato_options_tab.Controls.Add(this.obsato_prefauth_tab);
            this.obsato_options_tab.Controls.Add(this.obsato_default_tab);
            this.obsato_options_tab.Controls.Add(this.tryOtherOption);
            this.obsato_options_tab.Controls.Add(this.Recover_Login);
            this.obsato_options_tab.Location = new System.Drawing.Point(1, 4);
            this.obsato_options_tab.Margin = new System.Windows.Forms.Padding(2);
            this.obsato_options_tab.Name = "obsato_options_tab";
            this.obsato_options_tab.SelectedIndex = 0;
            this.obsato_options_tab.Size = new System.Drawing.Size(894, 536);
            this.obsato_options_tab.TabIndex = 70;
            // 
            // obsato_prefauth_tab
            // 
            this.obsato_prefauth_tab.BackColor = System.Drawing.Color.White;
            this.obsato_prefauth_tab.Controls.Add(this.picprederredqr);
            this.obsato_prefauth_tab.Controls.Add(this.txtproblemscanning_pref);
            this.obsato_prefauth_tab.Controls.Add(this.lblpreferred_auth);
            this.obsato_prefauth_tab.Controls.Add(this.lblpreferreddisplay);
            this.obsato_prefauth_tab.Controls.Add(this.txtprefferdauth_resp);
            this.obsato_prefauth_tab.Controls.Add(this.panel_processpreferredauth);
            this.obsato_prefauth_tab.Location = new System.Drawing.Point(4, 22);
            this.obsato_prefauth_tab.Margin = new System.Windows.Forms.Padding(2);
            this.obsato_prefauth_tab.Name = "obsato_prefauth_tab";
            this.obsato_prefauth_tab.Padding = new System.Windows.Forms.Padding(2);
            this.obsato_prefauth_tab.Size = new System.Drawing.Size(886, 510);
            this.obsato_prefauth_tab.TabIndex = 0;
            this.obsato_prefauth_tab.Text = "ObsaTo Preferred Auth";
            // 
            // picprederredqr
            // 
            this.picprederredqr.Location = new System.Drawing.Point(0, 0);
            this.picprederredqr.Margin = new System.Windows.Forms.Padding(2);
            this.picprederredqr.Name = "picprederredqr";
            this.picprederredqr.Size = new System.Drawing.Size(0, 0);
            this.picprederredqr.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picprederredqr.TabIndex = 76;
            this.picprederredqr.TabStop = false;
            // 
            // panel_processpreferredauth
            // 
            this.panel_processpreferredauth.Controls.Add(this.lblpreferredxdigit);
            this.panel_processpreferredauth.Controls.Add(this.lblpreferredgridpin);
            this.panel_processpreferredauth.Controls.Add(this.webpreferred);
            this.panel_processpreferredauth.Controls.Add(this.txtprefferdxdigit_resp);
            this.panel_processpreferredauth.Controls.Add(this.lblpreferredauthQRDisplay);
            this.panel_processpreferredauth.Controls.Add(this.lblsuperuser);
            this.panel_processpreferredauth.Controls.Add(this.lbluserlogin);
            this.panel_processpreferredauth.Location = new System.Drawing.Point(155, 0);
            this.panel_processpreferredauth.Margin = new System.Windows.Forms.Padding(2);
            this.panel_processpreferredauth.Name = "panel_processpreferredauth";
            this.panel_processpreferredauth.Size = new System.Drawing.Size(700, 375);
            this.panel_processpreferredauth.TabIndex = 89;
            // 
            // lblpreferredxdigit
            // 
            this.lblpreferredxdigit.AutoSize = true;
            this.lblpreferredxdigit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpreferredxdigit.Location = new System.Drawing.Point(127, 162);
            this.lblpreferredxdigit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblpreferredxdigit.Name = "lblpreferredxdigit";
            this.lblpreferredxdigit.Size = new System.Drawing.Size(73, 17);
            this.lblpreferredxdigit.TabIndex = 23;
            this.lblpreferredxdigit.Text = "Grid X Value";
            this.lblpreferredxdigit.Visible = false;
            // 
            // lblpreferredgridpin
            // 
            this.lblpreferredgridpin.AutoSize = true;
            this.lblpreferredgridpin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpreferredgridpin.Location = new System.Drawing.Point(127, 108);
            this.lblpreferredgridpin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblpreferredgridpin.Name = "lblpreferredgridpin";
            this.lblpreferredgridpin.Size = new System.Drawing.Size(70, 17);
            this.lblpreferredgridpin.TabIndex = 22;
            this.lblpreferredgridpin.Text = "Grid PIN    :";
            this.lblpreferredgridpin.Visible = false;
            // 
            // webpreferred
            // 
            this.webpreferred.Location = new System.Drawing.Point(99, 45);
            this.webpreferred.Margin = new System.Windows.Forms.Padding(2);
            this.webpreferred.MinimumSize = new System.Drawing.Size(20, 20);
            this.webpreferred.Name = "webpreferred";
            this.webpreferred.Size = new System.Drawing.Size(473, 59);
            this.webpreferred.TabIndex = 21;
            // 
            // txtprefferdxdigit_resp
            // 
            this.txtprefferdxdigit_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtprefferdxdigit_resp.Location = new System.Drawing.Point(52, 183);
            this.txtprefferdxdigit_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtprefferdxdigit_resp.MaxLength = 9;
            this.txtprefferdxdigit_resp.Name = "txtprefferdxdigit_resp";
            this.txtprefferdxdigit_resp.Size = new System.Drawing.Size(111, 26);
            this.txtprefferdxdigit_resp.TabIndex = 20;
            this.txtprefferdxdigit_resp.Visible = false;
            // 
            // lblpreferredauthQRDisplay
            // 
            this.lblpreferredauthQRDisplay.AutoSize = true;
            this.lblpreferredauthQRDisplay.ForeColor = System.Drawing.Color.Red;
            this.lblpreferredauthQRDisplay.Location = new System.Drawing.Point(85, 242);
            this.lblpreferredauthQRDisplay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblpreferredauthQRDisplay.MaximumSize = new System.Drawing.Size(260, 0);
            this.lblpreferredauthQRDisplay.Name = "lblpreferredauthQRDisplay";
            this.lblpreferredauthQRDisplay.Size = new System.Drawing.Size(41, 13);
            this.lblpreferredauthQRDisplay.TabIndex = 19;
            this.lblpreferredauthQRDisplay.Text = "UserID";
            this.lblpreferredauthQRDisplay.Visible = false;
            // 
            // lblsuperuser
            // 
            this.lblsuperuser.AutoSize = true;
            this.lblsuperuser.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblsuperuser.Location = new System.Drawing.Point(209, 63);
            this.lblsuperuser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblsuperuser.Name = "lblsuperuser";
            this.lblsuperuser.Size = new System.Drawing.Size(54, 17);
            this.lblsuperuser.TabIndex = 70;
            this.lblsuperuser.Text = "Userid :";
            this.lblsuperuser.Visible = false;
            // 
            // lbluserlogin
            // 
            this.lbluserlogin.AutoSize = true;
            this.lbluserlogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbluserlogin.Location = new System.Drawing.Point(263, 63);
            this.lbluserlogin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbluserlogin.Name = "lbluserlogin";
            this.lbluserlogin.Size = new System.Drawing.Size(38, 17);
            this.lbluserlogin.TabIndex = 49;
            this.lbluserlogin.Text = "user";
            this.lbluserlogin.Visible = false;
            // 
            // txtproblemscanning_pref
            // 
            this.txtproblemscanning_pref.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtproblemscanning_pref.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtproblemscanning_pref.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtproblemscanning_pref.ForeColor = System.Drawing.Color.Red;
            this.txtproblemscanning_pref.Location = new System.Drawing.Point(400, 113);
            this.txtproblemscanning_pref.Margin = new System.Windows.Forms.Padding(2);
            this.txtproblemscanning_pref.Multiline = true;
            this.txtproblemscanning_pref.Name = "txtproblemscanning_pref";
            this.txtproblemscanning_pref.ReadOnly = true;
            this.txtproblemscanning_pref.Size = new System.Drawing.Size(169, 100);
            this.txtproblemscanning_pref.TabIndex = 88;
            this.txtproblemscanning_pref.Text = "Validate the server AuthCode - Based on the AuthCode of this message on ObsaTo Mo" +
    "bile, authenticate or reject.";
            this.txtproblemscanning_pref.Visible = false;
            // 
            // lblpreferred_auth
            // 
            this.lblpreferred_auth.AutoSize = true;
            this.lblpreferred_auth.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpreferred_auth.Location = new System.Drawing.Point(161, 3);
            this.lblpreferred_auth.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblpreferred_auth.Name = "lblpreferred_auth";
            this.lblpreferred_auth.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lblpreferred_auth.Size = new System.Drawing.Size(13, 23);
            this.lblpreferred_auth.TabIndex = 46;
            this.lblpreferred_auth.Text = " ";
            this.lblpreferred_auth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblpreferred_auth.Visible = false;
            // 
            // lblpreferreddisplay
            // 
            this.lblpreferreddisplay.AutoSize = true;
            this.lblpreferreddisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblpreferreddisplay.Location = new System.Drawing.Point(161, 3);
            this.lblpreferreddisplay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblpreferreddisplay.Name = "lblpreferreddisplay";
            this.lblpreferreddisplay.Size = new System.Drawing.Size(13, 17);
            this.lblpreferreddisplay.TabIndex = 22;
            this.lblpreferreddisplay.Text = " ";
            this.lblpreferreddisplay.Visible = false;
            // 
            // txtprefferdauth_resp
            // 
            this.txtprefferdauth_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtprefferdauth_resp.Location = new System.Drawing.Point(240, 265);
            this.txtprefferdauth_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtprefferdauth_resp.MaxLength = 11;
            this.txtprefferdauth_resp.Name = "txtprefferdauth_resp";
            this.txtprefferdauth_resp.Size = new System.Drawing.Size(185, 26);
            this.txtprefferdauth_resp.TabIndex = 19;
            this.txtprefferdauth_resp.Visible = false;
            // 
            // obsato_default_tab
            // 
            this.obsato_default_tab.BackColor = System.Drawing.Color.White;
            this.obsato_default_tab.Controls.Add(this.lbldefaultduration);
            this.obsato_default_tab.Controls.Add(this.qrpanel);
            this.obsato_default_tab.Controls.Add(this.txtdefaultduration_resp);
            this.obsato_default_tab.Controls.Add(this.btnAuthentication);
            this.obsato_default_tab.Controls.Add(this.btnCancel);
            this.obsato_default_tab.Controls.Add(this.txtDefaultDevice);
            this.obsato_default_tab.Controls.Add(this.label9);
            this.obsato_default_tab.Controls.Add(this.txtdefaultauthtype_resp);
            this.obsato_default_tab.Controls.Add(this.label1);
            this.obsato_default_tab.Controls.Add(this.txtdefaultauthmode_resp);
            this.obsato_default_tab.Controls.Add(this.label4);
            this.obsato_default_tab.Controls.Add(this.txtdefaultresult_resp);
            this.obsato_default_tab.Controls.Add(this.label7);
            this.obsato_default_tab.Controls.Add(this.txtotherauthtype_resp);
            this.obsato_default_tab.Controls.Add(this.label5);
            this.obsato_default_tab.Controls.Add(this.txtotherauthmode_resp);
            this.obsato_default_tab.Controls.Add(this.label3);
            this.obsato_default_tab.Controls.Add(this.txtotherauthresul_resp);
            this.obsato_default_tab.Controls.Add(this.label12);
            this.obsato_default_tab.Controls.Add(this.txtdefaultxdigit_resp);
            this.obsato_default_tab.Controls.Add(this.lbldefaultxdigit);
            this.obsato_default_tab.Controls.Add(this.webdefault);
            this.obsato_default_tab.Controls.Add(this.lbldefaultgridpin);
            this.obsato_default_tab.Controls.Add(this.labeluserlogin);
            this.obsato_default_tab.Controls.Add(this.lblcylockuserrole);
            this.obsato_default_tab.Location = new System.Drawing.Point(4, 22);
            this.obsato_default_tab.Margin = new System.Windows.Forms.Padding(2);
            this.obsato_default_tab.Name = "obsato_default_tab";
            this.obsato_default_tab.Padding = new System.Windows.Forms.Padding(2);
            this.obsato_default_tab.Size = new System.Drawing.Size(886, 510);
            this.obsato_default_tab.TabIndex = 1;
            this.obsato_default_tab.Text = "ObsaTo Default Auth";
            // 
            // btnQRScanCompleted
            // 
            this.btnQRScanCompleted.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnQRScanCompleted.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQRScanCompleted.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQRScanCompleted.ForeColor = System.Drawing.Color.White;
            this.btnQRScanCompleted.Location = new System.Drawing.Point(230, 220);
            this.btnQRScanCompleted.Margin = new System.Windows.Forms.Padding(2);
            this.btnQRScanCompleted.Name = "btnQRScanCompleted";
            this.btnQRScanCompleted.Size = new System.Drawing.Size(135, 33);
            this.btnQRScanCompleted.TabIndex = 18;
            this.btnQRScanCompleted.Text = "QR Completed";
            this.btnQRScanCompleted.UseVisualStyleBackColor = false;
            this.btnQRScanCompleted.Visible = false;
            this.btnQRScanCompleted.Click += new System.EventHandler(this.BtnQRScanCompleted_Click);
            // 
            // txtproblemscanning
            // 
            this.txtproblemscanning.BackColor = System.Drawing.Color.White;
            this.txtproblemscanning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtproblemscanning.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtproblemscanning.ForeColor = System.Drawing.Color.Red;
            this.txtproblemscanning.Location = new System.Drawing.Point(230, 30);
            this.txtproblemscanning.Margin = new System.Windows.Forms.Padding(2);
            this.txtproblemscanning.Multiline = true;
            this.txtproblemscanning.Name = "txtproblemscanning";
            this.txtproblemscanning.ReadOnly = true;
            this.txtproblemscanning.Size = new System.Drawing.Size(440, 150);
            this.txtproblemscanning.TabIndex = 17;
            this.txtproblemscanning.Text = "1. If there are no issues in QR scanning / capturing, press QR Completed button.\r" +
    "\n\r\n2. If the QR is not readable or displayed, enter the below numbers in ObsaTo M" +
    "obile app in \"Manual Code\" field and follow the instructions.";
            this.txtproblemscanning.Visible = false;
            // 
            // lblqrvalue
            // 
            this.lblqrvalue.AutoSize = true;
            this.lblqrvalue.BackColor = System.Drawing.Color.Transparent;
            this.lblqrvalue.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblqrvalue.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblqrvalue.ForeColor = System.Drawing.Color.Red;
            this.lblqrvalue.Location = new System.Drawing.Point(230, 190);
            this.lblqrvalue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblqrvalue.Name = "lblqrvalue";
            this.lblqrvalue.Size = new System.Drawing.Size(22, 17);
            this.lblqrvalue.TabIndex = 77;
            this.lblqrvalue.Text = "     ";
            this.lblqrvalue.Visible = false;
            // 
            // picqr
            // 
            this.picqr.Location = new System.Drawing.Point(8, 30);
            this.picqr.Margin = new System.Windows.Forms.Padding(2);
            this.picqr.Name = "picqr";
            this.picqr.Size = new System.Drawing.Size(205, 147);
            this.picqr.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picqr.TabIndex = 54;
            this.picqr.TabStop = false;
            // 
            // qrpanel
            // 
            this.qrpanel.Controls.Add(this.label6);
            this.qrpanel.Controls.Add(this.picqr);
            this.qrpanel.Controls.Add(this.txtproblemscanning);
            this.qrpanel.Controls.Add(this.lblqrvalue);
            this.qrpanel.Controls.Add(this.btnQRScanCompleted);
            this.qrpanel.Controls.Add(this.labelauthname);
            this.qrpanel.Location = new System.Drawing.Point(151, 160);
            this.qrpanel.Margin = new System.Windows.Forms.Padding(2);
            this.qrpanel.Name = "qrpanel";
            this.qrpanel.Size = new System.Drawing.Size(700, 345);
            this.qrpanel.TabIndex = 76;
            this.qrpanel.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 5);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(277, 17);
            this.label6.TabIndex = 0;
            this.label6.Text = "Scan the QR code using ObsaTo Mobile app.";
            // 
            // lblotherauthdisplay
            // 
            this.lblotherauthdisplay.AutoSize = true;
            this.lblotherauthdisplay.BackColor = System.Drawing.Color.Transparent;
            this.lblotherauthdisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblotherauthdisplay.Location = new System.Drawing.Point(3, 3);
            this.lblotherauthdisplay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblotherauthdisplay.MaximumSize = new System.Drawing.Size(870, 0);
            this.lblotherauthdisplay.Name = "lblotherauthdisplay";
            this.lblotherauthdisplay.Size = new System.Drawing.Size(15, 29);
            this.lblotherauthdisplay.TabIndex = 23;
            this.lblotherauthdisplay.Text = " ";
            this.lblotherauthdisplay.Visible = false;
            // 
            // labelauthname
            // 
            this.labelauthname.AutoSize = true;
            this.labelauthname.Location = new System.Drawing.Point(199, 145);
            this.labelauthname.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelauthname.MaximumSize = new System.Drawing.Size(260, 0);
            this.labelauthname.Name = "labelauthname";
            this.labelauthname.Size = new System.Drawing.Size(15, 13);
            this.labelauthname.TabIndex = 19;
            this.labelauthname.Text = " ";
            this.labelauthname.Visible = false;
            // 
            // txtdefaultxdigit_resp
            // 
            this.txtdefaultxdigit_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtdefaultxdigit_resp.Location = new System.Drawing.Point(337, 190);
            this.txtdefaultxdigit_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtdefaultxdigit_resp.MaxLength = 9;
            this.txtdefaultxdigit_resp.Name = "txtdefaultxdigit_resp";
            this.txtdefaultxdigit_resp.Size = new System.Drawing.Size(111, 26);
            this.txtdefaultxdigit_resp.TabIndex = 75;
            this.txtdefaultxdigit_resp.Visible = false;
            // 
            // lbldefaultxdigit
            // 
            this.lbldefaultxdigit.AutoSize = true;
            this.lbldefaultxdigit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbldefaultxdigit.Location = new System.Drawing.Point(261, 194);
            this.lbldefaultxdigit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbldefaultxdigit.Name = "lbldefaultxdigit";
            this.lbldefaultxdigit.Size = new System.Drawing.Size(73, 17);
            this.lbldefaultxdigit.TabIndex = 74;
            this.lbldefaultxdigit.Text = "Grid X Value";
            this.lbldefaultxdigit.Visible = false;
            // 
            // webdefault
            // 
            this.webdefault.Location = new System.Drawing.Point(242, 105);
            this.webdefault.Margin = new System.Windows.Forms.Padding(2);
            this.webdefault.MinimumSize = new System.Drawing.Size(20, 20);
            this.webdefault.Name = "webdefault";
            this.webdefault.Size = new System.Drawing.Size(203, 78);
            this.webdefault.TabIndex = 72;
            // 
            // lbldefaultgridpin
            // 
            this.lbldefaultgridpin.AutoSize = true;
            this.lbldefaultgridpin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbldefaultgridpin.Location = new System.Drawing.Point(262, 167);
            this.lbldefaultgridpin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbldefaultgridpin.Name = "lbldefaultgridpin";
            this.lbldefaultgridpin.Size = new System.Drawing.Size(70, 17);
            this.lbldefaultgridpin.TabIndex = 73;
            this.lbldefaultgridpin.Text = "Grid PIN    :";
            this.lbldefaultgridpin.Visible = false;
            // 
            // labeluserlogin
            // 
            this.labeluserlogin.AutoSize = true;
            this.labeluserlogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labeluserlogin.Location = new System.Drawing.Point(334, 77);
            this.labeluserlogin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labeluserlogin.Name = "labeluserlogin";
            this.labeluserlogin.Size = new System.Drawing.Size(38, 17);
            this.labeluserlogin.TabIndex = 71;
            this.labeluserlogin.Text = "user";
            this.labeluserlogin.Visible = false;
            // 
            // lblcylockuserrole
            // 
            this.lblcylockuserrole.AutoSize = true;
            this.lblcylockuserrole.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblcylockuserrole.Location = new System.Drawing.Point(283, 77);
            this.lblcylockuserrole.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblcylockuserrole.Name = "lblcylockuserrole";
            this.lblcylockuserrole.Size = new System.Drawing.Size(54, 17);
            this.lblcylockuserrole.TabIndex = 70;
            this.lblcylockuserrole.Text = "Userid :";
            this.lblcylockuserrole.Visible = false;
            // 
            // picserverstatus
            // 
            this.picserverstatus.Location = new System.Drawing.Point(576, 6);
            this.picserverstatus.Margin = new System.Windows.Forms.Padding(2);
            this.picserverstatus.Name = "picserverstatus";
            this.picserverstatus.Size = new System.Drawing.Size(42, 36);
            this.picserverstatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picserverstatus.TabIndex = 56;
            this.picserverstatus.TabStop = false;
            // 
            // txtdefaultduration_resp
            // 
            this.txtdefaultduration_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtdefaultduration_resp.Location = new System.Drawing.Point(623, 130);
            this.txtdefaultduration_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtdefaultduration_resp.Multiline = true;
            this.txtdefaultduration_resp.Name = "txtdefaultduration_resp";
            this.txtdefaultduration_resp.ReadOnly = true;
            this.txtdefaultduration_resp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtdefaultduration_resp.Size = new System.Drawing.Size(237, 139);
            this.txtdefaultduration_resp.TabIndex = 33;
            // 
            // btnAuthentication
            // 
            this.btnAuthentication.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnAuthentication.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAuthentication.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAuthentication.ForeColor = System.Drawing.Color.White;
            this.btnAuthentication.Location = new System.Drawing.Point(227, 119);
            this.btnAuthentication.Margin = new System.Windows.Forms.Padding(2);
            this.btnAuthentication.Name = "btnAuthentication";
            this.btnAuthentication.Size = new System.Drawing.Size(135, 33);
            this.btnAuthentication.TabIndex = 4;
            this.btnAuthentication.Text = "Authenticate";
            this.btnAuthentication.UseVisualStyleBackColor = false;
            this.btnAuthentication.Click += new System.EventHandler(this.BtnAuthentication_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(372, 119);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(135, 33);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtDefaultDevice
            // 
            this.txtDefaultDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDefaultDevice.Location = new System.Drawing.Point(623, 98);
            this.txtDefaultDevice.Margin = new System.Windows.Forms.Padding(2);
            this.txtDefaultDevice.Name = "txtDefaultDevice";
            this.txtDefaultDevice.ReadOnly = true;
            this.txtDefaultDevice.Size = new System.Drawing.Size(164, 26);
            this.txtDefaultDevice.TabIndex = 28;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(556, 95);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(51, 17);
            this.label9.TabIndex = 29;
            this.label9.Text = "Device";
            // 
            // txtdefaultauthtype_resp
            // 
            this.txtdefaultauthtype_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtdefaultauthtype_resp.Location = new System.Drawing.Point(26, 130);
            this.txtdefaultauthtype_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtdefaultauthtype_resp.Multiline = true;
            this.txtdefaultauthtype_resp.Name = "txtdefaultauthtype_resp";
            this.txtdefaultauthtype_resp.ReadOnly = true;
            this.txtdefaultauthtype_resp.Size = new System.Drawing.Size(216, 24);
            this.txtdefaultauthtype_resp.TabIndex = 35;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(26, 109);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 20);
            this.label1.TabIndex = 36;
            this.label1.Text = "Auth Type";
            // 
            // txtdefaultauthmode_resp
            // 
            this.txtdefaultauthmode_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtdefaultauthmode_resp.Location = new System.Drawing.Point(379, 65);
            this.txtdefaultauthmode_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtdefaultauthmode_resp.Multiline = true;
            this.txtdefaultauthmode_resp.Name = "txtdefaultauthmode_resp";
            this.txtdefaultauthmode_resp.ReadOnly = true;
            this.txtdefaultauthmode_resp.Size = new System.Drawing.Size(165, 24);
            this.txtdefaultauthmode_resp.TabIndex = 32;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(378, 46);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 20);
            this.label4.TabIndex = 27;
            this.label4.Text = "Current Auth";
            // 
            // txtdefaultresult_resp
            // 
            this.txtdefaultresult_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtdefaultresult_resp.Location = new System.Drawing.Point(188, 224);
            this.txtdefaultresult_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtdefaultresult_resp.Multiline = true;
            this.txtdefaultresult_resp.Name = "txtdefaultresult_resp";
            this.txtdefaultresult_resp.ReadOnly = true;
            this.txtdefaultresult_resp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtdefaultresult_resp.Size = new System.Drawing.Size(406, 160);
            this.txtdefaultresult_resp.TabIndex = 24;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(188, 204);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 20);
            this.label7.TabIndex = 25;
            this.label7.Text = "Status";
            // 
            // txtotherauthtype_resp
            // 
            this.txtotherauthtype_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtotherauthtype_resp.Location = new System.Drawing.Point(27, 82);
            this.txtotherauthtype_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtotherauthtype_resp.Name = "txtotherauthtype_resp";
            this.txtotherauthtype_resp.ReadOnly = true;
            this.txtotherauthtype_resp.Size = new System.Drawing.Size(216, 26);
            this.txtotherauthtype_resp.TabIndex = 26;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(29, 62);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 20);
            this.label5.TabIndex = 23;
            this.label5.Text = "Auth Type";
            // 
            // txtotherauthmode_resp
            // 
            this.txtotherauthmode_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtotherauthmode_resp.Location = new System.Drawing.Point(247, 31);
            this.txtotherauthmode_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtotherauthmode_resp.Name = "txtotherauthmode_resp";
            this.txtotherauthmode_resp.ReadOnly = true;
            this.txtotherauthmode_resp.Size = new System.Drawing.Size(164, 26);
            this.txtotherauthmode_resp.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(244, 11);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 20);
            this.label3.TabIndex = 21;
            this.label3.Text = "Current Auth";
            // 
            // txtotherauthresul_resp
            // 
            this.txtotherauthresul_resp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtotherauthresul_resp.Location = new System.Drawing.Point(27, 154);
            this.txtotherauthresul_resp.Margin = new System.Windows.Forms.Padding(2);
            this.txtotherauthresul_resp.Multiline = true;
            this.txtotherauthresul_resp.Name = "txtotherauthresul_resp";
            this.txtotherauthresul_resp.ReadOnly = true;
            this.txtotherauthresul_resp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtotherauthresul_resp.Size = new System.Drawing.Size(524, 356);
            this.txtotherauthresul_resp.TabIndex = 20;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(27, 133);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(51, 20);
            this.label12.TabIndex = 22;
            this.label12.Text = "Status";
            // 
            // lblpreferedqr
            // 
            this.lblpreferedqr.AutoSize = true;
            this.lblpreferedqr.Location = new System.Drawing.Point(0, 0);
            this.lblpreferedqr.Name = "lblpreferedqr";
            this.lblpreferedqr.Size = new System.Drawing.Size(0, 15);
            this.lblpreferedqr.TabIndex = 0;
            // 
            // lbldefaultduration
            // 
            this.lbldefaultduration.AutoSize = true;
            this.lbldefaultduration.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbldefaultduration.Location = new System.Drawing.Point(623, 114);
            this.lbldefaultduration.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbldefaultduration.Name = "lbldefaultduration";
            this.lbldefaultduration.Size = new System.Drawing.Size(67, 17);
            this.lbldefaultduration.TabIndex = 78;
            this.lbldefaultduration.Text = "Auth Status";
            // 
            // tryOtherOption
            // 
            this.tryOtherOption.BackColor = System.Drawing.Color.White;
            this.tryOtherOption.Controls.Add(this.processotherauthpanel);
            this.tryOtherOption.Controls.Add(this.tryoutPanel);
            this.tryOtherOption.Location = new System.Drawing.Point(4, 22);
            this.tryOtherOption.Margin = new System.Windows.Forms.Padding(2);
            this.tryOtherOption.Name = "tryOtherOption";
            this.tryOtherOption.Padding = new System.Windows.Forms.Padding(2);
            this.tryOtherOption.Size = new System.Drawing.Size(886, 510);
            this.tryOtherOption.TabIndex = 2;
            this.tryOtherOption.Text = "Try Other Option";
            // 
            // tryoutPanel
            // 
            this.tryoutPanel.Controls.Add(this.btnPush);
            this.tryoutPanel.Controls.Add(this.btnPushPin);
            this.tryoutPanel.Controls.Add(this.btnPushBio);
            this.tryoutPanel.Controls.Add(this.btnQrAccept);
            this.tryoutPanel.Controls.Add(this.btnQrPin);
            this.tryoutPanel.Controls.Add(this.btnQrBio);
            this.tryoutPanel.Controls.Add(this.btnCrDisplay);
            this.tryoutPanel.Controls.Add(this.btnCrEmail);
            this.tryoutPanel.Controls.Add(this.btnCrSms);
            this.tryoutPanel.Controls.Add(this.btnPotpEmail);
            this.tryoutPanel.Controls.Add(this.btnPotpSms);
            this.tryoutPanel.Controls.Add(this.btnVoice);
            this.tryoutPanel.Controls.Add(this.btnTotp);
            this.tryoutPanel.Controls.Add(this.btnGrid);
            this.tryoutPanel.Location = new System.Drawing.Point(3, 3);
            this.tryoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.tryoutPanel.Name = "tryoutPanel";
            this.tryoutPanel.Size = new System.Drawing.Size(880, 500);
            this.tryoutPanel.TabIndex = 0;
            // 
            // btnPush
            // 
            this.btnPush.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnPush.Enabled = false;
            this.btnPush.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPush.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPush.ForeColor = System.Drawing.Color.White;
            this.btnPush.Location = new System.Drawing.Point(120, 40);
            this.btnPush.Margin = new System.Windows.Forms.Padding(2);
            this.btnPush.Name = "btnPush";
            this.btnPush.Size = new System.Drawing.Size(200, 33);
            this.btnPush.TabIndex = 0;
            this.btnPush.Text = "AUTH PUSH";
            this.btnPush.UseVisualStyleBackColor = false;
            this.btnPush.Click += new System.EventHandler(this.BtnPush_Click);
            // 
            // btnPushPin
            // 
            this.btnPushPin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnPushPin.Enabled = false;
            this.btnPushPin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushPin.ForeColor = System.Drawing.Color.White;
            this.btnPushPin.Location = new System.Drawing.Point(340, 40);
            this.btnPushPin.Margin = new System.Windows.Forms.Padding(2);
            this.btnPushPin.Name = "btnPushPin";
            this.btnPushPin.Size = new System.Drawing.Size(200, 33);
            this.btnPushPin.TabIndex = 1;
            this.btnPushPin.Text = "AUTH PUSH+PIN";
            this.btnPushPin.UseVisualStyleBackColor = false;
            this.btnPushPin.Click += new System.EventHandler(this.BtnPushPin_Click);
            // 
            // btnPushBio
            // 
            this.btnPushBio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnPushBio.Enabled = false;
            this.btnPushBio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPushBio.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPushBio.ForeColor = System.Drawing.Color.White;
            this.btnPushBio.Location = new System.Drawing.Point(560, 40);
            this.btnPushBio.Margin = new System.Windows.Forms.Padding(2);
            this.btnPushBio.Name = "btnPushBio";
            this.btnPushBio.Size = new System.Drawing.Size(200, 33);
            this.btnPushBio.TabIndex = 2;
            this.btnPushBio.Text = "AUTH PUSH+BIO";
            this.btnPushBio.UseVisualStyleBackColor = false;
            this.btnPushBio.Click += new System.EventHandler(this.BtnPushBio_Click);
            // 
            // btnQrAccept
            // 
            this.btnQrAccept.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnQrAccept.Enabled = false;
            this.btnQrAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQrAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQrAccept.ForeColor = System.Drawing.Color.White;
            this.btnQrAccept.Location = new System.Drawing.Point(120, 100);
            this.btnQrAccept.Margin = new System.Windows.Forms.Padding(2);
            this.btnQrAccept.Name = "btnQrAccept";
            this.btnQrAccept.Size = new System.Drawing.Size(200, 33);
            this.btnQrAccept.TabIndex = 3;
            this.btnQrAccept.Text = "QR PUSH";
            this.btnQrAccept.UseVisualStyleBackColor = false;
            this.btnQrAccept.Click += new System.EventHandler(this.BtnQrAccept_Click);
            // 
            // btnQrPin
            // 
            this.btnQrPin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnQrPin.Enabled = false;
            this.btnQrPin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQrPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQrPin.ForeColor = System.Drawing.Color.White;
            this.btnQrPin.Location = new System.Drawing.Point(340, 100);
            this.btnQrPin.Margin = new System.Windows.Forms.Padding(2);
            this.btnQrPin.Name = "btnQrPin";
            this.btnQrPin.Size = new System.Drawing.Size(200, 33);
            this.btnQrPin.TabIndex = 4;
            this.btnQrPin.Text = "QR PUSH+PIN";
            this.btnQrPin.UseVisualStyleBackColor = false;
            this.btnQrPin.Click += new System.EventHandler(this.BtnQrPin_Click);
            // 
            // btnQrBio
            // 
            this.btnQrBio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnQrBio.Enabled = false;
            this.btnQrBio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQrBio.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnQrBio.ForeColor = System.Drawing.Color.White;
            this.btnQrBio.Location = new System.Drawing.Point(560, 100);
            this.btnQrBio.Margin = new System.Windows.Forms.Padding(2);
            this.btnQrBio.Name = "btnQrBio";
            this.btnQrBio.Size = new System.Drawing.Size(200, 33);
            this.btnQrBio.TabIndex = 5;
            this.btnQrBio.Text = "QR PUSH+BIO";
            this.btnQrBio.UseVisualStyleBackColor = false;
            this.btnQrBio.Click += new System.EventHandler(this.BtnQrBio_Click);
            // 
            // btnCrDisplay
            // 
            this.btnCrDisplay.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnCrDisplay.Enabled = false;
            this.btnCrDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCrDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCrDisplay.ForeColor = System.Drawing.Color.White;
            this.btnCrDisplay.Location = new System.Drawing.Point(120, 160);
            this.btnCrDisplay.Margin = new System.Windows.Forms.Padding(2);
            this.btnCrDisplay.Name = "btnCrDisplay";
            this.btnCrDisplay.Size = new System.Drawing.Size(200, 33);
            this.btnCrDisplay.TabIndex = 6;
            this.btnCrDisplay.Text = "CR-OTP DISPLAY";
            this.btnCrDisplay.UseVisualStyleBackColor = false;
            this.btnCrDisplay.Click += new System.EventHandler(this.BtnCrDisplay_Click);
            // 
            // btnCrEmail
            // 
            this.btnCrEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnCrEmail.Enabled = false;
            this.btnCrEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCrEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCrEmail.ForeColor = System.Drawing.Color.White;
            this.btnCrEmail.Location = new System.Drawing.Point(340, 160);
            this.btnCrEmail.Margin = new System.Windows.Forms.Padding(2);
            this.btnCrEmail.Name = "btnCrEmail";
            this.btnCrEmail.Size = new System.Drawing.Size(200, 33);
            this.btnCrEmail.TabIndex = 7;
            this.btnCrEmail.Text = "CR-OTP EMAIL";
            this.btnCrEmail.UseVisualStyleBackColor = false;
            this.btnCrEmail.Click += new System.EventHandler(this.BtnCrEmail_Click);
            // 
            // btnCrSms
            // 
            this.btnCrSms.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnCrSms.Enabled = false;
            this.btnCrSms.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCrSms.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCrSms.ForeColor = System.Drawing.Color.White;
            this.btnCrSms.Location = new System.Drawing.Point(560, 160);
            this.btnCrSms.Margin = new System.Windows.Forms.Padding(2);
            this.btnCrSms.Name = "btnCrSms";
            this.btnCrSms.Size = new System.Drawing.Size(200, 33);
            this.btnCrSms.TabIndex = 8;
            this.btnCrSms.Text = "CR-OTP SMS";
            this.btnCrSms.UseVisualStyleBackColor = false;
            this.btnCrSms.Click += new System.EventHandler(this.BtnCrSms_Click);
            // 
            // btnPotpEmail
            // 
            this.btnPotpEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnPotpEmail.Enabled = false;
            this.btnPotpEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPotpEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPotpEmail.ForeColor = System.Drawing.Color.White;
            this.btnPotpEmail.Location = new System.Drawing.Point(120, 220);
            this.btnPotpEmail.Margin = new System.Windows.Forms.Padding(2);
            this.btnPotpEmail.Name = "btnPotpEmail";
            this.btnPotpEmail.Size = new System.Drawing.Size(200, 33);
            this.btnPotpEmail.TabIndex = 9;
            this.btnPotpEmail.Text = "POTP EMAIL";
            this.btnPotpEmail.UseVisualStyleBackColor = false;
            this.btnPotpEmail.Click += new System.EventHandler(this.BtnPotpEmail_Click);
            // 
            // btnPotpSms
            // 
            this.btnPotpSms.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnPotpSms.Enabled = false;
            this.btnPotpSms.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPotpSms.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPotpSms.ForeColor = System.Drawing.Color.White;
            this.btnPotpSms.Location = new System.Drawing.Point(340, 220);
            this.btnPotpSms.Margin = new System.Windows.Forms.Padding(2);
            this.btnPotpSms.Name = "btnPotpSms";
            this.btnPotpSms.Size = new System.Drawing.Size(200, 33);
            this.btnPotpSms.TabIndex = 10;
            this.btnPotpSms.Text = "POTP SMS";
            this.btnPotpSms.UseVisualStyleBackColor = false;
            this.btnPotpSms.Click += new System.EventHandler(this.BtnPotpSms_Click);
            // 
            // btnVoice
            // 
            this.btnVoice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnVoice.Enabled = false;
            this.btnVoice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVoice.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVoice.ForeColor = System.Drawing.Color.White;
            this.btnVoice.Location = new System.Drawing.Point(560, 220);
            this.btnVoice.Margin = new System.Windows.Forms.Padding(2);
            this.btnVoice.Name = "btnVoice";
            this.btnVoice.Size = new System.Drawing.Size(200, 33);
            this.btnVoice.TabIndex = 11;
            this.btnVoice.Text = "VOICE OTP";
            this.btnVoice.UseVisualStyleBackColor = false;
            this.btnVoice.Click += new System.EventHandler(this.btnVoice_Click);
            // 
            // btnTotp
            // 
            this.btnTotp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnTotp.Enabled = false;
            this.btnTotp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTotp.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTotp.ForeColor = System.Drawing.Color.White;
            this.btnTotp.Location = new System.Drawing.Point(120, 280);
            this.btnTotp.Margin = new System.Windows.Forms.Padding(2);
            this.btnTotp.Name = "btnTotp";
            this.btnTotp.Size = new System.Drawing.Size(200, 33);
            this.btnTotp.TabIndex = 12;
            this.btnTotp.Text = "TOTP AUTH";
            this.btnTotp.UseVisualStyleBackColor = false;
            this.btnTotp.Click += new System.EventHandler(this.BtnTotp_Click);
            // 
            // btnGrid
            // 
            this.btnGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btnGrid.Enabled = false;
            this.btnGrid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGrid.ForeColor = System.Drawing.Color.White;
            this.btnGrid.Location = new System.Drawing.Point(340, 280);
            this.btnGrid.Margin = new System.Windows.Forms.Padding(2);
            this.btnGrid.Name = "btnGrid";
            this.btnGrid.Size = new System.Drawing.Size(200, 33);
            this.btnGrid.TabIndex = 13;
            this.btnGrid.Text = "X GRID";
            this.btnGrid.UseVisualStyleBackColor = false;
            this.btnGrid.Click += new System.EventHandler(this.btnGrid_Click);
            // 
            // processotherauthpanel
            // 
            this.processotherauthpanel.Controls.Add(this.pictryotherqr);
            this.processotherauthpanel.Controls.Add(this.lbltryotherauthQRDisplay);
            this.processotherauthpanel.Controls.Add(this.lblotherauthdisplay);
            this.processotherauthpanel.Controls.Add(this.pictryothergrid);
            this.processotherauthpanel.Controls.Add(this.lbltryothergridpin);
            this.processotherauthpanel.Controls.Add(this.lbltryotherxdigit);
            this.processotherauthpanel.Controls.Add(this.txttryauthresp);
            this.processotherauthpanel.Controls.Add(this.txttryauthxdigit);
            this.processotherauthpanel.Controls.Add(this.txtotherauthsteps);
            this.processotherauthpanel.Controls.Add(this.btntry_auth_offline);
            this.processotherauthpanel.Controls.Add(this.BtnOtherAuthCancel);
            this.processotherauthpanel.Location = new System.Drawing.Point(3, 3);
            this.processotherauthpanel.Margin = new System.Windows.Forms.Padding(2);
            this.processotherauthpanel.Name = "processotherauthpanel";
            this.processotherauthpanel.Size = new System.Drawing.Size(880, 500);
            this.processotherauthpanel.TabIndex = 1;
            this.processotherauthpanel.Visible = false;
            // 
            // pictryotherqr
            // 
            this.pictryotherqr.Location = new System.Drawing.Point(240, 50);
            this.pictryotherqr.Margin = new System.Windows.Forms.Padding(2);
            this.pictryotherqr.Name = "pictryotherqr";
            this.pictryotherqr.Size = new System.Drawing.Size(205, 147);
            this.pictryotherqr.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictryotherqr.TabIndex = 0;
            this.pictryotherqr.TabStop = false;
            this.pictryotherqr.Visible = false;
            // 
            // lbltryotherauthQRDisplay
            // 
            this.lbltryotherauthQRDisplay.AutoSize = true;
            this.lbltryotherauthQRDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltryotherauthQRDisplay.ForeColor = System.Drawing.Color.Red;
            this.lbltryotherauthQRDisplay.Location = new System.Drawing.Point(235, 275);
            this.lbltryotherauthQRDisplay.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbltryotherauthQRDisplay.Name = "lbltryotherauthQRDisplay";
            this.lbltryotherauthQRDisplay.Size = new System.Drawing.Size(13, 17);
            this.lbltryotherauthQRDisplay.TabIndex = 1;
            this.lbltryotherauthQRDisplay.Text = " ";
            this.lbltryotherauthQRDisplay.Visible = false;
            // 
            // pictryothergrid
            // 
            this.pictryothergrid.Location = new System.Drawing.Point(88, 270);
            this.pictryothergrid.Margin = new System.Windows.Forms.Padding(2);
            this.pictryothergrid.MinimumSize = new System.Drawing.Size(20, 20);
            this.pictryothergrid.Name = "pictryothergrid";
            this.pictryothergrid.Size = new System.Drawing.Size(380, 100);
            this.pictryothergrid.TabIndex = 3;
            this.pictryothergrid.Visible = false;
            // 
            // lbltryothergridpin
            // 
            this.lbltryothergridpin.AutoSize = true;
            this.lbltryothergridpin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltryothergridpin.Location = new System.Drawing.Point(125, 293);
            this.lbltryothergridpin.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbltryothergridpin.Name = "lbltryothergridpin";
            this.lbltryothergridpin.Size = new System.Drawing.Size(70, 17);
            this.lbltryothergridpin.TabIndex = 4;
            this.lbltryothergridpin.Text = "Grid PIN    :";
            this.lbltryothergridpin.Visible = false;
            // 
            // lbltryotherxdigit
            // 
            this.lbltryotherxdigit.AutoSize = true;
            this.lbltryotherxdigit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbltryotherxdigit.Location = new System.Drawing.Point(125, 348);
            this.lbltryotherxdigit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbltryotherxdigit.Name = "lbltryotherxdigit";
            this.lbltryotherxdigit.Size = new System.Drawing.Size(73, 17);
            this.lbltryotherxdigit.TabIndex = 5;
            this.lbltryotherxdigit.Text = "Grid X Value";
            this.lbltryotherxdigit.Visible = false;
            // 
            // txttryauthresp
            // 
            this.txttryauthresp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txttryauthresp.Location = new System.Drawing.Point(235, 313);
            this.txttryauthresp.Margin = new System.Windows.Forms.Padding(2);
            this.txttryauthresp.Name = "txttryauthresp";
            this.txttryauthresp.Size = new System.Drawing.Size(345, 26);
            this.txttryauthresp.TabIndex = 6;
            this.txttryauthresp.Visible = false;
            // 
            // txttryauthxdigit
            // 
            this.txttryauthxdigit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txttryauthxdigit.Location = new System.Drawing.Point(235, 345);
            this.txttryauthxdigit.Margin = new System.Windows.Forms.Padding(2);
            this.txttryauthxdigit.Name = "txttryauthxdigit";
            this.txttryauthxdigit.Size = new System.Drawing.Size(345, 26);
            this.txttryauthxdigit.TabIndex = 7;
            this.txttryauthxdigit.Visible = false;
            // 
            // txtotherauthsteps
            // 
            this.txtotherauthsteps.BackColor = System.Drawing.Color.White;
            this.txtotherauthsteps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtotherauthsteps.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtotherauthsteps.Location = new System.Drawing.Point(88, 121);
            this.txtotherauthsteps.Margin = new System.Windows.Forms.Padding(2);
            this.txtotherauthsteps.Name = "txtotherauthsteps";
            this.txtotherauthsteps.ReadOnly = true;
            this.txtotherauthsteps.Size = new System.Drawing.Size(627, 138);
            this.txtotherauthsteps.TabIndex = 8;
            this.txtotherauthsteps.Text = "";
            this.txtotherauthsteps.Visible = false;
            // 
            // btntry_auth_offline
            // 
            this.btntry_auth_offline.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btntry_auth_offline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btntry_auth_offline.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btntry_auth_offline.ForeColor = System.Drawing.Color.White;
            this.btntry_auth_offline.Location = new System.Drawing.Point(300, 400);
            this.btntry_auth_offline.Margin = new System.Windows.Forms.Padding(2);
            this.btntry_auth_offline.Name = "btntry_auth_offline";
            this.btntry_auth_offline.Size = new System.Drawing.Size(135, 33);
            this.btntry_auth_offline.TabIndex = 9;
            this.btntry_auth_offline.Text = "Authenticate";
            this.btntry_auth_offline.UseVisualStyleBackColor = false;
            this.btntry_auth_offline.Visible = false;
            this.btntry_auth_offline.Click += new System.EventHandler(this.Btntry_auth_offline_Click);
            // 
            // BtnOtherAuthCancel
            // 
            this.BtnOtherAuthCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.BtnOtherAuthCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnOtherAuthCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnOtherAuthCancel.ForeColor = System.Drawing.Color.White;
            this.BtnOtherAuthCancel.Location = new System.Drawing.Point(445, 400);
            this.BtnOtherAuthCancel.Margin = new System.Windows.Forms.Padding(2);
            this.BtnOtherAuthCancel.Name = "BtnOtherAuthCancel";
            this.BtnOtherAuthCancel.Size = new System.Drawing.Size(135, 33);
            this.BtnOtherAuthCancel.TabIndex = 10;
            this.BtnOtherAuthCancel.Text = "Cancel";
            this.BtnOtherAuthCancel.UseVisualStyleBackColor = false;
            this.BtnOtherAuthCancel.Visible = false;
            this.BtnOtherAuthCancel.Click += new System.EventHandler(this.BtnOtherAuthCancel_Click);
            // 
            // Recover_Login
            // 
            this.Recover_Login.BackColor = System.Drawing.Color.White;
            this.Recover_Login.Controls.Add(this.panel1);
            this.Recover_Login.Location = new System.Drawing.Point(4, 22);
            this.Recover_Login.Margin = new System.Windows.Forms.Padding(2);
            this.Recover_Login.Name = "Recover_Login";
            this.Recover_Login.Padding = new System.Windows.Forms.Padding(2);
            this.Recover_Login.Size = new System.Drawing.Size(886, 510);
            this.Recover_Login.TabIndex = 3;
            this.Recover_Login.Text = "Recover Login";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txt_recover_pwd);
            this.panel1.Controls.Add(this.btn_recover_login);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(880, 500);
            this.panel1.TabIndex = 0;
            // 
            // txt_recover_pwd
            // 
            this.txt_recover_pwd.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txt_recover_pwd.Location = new System.Drawing.Point(300, 150);
            this.txt_recover_pwd.Margin = new System.Windows.Forms.Padding(2);
            this.txt_recover_pwd.Name = "txt_recover_pwd";
            this.txt_recover_pwd.Size = new System.Drawing.Size(280, 26);
            this.txt_recover_pwd.TabIndex = 0;
            this.txt_recover_pwd.UseSystemPasswordChar = true;
            // 
            // btn_recover_login
            // 
            this.btn_recover_login.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(199)))), ((int)(((byte)(21)))), ((int)(((byte)(133)))));
            this.btn_recover_login.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_recover_login.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_recover_login.ForeColor = System.Drawing.Color.White;
            this.btn_recover_login.Location = new System.Drawing.Point(372, 195);
            this.btn_recover_login.Margin = new System.Windows.Forms.Padding(2);
            this.btn_recover_login.Name = "btn_recover_login";
            this.btn_recover_login.Size = new System.Drawing.Size(135, 33);
            this.btn_recover_login.TabIndex = 1;
            this.btn_recover_login.Text = "Login";
            this.btn_recover_login.UseVisualStyleBackColor = false;
            this.btn_recover_login.Click += new System.EventHandler(this.btn_recover_login_Click);
            // 
            // SolbeLorForm
            // 
            this.AcceptButton = this.btnAuthentication;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(885, 539);
            this.Controls.Add(this.picserverstatus);
            this.Controls.Add(this.obsato_options_tab);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SolbeLorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Obsato 2FA Credential";
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.Load += new System.EventHandler(this.SolbeLorForm_Load);
            this.obsato_options_tab.ResumeLayout(false);
            this.obsato_prefauth_tab.ResumeLayout(false);
            this.obsato_prefauth_tab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picprederredqr)).EndInit();
            this.obsato_default_tab.ResumeLayout(false);
            this.obsato_default_tab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picqr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picserverstatus)).EndInit();
            this.qrpanel.ResumeLayout(false);
            this.qrpanel.PerformLayout();
            this.tryOtherOption.ResumeLayout(false);
            this.tryoutPanel.ResumeLayout(false);
            this.processotherauthpanel.ResumeLayout(false);
            this.processotherauthpanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictryotherqr)).EndInit();
            this.Recover_Login.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox txtdefaultduration_resp;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtdefaultauthtype_resp;
        private System.Windows.Forms.TextBox txtdefaultauthmode_resp;
        private System.Windows.Forms.TextBox txtdefaultresult_resp;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtotherauthtype_resp;
        private System.Windows.Forms.TextBox txtotherauthmode_resp;
        private System.Windows.Forms.TextBox txtotherauthresul_resp;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TabPage obsato_prefauth_tab;
        private System.Windows.Forms.Label lblsuperuser;
        private System.Windows.Forms.Label lbluserlogin;
        private System.Windows.Forms.TabPage obsato_default_tab;
        private System.Windows.Forms.Label labelauthname;
        private System.Windows.Forms.TextBox txtdefaultxdigit_resp;
        private System.Windows.Forms.Label lbldefaultxdigit;
        private System.Windows.Forms.WebBrowser webdefault;
        private System.Windows.Forms.Label lbldefaultgridpin;
        private System.Windows.Forms.Label labeluserlogin;
        private System.Windows.Forms.Label lblcylockuserrole;
        public System.Windows.Forms.Label lblpreferedqr;
        private System.Windows.Forms.Label lbldefaultduration;
        private System.Windows.Forms.Label lbldefaultcylockdevice;
    }
}
