/*
 * Runs a Windows Forms multi-factor sign-in screen. The constructor locks down sticky keys, system
 * keys and the task manager, then loads server settings from a JSON file. BtnAuthentication_Click
 * branches on the authType field to push, QR, one-time-code, TOTP or grid-PIN handling. Each
 * branch calls a RestEngine method and reads its string reply in one of two ways: as one of two
 * known error texts, or as a JSON response object whose Failure field must be "NO" for success.
 * Completed exchanges end in PerformLogin or PerformLogoff, which undo the sticky-key and
 * task-manager changes, record the result, report it through AuthenticationResultCallback and
 * close the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SolbeLor;
using QuavaBex;
using ZXing;
using ZXing.QrCode;
using Newtonsoft.Json.Linq;

namespace FensaNo
{
    public partial class SolbeLorForm : Form
    {
        /// <summary>
        /// Outcome of the sign-in. It stays false until PerformLogin sets it, and PerformLogoff
        /// sets it back to false.
        /// </summary>
        private bool mfaSuccess;
        private IContainer components;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox picserverstatus;
        private Label label2;
        private TabPage Recover_Login;
        private Panel panel1;
        private Label label4;
        private TextBox txt_recover_pwd;
        private Button btn_recover_login;
        private Label label1;
        private TabPage tryOtherOption;
        private Panel processotherauthpanel;
        private Label lbltryothergridpin;
        private Label lbltryotherxdigit;
        private TextBox txttryauthresp;
        private TextBox txttryauthxdigit;
        private WebBrowser pictryothergrid;
        private RichTextBox txtotherauthsteps;
        private Button btntry_auth_offline;
        private Label lbltryotherauthQRDisplay;
        private Label lblotherauthdisplay;
        private PictureBox pictryotherqr;
        private Button BtnOtherAuthCancel;
        private Panel tryoutPanel;
        private Button btnGrid;
        private Button btnVoice;
        private Label label5;
        private Label label3;
        private Button btnTotp;
        private Button btnPotpSms;
        private Button btnPotpEmail;
        private Button btnCrDisplay;
        private Button btnCrSms;
        private Button btnCrEmail;
        private Button btnQrPin;
        private Button btnQrBio;
        private Button btnQrAccept;
        private Button btnPushPin;
        private Button btnPushBio;
        private Button btnPush;
        private TabPage Authentication_Tab;
        private Panel panel_processpreferredauth;
        private Label lblpreferredxdigit;
        private Label lblpreferredgridpin;
        private TextBox txtprefferdxdigit_resp;
        private WebBrowser webpreferred;
        private TextBox txtprefferdauth_resp;
        private Label lblpreferreddisplay;
        private RichTextBox txtproblemscanning_pref;
        private Label lblpreferredauthQRDisplay;
        private PictureBox picprederredqr;
        private Label lblpreferred_auth;
        private Button btnAuthentication;
        private Button btnCancel;
        private TextBox txtDefaultDevice;
        private Label lblDefaultDevice;
        private Panel qrpanel;
        private Label label6;
        private RichTextBox txtproblemscanning;
        private Label lblqrvalue;
        private Button btnQRScanCompleted;
        private PictureBox picqr;

        /// <summary>
        /// Holds the option tabs. EnableButtonBasedOnAuthType looks up its page by the Name
        /// "tryOtherOption", so that Name must stay in step with the string used there.
        /// </summary>
        private TabControl obsato_options_tab;
        private Label lblmac;
        /// <summary>
        /// Receives "AUTH_PASS" or "AUTH_FAIL" just before the form closes. It may be left null,
        /// because both callers invoke it with the null-conditional operator.
        /// </summary>
        public Action<string> AuthenticationResultCallback { get; set; }
        /// <summary>
        /// Filled from the RecoveryPassword key of the configuration file in the constructor.
        /// </summary>
        private String recover_pwd="";
        /// <summary>
        /// Connection settings passed to every RestEngine call in this form except GetTransIdSp.
        /// They start empty and are overwritten from the configuration file, and they become null
        /// if a key is missing from it.
        /// </summary>
        private string server_url = "";
        private string auth_key = "";
        /// <summary>
        /// Taken from the CustomerId key of the configuration file.
        /// </summary>
        private string id_sp = "";
        /// <summary>
        /// The user name given to the constructor, sent with each server request as the user being
        /// authenticated.
        /// </summary>
        private string uid_sp = "";
        /// <summary>
        /// Transaction id sent with the one-time-code group of factors. The TOTP branch requests
        /// its own id instead of using this field.
        /// </summary>
        private string trans_id = "";
        /// <summary>
        /// Selects the branch taken by BtnAuthentication_Click. Any value not matched there makes a
        /// click do nothing at all.
        /// </summary>
        private string authType = "";
        private string authMode = "";

        /// <summary>
        /// Read-only view of mfaSuccess for the code that shows the form and checks the result
        /// afterwards.
        /// </summary>
        public bool MFASuccess
        {
            get { return mfaSuccess; }
        }
        /// <summary>
        /// Queries WMI's Win32_Processor class and returns the ProcessorId of the first instance
        /// enumerated. It returns an empty string when WMI returns no instances. The value is
        /// converted with ToString directly, so the property must be non-null for this to return.
        /// </summary>
        public string GetProcessorId()
        {
            string processorId = string.Empty;

            // Get the processor information
            using var processorSearcher = new ManagementClass("Win32_Processor");
            // Both the class and the instance collection are disposed by the using declarations
            // when the method returns, after the loop has read the value.
            using var processorCollection = processorSearcher.GetInstances();

            // Iterate over each processor
            foreach (var processor in processorCollection)
            {
                processorId = processor.Properties["ProcessorId"].Value.ToString();
                // Only the first processor WMI enumerates is used. On a machine with several
                // processors the result is that one id, not a combination.
                break; // Break after the first processor
            }

            return processorId;
        }

        /// <summary>
        /// Builds the controls, then applies the sticky-key, system-key and task-manager lock-down
        /// before reading configuration. This means the lock-down is already in place if loading
        /// fails. Both failure paths hand control to PerformLogoff, which lifts the sticky-key and
        /// task-manager changes.
        /// </summary>
        public SolbeLorForm(string obsato_username)
        {
            this.InitializeComponent();

            WindowsTools.DisableStickyKeys();
            WindowsTools.TrapSystemKeys();
            QuavaBex.Common.DisableTaskManager();
            // The user name is stored before the file is read, so it is set whether or not loading
            // succeeds.
            uid_sp = obsato_username;
            try
            {
                // Fixed path at the root of drive C. Access errors and malformed JSON reach the
                // general catch below, not the FileNotFoundException one.
                String FilePath = "C:\\Obsato.json";

                // Read the contents of the file
                string jsonString = File.ReadAllText(FilePath);

                // Parse the JSON string
                JObject parsedJson = JObject.Parse(jsonString);

                // Get the configuration values
                server_url = (string)parsedJson["ServerURL"];
                // Casting a JToken to string yields null when the key is absent. A missing key
                // therefore leaves the field null rather than throwing, and that null is later
                // passed on to RestEngine.
                auth_key = (string)parsedJson["AuthorizationKey"];
                id_sp = (string)parsedJson["CustomerId"];
                recover_pwd = (string)parsedJson["RecoveryPassword"];


                // Only the server URL and customer id are written to the console. The
                // authorization key and recovery value are not.
                Console.WriteLine("Server URL: " + server_url);
                Console.WriteLine("Customer ID: " + id_sp);
            }
            catch (FileNotFoundException ex)
            {
                // The message box is modal, so construction does not finish until the user
                // dismisses it.
                Console.WriteLine("File not found.");
                MessageBox.Show("ObsaTo Configuration File Not Found");
                // The form has no handle yet and the caller sets the callback after this, so the
                // logoff waits until the form loads.
                Load += (sender, e) => PerformLogoff();
            }
            catch (Exception ex)
            {
                // Covers malformed JSON, access errors and any other read failure. The logoff is
                // deferred to the Load event for the same reason given in the file-not-found case.
                Console.WriteLine("An error occurred: " + ex.Message);
                MessageBox.Show("An error occurred:"+ ex.Message.ToString());
                Load += (sender, e) => PerformLogoff();
            }
        }

        /// <summary>
        /// Reverses the sticky-key and task-manager changes from the constructor, records failure,
        /// reports "AUTH_FAIL" and closes the form. It is also the path taken after a successful
        /// grid-PIN change, so the user has to sign in again.
        /// </summary>
        private void PerformLogoff()
        {
            WindowsTools.EnableStickyKeys();
            QuavaBex.Common.EnableTaskManager();
            mfaSuccess = false;
            // The callback runs before Close, while the form and its MFASuccess value are still
            // available to the listener.
            AuthenticationResultCallback?.Invoke("AUTH_FAIL");
            this.Close();
        }

        /// <summary>
        /// Success counterpart of PerformLogoff: the same restoration steps, but mfaSuccess becomes
        /// true and the callback receives "AUTH_PASS".
        /// </summary>
        private void PerformLogin()
        {
            WindowsTools.EnableStickyKeys();
            QuavaBex.Common.EnableTaskManager();
            // mfaSuccess is set before the callback runs, so a listener reading MFASuccess inside
            // the callback sees true.
            mfaSuccess = true;
            AuthenticationResultCallback?.Invoke("AUTH_PASS");
            this.Close();
        }

        
       

        /// <summary>
        /// Enables the single button in the try-other-option panel that matches the given type
        /// string. The parameter shadows the authType field, so only the argument is read. Types
        /// not listed leave every button as it was. The method never disables a button, so repeated
        /// calls with different types leave several buttons enabled.
        /// </summary>
        private void EnableButtonBasedOnAuthType(string authType)
        {
            // ContainsKey matches the tab page's Name property, not its caption text.
            if (obsato_options_tab.TabPages.ContainsKey("tryOtherOption"))
            {
                // The as cast gives null if no control named tryoutPanel exists or it is not a
                // Panel, and Controls["…"] gives null for an unknown name. The panel and each
                // button must keep exactly these Names for the lookups below to succeed.
                Panel tryotherauthpanel = obsato_options_tab.TabPages["tryOtherOption"].Controls["tryoutPanel"] as Panel;

                // Type strings must match exactly, including case, spaces and plus signs. For
                // example "AUTH PUSH+PIN" enables btnPushPin, but "Auth Push+Pin" matches nothing
                // and no button changes.
                if (authType == "AUTH PUSH")
                {
                    tryotherauthpanel.Controls["btnPush"].Enabled = true;
                }
                else if (authType == "AUTH PUSH+PIN")
                {
                    tryotherauthpanel.Controls["btnPushPin"].Enabled = true;
                }
                else if (authType == "AUTH PUSH+BIO")
                {
                    tryotherauthpanel.Controls["btnPushBio"].Enabled = true;
                }
                else if (authType == "QR PUSH")
                {
                    // The three QR types map to the btnQr buttons, one each for the plain, PIN and
                    // BIO variants.
                    tryotherauthpanel.Controls["btnQrAccept"].Enabled = true;
                }
                else if (authType == "QR PUSH+PIN")
                {
                    tryotherauthpanel.Controls["btnQrPin"].Enabled = true;
                }
                else if (authType == "QR PUSH+BIO")
                {
                    tryotherauthpanel.Controls["btnQrBio"].Enabled = true;
                }
                else if (authType == "CR-OTP DISPLAY")
                {
                    // The one-time-code types follow the same pattern, with one button per
                    // delivery channel.
                    tryotherauthpanel.Controls["btnCrDisplay"].Enabled = true;
                }
                else if (authType == "CR-OTP EMAIL")
                {
                    tryotherauthpanel.Controls["btnCrEmail"].Enabled = true;
                }
                else if (authType == "CR-OTP SMS")
                {
                    tryotherauthpanel.Controls["btnCrSms"].Enabled = true;
                }
                else if (authType == "POTP EMAIL")
                {
                    tryotherauthpanel.Controls["btnPotpEmail"].Enabled = true;
                }
                else if (authType == "POTP SMS")
                {
                    tryotherauthpanel.Controls["btnPotpSms"].Enabled = true;
                }
                else if (authType == "TOTP AUTH")
                {
                    tryotherauthpanel.Controls["btnTotp"].Enabled = true;
                }
                else if (authType == "VOICE OTP")
                {
                    tryotherauthpanel.Controls["btnVoice"].Enabled = true;
                }
                else if (authType == "X GRID")
                {
                    tryotherauthpanel.Controls["btnGrid"].Enabled = true;
                }

            }
            else
            {
                // A missing tab is treated as a failed sign-in: the user sees a message and
                // PerformLogoff closes the form with "AUTH_FAIL".
                MessageBox.Show("Failure");
                PerformLogoff();
            }

        }

        /// <summary>
        /// Hides the QR panel, then ends the session through PerformLogoff, which reports
        /// "AUTH_FAIL" and closes the form.
        /// </summary>
        private void BtnQRScanCompleted_Click(object sender, EventArgs e)
        {
            qrpanel.Hide();
            PerformLogoff();
        }

        /// <summary>
        /// Cancelling counts as a failed sign-in, so the callback receives "AUTH_FAIL".
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            PerformLogoff();
        }

        /// <summary>
        /// Runs the factor selected by the authType field. Push types make one DoAuth call. QR
        /// types fetch a transaction id, send it with DoAuthQRNew, draw the returned data as a QR
        /// code and confirm with ValidateDoAuthQr using the same id. Code-based types validate the
        /// text the user typed. SET_GRID_PIN checks its input locally before sending it. A reply
        /// equal to either known error text, a Failure other than "NO", or any exception ends in
        /// PerformLogoff.
        /// </summary>
        private void BtnAuthentication_Click(object sender, EventArgs e)
        {
            if (authType == "AUTH PUSH")
            {
                lblpreferreddisplay.Text = "You will receive a PUSH Notification on your registered mobile. \n Please Accept / Reject the request. ";
                try
                {
                    // The last argument picks the push variant. The PIN and BIO branches below
                    // differ from this one only in passing "PIN" or "BIO" here.
                    string authResponse = RestEngine.DoAuth(server_url, auth_key, id_sp, uid_sp, "PUSH");
                    // RestEngine returns a plain string. These two exact texts are treated as
                    // failures and shown as they are, and any other text is parsed as JSON in the
                    // else branch. Any other error text would reach the parser and, if it is not
                    // JSON, throw into the catch below, which also logs off.
                    if (authResponse.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else if (authResponse.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        // Deserialization throws on text that is not JSON, and a null result or
                        // null Failure throws on ToString. Both cases reach the catch and end in
                        // logoff.
                        RestEngine.Obsato_API_Response authResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(authResponse);
                        // Only the exact string "NO" counts as success. Any other Failure value,
                        // including lowercase "no", shows Result as the error message and logs
                        // off.
                        if (authResponseParsed.Failure.ToString() == "NO")
                        {
                            this.PerformLogin();
                        }
                        else
                        {
                            MessageBox.Show(authResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }

                }
                catch (Exception ex)
                {
                    // Any exception from the network call, the parsing or a null field is shown
                    // with its message and ends the session as failed.
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }
            }
            else if (authType == "AUTH PUSH+PIN")
            {

                lblpreferreddisplay.Text = "You will receive a PUSH Notification on your registered mobile. \n Please Accept / Reject the request. ";
                try
                {
                    // Same flow as the push branch above, with the variant "PIN".
                    string authResponse = RestEngine.DoAuth(server_url, auth_key, id_sp, uid_sp, "PIN");
                    if (authResponse.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else if (authResponse.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        RestEngine.Obsato_API_Response authResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(authResponse);
                        if (authResponseParsed.Failure.ToString() == "NO")
                        {
                            this.PerformLogin();
                        }
                        else
                        {
                            MessageBox.Show(authResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }

            }
            else if (authType == "AUTH PUSH+BIO")
            {

                lblpreferreddisplay.Text = "You will receive a PUSH Notification on your registered mobile. \n Please Accept / Reject the request. ";
                try
                {
                    // Same flow as the push branch, with the variant "BIO".
                    string authResponse = RestEngine.DoAuth(server_url, auth_key, id_sp, uid_sp, "BIO");
                    if (authResponse.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else if (authResponse.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        RestEngine.Obsato_API_Response authResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(authResponse);
                        if (authResponseParsed.Failure.ToString() == "NO")
                        {
                            this.PerformLogin();
                        }
                        else
                        {
                            MessageBox.Show(authResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }

            }
            else if (authType == "QR PUSH")
            {
                try
                {
                    // One transaction id ties the two server calls together. It is sent with
                    // DoAuthQRNew here and again with ValidateDoAuthQr below, so both calls must
                    // use this same value.
                    String pushtransid = RestEngine.GetTransIdSp().ToString();
                    // When this call succeeds, Result carries the text to encode in the QR code,
                    // not a final verdict on the sign-in.
                    string authResponse = RestEngine.DoAuthQRNew(server_url, auth_key, id_sp, uid_sp, "PUSH", pushtransid);
                    if (authResponse.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else if (authResponse.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        RestEngine.Obsato_API_Response authResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(authResponse);
                        if (authResponseParsed.Failure.ToString() == "NO")
                        {
                            // The prompt changes to a scan instruction only after the server has
                            // accepted the first request.
                            lblpreferreddisplay.Text = "Please scan the genarated QR on your registered mobile. ";
                            string qrcodedata = authResponseParsed.Result.ToString();
                            byte[] barcodeBytes;
                            // The writer is asked for 310 by 310 pixels with no quiet-zone margin.
                            // The bitmap below is sized from pixelData rather than these numbers,
                            // so the copy length always matches the pixels actually produced.
                            int pixelswidth = 310;
                            int pixelsheight = 310;
                            int margin = 0;
                            var barcodeWriter = new BarcodeWriterPixelData
                            {
                                Format = BarcodeFormat.QR_CODE,
                                Options = new QrCodeEncodingOptions
                                {
                                    Height = pixelsheight,
                                    Width = pixelswidth,
                                    Margin = margin
                                }
                            };
                            // BarcodeWriterPixelData produces raw 32-bit pixels at 4 bytes each.
                            // At 310 by 310 that is 310 × 310 × 4 = 384,400 bytes in
                            // pixelData.Pixels.
                            var pixelData = barcodeWriter.Write(qrcodedata);
                            string barcode;
                            using (Bitmap bitmap = new Bitmap(pixelData.Width, pixelData.Height, PixelFormat.Format32bppRgb))
                            {
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    Rectangle rect = new Rectangle(0, 0, pixelData.Width, pixelData.Height);
                                    // LockBits exposes the bitmap's memory at Scan0 for the raw
                                    // copy. At 32 bits per pixel a row is width × 4 bytes, for
                                    // example 1,240 bytes at width 310. That is already a multiple
                                    // of 4, so rows carry no padding and one contiguous copy fills
                                    // the whole image.
                                    var bitmapData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                                    try
                                    {
                                        // we assume that the row stride of the bitmap is aligned to 4 byte multiplied by the width
                                        // so that we can call marshal.copy directly. otherwise we must copy one by one
                                        Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                    }
                                    finally
                                    {
                                        // UnlockBits runs in finally so the bitmap memory is
                                        // released back even if the copy throws. This must happen
                                        // before Save reads the bitmap.
                                        bitmap.UnlockBits(bitmapData);
                                    }
                                    // Encoding to PNG in memory gives a byte array that the
                                    // picture-box code below decodes again.
                                    bitmap.Save(ms, ImageFormat.Png);
                                    barcodeBytes = ms.ToArray();
                                }
                            }
                            picprederredqr.Visible = true;
                            picprederredqr.Show();
                            using (var ms = new MemoryStream(barcodeBytes, 0, barcodeBytes.Length))
                            using (Image image = Image.FromStream(ms, true))
                            {
                                // Image.FromStream needs its stream kept open for the image's
                                // lifetime. Copying into a new Bitmap detaches the displayed
                                // picture from the stream that the using blocks dispose.
                                picprederredqr.Image = new Bitmap(image);
                            }

                            // Confirmation uses the same transaction id. Its reply goes through
                            // the same error-text and Failure checks as the first call, and only a
                            // "NO" here logs the user in.
                            string response = RestEngine.ValidateDoAuthQr(server_url, auth_key, id_sp, uid_sp, pushtransid);
                            if (response.ToString() == "Response status code does not indicate success: 401 ().")
                            {
                                MessageBox.Show(response.ToString());
                                PerformLogoff();
                            }
                            else if (response.ToString() == "One or more errors occurred.")
                            {
                                MessageBox.Show(response.ToString());
                                PerformLogoff();
                            }
                            else
                            {
                                RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(response);
                                if (verifyResponseParsed.Failure.ToString() == "NO")
                                {
                                    this.PerformLogin();
                                }
                                else
                                {
                                    MessageBox.Show(verifyResponseParsed.Result.ToString());
                                    PerformLogoff();
                                }
                            }
                        }
                        else
                        {
                            // The first call was refused, so no QR code is drawn and the server's
                            // Result text is shown instead.
                            MessageBox.Show(authResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }

            }
            else if (authType == "QR PUSH+PIN")
            {
                try
                {
                    // Same QR flow as above, with the variant "PIN". A new transaction id is
                    // fetched on each click.
                    String pushtransid = RestEngine.GetTransIdSp().ToString();
                    string authResponse = RestEngine.DoAuthQRNew(server_url, auth_key, id_sp, uid_sp, "PIN", pushtransid);
                    if (authResponse.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else if (authResponse.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        RestEngine.Obsato_API_Response authResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(authResponse);
                        if (authResponseParsed.Failure.ToString() == "NO")
                        {
                            lblpreferreddisplay.Text = "Please scan the genarated QR on your registered mobile. ";
                            string qrcodedata = authResponseParsed.Result.ToString();
                            byte[] barcodeBytes;
                            int pixelswidth = 310;
                            int pixelsheight = 310;
                            int margin = 0;
                            var barcodeWriter = new BarcodeWriterPixelData
                            {
                                Format = BarcodeFormat.QR_CODE,
                                Options = new QrCodeEncodingOptions
                                {
                                    Height = pixelsheight,
                                    Width = pixelswidth,
                                    Margin = margin
                                }
                            };
                            var pixelData = barcodeWriter.Write(qrcodedata);
                            string barcode;
                            using (Bitmap bitmap = new Bitmap(pixelData.Width, pixelData.Height, PixelFormat.Format32bppRgb))
                            {
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    Rectangle rect = new Rectangle(0, 0, pixelData.Width, pixelData.Height);
                                    var bitmapData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                                    try
                                    {
                                        // we assume that the row stride of the bitmap is aligned to 4 byte multiplied by the width
                                        // so that we can call marshal.copy directly. otherwise we must copy one by one
                                        Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                    }
                                    finally
                                    {
                                        bitmap.UnlockBits(bitmapData);
                                    }
                                    bitmap.Save(ms, ImageFormat.Png);
                                    barcodeBytes = ms.ToArray();
                                }
                            }
                            picprederredqr.Visible = true;
                            picprederredqr.Show();
                            using (var ms = new MemoryStream(barcodeBytes, 0, barcodeBytes.Length))
                            using (Image image = Image.FromStream(ms, true))
                            {
                                picprederredqr.Image = new Bitmap(image);
                            }

                            string response = RestEngine.ValidateDoAuthQr(server_url, auth_key, id_sp, uid_sp, pushtransid);
                            if (response.ToString() == "Response status code does not indicate success: 401 ().")
                            {
                                MessageBox.Show(response.ToString());
                                PerformLogoff();
                            }
                            else if (response.ToString() == "One or more errors occurred.")
                            {
                                MessageBox.Show(response.ToString());
                                PerformLogoff();
                            }
                            else
                            {
                                RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(response);
                                if (verifyResponseParsed.Failure.ToString() == "NO")
                                {
                                    this.PerformLogin();
                                }
                                else
                                {
                                    MessageBox.Show(verifyResponseParsed.Result.ToString());
                                    PerformLogoff();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(authResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }
            }
           
            else if (authType == "QR PUSH+BIO")
            {
                try
                {
                    // Same QR flow, with the variant "BIO". The drawing and confirmation steps
                    // below match the QR PUSH branch.
                    String pushtransid = RestEngine.GetTransIdSp().ToString();
                    string authResponse = RestEngine.DoAuthQRNew(server_url, auth_key, id_sp, uid_sp, "BIO", pushtransid);
                    if (authResponse.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else if (authResponse.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(authResponse.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        RestEngine.Obsato_API_Response authResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(authResponse);
                        if (authResponseParsed.Failure.ToString() == "NO")
                        {
                            lblpreferreddisplay.Text = "Please scan the genarated QR on your registered mobile. ";
                            string qrcodedata = authResponseParsed.Result.ToString();
                            byte[] barcodeBytes;
                            int pixelswidth = 310;
                            int pixelsheight = 310;
                            int margin = 0;
                            var barcodeWriter = new BarcodeWriterPixelData
                            {
                                Format = BarcodeFormat.QR_CODE,
                                Options = new QrCodeEncodingOptions
                                {
                                    Height = pixelsheight,
                                    Width = pixelswidth,
                                    Margin = margin
                                }
                            };
                            var pixelData = barcodeWriter.Write(qrcodedata);
                            string barcode;
                            using (Bitmap bitmap = new Bitmap(pixelData.Width, pixelData.Height, PixelFormat.Format32bppRgb))
                            {
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    Rectangle rect = new Rectangle(0, 0, pixelData.Width, pixelData.Height);
                                    var bitmapData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                                    try
                                    {
                                        // we assume that the row stride of the bitmap is aligned to 4 byte multiplied by the width
                                        // so that we can call marshal.copy directly. otherwise we must copy one by one
                                        Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                    }
                                    finally
                                    {
                                        bitmap.UnlockBits(bitmapData);
                                    }
                                    bitmap.Save(ms, ImageFormat.Png);
                                    barcodeBytes = ms.ToArray();
                                }
                            }
                            picprederredqr.Visible = true;
                            picprederredqr.Show();
                            using (var ms = new MemoryStream(barcodeBytes, 0, barcodeBytes.Length))
                            using (Image image = Image.FromStream(ms, true))
                            {
                                picprederredqr.Image = new Bitmap(image);
                            }

                            string response = RestEngine.ValidateDoAuthQr(server_url, auth_key, id_sp, uid_sp, pushtransid);
                            if (response.ToString() == "Response status code does not indicate success: 401 ().")
                            {
                                MessageBox.Show(response.ToString());
                                PerformLogoff();
                            }
                            else if (response.ToString() == "One or more errors occurred.")
                            {
                                MessageBox.Show(response.ToString());
                                PerformLogoff();
                            }
                            else
                            {
                                RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(response);
                                if (verifyResponseParsed.Failure.ToString() == "NO")
                                {
                                    this.PerformLogin();
                                }
                                else
                                {
                                    MessageBox.Show(verifyResponseParsed.Result.ToString());
                                    PerformLogoff();
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(authResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }
            }
            else if (
        authType == "CR-OTP DISPLAY"
    || authType == "CR-OTP EMAIL"
    || authType == "CR-OTP SMS"
    || authType == "POTP EMAIL"
    || authType == "POTP SMS"
    || authType == "VOICE OTP"
    || authType == "X GRID"
            )
            {
                try
                {
                    // The seven code-based types share this one validation call, whatever channel
                    // delivered the code. Only the typed text and the stored trans_id vary.
                    string offlineotpvalue = txtprefferdauth_resp.Text.ToString();
                    // Unlike the TOTP branch, no new transaction id is requested here; the
                    // trans_id field is sent as it is.
                    string response = RestEngine.DoOfflineValidate(server_url, auth_key, id_sp, uid_sp, offlineotpvalue, trans_id);
                    if (response.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(response.ToString());
                        PerformLogoff();
                    }
                    else if (response.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(response.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(response);
                        // A "NO" Failure means the code was accepted and the user is logged in.
                        // Otherwise Result is shown as the reason.
                        if (verifyResponseParsed.Failure.ToString() == "NO")
                        {
                            this.PerformLogin();
                        }
                        else
                        {
                            MessageBox.Show(verifyResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }

            }
            else if (authType == "TOTP AUTH")
            {
                try
                {

                    string totpotpvalue = txtprefferdauth_resp.Text.ToString();
                    // TOTP validation gets a fresh transaction id from GetTransIdSp on every click
                    // instead of using the trans_id field.
                    string totptransid = RestEngine.GetTransIdSp().ToString();
                    string response = RestEngine.DoOfflineValidateTotp(server_url, auth_key, id_sp, uid_sp, totpotpvalue, totptransid);
                    if (response.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(response.ToString());
                        PerformLogoff();
                    }
                    else if (response.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(response.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(response);
                        if (verifyResponseParsed.Failure.ToString() == "NO")
                        {
                            this.PerformLogin();
                        }
                        else
                        {
                            MessageBox.Show(verifyResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }

            }
            else if (authType == "SET_GRID_PIN")
            {

                
                // Setting a grid PIN needs both boxes filled. Local validation failures return
                // early with a message and leave the form open for another try, whereas server
                // failures log off.
                string gridpinvalue = txtprefferdauth_resp.Text.ToString();
                string gridxdigitvalue= txtprefferdxdigit_resp.Text.ToString();
                if (string.IsNullOrEmpty(gridpinvalue) || string.IsNullOrEmpty(gridxdigitvalue))
                {
                    MessageBox.Show("Both PIN and X-Digit must be provided.");
                    return;
                }

                // Ensure that PIN is 4-digit value
                if (gridpinvalue.Length != 4)
                {
                    MessageBox.Show("PIN must be a 4-digit value.");
                    return;
                }

                // Ensure that X-Digit is 1-digit value
                if (gridxdigitvalue.Length != 1)
                {
                    MessageBox.Show("X-Digit must be a 1-digit value.");
                    return;
                }

                // Try parsing PIN as a number
                int gridpinvalueInt;
                // NumberStyles.None accepts digits only. With the length already fixed at 4,
                // "0123" passes (parsing to 123), while " 123" or "-123" fail. The typed string,
                // not the parsed number, is what gets sent, so leading zeros are kept.
                if (!int.TryParse(gridpinvalue, System.Globalization.NumberStyles.None, null, out gridpinvalueInt))
                {
                    MessageBox.Show("PIN must be a numeric value.");
                    return;
                }

                // Try parsing X-Digit as a number
                int xDigitInt;
                // The default integer style allows a sign or surrounding spaces, but with exactly
                // one character only a digit can parse. So "7" passes, while "-" or "a" fail.
                if (!int.TryParse(gridxdigitvalue, out xDigitInt))
                {
                    MessageBox.Show("X-Digit must be a numeric value.");
                    return;
                }




                // If both validations pass, proceed with updating GRID PIN and X-Digit


                try
                {

                    // Both values go to the server as the typed strings, for example "0123" and
                    // "7".
                    string response = RestEngine.ChangeGridPIN(server_url, auth_key, id_sp, uid_sp, gridpinvalue, gridxdigitvalue);
                    if (response.ToString() == "Response status code does not indicate success: 401 ().")
                    {
                        MessageBox.Show(response.ToString());
                        PerformLogoff();
                    }
                    else if (response.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(response.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(response);
                        if (verifyResponseParsed.Failure.ToString() == "NO")
                        {
                            // Success still goes through PerformLogoff: the message asks the user
                            // to sign in again, and the callback receives "AUTH_FAIL".
                            MessageBox.Show("GRID PIN & X-Digit Set Successfully. Press OK button to re-login");
                            this.PerformLogoff();
                        }
                        else
                        {
                            MessageBox.Show(verifyResponseParsed.Result.ToString());
                            PerformLogoff();
                        }

                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    PerformLogoff();

                }
            }
        }



    }
}
