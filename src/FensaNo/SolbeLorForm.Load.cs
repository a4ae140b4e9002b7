/*
 * Runs once when the form loads and picks the second-factor flow the window will present, based
 * only on server replies. It first checks the server with CheckHeartbeat and sets a status icon.
 * It then fetches the user's methods with Get2faMethods, passes every listed online and offline
 * method name to EnableButtonBasedOnAuthType, and reads the preferred mode and types, the device
 * list and any enforced type. With at least one device, the enforced type wins over the preferred
 * one and either prepares a push or QR step for the Authenticate button or starts an offline
 * challenge through DoOfflineAuth; with no devices, four offline types are handled and anything
 * else gets a registration QR code. Server errors are shown in a message box, in almost all
 * branches followed by PerformLogoff, while exceptions that escape the inner handler only switch
 * the status icon off.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZXing;
using ZXing.Rendering;
using SolbeLor;
using static SolbeLor.RestEngine;
using Newtonsoft.Json.Linq;


namespace FensaNo
{
    public partial class SolbeLorForm : Form
    {
        /// <summary>
        /// Wired to the form's Load event in InitializeComponent, so it runs once before the window
        /// first appears. Everything here runs on the UI thread, and each RestEngine call returns a
        /// plain string, so the window waits on every request before the next step. The chosen type
        /// and mode end up in the authType and authMode fields, and offline challenges leave a
        /// trans_id on the form, so that state outlives this handler.
        /// </summary>
        private void SolbeLorForm_Load(object sender, EventArgs e)
        {
            // Makes the tab control visible. The four tabs were added in InitializeComponent, and
            // which panels inside them appear depends on the branch taken below.
            obsato_options_tab.Show();
            // Centers the three display labels, whose text is replaced below with mode, type and
            // instruction strings of varying length.
            lblpreferred_auth.TextAlign = ContentAlignment.MiddleCenter;
            lblpreferreddisplay.TextAlign = ContentAlignment.MiddleCenter;
            lblotherauthdisplay.TextAlign = ContentAlignment.MiddleCenter;

            // The heartbeat call sits before the try block, so an exception thrown inside
            // CheckHeartbeat itself is not caught by this method. Its string result is handled in
            // two ways: the checks below compare it character for character against fixed error
            // texts, and anything else is treated as a JSON heartbeat record.
            string checkheartbeat = RestEngine.CheckHeartbeat(server_url, auth_key, id_sp);

            // Anything thrown from here that the inner handler does not catch ends in the catch at
            // the bottom, which only swaps in the server-off icon. Examples are a null heartbeat
            // string failing at ToString, unreadable heartbeat JSON, or a throw from the
            // Get2faMethods call.
            try
            {

                // This is an exact text match. A 404 reply gets a fixed message instead of the raw
                // text, and then the session is logged off. Any small difference in wording, such
                // as another status code in the text, skips all three checks and reaches the JSON
                // parse, which throws for non-JSON text and lands in the outer catch.
                if (checkheartbeat.ToString() == "Response status code does not indicate success: 404 (Not Found).")
                {
                    MessageBox.Show("Unable To Communicate With ObsaTo Authentication Server.");
                    PerformLogoff();
                }
                else if (checkheartbeat.ToString() == "Response status code does not indicate success: 401 ().")
                {
                    // For the 401 text the raw message itself is shown before logoff. This string
                    // has empty parentheses after the code, so a reply that included a reason
                    // phrase would not match it.
                    MessageBox.Show(checkheartbeat.ToString());
                    PerformLogoff();
                }
                else if (checkheartbeat.ToString() == "One or more errors occurred.")
                {
                    // This handles the generic aggregate-error text in the same way: the text is
                    // shown as is, then the session ends.
                    MessageBox.Show(checkheartbeat.ToString());
                    PerformLogoff();
                }
                else
                {
                    // Reaching here means the reply matched none of the known error texts. It is
                    // parsed as a heartbeat record, and Failure is compared as text, so only the
                    // exact value "NO" counts as healthy. A null Failure throws into the outer
                    // catch.
                    var checkheartbeatdata = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Heartbeat>(checkheartbeat);
                    if (checkheartbeatdata.Failure.ToString() == "NO")
                    {
                        // server_on and server_off come from QuavaBex.SolbeLorResource. They are
                        // shown in picserverstatus, the 42 by 36 picture box that the designer
                        // places on the form itself, outside the tab control, so it stays visible
                        // on every tab.
                        picserverstatus.Image = QuavaBex.SolbeLorResource.server_on;
                        
                    }
                    else
                    {
                        // A reported failure shows the off icon and the raw reply but does not log
                        // off: execution still continues to the method lookup below.
                        picserverstatus.Image = QuavaBex.SolbeLorResource.server_off;
                        MessageBox.Show(checkheartbeat.ToString());
                    }
                    // Fetches the user's second-factor methods. This call sits outside the inner
                    // try, so a throw from it reaches the outer catch and only changes the icon.
                    string get2famethods = RestEngine.Get2faMethods(server_url, auth_key, id_sp, uid_sp);
                    // Every exception from here to the end of this block is caught once, shown by
                    // its message, and followed by logoff. That includes null dereferences from
                    // missing JSON fields, failed casts of missing arrays, and parse errors on any
                    // of the repeated reads of the reply.
                    try
                    {
                        // Parsed loosely as a JObject so the result field can be read whether it
                        // carries a plain status word or a nested JSON document. A missing result
                        // key yields null, and the ToString call on the next line then throws into
                        // the catch below.
                        var get2famethodsdata = JsonConvert.DeserializeObject<JObject>(get2famethods);
                        var resultString = get2famethodsdata["result"].ToString();
                        // A result equal to any of these eight values means no usable method list.
                        // For example, result "ACCOUNT_LOCKED" shows that text and calls
                        // PerformLogoff. A different spelling such as "locked" would not match and
                        // would instead fail as JSON on the next parse, ending in the same logoff
                        // but with the parser's message.
                        if (resultString.ToString() == "CUSTOMER_DISABLED" || resultString.ToString() == "CUSTOMER_EXPIRED" || resultString.ToString() == "UPDATE_REQUEST_IN_PROCESS" || resultString.ToString() == "ACCOUNT_LOCKED" || resultString.ToString() == "ACCOUNT_EXPIRED" || resultString.ToString() == "ACCOUNT_DISABLED" || resultString.ToString() == "ACCOUNTS_NOT_LINKED" || resultString.ToString() == "Bad Request")
                        {
                           
                            // The value itself is the message, so the user sees the server's
                            // status word unchanged.
                            MessageBox.Show(resultString.ToString());
                            PerformLogoff();
                        }
                        else
                        {
                            // Otherwise the result is treated as JSON text and parsed a second
                            // time. For a result such as {"onlineAuth":["AUTH
                            // PUSH"],"offlineAuth":["TOTP AUTH","X GRID"]}, this yields a one-item
                            // array here and a two-item array on the next line. The as-cast gives
                            // null when the key is missing or is not an array.
                            JArray onlineAuthArray = JsonConvert.DeserializeObject<JObject>(resultString)["onlineAuth"] as JArray;
                            
                            // This is the same nested parse, taken again from get2famethodsdata
                            // instead of from resultString. Both start from the same result text,
                            // so both arrays come from one document.
                            JArray offlineAuthArray = JsonConvert.DeserializeObject<JObject>(get2famethodsdata["result"].ToString())["offlineAuth"] as JArray;

                            if (get2famethods.ToString() == "Response status code does not indicate success: 401 ().")
                            {
                                MessageBox.Show(get2famethods.ToString());
                            }
                            else if (get2famethods.ToString() == "One or more errors occurred.")
                            {
                                MessageBox.Show(get2famethods.ToString());
                            }
                            else
                            {
                                // A third read of the same reply, this time into the typed
                                // response, to get at the top-level Failure flag.
                                var get2famethoddata = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(get2famethods);
                                // Only the exact text "NO" enters the normal flow. Any other
                                // value, including "no" in lower case, goes to the status messages
                                // at the end of this chain.
                                if (get2famethoddata.Failure.ToString() == "NO")
                                {
                                    // Each online name and then each offline name is passed in
                                    // turn to EnableButtonBasedOnAuthType. The designer leaves all
                                    // fourteen buttons on the try-other-option tab disabled, and
                                    // these calls are the only step in this method that can change
                                    // them. An empty array passes nothing. A null array throws at
                                    // the foreach and lands in the catch below.
                                    foreach (var item in onlineAuthArray)
                                    {
                                        // ToString on a string token returns its bare text, so the
                                        // value passed is, for example, AUTH PUSH without
                                        // surrounding quotes.
                                        var authValue = item.ToString();
                                        EnableButtonBasedOnAuthType(authValue);
                                    }
                                    foreach (var item in offlineAuthArray)
                                    {
                                        var authValue = item.ToString();
                                        EnableButtonBasedOnAuthType(authValue);
                                    }

                                    // The reply is read yet again, as ResponseData. Its Result
                                    // string is then deserialized as ResultData to reach the
                                    // preferred settings, the device list and the enforced type.
                                    var result = JsonConvert.DeserializeObject<RestEngine.ResponseData>(get2famethods);
                                    // Result must itself be JSON text here. A plain word in Result
                                    // would already have been stopped by the status check above or
                                    // would have failed the earlier nested parse.
                                    var resultData = JsonConvert.DeserializeObject<RestEngine.ResultData>(result.Result);

                                    // Both stay null unless the enforced type is present as a JSON
                                    // object. A null value matches no branch in the enforced
                                    // chain, so that case ends in the invalid-type message.
                                    string enforceAuthMode = null;
                                    string enforceAuthType = null;

                                    // ToString on each preferred field throws if the server left
                                    // it out, which sends the whole load into the catch and logs
                                    // off. This happens on every path, including the one where an
                                    // enforced type decides the flow.
                                    string preferredAuthMode = resultData.PAuthMode.ToString();
                                    string preferredAuthTypeOnline = resultData.PAuthTypeOnline.ToString();
                                    string preferredAuthTypeOffline = resultData.PAuthTypeOffline.ToString();

                                    // The device count picks the screen. One or more devices leads
                                    // to the preferred-auth tab layout below, while none leads to
                                    // the default tab with its QR panel. A null device list throws
                                    // here and ends in the catch.
                                    if (resultData.DevList.Length > 0)
                                    {
                                        if (resultData.DevList.Length == 0)
                                        {
                                            txtDefaultDevice.Text = "No Devices Found.";
                                        }
                                        else
                                        {
                                            // Joins the device aliases with a comma and a space,
                                            // turning a null alias into an empty string. For
                                            // example, aliases "Phone" and null give "Phone, ".
                                            string deviceAliasesString = string.Join(", ", resultData.DevList.Select(d => d.Alias ?? ""));
                                            txtDefaultDevice.Text = deviceAliasesString;
                                        }
                                        // Check if the resultData was carrying a key-value pair of "enforceAuthType":
                                        if (resultData.EnforceAuthType == null || (resultData.EnforceAuthType.Type == Newtonsoft.Json.Linq.JTokenType.Object && !resultData.EnforceAuthType.HasValues))
                                        {
                                            // The enforced type counts as absent both when the
                                            // field is missing and when it is an empty object {},
                                            // so in either case the preferred settings decide.
                                            // This line writes to standard output only.
                                            Console.WriteLine("enforceAuthType is null");

                                            // Check if preferredAuthMode and preferredAuthTypeOnline are "AUTH PUSH"
                                            if (preferredAuthMode == "ONLINE" && preferredAuthTypeOnline == "AUTH PUSH")
                                            {

                                                // Online types only prepare the screen. No server
                                                // call is made during load on these paths: the type
                                                // and mode are stored in authType and authMode, and
                                                // the push itself is left to the Authenticate
                                                // button, wired to BtnAuthentication_Click.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOnline;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to receive PUSH notification. ";
                                                // Online branches take the type from
                                                // preferredAuthTypeOnline, and the offline branches
                                                // further down take it from
                                                // preferredAuthTypeOffline. Each branch therefore
                                                // reads only the type field that belongs to its
                                                // mode.
                                                authType = preferredAuthTypeOnline;
                                                authMode = preferredAuthMode;
                                            }
                                            else if (preferredAuthMode == "ONLINE" && preferredAuthTypeOnline == "AUTH PUSH+PIN")
                                            {

                                                // Same layout and prompt as plain push. This branch
                                                // differs from the one above only in the stored type
                                                // string, here AUTH PUSH+PIN.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOnline;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to receive PUSH notification. ";
                                                authType = preferredAuthTypeOnline;
                                                authMode = preferredAuthMode;
                                            }
                                            else if (preferredAuthMode == "ONLINE" && preferredAuthTypeOnline == "AUTH PUSH+BIO")
                                            {

                                                // The biometric variant follows the same pattern,
                                                // storing AUTH PUSH+BIO.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOnline;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to receive PUSH notification. ";
                                                authType = preferredAuthTypeOnline;
                                                authMode = preferredAuthMode;
                                            }
                                            else if (preferredAuthMode == "ONLINE" && preferredAuthTypeOnline == "QR PUSH")
                                            {

                                                // QR types also make no call during load. Only the
                                                // prompt changes, asking for a click that generates
                                                // the QR code, so no code is drawn on this path yet.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOnline;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to genarate QR Code";
                                                authType = preferredAuthTypeOnline;
                                                authMode = preferredAuthMode;
                                            }
                                            else if (preferredAuthMode == "ONLINE" && preferredAuthTypeOnline == "QR PUSH+PIN")
                                            {

                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOnline;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to genarate QR Code";
                                                authType = preferredAuthTypeOnline;
                                                authMode = preferredAuthMode;
                                            }
                                            else if (preferredAuthMode == "ONLINE" && preferredAuthTypeOnline == "QR PUSH+BIO")
                                            {

                                                // The last online variant stores QR PUSH+BIO. Its
                                                // prompt ends with a period and space, which is the
                                                // only textual difference from the two QR branches
                                                // above.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOnline;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to genarate QR Code. ";
                                                authType = preferredAuthTypeOnline;
                                                authMode = preferredAuthMode;
                                            }





                                            else if (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "CR-OTP DISPLAY")
                                            {
                                                // Offline CR-OTP DISPLAY draws a QR code on the
                                                // preferred tab. The branch sets up the layout,
                                                // fetches a transaction id, requests the challenge,
                                                // and then renders the Result as an image.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                // The designer gives picprederredqr a size of 0 by 0
                                                // at the tab's corner, so it has to be moved and
                                                // sized before any image can show. The 205 by 147
                                                // size matches the pixel size requested from the QR
                                                // writer below.
                                                picprederredqr.Visible = true;
                                                picprederredqr.Show();
                                                picprederredqr.Location = new Point(240, 90);
                                                picprederredqr.Size = new Size(205, 147);
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOffline;
                                                lblpreferreddisplay.Text = "Trigerring CR-OTP Display Authentication. Please Wait...";
                                                // Offline branches store the offline type, the
                                                // server's own name such as CR-OTP DISPLAY. The REST
                                                // call below uses a separate pair of protocol
                                                // parameters derived by hand from that name.
                                                authType = preferredAuthTypeOffline;
                                                authMode = preferredAuthMode;

                                                try
                                                {
                                                    // A new transaction id is stored on the form before
                                                    // the offline request and passed along as text, so
                                                    // the same id is still held by the form after load
                                                    // ends.
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // The type name is split into two protocol
                                                    // parameters: CR-OTP DISPLAY becomes "CROTP" and
                                                    // "DISPLAY". The other offline branches use the
                                                    // pairs CROTP/EMAIL, CROTP/SMS, POTP/EMAIL,
                                                    // POTP/SMS, POTP/VOICE and POTP/GRID.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "DISPLAY", trans_id.ToString());

                                                    // The 401 and aggregate-error texts are checked
                                                    // before parsing, since neither is JSON. Any other
                                                    // non-JSON text throws in DeserializeObject and is
                                                    // handled by this branch's own catch.
                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        // Parsed into the common response shape with Failure
                                                        // and Result. For this type, the Result text is the
                                                        // data to be encoded into the QR code.
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        // As elsewhere, only the exact text "NO" counts as
                                                        // success. Any other Failure value shows Result and
                                                        // logs off.
                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            // Shows the help box, whose text is replaced a few
                                                            // lines down, and the answer box, which the designer
                                                            // limits to 11 characters. The waiting prompt is
                                                            // cleared because the QR image takes its place.
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            lblpreferreddisplay.Text = "";
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();

                                                            // The QR content is the raw Result text. The same
                                                            // text is also shown in red further down as a
                                                            // fallback for manual entry.
                                                            var qrdata = getofflineauth.Result.ToString();
                                                            
                                                            // This is the requested output size in pixels, with
                                                            // no quiet zone around the code. It matches the 205
                                                            // by 147 picture box set above, whose stretch mode
                                                            // then fits whatever size the writer returns.
                                                            int displayWidth = 205;
                                                            int displayHeight = 147;
                                                            int margin = 0;

                                                            // BarcodeWriterPixelData renders to a raw pixel
                                                            // array instead of a platform bitmap, so the
                                                            // conversion into a GDI+ Bitmap is done by hand
                                                            // below.
                                                            var qrcode = new ZXing.BarcodeWriterPixelData
                                                            {
                                                                Format = ZXing.BarcodeFormat.QR_CODE,
                                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                                {
                                                                    Height = displayHeight,
                                                                    Width = displayWidth,
                                                                    Margin = margin,
                                                                },
                                                            };
                                                            // Write returns the width, the height and a flat
                                                            // byte array with 4 bytes per pixel. For a
                                                            // 205-pixel-wide result, each row is 820 bytes.
                                                            var pixelData = qrcode.Write(qrdata);
                                                            byte[] barcodeBytes;
                                                            // The bitmap is created in a 32-bit format so its
                                                            // rows line up with the pixel array. With 4 bytes
                                                            // per pixel every row length is divisible by 4, so
                                                            // the bitmap stride has no padding, and one flat
                                                            // copy of Pixels.Length bytes fills it row by row.
                                                            using (var bitmap = new Bitmap(pixelData.Width, pixelData.Height, PixelFormat.Format32bppRgb))
                                                            using (var ms = new MemoryStream())
                                                            {
                                                                // LockBits exposes the bitmap memory at Scan0 for
                                                                // the copy. It must be paired with UnlockBits, which
                                                                // the finally block runs even if the copy throws.
                                                                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, pixelData.Width, pixelData.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                                                                try
                                                                {
                                                                    // Copies the whole pixel array in one block. For a
                                                                    // 205 by 147 result, Pixels.Length is 205 × 147 × 4
                                                                    // = 120540 bytes, exactly the locked area.
                                                                    Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                                                }
                                                                finally
                                                                {
                                                                    bitmap.UnlockBits(bitmapData);
                                                                }
                                                                // Encodes the filled bitmap as PNG into memory. The
                                                                // byte array outlives both using blocks, so the
                                                                // image can be rebuilt from it after the bitmap and
                                                                // the stream are disposed.
                                                                bitmap.Save(ms, ImageFormat.Png);
                                                                barcodeBytes = ms.ToArray();
                                                            }
                                                            // Made visible a second time after the image is
                                                            // ready. The earlier Show ran before the network
                                                            // call, so both calls happen on the success path.
                                                            picprederredqr.Visible = true;
                                                            picprederredqr.Show();
                                                            // Decodes the PNG bytes again. The second argument
                                                            // tells GDI+ to use any color management data
                                                            // embedded in the stream.
                                                            using (var ms = new MemoryStream(barcodeBytes, 0, barcodeBytes.Length))
                                                            using (Image image = Image.FromStream(ms, true))
                                                            {
                                                                // GDI+ images loaded from a stream may keep reading
                                                                // that stream, which is disposed as soon as the block
                                                                // ends, so the picture box gets a copy of its own.
                                                                picprederredqr.Image = new Bitmap(image);
                                                            }
                                                            // Shows the QR text itself below the image. The
                                                            // designer colors this label red and caps its width
                                                            // at 260 pixels, so long values wrap onto more
                                                            // lines.
                                                            lblpreferredauthQRDisplay.Show();
                                                            lblpreferredauthQRDisplay.Text = qrdata;
                                                            // Replaces the designer's help text with the three
                                                            // CR-OTP DISPLAY steps, separated by \n: scan, or
                                                            // type the red value into the mobile app, then enter
                                                            // the response OTP.
                                                            txtproblemscanning_pref.Text = "1.Scan the QR code using ObsaTo Mobile app.\n2.If QR code is not viewable or unable to scan, please enter the QR Code value displayed(in RED) ObsaTo Mobile App to generate response OTP\n3.Enter the Response OTP in the Textbox and click Authenticate button";

                                                        }
                                                        else
                                                        {
                                                            // A Failure other than "NO" shows the server's
                                                            // Result text and ends the session, and no QR code
                                                            // is drawn.
                                                            MessageBox.Show(getofflineauth.Result.ToString());
                                                            PerformLogoff();
                                                        }
                                                    }

                                                }
                                                catch (Exception ex)
                                                {
                                                    // Any exception in this branch, including unreadable
                                                    // JSON or a QR writer error, shows its message and
                                                    // logs off here, without reaching the outer
                                                    // handlers.
                                                    MessageBox.Show(ex.Message.ToString());

                                                    PerformLogoff();
                                                }
                                            }
                                            else if (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "CR-OTP EMAIL")
                                            {
                                                // Email CR-OTP draws no QR code. After a successful
                                                // call the prompt shows the server's Result text,
                                                // and the help box explains the relay through the
                                                // mobile app.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOffline;
                                                lblpreferreddisplay.Text = "Trigerring CR-OTP EMAIL Authentication. Please Wait...";
                                                authType = preferredAuthTypeOffline;
                                                authMode = preferredAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // Same call shape as the display variant, with
                                                    // "CROTP" and "EMAIL" as the protocol pair.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "EMAIL", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            // On success the Result text replaces the waiting
                                                            // prompt, so the user sees whatever message the
                                                            // server returned for the sent challenge.
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            // The help box keeps its designer position and size
                                                            // here. Only the grid branches move it.
                                                            txtproblemscanning_pref.Text = "You will receive a Challenge Response OTP (CR-OTP) in your registered EMAIL. Enter the received Challenge OTP in ObsaTo mobile app to generate a response OTP. Input the response OTP in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "CR-OTP SMS")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOffline;
                                                lblpreferreddisplay.Text = "Trigerring CR-OTP SMS Authentication. Please Wait...";
                                                authType = preferredAuthTypeOffline;
                                                authMode = preferredAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // CROTP with SMS is identical to the email branch
                                                    // apart from this parameter and the wording of the
                                                    // help text.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "SMS", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            // Help text for the SMS channel, naming the
                                                            // registered mobile device instead of the email
                                                            // address.
                                                            txtproblemscanning_pref.Text = "You will receive a Challenge Response OTP (CR-OTP) in your registered mobile device. Enter the received Challenge OTP in ObsaTo mobile app to generate a response OTP. Input the response OTP in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "POTP EMAIL")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOffline;
                                                lblpreferreddisplay.Text = "Trigerring POTP EMAIL Authentication. Please Wait...";
                                                authType = preferredAuthTypeOffline;
                                                authMode = preferredAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // Plain OTP by email uses "POTP" and "EMAIL". The
                                                    // user types the received code directly, with no
                                                    // step in the mobile app, as the help text below
                                                    // says.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "EMAIL", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            // The POTP help text has a single step, since the
                                                            // received code is itself the answer.
                                                            txtproblemscanning_pref.Text = "You will receive a Plain OTP (POTP) in your registered EMAIL. Enter the received Plain OTP (POTP) in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "POTP SMS")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOffline;
                                                lblpreferreddisplay.Text = "Trigerring POTP SMS Authentication. Please Wait...";
                                                authType = preferredAuthTypeOffline;
                                                authMode = preferredAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // POTP over SMS follows the email variant, with
                                                    // "SMS" as the second parameter.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "SMS", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "You will receive a Plain OTP (POTP) in your registered mobile device. Enter the received Plain OTP (POTP) in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "TOTP AUTH")
                                            {
                                                // TOTP needs no server call or transaction id during
                                                // load. The code comes from the mobile app, so the
                                                // answer box is shown straight away.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                // Moves the prompt and the answer box from their
                                                // designer positions, (161, 3) and (240, 265), to
                                                // (38, 38) and (219, 173). The long TOTP prompt is
                                                // the only text on this path, and this puts it and
                                                // the box nearer the top of the tab.
                                                lblpreferreddisplay.Location = new System.Drawing.Point(38, 38);
                                                txtprefferdauth_resp.Location = new System.Drawing.Point(219, 173);
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOffline;
                                                lblpreferreddisplay.Text = "Enter ObsaTo TOTP generated by ObsaTo Mobile app (After your input, Press Authenticate to Continue)";
                                                authType = preferredAuthTypeOffline;
                                                authMode = preferredAuthMode;
                                                txtprefferdauth_resp.Visible = true;
                                                txtprefferdauth_resp.Show();
                                            }
                                            else if (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "VOICE OTP")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOffline;
                                                lblpreferreddisplay.Text = "Trigerring VOICE OTP Authentication. Please Wait...";
                                                authType = preferredAuthTypeOffline;
                                                authMode = preferredAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // Voice OTP is sent as "POTP" with "VOICE", the same
                                                    // first parameter as the plain OTP types.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "VOICE", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "You will receive a VOICE OTP in your registered mobile device. Enter the received VOICE OTP in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "X GRID")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + preferredAuthMode + "  and Type is : " + preferredAuthTypeOffline;
                                                lblpreferreddisplay.Text = "Trigerring GRID Based Authentication. Please Wait...";
                                                authType = preferredAuthTypeOffline;
                                                authMode = preferredAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // The grid type is requested as "POTP" with "GRID".
                                                    // Unlike the other offline calls, a failure reply is
                                                    // inspected before the success check.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "GRID", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        // A Failure of "YES" is not always final here. One
                                                        // specific combination, Code "4231" together with
                                                        // Result "UNABLE_TO_FIND_GRID_PIN", switches the
                                                        // form into grid PIN setup. Any other "YES" falls
                                                        // through to the check below, fails it, and logs
                                                        // off.
                                                        if (getofflineauth.Failure.ToString() == "YES")
                                                        {
                                                            if (getofflineauth.Code.ToString() == "4231" && getofflineauth.Result.ToString() == "UNABLE_TO_FIND_GRID_PIN")
                                                            {
                                                                // authType becomes the marker SET_GRID_PIN instead
                                                                // of the grid type, so the state left on the form
                                                                // tells PIN setup apart from a grid challenge.
                                                                this.authType = "SET_GRID_PIN";
                                                                this.authMode = preferredAuthMode;
                                                                // The answer box is moved to (207, 132) and widened
                                                                // to 345 pixels. The x-digit box, limited to 9
                                                                // characters by the designer, is also shown, and the
                                                                // button caption changes to Set GRID PIN.
                                                                txtprefferdauth_resp.Location = new System.Drawing.Point(207, 132);
                                                                txtprefferdauth_resp.Size = new System.Drawing.Size(345, 26);
                                                                txtprefferdauth_resp.Visible = true;
                                                                txtprefferdauth_resp.Show();
                                                                txtprefferdxdigit_resp.Visible = true;
                                                                txtprefferdxdigit_resp.Show();
                                                                btnAuthentication.Text = "Set GRID PIN";
                                                                return; // Return from the method, waiting for the button click event to Set GRID PIN.
                                                            }
                                                        }

                                                        // A plain success: the Result holds the grid to
                                                        // display, and the user derives the OTP from it.
                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = "Process Below GRID Data";
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            
                                                            // Grid layout: the help box is moved and enlarged to
                                                            // 223 by 135, and its two steps are separated by
                                                            // blank lines.
                                                            txtproblemscanning_pref.Location = new System.Drawing.Point(435, 108);
                                                            txtproblemscanning_pref.Size = new System.Drawing.Size(223, 135);
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "1.Based on your Grid PIN and X-value, derive your GRID OTP.\n\n\n2.Enter the GRID OTP in the box below and press Authenticate to Continue.";

                                                            webpreferred.Visible = true;
                                                            // On success the Result is assigned as HTML to the
                                                            // WebBrowser's document, so this code renders the
                                                            // grid without parsing it.
                                                            webpreferred.DocumentText = getofflineauth.Result.ToString();
                                                            btnAuthentication.Enabled = true;
                                                            // webpreferred_DocumentCompleted is attached after
                                                            // the document text is set. Load runs once, so the
                                                            // handler is attached once. Both prompt labels are
                                                            // then hidden, leaving the rendered grid and the
                                                            // help box.
                                                            webpreferred.DocumentCompleted += webpreferred_DocumentCompleted;
                                                            lblpreferred_auth.Hide();
                                                            lblpreferreddisplay.Hide();

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else
                                            {
                                                // Any mode and type combination not listed above
                                                // ends the session with a fixed message. For
                                                // example, mode "ONLINE" with online type "TOTP
                                                // AUTH", or a null mode, lands here.
                                                MessageBox.Show("Invalid Authentication Type");
                                                PerformLogoff();
                                            }

                                        }



                                        else
                                        {
                                            // An enforced type takes priority over the user's
                                            // preference. The branches below mirror the preferred
                                            // ones but read enforceAuthMode and enforceAuthType,
                                            // while the labels reuse the same "Preferred" wording.
                                            Console.WriteLine("enforceAuthType is not null");


                                            // Check if the enforceAuthType token is an object
                                            if (resultData.EnforceAuthType.Type == Newtonsoft.Json.Linq.JTokenType.Object)
                                            {
                                                // ToObject maps the token's fields onto
                                                // EnforceAuthType. If the token is not an object,
                                                // for example a plain string, both locals stay null
                                                // and the chain below ends in the invalid-type
                                                // branch.
                                                SolbeLor.RestEngine.EnforceAuthType enforceAuthTypeObj = resultData.EnforceAuthType.ToObject<SolbeLor.RestEngine.EnforceAuthType>();

                                                Console.WriteLine("Auth Mode: " + enforceAuthTypeObj.AuthMode);
                                                Console.WriteLine("Auth Type: " + enforceAuthTypeObj.AuthType);
                                                enforceAuthMode = enforceAuthTypeObj.AuthMode;
                                                enforceAuthType = enforceAuthTypeObj.AuthType;
                                            }
                                            // Enforced online types, like preferred ones, only set
                                            // text and state. The push or QR step is left to the
                                            // Authenticate button.
                                            if (enforceAuthMode == "ONLINE" && enforceAuthType == "AUTH PUSH")
                                            {

                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to receive PUSH notification. ";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;
                                            }
                                            else if (enforceAuthMode == "ONLINE" && enforceAuthType == "AUTH PUSH+PIN")
                                            {

                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to receive PUSH notification. ";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;
                                            }
                                            else if (enforceAuthMode == "ONLINE" && enforceAuthType == "AUTH PUSH+BIO")
                                            {

                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to receive PUSH notification. ";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;
                                            }
                                            else if (enforceAuthMode == "ONLINE" && enforceAuthType == "QR PUSH")
                                            {

                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to genarate QR Code. ";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;
                                            }
                                            else if (enforceAuthMode == "ONLINE" && enforceAuthType == "QR PUSH+PIN")
                                            {

                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to genarate QR Code. ";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;
                                            }
                                            else if (enforceAuthMode == "ONLINE" && enforceAuthType == "QR PUSH+BIO")
                                            {

                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Please Click Authenticate Button to genarate QR Code. ";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;
                                            }





                                            else if (enforceAuthMode == "OFFLINE" && enforceAuthType == "CR-OTP DISPLAY")
                                            {
                                                // Enforced CR-OTP DISPLAY repeats the preferred
                                                // steps: size the QR box, fetch a transaction id,
                                                // request the challenge, and draw the Result as a QR
                                                // code.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                picprederredqr.Visible = true;
                                                picprederredqr.Show();
                                                picprederredqr.Location = new Point(240, 90);
                                                picprederredqr.Size = new Size(205, 147);
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Trigerring CR-OTP Display Authentication. Please Wait...";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;

                                                try
                                                {
                                                    // Only one branch of this chain runs per load, so at
                                                    // most one transaction id is fetched and stored.
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // Same protocol pair as the preferred display
                                                    // branch, "CROTP" and "DISPLAY".
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "DISPLAY", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            lblpreferreddisplay.Text = "";
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();

                                                            var qrdata = getofflineauth.Result.ToString();
                                                            
                                                            int displayWidth = 205;
                                                            int displayHeight = 147;
                                                            int margin = 0;

                                                            // Same 205 by 147 pixel pipeline as the preferred
                                                            // branch: a raw pixel array, a locked 32-bit bitmap,
                                                            // PNG bytes, and a fresh Bitmap for the picture box.
                                                            var qrcode = new ZXing.BarcodeWriterPixelData
                                                            {
                                                                Format = ZXing.BarcodeFormat.QR_CODE,
                                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                                {
                                                                    Height = displayHeight,
                                                                    Width = displayWidth,
                                                                    Margin = margin,
                                                                },
                                                            };
                                                            var pixelData = qrcode.Write(qrdata);
                                                            byte[] barcodeBytes;
                                                            using (var bitmap = new Bitmap(pixelData.Width, pixelData.Height, PixelFormat.Format32bppRgb))
                                                            using (var ms = new MemoryStream())
                                                            {
                                                                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, pixelData.Width, pixelData.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                                                                try
                                                                {
                                                                    Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                                                }
                                                                finally
                                                                {
                                                                    bitmap.UnlockBits(bitmapData);
                                                                }
                                                                bitmap.Save(ms, ImageFormat.Png);
                                                                barcodeBytes = ms.ToArray();
                                                            }
                                                            picprederredqr.Visible = true;
                                                            picprederredqr.Show();
                                                            using (var ms = new MemoryStream(barcodeBytes, 0, barcodeBytes.Length))
                                                            using (Image image = Image.FromStream(ms, true))
                                                            {
                                                                picprederredqr.Image = new Bitmap(image);
                                                            }
                                                            lblpreferredauthQRDisplay.Show();
                                                            lblpreferredauthQRDisplay.Text = qrdata;
                                                            txtproblemscanning_pref.Text = "1.Scan the QR code using ObsaTo Mobile app.\n2.If QR code is not viewable or unable to scan, please enter the QR Code value displayed(in RED) ObsaTo Mobile App to generate response OTP\n3.Enter the Response OTP in the Textbox and click Authenticate button";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (enforceAuthMode == "OFFLINE" && enforceAuthType == "CR-OTP EMAIL")
                                            {
                                                // Enforced CR-OTP EMAIL: the layout, the call and
                                                // the result handling match the preferred email
                                                // branch, with the enforced values stored in
                                                // authType and authMode.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Trigerring CR-OTP EMAIL Authentication. Please Wait...";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // The call passes this branch's own protocol pair,
                                                    // "CROTP" and "EMAIL", regardless of the stored type
                                                    // text.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "EMAIL", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "You will receive a Challenge Response OTP (CR-OTP) in your registered EMAIL. Enter the received Challenge OTP in ObsaTo mobile app to generate a response OTP. Input the response OTP in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (enforceAuthMode == "OFFLINE" && enforceAuthType == "CR-OTP SMS")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Trigerring CR-OTP SMS Authentication. Please Wait...";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // Enforced SMS challenge, sent with "CROTP" and
                                                    // "SMS".
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "SMS", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "You will receive a Challenge Response OTP (CR-OTP) in your registered mobile device. Enter the received Challenge OTP in ObsaTo mobile app to generate a response OTP. Input the response OTP in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (enforceAuthMode == "OFFLINE" && enforceAuthType == "POTP EMAIL")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Trigerring POTP EMAIL Authentication. Please Wait...";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // Enforced plain OTP by email, sent with "POTP" and
                                                    // "EMAIL". On success the Result text becomes the
                                                    // prompt.
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "EMAIL", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "You will receive a Plain OTP (POTP) in your registered EMAIL. Enter the received Plain OTP (POTP) in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (enforceAuthMode == "OFFLINE" && enforceAuthType == "POTP SMS")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Trigerring POTP SMS Authentication. Please Wait...";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // Enforced plain OTP by SMS, sent with "POTP" and
                                                    // "SMS".
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "SMS", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "You will receive a Plain OTP (POTP) in your registered mobile device. Enter the received Plain OTP (POTP) in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (enforceAuthMode == "OFFLINE" && enforceAuthType == "TOTP AUTH")
                                            {
                                                // Enforced TOTP makes no server call and moves the
                                                // prompt and the answer box to the same positions as
                                                // the preferred TOTP branch.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferreddisplay.Location = new System.Drawing.Point(38, 38);
                                                txtprefferdauth_resp.Location = new System.Drawing.Point(219, 173);
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Enter ObsaTo TOTP generated by ObsaTo Mobile app (After your input, Press Authenticate to Continue)";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;
                                                txtprefferdauth_resp.Visible = true;
                                                txtprefferdauth_resp.Show();
                                            }
                                            else if (enforceAuthMode == "OFFLINE" && enforceAuthType == "VOICE OTP")
                                            {
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Trigerring VOICE OTP Authentication. Please Wait...";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    // Enforced voice OTP, sent with "POTP" and "VOICE".
                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "VOICE", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "You will receive a VOICE OTP in your registered mobile device. Enter the received VOICE OTP in the box below and press Authenticate to Continue.";

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else if (enforceAuthMode == "OFFLINE" && enforceAuthType == "X GRID")
                                            {
                                                // Enforced grid follows the preferred grid branch,
                                                // including the PIN-setup exit and the HTML grid
                                                // display.
                                                panel_processpreferredauth.Show();
                                                lblpreferred_auth.Show();
                                                lblpreferreddisplay.Show();
                                                lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + enforceAuthMode + "  and Type is : " + enforceAuthType;
                                                lblpreferreddisplay.Text = "Trigerring GRID Based Authentication. Please Wait...";
                                                authType = enforceAuthType;
                                                authMode = enforceAuthMode;

                                                try
                                                {
                                                    this.trans_id = RestEngine.GetTransIdSp();


                                                    var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "GRID", trans_id.ToString());

                                                    if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                    {
                                                        MessageBox.Show(getofflineauthdata.ToString());
                                                        PerformLogoff();
                                                    }
                                                    else
                                                    {
                                                        var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                        // The same Code and Result pair as on the preferred
                                                        // path selects PIN setup. Any other failure falls
                                                        // through to the logoff below.
                                                        if (getofflineauth.Failure.ToString() == "YES")
                                                        {
                                                            if (getofflineauth.Code.ToString() == "4231" && getofflineauth.Result.ToString() == "UNABLE_TO_FIND_GRID_PIN")
                                                            {
                                                                this.authType = "SET_GRID_PIN";
                                                                this.authMode = preferredAuthMode;
                                                                txtprefferdauth_resp.Location = new System.Drawing.Point(207, 132);
                                                                txtprefferdauth_resp.Size = new System.Drawing.Size(345, 26);
                                                                txtprefferdauth_resp.Visible = true;
                                                                txtprefferdauth_resp.Show();
                                                                txtprefferdxdigit_resp.Visible = true;
                                                                txtprefferdxdigit_resp.Show();
                                                                btnAuthentication.Text = "Set GRID PIN";
                                                                return; // Return from the method, waiting for the button click event to Set GRID PIN.
                                                            }
                                                        }

                                                        // On success the grid HTML is rendered and the
                                                        // Authenticate button is enabled, as on the
                                                        // preferred path.
                                                        if (getofflineauth.Failure.ToString() == "NO")
                                                        {
                                                            lblpreferreddisplay.Text = "Process Below GRID Data";
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            
                                                            txtproblemscanning_pref.Location = new System.Drawing.Point(435, 108);
                                                            txtproblemscanning_pref.Size = new System.Drawing.Size(223, 135);
                                                            txtproblemscanning_pref.Visible = true;
                                                            txtproblemscanning_pref.Show();
                                                            txtproblemscanning_pref.Text = "1.Based on your Grid PIN and X-value, derive your GRID OTP.\n\n\n2.Enter the GRID OTP in the box below and press Authenticate to Continue.";

                                                            webpreferred.Visible = true;
                                                            // The grid arrives as HTML in Result and is shown in
                                                            // the WebBrowser on the preferred tab.
                                                            webpreferred.DocumentText = getofflineauth.Result.ToString();
                                                            btnAuthentication.Enabled = true;
                                                            webpreferred.DocumentCompleted += webpreferred_DocumentCompleted;
                                                            lblpreferred_auth.Hide();
                                                            lblpreferreddisplay.Hide();

                                                        }
                                                        else
                                                        {
                                                            MessageBox.Show(getofflineauth.Result.ToString());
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
                                            else
                                            {
                                                // An enforced combination not covered above, or an
                                                // enforced token that was not an object, ends the
                                                // session here.
                                                MessageBox.Show("Invalid Authentication Type");
                                                PerformLogoff();
                                            }

                                        }
                                        
                                        
                                    }
                                    else
                                    {
                                        // With no registered device, the default tab's QR panel is
                                        // shown. The Authenticate button, which the designer also
                                        // makes the form's AcceptButton, is shown but disabled
                                        // until a branch below enables it.
                                        qrpanel.Show();
                                        btnAuthentication.Visible = true;
                                        btnAuthentication.Enabled = false;
                                        btnAuthentication.Show();

                                        if (resultData.DevList.Length == 0)
                                        {
                                            txtDefaultDevice.Text = "No Devices Found.";
                                        }
                                        else
                                        {
                                            string deviceAliasesString = string.Join(", ", resultData.DevList.Select(d => d.Alias ?? ""));
                                            txtDefaultDevice.Text = deviceAliasesString;
                                        }
                                        // The null-conditional reads the enforced type only when
                                        // it is a JSON object. A missing field leaves both locals
                                        // null, so only the preferred half of each condition below
                                        // can match.
                                        if (resultData.EnforceAuthType?.Type == Newtonsoft.Json.Linq.JTokenType.Object)
                                        {
                                            SolbeLor.RestEngine.EnforceAuthType enforceAuthTypeObj = resultData.EnforceAuthType.ToObject<SolbeLor.RestEngine.EnforceAuthType>();
                                            enforceAuthMode = enforceAuthTypeObj.AuthMode;
                                            enforceAuthType = enforceAuthTypeObj.AuthType;
                                        }
                                        
                                        // Each condition accepts either source, an enforced
                                        // offline type or a preferred offline type. They are
                                        // tested in the order POTP EMAIL, POTP SMS, VOICE OTP, X
                                        // GRID, so with enforced POTP SMS and preferred POTP EMAIL
                                        // the email branch wins. Other types, such as TOTP AUTH or
                                        // any CR-OTP, fall to the QR registration path.
                                        if ((enforceAuthMode == "OFFLINE" && enforceAuthType == "POTP EMAIL") || (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "POTP EMAIL"))
                                        {
                                            panel_processpreferredauth.Show();
                                            lblpreferred_auth.Show();
                                            lblpreferreddisplay.Show();
                                            // Labels and state use literal values instead of
                                            // either source. Whichever source matched names this
                                            // same type, so the literals equal it.
                                            lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + "OFFLINE" + "  and Type is : " + "POTP EMAIL";
                                            lblpreferreddisplay.Text = "Trigerring POTP EMAIL Authentication. Please Wait...";
                                            authType = "POTP EMAIL";
                                            authMode = "OFFLINE";

                                            try
                                            {
                                                this.trans_id = RestEngine.GetTransIdSp();


                                                // Same request and result handling as the POTP EMAIL
                                                // branch on the device path, including its own catch
                                                // and logoff.
                                                var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "EMAIL", trans_id.ToString());

                                                if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                {
                                                    MessageBox.Show(getofflineauthdata.ToString());
                                                    PerformLogoff();
                                                }
                                                else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                {
                                                    MessageBox.Show(getofflineauthdata.ToString());
                                                    PerformLogoff();
                                                }
                                                else
                                                {
                                                    var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                    if (getofflineauth.Failure.ToString() == "NO")
                                                    {
                                                        lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                        txtprefferdauth_resp.Visible = true;
                                                        txtprefferdauth_resp.Show();
                                                        txtproblemscanning_pref.Visible = true;
                                                        txtproblemscanning_pref.Show();
                                                        txtproblemscanning_pref.Text = "You will receive a Plain OTP (POTP) in your registered EMAIL. Enter the received Plain OTP (POTP) in the box below and press Authenticate to Continue.";

                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(getofflineauth.Result.ToString());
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
                                        else if ((enforceAuthMode == "OFFLINE" && enforceAuthType == "POTP SMS") || (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "POTP SMS"))
                                        {
                                            panel_processpreferredauth.Show();
                                            lblpreferred_auth.Show();
                                            lblpreferreddisplay.Show();
                                            lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + "OFFLINE" + "  and Type is : " + "POTP SMS";
                                            lblpreferreddisplay.Text = "Trigerring POTP SMS Authentication. Please Wait...";
                                            authType = "POTP SMS";
                                            authMode = "OFFLINE";

                                            try
                                            {
                                                this.trans_id = RestEngine.GetTransIdSp();


                                                // Plain OTP by SMS on the no-device path, with
                                                // "POTP" and "SMS".
                                                var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "SMS", trans_id.ToString());

                                                if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                {
                                                    MessageBox.Show(getofflineauthdata.ToString());
                                                    PerformLogoff();
                                                }
                                                else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                {
                                                    MessageBox.Show(getofflineauthdata.ToString());
                                                    PerformLogoff();
                                                }
                                                else
                                                {
                                                    var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                    if (getofflineauth.Failure.ToString() == "NO")
                                                    {
                                                        lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                        txtprefferdauth_resp.Visible = true;
                                                        txtprefferdauth_resp.Show();
                                                        txtproblemscanning_pref.Visible = true;
                                                        txtproblemscanning_pref.Show();
                                                        txtproblemscanning_pref.Text = "You will receive a Plain OTP (POTP) in your registered mobile device. Enter the received Plain OTP (POTP) in the box below and press Authenticate to Continue.";

                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(getofflineauth.Result.ToString());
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
                                        else if ((enforceAuthMode == "OFFLINE" && enforceAuthType == "VOICE OTP") || (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "VOICE OTP"))
                                        {
                                            panel_processpreferredauth.Show();
                                            lblpreferred_auth.Show();
                                            lblpreferreddisplay.Show();
                                            lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + "OFFLINE" + "  and Type is : " + "VOICE OTP";
                                            lblpreferreddisplay.Text = "Trigerring VOICE OTP Authentication. Please Wait...";
                                            authType = "VOICE OTP";
                                            authMode = "OFFLINE";

                                            try
                                            {
                                                this.trans_id = RestEngine.GetTransIdSp();


                                                // Voice OTP on the no-device path, with "POTP" and
                                                // "VOICE".
                                                var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "VOICE", trans_id.ToString());

                                                if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                {
                                                    MessageBox.Show(getofflineauthdata.ToString());
                                                    PerformLogoff();
                                                }
                                                else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                {
                                                    MessageBox.Show(getofflineauthdata.ToString());
                                                    PerformLogoff();
                                                }
                                                else
                                                {
                                                    var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                    if (getofflineauth.Failure.ToString() == "NO")
                                                    {
                                                        lblpreferreddisplay.Text = getofflineauth.Result.ToString();
                                                        txtprefferdauth_resp.Visible = true;
                                                        txtprefferdauth_resp.Show();
                                                        txtproblemscanning_pref.Visible = true;
                                                        txtproblemscanning_pref.Show();
                                                        txtproblemscanning_pref.Text = "You will receive a VOICE OTP in your registered mobile device. Enter the received VOICE OTP in the box below and press Authenticate to Continue.";

                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(getofflineauth.Result.ToString());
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
                                        else if ((enforceAuthMode == "OFFLINE" && enforceAuthType == "X GRID") || (preferredAuthMode == "OFFLINE" && preferredAuthTypeOffline == "X GRID"))
                                        {
                                            // On this path the grid branch also has to enable and
                                            // show the Authenticate button, because the panel
                                            // setup above left it disabled.
                                            panel_processpreferredauth.Show();
                                            lblpreferred_auth.Show();
                                            lblpreferreddisplay.Show();
                                            lblpreferred_auth.Text = "Your Preferred Autentication Mode is : " + "OFFLINE" + "  and Type is : " + "X GRID";
                                            lblpreferreddisplay.Text = "Trigerring GRID Based Authentication. Please Wait...";
                                            authType = "X GRID";
                                            authMode = "OFFLINE";

                                            try
                                            {
                                                this.trans_id = RestEngine.GetTransIdSp();


                                                var getofflineauthdata = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "GRID", trans_id.ToString());

                                                if (getofflineauthdata.ToString() == "Response status code does not indicate success: 401 ().")
                                                {
                                                    MessageBox.Show(getofflineauthdata.ToString());
                                                    PerformLogoff();
                                                }
                                                else if (getofflineauthdata.ToString() == "One or more errors occurred.")
                                                {
                                                    MessageBox.Show(getofflineauthdata.ToString());
                                                    PerformLogoff();
                                                }
                                                else
                                                {
                                                    var getofflineauth = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(getofflineauthdata);

                                                    if (getofflineauth.Failure.ToString() == "YES")
                                                    {
                                                        if (getofflineauth.Code.ToString() == "4231" && getofflineauth.Result.ToString() == "UNABLE_TO_FIND_GRID_PIN")
                                                        {
                                                            // authMode is the literal OFFLINE here, matching the
                                                            // literals used for the label and the state above.
                                                            this.authType = "SET_GRID_PIN";
                                                            this.authMode = "OFFLINE";
                                                            txtprefferdauth_resp.Location = new System.Drawing.Point(207, 132);
                                                            txtprefferdauth_resp.Size = new System.Drawing.Size(345, 26);
                                                            txtprefferdauth_resp.Visible = true;
                                                            txtprefferdauth_resp.Show();
                                                            txtprefferdxdigit_resp.Visible = true;
                                                            txtprefferdxdigit_resp.Show();
                                                            // PIN setup on this path re-enables the Authenticate
                                                            // button that the no-device setup disabled, so the
                                                            // new PIN can be submitted.
                                                            btnAuthentication.Visible = true;
                                                            btnAuthentication.Enabled = true;
                                                            btnAuthentication.Show();
                                                            btnAuthentication.Text = "Set GRID PIN";
                                                            // This branch also shows the Grid PIN and Grid X
                                                            // Value captions, which the designer hides, beside
                                                            // the two input boxes.
                                                            lblpreferredgridpin.Visible = true;
                                                            lblpreferredgridpin.Show();
                                                            lblpreferredxdigit.Visible = true;
                                                            lblpreferredxdigit.Show();
                                                            return; // Return from the method, waiting for the button click event to Set GRID PIN.
                                                        }
                                                    }

                                                    if (getofflineauth.Failure.ToString() == "NO")
                                                    {
                                                        lblpreferreddisplay.Text = "Process Below GRID Data";
                                                        txtprefferdauth_resp.Visible = true;
                                                        txtprefferdauth_resp.Show();
                                                        
                                                        txtproblemscanning_pref.Location = new System.Drawing.Point(435, 108);
                                                        txtproblemscanning_pref.Size = new System.Drawing.Size(223, 135);
                                                        txtproblemscanning_pref.Visible = true;
                                                        txtproblemscanning_pref.Show();
                                                        txtproblemscanning_pref.Text = "1.Based on your Grid PIN and X-value, derive your GRID OTP.\n\n\n2.Enter the GRID OTP in the box below and press Authenticate to Continue.";

                                                        webpreferred.Visible = true;
                                                        webpreferred.DocumentText = getofflineauth.Result.ToString();
                                                        // Enables and shows the button that the no-device
                                                        // setup disabled, so the grid answer can be
                                                        // submitted.
                                                        btnAuthentication.Enabled = true;
                                                        btnAuthentication.Visible = true;
                                                        btnAuthentication.Show();
                                                        webpreferred.DocumentCompleted += webpreferred_DocumentCompleted;
                                                        lblpreferred_auth.Hide();
                                                        lblpreferreddisplay.Hide();

                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show(getofflineauth.Result.ToString());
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
                                        else
                                        {
                                            //QR PUSH
                                            string regTokenResponse = RestEngine.GetRegToken(server_url, auth_key, id_sp, uid_sp);
                                            // This fallback covers every other case by asking for
                                            // a registration token, whose Result becomes a QR code
                                            // on the default tab. A throw from GetRegToken is
                                            // caught by the shared handler below, which shows the
                                            // message and logs off.
                                            if (regTokenResponse.ToString() == "Response status code does not indicate success: 401 ().")
                                            {
                                                MessageBox.Show(regTokenResponse.ToString());
                                                PerformLogoff();
                                            }
                                            else if (regTokenResponse.ToString() == "One or more errors occurred.")
                                            {
                                                MessageBox.Show(regTokenResponse.ToString());
                                                PerformLogoff();
                                            }
                                            else
                                            {
                                                // Parsed into the common response shape. Only a
                                                // Failure of exactly "NO" produces a code.
                                                var regTokenResponseParsed = JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(regTokenResponse);
                                                if (regTokenResponseParsed.Failure.ToString() == "NO")
                                                {
                                                    // The token text is both encoded into the QR code
                                                    // and shown verbatim in lblqrvalue. This matches
                                                    // step 2 of the designer help text, which asks for
                                                    // manual entry when the code cannot be read.
                                                    var qrdata = regTokenResponseParsed.Result.ToString();

                                                    // Same requested size and zero margin as the offline
                                                    // QR branches, matching picqr's 205 by 147 designer
                                                    // size.
                                                    int displayWidth = 205;
                                                    int displayHeight = 147;
                                                    int margin = 0;

                                                    var qrcode = new ZXing.BarcodeWriterPixelData
                                                    {
                                                        Format = ZXing.BarcodeFormat.QR_CODE,
                                                        Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                        {
                                                            Height = displayHeight,
                                                            Width = displayWidth,
                                                            Margin = margin,
                                                        },
                                                    };
                                                    var pixelData = qrcode.Write(qrdata);
                                                    byte[] barcodeBytes;
                                                    // Same conversion as above: the 32-bit rows need no
                                                    // padding, so one copy fills the locked bitmap,
                                                    // which is then saved as PNG bytes.
                                                    using (var bitmap = new Bitmap(pixelData.Width, pixelData.Height, PixelFormat.Format32bppRgb))
                                                    using (var ms = new MemoryStream())
                                                    {
                                                        var bitmapData = bitmap.LockBits(new Rectangle(0, 0, pixelData.Width, pixelData.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                                                        try
                                                        {
                                                            Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                                        }
                                                        finally
                                                        {
                                                            bitmap.UnlockBits(bitmapData);
                                                        }
                                                        bitmap.Save(ms, ImageFormat.Png);
                                                        barcodeBytes = ms.ToArray();
                                                    }
                                                    using (var ms = new MemoryStream(barcodeBytes, 0, barcodeBytes.Length))
                                                    using (Image image = Image.FromStream(ms, true))
                                                    {
                                                        // picqr has a fixed size and stretch mode from the
                                                        // designer, so unlike the preferred picture box it
                                                        // needs no resizing before the image is assigned.
                                                        picqr.Image = new Bitmap(image);
                                                    }
                                                    // Shows the fallback text, the scanning help and the
                                                    // QR Completed button, which is wired to
                                                    // BtnQRScanCompleted_Click. The Authenticate button
                                                    // stays disabled on this path.
                                                    lblqrvalue.Show();
                                                    lblqrvalue.Text = regTokenResponseParsed.Result.ToString();
                                                    txtproblemscanning.Show();
                                                    btnQRScanCompleted.Show();


                                                }
                                                else
                                                {
                                                    // A failed token request shows the whole raw reply,
                                                    // not just Result, and then logs off.
                                                    MessageBox.Show(regTokenResponse.ToString());
                                                    PerformLogoff();
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (get2famethoddata.Result.ToString() == "ACCOUNT_LOCKED" || get2famethoddata.Result.ToString() == "ACCOUNT_EXPIRED" || get2famethoddata.Result.ToString() == "ACCOUNT_DISABLED" || get2famethoddata.Result.ToString() == "ACCOUNTS_NOT_LINKED")
                                {
                                    // Reached when Failure is not "NO". The four account states
                                    // shown here end with the result text in a message box and a
                                    // logoff.
                                    MessageBox.Show(get2famethoddata.Result.ToString());
                                    PerformLogoff();
                                }
                                else
                                {
                                    // Any other result ends the same way, so every non-"NO" reply
                                    // at this level closes the session.
                                    MessageBox.Show(get2famethoddata.Result.ToString());
                                    PerformLogoff();
                                }
                            }
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        // Catches exceptions from the repeated parses and from any step not
                        // covered by a branch-local catch, such as a missing preferred field, a
                        // null device list or method array, or a failing GetRegToken call.
                        MessageBox.Show(ex.Message.ToString());

                        PerformLogoff();
                    }
                }

            }
            catch (Exception)
            {
                // Only the status icon changes here: no message is shown and there is no logoff,
                // so the form stays open with whatever panels were already visible.
                picserverstatus.Image = QuavaBex.SolbeLorResource.server_off;
            }



        }
    }

}
