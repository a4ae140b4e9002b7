/*
 * Runs a secondary, offline sign-in flow on the form, plus a recovery-password path. The voice,
 * grid, email and SMS buttons hide the tryout panel and show the other-auth panel. They set
 * authType and authMode, then ask the server through DoOfflineAuth for a challenge under a new
 * transaction id that is kept in trans_id. The TOTP button only prepares the input box and makes
 * no server call. The shared authenticate button later reads authType to choose between validating
 * a typed code, saving a new grid PIN and X-digit, or validating a TOTP, so a start button must
 * run first. Server replies are checked against two fixed error strings and otherwise parsed into
 * Obsato_API_Response, whose Failure text decides between continuing and PerformLogoff.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using QuavaBex;
using Newtonsoft.Json;
using static SolbeLor.RestEngine;

namespace FensaNo
{
    public partial class SolbeLorForm : Form
    {
        /// <summary>
        /// Starts voice OTP delivery. The authType value "POTP VOICE" is one the shared
        /// authenticate button accepts. The trans_id stored here is the id that DoOfflineValidate
        /// later sends with the typed code, so the two calls refer to the same challenge.
        /// </summary>
        private void btnVoice_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();

            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();

            // This placeholder stays on screen only until a successful reply replaces it with the
            // server's Result text.
            lblotherauthdisplay.Text = "Trigerring VOICE Authentication. Please Wait...";
            authType = "POTP VOICE";
            authMode = "OFFLINE";

            try
            {
                String transId = GetTransIdSp().ToString();
                this.trans_id = transId;
                String respdata = DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "VOICE", transId);
                // These two exact strings are how the REST layer reports an HTTP 401 or an
                // aggregate failure instead of JSON. Any other text is parsed as an
                // Obsato_API_Response.
                if (respdata.ToString() == "Response status code does not indicate success: 401 ()." || respdata.ToString() == "One or more errors occurred.")
                {
                    MessageBox.Show(respdata.ToString());
                    PerformLogoff();
                }
                else
                {
                    Obsato_API_Response result = JsonConvert.DeserializeObject<Obsato_API_Response>(respdata);
                    // Only the exact text "NO" counts as success. Any other Failure value,
                    // including "no" in lower case, shows the server message and logs off. A null
                    // Failure or a reply that parses to null throws here, and the catch below
                    // handles it the same way.
                    if (result.Failure.ToString() == "NO")
                    {
                        lblotherauthdisplay.Text = result.Result.ToString();

                        txtotherauthsteps.Visible = true;
                        txtotherauthsteps.Show();
                        txttryauthresp.Visible = true;
                        txttryauthresp.Show();
                        btntry_auth_offline.Visible = true;
                        btntry_auth_offline.Show();

                        // The instruction and code boxes are placed at fixed pixel positions. The
                        // grid path moves txttryauthresp to other coordinates, so each start
                        // handler sets the positions it needs instead of relying on whatever an
                        // earlier flow left.
                        txtotherauthsteps.Location = new System.Drawing.Point(88, 121);
                        txtotherauthsteps.Size = new System.Drawing.Size(627, 138);

                        txttryauthresp.Location = new System.Drawing.Point(235, 313);
                        txttryauthresp.Size = new System.Drawing.Size(345, 26);

                        txtotherauthsteps.Text = "1.You will receive a Voice OTP on your Registered Mobile.\n\n\n2.Enter the received VOICE OTP in the box below and press Authenticate to Continue.";

                    }
                    else
                    {
                        MessageBox.Show(result.Result.ToString());
                        PerformLogoff();
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception ends in the same message-then-logoff path, whether it comes from
                // the REST call, from JSON parsing or from a null field.
                MessageBox.Show(ex.Message.ToString());
                PerformLogoff();
            }
        }

        /// <summary>
        /// Starts grid authentication. Two outcomes keep the user on the panel: the server reports
        /// that no grid PIN exists, which switches the screen into PIN-setup mode, or it returns
        /// grid HTML that is shown in pictryothergrid. Every other reply logs off.
        /// </summary>
        private void btnGrid_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();

            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();

            lblotherauthdisplay.Text = "Trigerring GRID Authentication. Please Wait...";
            authType = "X GRID";
            authMode = "OFFLINE";

            try
            {
                String transId = GetTransIdSp().ToString();
                this.trans_id = transId;
                String respdata = DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "GRID", transId);
                if (respdata.ToString() == "Response status code does not indicate success: 401 ()." || respdata.ToString() == "One or more errors occurred.")
                {
                    MessageBox.Show(respdata.ToString());
                    PerformLogoff();
                }
                else
                {
                    Obsato_API_Response result = JsonConvert.DeserializeObject<Obsato_API_Response>(respdata);
                    // The setup branch is taken only when Failure is "YES" together with code
                    // "4231" and result "UNABLE_TO_FIND_GRID_PIN". Any other "YES" reply falls
                    // through to the check below and, since it is not "NO", logs off.
                    if (result.Failure.ToString() == "YES")
                    {
                        if (result.Code.ToString() == "4231" && result.Result.ToString() == "UNABLE_TO_FIND_GRID_PIN")
                        {
                            // Changing authType here is what makes the shared authenticate button
                            // run its PIN-setup branch instead of validating a code.
                            authType = "SET_GRID_PIN";
                            lbltryothergridpin.Visible = true;
                            lbltryotherxdigit.Visible = true;

                            btntry_auth_offline.Text = "Set GRID PIN";
                            txttryauthxdigit.Location = new System.Drawing.Point(235, 345);
                            txttryauthxdigit.Size = new System.Drawing.Size(345, 26);

                            txtotherauthsteps.Visible = true;
                            txtotherauthsteps.Show();

                            txttryauthresp.Visible = true;
                            txttryauthresp.Show();
                            txttryauthxdigit.Visible = true;
                            txttryauthxdigit.Show();

                            btntry_auth_offline.Visible = true;
                            btntry_auth_offline.Show();

                            txtotherauthsteps.Location = new System.Drawing.Point(88, 121);
                            txtotherauthsteps.Size = new System.Drawing.Size(627, 138);

                            // In setup mode the first box moves up to y=290 so that the X-digit
                            // box fits below it at y=345.
                            txttryauthresp.Location = new System.Drawing.Point(235, 290);
                            txttryauthresp.Size = new System.Drawing.Size(345, 26);

                            txttryauthxdigit.Location = new System.Drawing.Point(235, 345);
                            txttryauthxdigit.Size = new System.Drawing.Size(345, 26);

                            txtotherauthsteps.Text = "1.Set your GRID PIN.\n\n\n2.Set your X-Digit and press Set GRID PIN to Continue.";
                            // The early return skips the success check below, which would
                            // otherwise log off because Failure is "YES" in this case.
                            return;
                        }
                    }

                    if (result.Failure.ToString() == "NO")
                    {
                        pictryothergrid.Visible = true;
                        // On success the Result string is HTML, which is loaded into the browser
                        // control so the user can read their grid from it.
                        pictryothergrid.DocumentText = result.Result.ToString();


                        txtotherauthsteps.Visible = true;
                        txtotherauthsteps.Show();
                        txttryauthresp.Visible = true;
                        txttryauthresp.Show();
                        btntry_auth_offline.Visible = true;
                        btntry_auth_offline.Show();

                        // The code box moves to the right, at x=486, rather than the centred
                        // position used by the other methods.
                        txttryauthresp.Location = new System.Drawing.Point(486, 342);
                        txttryauthresp.Size = new System.Drawing.Size(282, 26);

                        txtotherauthsteps.Text = "1.Based on your Grid PIN and X-value, derive your GRID OTP.\n\n\n2.Enter the GRID OTP in the box below and press Authenticate to Continue.";

                        // The style change waits for DocumentCompleted, because the page body is
                        // only available once the loaded HTML has been parsed.
                        pictryothergrid.DocumentCompleted += pictryothergrid_DocumentCompleted;

                        lblotherauthdisplay.Hide();
                    }
                    else
                    {
                        MessageBox.Show(result.Result.ToString());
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


        private void webpreferred_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Sets the body font size as a percentage, which shrinks the rendered HTML text in
            // this control.
            webpreferred.Document.Body.Style = "font-size: 3%";
        }
        private void pictryothergrid_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Sets the loaded grid page's body font to 5% so the grid renders at a smaller size in
            // the control.
            pictryothergrid.Document.Body.Style = "font-size: 5%";
        }
        /// <summary>
        /// Shared authenticate button that branches on authType. That field is set by the start
        /// handlers and, for grid, switched by the setup case. An authType that matches no branch,
        /// such as one that was never set, makes the click do nothing.
        /// </summary>
        private void Btntry_auth_offline_Click(object sender, EventArgs e)
        {


            if (authType == "CR-OTP DISPLAY" || authType == "CR-OTP EMAIL" || authType == "CR-OTP SMS" || authType == "POTP EMAIL" || authType == "POTP SMS" || authType == "VOICE OTP" || authType == "POTP VOICE" || authType == "X GRID")
            {
                try
                {
                    String authReqResponse = this.txttryauthresp.Text.ToString();
                    // The typed code is sent with the trans_id saved when the challenge was
                    // requested, so this pairs it with that same request.
                    String respdata = DoOfflineValidate(server_url, auth_key, id_sp, uid_sp, authReqResponse, trans_id);
                    if (respdata.ToString() == "Response status code does not indicate success: 401 ()." || respdata.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(respdata.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        Obsato_API_Response result = JsonConvert.DeserializeObject<Obsato_API_Response>(respdata);
                        if (result.Failure.ToString() == "NO")
                        {
                            // A correct code calls PerformLogin. A rejected code shows the server
                            // message and logs off, so one wrong entry ends the attempt.
                            PerformLogin();
                        }
                        else
                        {
                            MessageBox.Show(result.Result.ToString());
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
                // In setup mode the usual code box holds the new PIN, and the extra X-digit box
                // holds the digit.
                String gridPin = this.txttryauthresp.Text.ToString();
                String xdigit = this.txttryauthxdigit.Text.ToString();

                // The checks run in order: empty input, then length, then numeric. Each failure
                // returns without logging off, so the user can correct the input and press again.
                if (string.IsNullOrEmpty(gridPin) || string.IsNullOrEmpty(xdigit))
                {
                    MessageBox.Show("Both PIN and X-Digit must be provided.");
                    return;
                }

                if (gridPin.Length != 4)
                {
                    MessageBox.Show("PIN must be a 4-digit value.");
                    return;
                }

                if (xdigit.Length != 1)
                {
                    MessageBox.Show("X-Digit must be a 1-digit value.");
                    return;
                }

                // Validate that the input is a number
                if (!int.TryParse(gridPin, System.Globalization.NumberStyles.None, null, out _))
                {
                    MessageBox.Show("PIN must be a numeric value.");
                    return;
                }

                // This uses the default parse style, which would allow a sign or spaces. Because
                // the length is already exactly 1, only a single digit character can pass.
                if (!int.TryParse(xdigit, out _))
                {
                    MessageBox.Show("X-Digit must be a numeric value.");
                    return;
                }

                try
                {
                    // This request does not use trans_id. Only the PIN, the X-digit and the
                    // session identifiers are sent.
                    String respdata = ChangeGridPIN(server_url, auth_key, id_sp, uid_sp, gridPin, xdigit);
                    if (respdata.ToString() == "Response status code does not indicate success: 401 ()." || respdata.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(respdata.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        Obsato_API_Response result = JsonConvert.DeserializeObject<Obsato_API_Response>(respdata);
                        if (result.Failure.ToString() == "NO")
                        {
                            // A successful save still calls PerformLogoff, so the user signs in
                            // again with the new PIN and X-digit.
                            MessageBox.Show("GRID PIN & X-Digit Set Successfully. Press OK button to re-login");
                            PerformLogoff();
                        }
                        else
                        {
                            MessageBox.Show(result.Result.ToString());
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
                    String totp = this.txttryauthresp.Text.ToString();
                    // A new transaction id is requested here rather than reading trans_id, because
                    // BtnTotp_Click never stores one.
                    String transID = GetTransIdSp().ToString();
                    String respdata = DoOfflineValidateTotp(server_url, auth_key, id_sp, uid_sp, totp, transID);


                    if (respdata.ToString() == "Response status code does not indicate success: 401 ()." || respdata.ToString() == "One or more errors occurred.")
                    {
                        MessageBox.Show(respdata.ToString());
                        PerformLogoff();
                    }
                    else
                    {
                        Obsato_API_Response result = JsonConvert.DeserializeObject<Obsato_API_Response>(respdata);
                        if (result.Failure.ToString() == "NO")
                        {
                            PerformLogin();
                        }
                        else
                        {
                            MessageBox.Show(result.Result.ToString());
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

        private void BtnPotpEmail_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();

            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();

            lblotherauthdisplay.Text = "Trigerring POTP EMAIL Authentication. Please Wait...";
            authType = "POTP EMAIL";
            authMode = "OFFLINE";

            try
            {
                String transId = GetTransIdSp().ToString();
                this.trans_id = transId;
                String respdata = DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "EMAIL", transId);
                if (respdata.ToString() == "Response status code does not indicate success: 401 ()." || respdata.ToString() == "One or more errors occurred.")
                {
                    MessageBox.Show(respdata.ToString());
                    PerformLogoff();
                }
                else
                {
                    Obsato_API_Response result = JsonConvert.DeserializeObject<Obsato_API_Response>(respdata);
                    if (result.Failure.ToString() == "NO")
                    {
                        lblotherauthdisplay.Text = result.Result.ToString();

                        txtotherauthsteps.Visible = true;
                        txtotherauthsteps.Show();
                        txttryauthresp.Visible = true;
                        txttryauthresp.Show();
                        btntry_auth_offline.Visible = true;
                        btntry_auth_offline.Show();

                        txtotherauthsteps.Location = new System.Drawing.Point(88, 121);
                        txtotherauthsteps.Size = new System.Drawing.Size(627, 138);

                        txttryauthresp.Location = new System.Drawing.Point(235, 313);
                        txttryauthresp.Size = new System.Drawing.Size(345, 26);

                        txtotherauthsteps.Text = "1.You will receive a Plain OTP in your EMAIL.\n\n\n2.Enter the received Plain OTP in the box below and press Authenticate to Continue.";

                    }
                    else
                    {
                        MessageBox.Show(result.Result.ToString());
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

        private void BtnPotpSms_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();

            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();

            lblotherauthdisplay.Text = "Trigerring POTP SMS Authentication. Please Wait...";
            authType = "POTP SMS";
            authMode = "OFFLINE";

            try
            {
                String transId = GetTransIdSp().ToString();
                this.trans_id = transId;
                String respdata = DoOfflineAuth(server_url, auth_key, id_sp, uid_sp, "POTP", "SMS", transId);
                if (respdata.ToString() == "Response status code does not indicate success: 401 ()." || respdata.ToString() == "One or more errors occurred.")
                {
                    MessageBox.Show(respdata.ToString());
                    PerformLogoff();
                }
                else
                {
                    Obsato_API_Response result = JsonConvert.DeserializeObject<Obsato_API_Response>(respdata);
                    if (result.Failure.ToString() == "NO")
                    {
                        lblotherauthdisplay.Text = result.Result.ToString();

                        txtotherauthsteps.Visible = true;
                        txtotherauthsteps.Show();
                        txttryauthresp.Visible = true;
                        txttryauthresp.Show();
                        btntry_auth_offline.Visible = true;
                        btntry_auth_offline.Show();

                        txtotherauthsteps.Location = new System.Drawing.Point(88, 121);
                        txtotherauthsteps.Size = new System.Drawing.Size(627, 138);

                        txttryauthresp.Location = new System.Drawing.Point(235, 313);
                        txttryauthresp.Size = new System.Drawing.Size(345, 26);

                        txtotherauthsteps.Text = "1.You will receive a Plain OTP in your registered mobile device.\n\n\n2.Enter the received Plain OTP in the box below and press Authenticate to Continue.";

                    }
                    else
                    {
                        MessageBox.Show(result.Result.ToString());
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
        /// Prepares TOTP entry without calling the server. The code is sent only when the
        /// authenticate button is pressed while authType is "TOTP AUTH".
        /// </summary>
        private void BtnTotp_Click(object sender, EventArgs e)
        {
            tryoutPanel.Visible = false;
            tryoutPanel.Hide();

            processotherauthpanel.Visible = true;
            processotherauthpanel.Show();
            lblotherauthdisplay.Show();
            BtnOtherAuthCancel.Show();

            this.txttryauthresp.Visible = true;
            this.txttryauthresp.Show();
            btntry_auth_offline.Visible = true;
            btntry_auth_offline.Show();

            // Only the location is set here, so the box keeps whatever size an earlier flow gave
            // it.
            this.txttryauthresp.Location = new System.Drawing.Point(219, 173);
            lblotherauthdisplay.Text = "Enter ObsaTo TOTP generated by ObsaTo Mobile app (After your input, Press Authenticate to Continue)";
            authType = "TOTP AUTH";
            authMode = "OFFLINE";

        }

        /// <summary>
        /// Encodes the input as UTF-8 and hashes it with SHA-256. Each of the 32 bytes becomes two
        /// lowercase hex characters through "x2", for example byte 10 becomes "0a", giving a
        /// 64-character string.
        /// </summary>
        private static String ComputeSha256Hash(string rawData)
        {
            // Create a SHA256   
            using (SHA256 sha256Hash = SHA256.Create())
            {
                // ComputeHash - returns byte array  
                byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(rawData));

                // Convert byte array to a string   
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Checks a typed recovery password against recover_pwd, which is compared with the SHA-256
        /// hex hash of the typed text.
        /// </summary>
        private void btn_recover_login_Click(object sender, EventArgs e)
        {
            // A missing stored hash rejects the attempt before any hashing. Every exit path calls
            // WindowsTools.EnableStickyKeys and Common.EnableTaskManager before PerformLogin or
            // PerformLogoff.
            if (recover_pwd == "" || recover_pwd == null)
            {
                MessageBox.Show("Invalid Recover Password from ObsaTo. Contact your Administrator !!!");
                WindowsTools.EnableStickyKeys();
                Common.EnableTaskManager();
                PerformLogoff();
                return;
            }

            String txtrecoverpwd = this.txt_recover_pwd.Text.ToString();
            // An empty entry is rejected with the same message and the same logoff as a wrong one.
            if (txtrecoverpwd == "" || txtrecoverpwd == null)
            {
                MessageBox.Show("Invalid Recover Password from ObsaTo. Contact your Administrator !!!");
                WindowsTools.EnableStickyKeys();
                Common.EnableTaskManager();
                PerformLogoff();
                return;
            }

            String hashrecoverpwd = ComputeSha256Hash(txtrecoverpwd);

            // This is an ordinal, case-sensitive string comparison. recover_pwd must therefore
            // hold lowercase hex for a correct password to match the output of ComputeSha256Hash.
            if (recover_pwd == hashrecoverpwd)
            {
                MessageBox.Show("ObsaTo Recover Mode Success !!!");
                WindowsTools.EnableStickyKeys();
                Common.EnableTaskManager();
                PerformLogin();
            }
            else
            {
                MessageBox.Show("Invalid Recover Password from ObsaTo. Contact your Administrator !!!");
                WindowsTools.EnableStickyKeys();
                Common.EnableTaskManager();
                PerformLogoff();
            }
        }

    }
}
