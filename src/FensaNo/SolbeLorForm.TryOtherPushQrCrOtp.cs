/*
 * Runs the other sign-in methods of the form: push approval (PUSH, BIO, PIN), QR-code approval in
 * the same three modes, and challenge-response OTP sent by EMAIL, by SMS or shown on screen. Each
 * click handler first swaps the try-out panel for the shared progress panel, then calls RestEngine
 * with the form's server_url, auth_key, id_sp and uid_sp, and reads the reply as a string. Two
 * exact error texts, a parsed Failure value other than "NO", or any exception each end in
 * PerformLogoff. Push and QR handlers end in PerformLogin once the server reports success. The
 * CR-OTP handlers instead store trans_id, authType and authMode on the form and leave a response
 * box open for a later Authenticate step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.DirectoryServices.AccountManagement;
using SolbeLor;
using ZXing;
using ZXing.QrCode;
namespace FensaNo
{
    public partial class SolbeLorForm : Form
    {
        /// <summary>
        /// Push sign-in with mode "PUSH". The call to DoAuth runs on the UI thread, and its reply
        /// alone decides between PerformLogin and PerformLogoff.
        /// </summary>
        private void BtnPush_Click(object sender, EventArgs e)
        {
            // Every handler in this file starts by hiding the try-out choices and showing the
            // shared processotherauthpanel, so only one flow's controls are on screen at a time.
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            btntry_auth_offline.Visible = true;
            // The offline Authenticate button is made visible but disabled, because push approval
            // needs no typed response.
            btntry_auth_offline.Enabled = false;
            btntry_auth_offline.Show();
            lblotherauthdisplay.Text = "You will receive a PUSH Notification on your registered mobile. \n Please Accept / Reject the request. ";
            try
            {
                // The mode string is the only thing that differs between the three push handlers;
                // the reply is turned into a string so it can be matched as text before any JSON
                // parsing.
                string authResponse = RestEngine.DoAuth(server_url, auth_key, id_sp, uid_sp, "PUSH").ToString();
                // Matched as an exact string, so only this precise 401 text takes this branch; any
                // other error text falls through to the JSON parse below.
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
                    // Any reply that is not one of the two error texts is treated as JSON. A reply
                    // that is not valid JSON makes DeserializeObject throw, which lands in the
                    // catch below and logs off.
                    RestEngine.Obsato_API_Response authResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(authResponse);
                    // Failure equal to "NO" is the only success case. If Failure is null, ToString
                    // throws a NullReferenceException, which the catch turns into a message and a
                    // logoff.
                    if (authResponseParsed.Failure.ToString() == "NO")
                    {
                        PerformLogin();
                    }
                    else
                    {
                        // On a refused request, Result carries the server's message for the user.
                        MessageBox.Show(authResponseParsed.Result.ToString());
                        PerformLogoff();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the call, the parse or the property reads, is shown by its
                // message and ends the session, so no path through this handler leaves the user
                // half signed in.
                MessageBox.Show(ex.Message.ToString());
                PerformLogoff();
            }
        }

        /// <summary>
        /// Same flow as BtnPush_Click, with "BIO" sent as the mode; the on-screen prompt text is
        /// the same as for plain push.
        /// </summary>
        private void BtnPushBio_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            btntry_auth_offline.Visible = true;
            btntry_auth_offline.Enabled = false;
            btntry_auth_offline.Show();
            lblotherauthdisplay.Text = "You will receive a PUSH Notification on your registered mobile. \n Please Accept / Reject the request. ";
            try
            {
                // "BIO" selects the biometric variant on the server; the handling of the reply is
                // identical to the PUSH handler.
                string authResponse = RestEngine.DoAuth(server_url, auth_key, id_sp, uid_sp, "BIO").ToString();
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
                        PerformLogin();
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

        /// <summary>
        /// Same flow as BtnPush_Click, with "PIN" sent as the mode.
        /// </summary>
        private void BtnPushPin_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            btntry_auth_offline.Visible = true;
            btntry_auth_offline.Enabled = false;
            btntry_auth_offline.Show();
            lblotherauthdisplay.Text = "You will receive a PUSH Notification on your registered mobile. \n Please Accept / Reject the request. ";
            try
            {
                // "PIN" is the only difference from the PUSH and BIO handlers; the replies are
                // checked the same way.
                string authResponse = RestEngine.DoAuth(server_url, auth_key, id_sp, uid_sp, "PIN").ToString();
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
                        PerformLogin();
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

        /// <summary>
        /// Cancelling any of the flows in this file logs off rather than returning to the try-out
        /// panel.
        /// </summary>
        private void BtnOtherAuthCancel_Click(object sender, EventArgs e)
        {
            PerformLogoff();
        }

        /// <summary>
        /// QR sign-in in "PUSH" mode takes two server calls tied by one transaction id. DoAuthQRNew
        /// returns the QR payload, the code is drawn, and ValidateDoAuthQr then waits for the phone
        /// to scan it.
        /// </summary>
        private void BtnQrAccept_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            btntry_auth_offline.Visible = true;
            btntry_auth_offline.Enabled = false;
            btntry_auth_offline.Show();
            // pictryotherqr and the label are shared with BtnCrDisplay_Click, which moves the
            // picture to (222, 90); so each QR handler puts them back to its own layout every
            // time.
            pictryotherqr.Location = new Point(240, 50);
            lblotherauthdisplay.Location = new Point(3, 3);
            lblotherauthdisplay.Size = new Size(620, 37);
            lblotherauthdisplay.Text = "Generating QR Code. When QR code is displayed, scan using ObsaTo Mobile App. ";
            try
            {
                // A fresh transaction id is taken for each attempt and is reused for the
                // validation call further down.
                string transId = RestEngine.GetTransIdSp().ToString();
                // Unlike DoAuth, this result is used as returned, without an extra ToString before
                // the checks.
                string authResponse = RestEngine.DoAuthQRNew(server_url, auth_key, id_sp, uid_sp, "PUSH",transId);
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
                        // On success, Result holds the text to encode, not a user message.
                        string qrdata = authResponseParsed.Result.ToString();
                        byte[] bytes;
                        // A 310 by 310 request with no quiet-zone margin gives a square code that
                        // fits the picture box placed at (240, 50).
                        int _width = 310;
                        int _height = 310;
                        int _margin = 0;
                        var barcodeWriter = new BarcodeWriterPixelData
                        {
                            Format = BarcodeFormat.QR_CODE,
                            Options = new QrCodeEncodingOptions
                            {
                                Height = _height,
                                Width = _width,
                                Margin = _margin
                            }
                        };

                        // The writer returns a raw 32-bit pixel buffer together with the width and
                        // height it actually used.
                        var pixelData = barcodeWriter.Write(qrdata);
                        // The bitmap is sized from pixelData rather than from _width/_height, so
                        // the copy below always matches the buffer length.
                        using (var bitmap = new System.Drawing.Bitmap(pixelData.Width, pixelData.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb))
                        {
                            using (var ms = new MemoryStream())
                            {
                                // Locking the whole bitmap for writing exposes Scan0 so the pixel
                                // bytes can be copied in as one block.
                                var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, pixelData.Width, pixelData.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                                try
                                {
                                    // Copies 4 bytes per pixel. For 310 by 310 that is 310 × 310 ×
                                    // 4 = 384,400 bytes. With 32 bits per pixel each row is
                                    // exactly width × 4 bytes, so the rows line up with the
                                    // bitmap's stride.
                                    System.Runtime.InteropServices.Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                }
                                finally
                                {
                                    // Unlocking in finally keeps the bitmap usable and disposable
                                    // even if the copy throws.
                                    bitmap.UnlockBits(bitmapData);
                                }
                                // The bitmap is encoded to PNG bytes and then decoded again below;
                                // the bytes survive the disposal of this bitmap and stream.
                                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                bytes = ms.ToArray();
                            }
                        }
                        // The picture box is made visible before the image is assigned.
                        pictryotherqr.Visible = true;
                        pictryotherqr.Show();
                        // GDI+ needs the stream to stay open for as long as an Image loaded from
                        // it, so the image is copied before both are disposed.
                        using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
                        using (System.Drawing.Image returnImage = System.Drawing.Image.FromStream(ms, true))
                        {
                            // new Bitmap makes an independent copy, so the picture box keeps a
                            // valid image after ms and returnImage are disposed.
                            pictryotherqr.Image = new Bitmap(returnImage);
                        }
                        // Painted now, as the validation below holds this thread until the scan.
                        pictryotherqr.Refresh();
                        // The same transId that was sent with DoAuthQRNew is passed here. That
                        // pairs the validation with the QR shown on screen, so both calls must use
                        // this one value.
                        string verifyResponse = RestEngine.ValidateDoAuthQr(server_url, auth_key, id_sp, uid_sp, transId).ToString();
                        // The validation reply is checked with the same two exact error texts and
                        // the same Failure test as the first call.
                        if (verifyResponse.ToString() == "Response status code does not indicate success: 401 ().")
                        {
                            MessageBox.Show(verifyResponse.ToString());
                            PerformLogoff();
                        }
                        else if (verifyResponse.ToString() == "One or more errors occurred.")
                        {
                            MessageBox.Show(verifyResponse.ToString());
                            PerformLogoff();
                        }
                        else
                        {
                            // A non-JSON reply throws here and is reported by the catch as
                            // "Authentication Timeout".
                            RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(verifyResponse);
                            // Only a "NO" Failure on this second call signs the user in; the first
                            // call's success merely produced the code.
                            if (verifyResponseParsed.Failure.ToString() == "NO")
                            {
                                PerformLogin();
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
                        // Failure from DoAuthQRNew means no code is drawn and no validation is
                        // attempted.
                        MessageBox.Show(authResponseParsed.Result.ToString());
                        PerformLogoff();
                    }
                }
            }
            catch (Exception)
            {
                // Every exception in the QR flow, including parse errors and QR encoding errors,
                // is reported with this one fixed text rather than its own message.
                MessageBox.Show("Authentication Timeout");
                PerformLogoff();
            }
        }

        /// <summary>
        /// Same two-step QR flow as BtnQrAccept_Click, with "BIO" sent to DoAuthQRNew.
        /// </summary>
        private void BtnQrBio_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            btntry_auth_offline.Visible = true;
            btntry_auth_offline.Enabled = false;
            btntry_auth_offline.Show();
            pictryotherqr.Location = new Point(240, 50);
            lblotherauthdisplay.Location = new Point(3, 3);
            lblotherauthdisplay.Size = new Size(620, 37);
            lblotherauthdisplay.Text = "Generating QR Code. When QR code is displayed, scan using ObsaTo Mobile App. ";
            try
            {
                string transId = RestEngine.GetTransIdSp().ToString();
                // Only the mode differs from BtnQrAccept_Click; the transId taken above pairs this
                // call with the later validation.
                string authResponse = RestEngine.DoAuthQRNew(server_url, auth_key, id_sp, uid_sp, "BIO", transId);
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
                        string qrdata = authResponseParsed.Result.ToString();
                        byte[] bytes;
                        int _width = 310;
                        int _height = 310;
                        int _margin = 0;
                        var barcodeWriter = new BarcodeWriterPixelData
                        {
                            Format = BarcodeFormat.QR_CODE,
                            Options = new QrCodeEncodingOptions
                            {
                                Height = _height,
                                Width = _width,
                                Margin = _margin
                            }
                        };

                        var pixelData = barcodeWriter.Write(qrdata);
                        using (var bitmap = new System.Drawing.Bitmap(pixelData.Width, pixelData.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb))
                        {
                            using (var ms = new MemoryStream())
                            {
                                var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, pixelData.Width, pixelData.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                                try
                                {
                                    System.Runtime.InteropServices.Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                }
                                finally
                                {
                                    bitmap.UnlockBits(bitmapData);
                                }
                                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                bytes = ms.ToArray();
                            }
                        }
                        // Shown before the image is set, as in the PUSH QR handler.
                        pictryotherqr.Visible = true;
                        pictryotherqr.Show();
                        using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
                        using (System.Drawing.Image returnImage = System.Drawing.Image.FromStream(ms, true))
                        {
                            pictryotherqr.Image = new Bitmap(returnImage);
                        }
                        // Painted now, as the validation below holds this thread until the scan.
                        pictryotherqr.Refresh();
                        // Must reuse the transId sent to DoAuthQRNew, or the server cannot pair
                        // this validation with the code on screen.
                        string verifyResponse = RestEngine.ValidateDoAuthQr(server_url, auth_key, id_sp, uid_sp, transId).ToString();
                        if (verifyResponse.ToString() == "Response status code does not indicate success: 401 ().")
                        {
                            MessageBox.Show(verifyResponse.ToString());
                            PerformLogoff();
                        }
                        else if (verifyResponse.ToString() == "One or more errors occurred.")
                        {
                            MessageBox.Show(verifyResponse.ToString());
                            PerformLogoff();
                        }
                        else
                        {
                            RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(verifyResponse);
                            if (verifyResponseParsed.Failure.ToString() == "NO")
                            {
                                PerformLogin();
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
            catch (Exception)
            {
                // Any failure in this handler shows the same fixed timeout text and logs off.
                MessageBox.Show("Authentication Timeout");
                PerformLogoff();
            }
        }

        /// <summary>
        /// Same two-step QR flow as BtnQrAccept_Click, with "PIN" sent to DoAuthQRNew.
        /// </summary>
        private void BtnQrPin_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            btntry_auth_offline.Visible = true;
            btntry_auth_offline.Enabled = false;
            btntry_auth_offline.Show();
            pictryotherqr.Location = new Point(240, 50);
            lblotherauthdisplay.Location = new Point(3, 3);
            lblotherauthdisplay.Size = new Size(620, 37);
            lblotherauthdisplay.Text = "Generating QR Code. When QR code is displayed, scan using ObsaTo Mobile App. ";
            try
            {
                string transId = RestEngine.GetTransIdSp().ToString();
                // "PIN" is the only difference from the other two QR handlers.
                string authResponse = RestEngine.DoAuthQRNew(server_url, auth_key, id_sp, uid_sp, "PIN", transId);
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
                        string qrdata = authResponseParsed.Result.ToString();
                        byte[] bytes;
                        int _width = 310;
                        int _height = 310;
                        int _margin = 0;
                        var barcodeWriter = new BarcodeWriterPixelData
                        {
                            Format = BarcodeFormat.QR_CODE,
                            Options = new QrCodeEncodingOptions
                            {
                                Height = _height,
                                Width = _width,
                                Margin = _margin
                            }
                        };

                        var pixelData = barcodeWriter.Write(qrdata);
                        using (var bitmap = new System.Drawing.Bitmap(pixelData.Width, pixelData.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb))
                        {
                            using (var ms = new MemoryStream())
                            {
                                var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, pixelData.Width, pixelData.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                                try
                                {
                                    System.Runtime.InteropServices.Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                }
                                finally
                                {
                                    bitmap.UnlockBits(bitmapData);
                                }
                                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                bytes = ms.ToArray();
                            }
                        }
                        pictryotherqr.Visible = true;
                        pictryotherqr.Show();
                        using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
                        using (System.Drawing.Image returnImage = System.Drawing.Image.FromStream(ms, true))
                        {
                            pictryotherqr.Image = new Bitmap(returnImage);
                        }
                        // Painted now, as the validation below holds this thread until the scan.
                        pictryotherqr.Refresh();
                        // Pairs with the code on screen through the same transId that DoAuthQRNew
                        // received.
                        string verifyResponse = RestEngine.ValidateDoAuthQr(server_url, auth_key, id_sp, uid_sp, transId).ToString();
                        if (verifyResponse.ToString() == "Response status code does not indicate success: 401 ().")
                        {
                            MessageBox.Show(verifyResponse.ToString());
                            PerformLogoff();
                        }
                        else if (verifyResponse.ToString() == "One or more errors occurred.")
                        {
                            MessageBox.Show(verifyResponse.ToString());
                            PerformLogoff();
                        }
                        else
                        {
                            RestEngine.Obsato_API_Response verifyResponseParsed = Newtonsoft.Json.JsonConvert.DeserializeObject<RestEngine.Obsato_API_Response>(verifyResponse);
                            if (verifyResponseParsed.Failure.ToString() == "NO")
                            {
                                PerformLogin();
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
            catch (Exception)
            {
                // Any failure in this handler shows the same fixed timeout text and logs off.
                MessageBox.Show("Authentication Timeout");
                PerformLogoff();
            }
        }

        /// <summary>
        /// Starts a challenge-response OTP sent by EMAIL. Unlike the push and QR flows, this
        /// handler does not finish the sign-in: on success it leaves a response box and the
        /// Authenticate button for the user.
        /// </summary>
        private void BtnCrEmail_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            lblotherauthdisplay.Text = "Trigerring CR-OTP EMAIL Authentication. Please Wait...";
            // authType and authMode are kept in form fields so the choice outlives this handler;
            // each CR-OTP handler writes its own pair.
            authType = "CR-OTP EMAIL";
            authMode = "OFFLINE";
            try
            {
                // The transaction id is also stored in trans_id, because the response OTP typed
                // later belongs to this same transaction.
                string transId = RestEngine.GetTransIdSp().ToString();
                trans_id = transId;
                // "CROTP" names the method and "EMAIL" the delivery channel; the SMS and DISPLAY
                // handlers differ only in that second value.
                string authResponse = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "EMAIL", transId).ToString();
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
                    // A "NO" Failure means the challenge went out. Any other value, or a null one
                    // (which throws into the catch), logs off.
                    if (authResponseParsed.Failure.ToString() == "NO")
                    {
                        // Here the offline button is shown but its Enabled state is not changed,
                        // unlike the push and QR handlers, which disable it.
                        btntry_auth_offline.Visible = true;
                        btntry_auth_offline.Show();
                        txttryauthresp.Visible = true;
                        txttryauthresp.Show();
                        // On success, Result holds the server's message, which replaces the
                        // "Please Wait" text in the label.
                        lblotherauthdisplay.Text = authResponseParsed.Result.ToString();
                        txtotherauthsteps.Visible = true;
                        txtotherauthsteps.Show();
                        // The steps box and response box are placed at fixed positions each time,
                        // because these controls are shared across the flows.
                        txtotherauthsteps.Location = new Point(88, 121);
                        txtotherauthsteps.Size = new Size(627, 138);
                        txttryauthresp.Location = new Point(235, 313);
                        txttryauthresp.Size = new Size(345, 26);
                        // The steps tell the user to turn the emailed challenge into a response
                        // OTP in the mobile app and type that response here.
                        txtotherauthsteps.Text = ("1.You will receive a Challenge Response OTP (CR-OTP) in your registered EMAIL.\n\n2.Enter the received Challenge OTP in ObsaTo mobile app to generate a response OTP.\n\n3.Input the response OTP in the box below and press Authenticate to Continue.");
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

        /// <summary>
        /// Same as BtnCrEmail_Click, but the challenge is sent by SMS and authType is "CR-OTP SMS".
        /// </summary>
        private void BtnCrSms_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            lblotherauthdisplay.Text = "Trigerring CR-OTP SMS Authentication. Please Wait...";
            authType = "CR-OTP SMS";
            authMode = "OFFLINE";
            try
            {
                string transId = RestEngine.GetTransIdSp().ToString();
                trans_id = transId;
                // "SMS" is the only change in the server call compared with the EMAIL handler.
                string authResponse = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "SMS", transId).ToString();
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
                        btntry_auth_offline.Visible = true;
                        btntry_auth_offline.Show();
                        txttryauthresp.Visible = true;
                        txttryauthresp.Show();
                        lblotherauthdisplay.Text = authResponseParsed.Result.ToString();
                        txtotherauthsteps.Visible = true;
                        txtotherauthsteps.Show();
                        txtotherauthsteps.Location = new Point(88, 121);
                        txtotherauthsteps.Size = new Size(627, 138);
                        txttryauthresp.Location = new Point(235, 313);
                        txttryauthresp.Size = new Size(345, 26);
                        // Same three steps as for EMAIL, except that the challenge arrives on the
                        // "registered device".
                        txtotherauthsteps.Text = ("1.You will receive a Challenge Response OTP (CR-OTP) in your registered device.\n\n2.Enter the received Challenge OTP in ObsaTo mobile app to generate a response OTP.\n\n3.Input the response OTP in the box below and press Authenticate to Continue.");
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

        /// <summary>
        /// Challenge-response OTP where the challenge is shown on this screen, both as a QR code
        /// and as text, instead of being sent to the user.
        /// </summary>
        private void BtnCrDisplay_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();
            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();
            lblotherauthdisplay.Text = "Trigerring CR-OTP DIsplay Authentication. Please Wait...";
            authType = "CR-OTP DISPLAY";
            authMode = "OFFLINE";
            try
            {
                string transId = RestEngine.GetTransIdSp().ToString();
                trans_id = transId;
                // "DISPLAY" makes Result the challenge itself, which is drawn as a QR code below
                // rather than shown as a message.
                string authResponse = RestEngine.DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "CROTP", "DISPLAY", transId).ToString();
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
                        txttryauthresp.Visible = true;
                        txttryauthresp.Show();
                        txtotherauthsteps.Visible = true;
                        txtotherauthsteps.Show();
                        btntry_auth_offline.Visible = true;
                        btntry_auth_offline.Show();
                        // The picture is moved to a smaller spot than in the QR handlers, so the
                        // steps box and response box still fit.
                        pictryotherqr.Location = new Point(222, 90);
                        //>---QR Display code---->
                        string qrdata = authResponseParsed.Result.ToString();
                        byte[] bytes;
                        // A 205 by 147 request. A QR symbol is square, so the code drawn cannot
                        // fill both sides; the bitmap still takes its size from pixelData.
                        int _width = 205;
                        int _height = 147;
                        int _margin = 0;
                        var barcodeWriter = new BarcodeWriterPixelData
                        {
                            Format = BarcodeFormat.QR_CODE,
                            Options = new QrCodeEncodingOptions
                            {
                                Height = _height,
                                Width = _width,
                                Margin = _margin
                            }
                        };

                        // Same pixel-buffer route as the QR handlers: raw pixels, a locked bitmap,
                        // then a PNG round trip into the picture box.
                        var pixelData = barcodeWriter.Write(qrdata);
                        using (var bitmap = new System.Drawing.Bitmap(pixelData.Width, pixelData.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb))
                        {
                            using (var ms = new MemoryStream())
                            {
                                var bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, pixelData.Width, pixelData.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                                try
                                {
                                    // Here the byte count is pixelData.Width × pixelData.Height ×
                                    // 4, from whatever size the writer returned.
                                    System.Runtime.InteropServices.Marshal.Copy(pixelData.Pixels, 0, bitmapData.Scan0, pixelData.Pixels.Length);
                                }
                                finally
                                {
                                    bitmap.UnlockBits(bitmapData);
                                }
                                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                bytes = ms.ToArray();
                            }
                        }
                        pictryotherqr.Visible = true;
                        pictryotherqr.Show();
                        txtotherauthsteps.Visible = true;
                        txtotherauthsteps.Show();
                        // The image is copied before the stream is disposed, as in the QR
                        // handlers.
                        using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
                        using (System.Drawing.Image returnImage = System.Drawing.Image.FromStream(ms, true))
                        {
                            pictryotherqr.Image = new Bitmap(returnImage);
                        }
                        // The raw challenge text is also shown in the label, so the user can type
                        // it into the app when the code cannot be scanned.
                        lbltryotherauthQRDisplay.Show();
                        lbltryotherauthQRDisplay.Text = qrdata;
                        // There is no validation call and no Refresh here; the handler returns and
                        // waits for the user to enter the response OTP and press Authenticate.
                        txtotherauthsteps.Text = ("1.Scan the QR code using ObsaTo Mobile app.\n2.If QR code is not viewable or unable to scan, please enter the QR Code value displayed(in RED) ObsaTo Mobile App to generate response OTP\n3.Enter the Response OTP in the Textbox and click Authenticate button");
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
                // Here exceptions show their own message, not the fixed timeout text the QR
                // handlers use, before logging off.
                MessageBox.Show(ex.Message.ToString());
                PerformLogoff();
            }
        }
    }
}
