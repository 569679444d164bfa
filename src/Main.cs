/*
 * Shows the stored accounts in a grid, keeps the publisher email, encrypted password and interval
 * under the current user's registry key, and starts or stops a LogicThread. The constructor fills
 * the grid from HashTableObject and loads the saved settings. Start validates the two text fields,
 * saves them, copies them into the static mfb fields, sets active and then starts the thread; Stop
 * and closing clear active and abort it. The public setters change one control each through
 * Invoke, which blocks until the UI thread has run it. Process and changeAccountStatus share
 * imageStatus: the first repaints a status cell until the second sets it.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

[assembly: InternalsVisibleTo("Publisher.Tests")]

/// <summary>
/// The main window: the accounts grid, the one account dialog, and the publisher settings that
/// start and stop LogicThread. Publisher settings and the run-at-startup value live under HKCU.
/// </summary>
public class Main : Form
{
    /// <summary>
    /// Set true by Start and false by Stop or closing; Process ends its repaint loop as soon as
    /// this is false.
    /// </summary>
    public static bool active;
    /// <summary>
    /// Copies of the text boxes taken at the last Start, after validation; later edits to the boxes
    /// don't change them.
    /// </summary>
    public static string mfbEmail, mfbPassword;
    public static long mfbPublishInterval;

    public static string settingsKey = @"Software\Publisher";
    public static string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
    /// <summary>
    /// Only whether this value exists under the Run key decides the check box; its contents are not
    /// read.
    /// </summary>
    public static string runValue = "Publisher";

    /// <summary>
    /// Process keeps repainting the status cell while this is false; changeAccountStatus sets it
    /// only after the new icon is in the cell.
    /// </summary>
    public bool imageStatus;
    public DataGridView dataGridAccounts;
    public PictureBox picProcessing;

    private editForm editForm;
    private LogicThread logicThread;
    private bool getIn;
    private Image okImage = SystemIcons.Information.ToBitmap();
    private Image errorImage = SystemIcons.Error.ToBitmap();
    /// <summary>
    /// A 1×1 bitmap that CellFormatting shows in place of a null status cell.
    /// </summary>
    private Image blankImage = new Bitmap(1, 1);

    private DataGridViewCheckBoxColumn columnEnable;
    private DataGridViewTextBoxColumn columnName;
    private DataGridViewTextBoxColumn columnLogin;
    private DataGridViewImageColumn columnStatus;
    private Button buttonNewAccount;
    private Label labelEmail;
    private TextBox textBoxEmail;
    private Label labelPassword;
    private TextBox textBoxPass;
    private Label labelInterval;
    private NumericUpDown numericInterval;
    private CheckBox checkBoxRun;
    private Button buttonLogin;
    private Button buttonLogout;
    private Label statusLabel;
    private Label timeLeftLabel;
    private LinkLabel linkDownload;

    public Main()
    {
        InitializeComponent();
        new Config();
        string uploadUrl;
        // A missing or empty upload_url in the config leaves Definitions.upload_url at its
        // default.
        if (Config.properties.TryGetValue("upload_url", out uploadUrl) && uploadUrl != "")
            Definitions.upload_url = uploadUrl;

        // getIn is passed by value while it is still false, so a later setgetIn changes only
        // Main's field and not editForm's copy.
        editForm = new editForm(this, dataGridAccounts, getIn);
        // editForm's setters go through Invoke, so its handle must exist before they are called.
        IntPtr editFormHandle = editForm.Handle;

        // Rows follow the table's insertion order, and column 2 holds the key that every later
        // lookup by login uses.
        OrderedDictionary accounts = HashTableObject.getHashAccountObject();
        foreach (DictionaryEntry entry in accounts)
        {
            AccountObject account = (AccountObject)entry.Value;
            dataGridAccounts.Rows.Add(account.getEnable(), account.getName(), entry.Key, null);
        }

        RegistryKey settings = Registry.CurrentUser.CreateSubKey(settingsKey);
        textBoxEmail.Text = (string)settings.GetValue("email", "");
        string password = (string)settings.GetValue("password", "");
        // An empty stored value leaves the box empty; any other value is the Base64 text that
        // Start wrote, decrypted with the same key.
        if (password != "")
            textBoxPass.Text = tripple.Decryption(password, Definitions.protectedKey);
        // The interval is stored as a string and read back through Convert.ToInt64; 30 is used
        // when it is missing.
        numericInterval.Value = Convert.ToInt64(settings.GetValue("interval", 30));
        settings.Close();
        checkBoxRun.Checked = Registry.CurrentUser.CreateSubKey(runKey).GetValue(runValue) != null;

        // Both handlers are attached only after loading, so setting Checked doesn't rewrite the
        // Run key and adding rows doesn't call updateEnable.
        this.checkBoxRun.CheckedChanged += new EventHandler(this.checkBoxRun_CheckedChanged);
        this.dataGridAccounts.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridAccounts_CellValueChanged);
    }

    /// <summary>
    /// LogicThread runs this with BeginInvoke: the processing image in row runIndex is repainted
    /// until changeAccountStatus sets imageStatus.
    /// </summary>
    public void Process()
    {
        while (!imageStatus && active)
        {
            // Invalidating column 3 of the row being worked on forces a repaint about every 100
            // ms.
            Invoke(new MethodInvoker(delegate { dataGridAccounts.InvalidateCell(3, LogicThread.runIndex); }));
            Thread.Sleep(100);
        }
    }

    public void changeAccountStatus(string message, bool ok, int row)
    {
        Invoke(new MethodInvoker(delegate {
            // The icon and the stored message are set together on the UI thread; the login for the
            // lookup comes from column 2 of that row.
            dataGridAccounts.Rows[row].Cells[3].Value = ok ? okImage : errorImage;
            keepMessage(dataGridAccounts.Rows[row].Cells[2].Value.ToString(), message);
        }));
        imageStatus = true;
    }

    private void keepMessage(string login, string message)
    {
        // The account is inserted again with every field copied from the stored object and only
        // the message replaced, so the login must already be in the table.
        AccountObject a = (AccountObject)HashTableObject.getObject(login);
        HashTableObject.insert(login, a.getName(), a.getbroker(), a.getPassword(), a.getPin(), a.getUrl(), a.getType(), a.getAccountId(), message);
    }

    public void clearMessages()
    {
        Invoke(new MethodInvoker(delegate {
            // The keys are copied first, so the loop doesn't enumerate the table that keepMessage
            // writes to.
            foreach (object login in new ArrayList(HashTableObject.getHashAccountObject().Keys))
                keepMessage(login.ToString(), "");
        }));
    }

    public void initPic()
    {
        Invoke(new MethodInvoker(delegate {
            foreach (DataGridViewRow row in dataGridAccounts.Rows)
                row.Cells[3].Value = null;
        }));
    }

    public void clearStatus()
    {
        setStatusLabel("");
    }

    public void setStatusLabel(string text)
    {
        Invoke(new MethodInvoker(delegate { statusLabel.Text = text; }));
    }

    public void setTimeLeftLabel(string text)
    {
        Invoke(new MethodInvoker(delegate { timeLeftLabel.Text = text; }));
        if (text != "")
            roundEnded();
    }

    /// <summary>
    /// A round has ended when its countdown starts or when abort enables the inputs again;
    /// /runAndExit ends the process then.
    /// </summary>
    private void roundEnded()
    {
        if (Program.runAndExit)
            Environment.Exit(0);
    }

    public void setCheckBoxRunEnabled(bool enabled)
    {
        Invoke(new MethodInvoker(delegate { checkBoxRun.Enabled = enabled; }));
    }

    public void setObrinoIdEnabled(bool enabled)
    {
        Invoke(new MethodInvoker(delegate { textBoxEmail.Enabled = enabled; }));
    }

    public void setObrinoPassEnabled(bool enabled)
    {
        Invoke(new MethodInvoker(delegate { textBoxPass.Enabled = enabled; }));
    }

    public void setPublishIntervalEnabled(bool enabled)
    {
        Invoke(new MethodInvoker(delegate { numericInterval.Enabled = enabled; }));
    }

    public void setButtonLoginEnabled(bool enabled)
    {
        Invoke(new MethodInvoker(delegate { buttonLogin.Enabled = enabled; }));
    }

    public void setButtonLogoutEnabled(bool enabled)
    {
        Invoke(new MethodInvoker(delegate { buttonLogout.Enabled = enabled; }));
    }

    public void showDownloadLink(bool show)
    {
        Invoke(new MethodInvoker(delegate { linkDownload.Visible = show; }));
    }

    public void setDataGridEnabled(bool enabled)
    {
        // Only the Enable check boxes change; the other three columns are read-only in the
        // designer.
        Invoke(new MethodInvoker(delegate { columnEnable.ReadOnly = !enabled; }));
    }

    public void setTableEnabled(bool enabled)
    {
        Invoke(new MethodInvoker(delegate { buttonNewAccount.Enabled = enabled; }));
        // Each of these editForm setters does its own Invoke, which is why editForm's handle is
        // created in the constructor.
        editForm.setTextBoxUserNameEnabled(enabled);
        editForm.setTextBoxPasswordEnabled(enabled);
        editForm.setAccountTypeComboEnabled(enabled);
        editForm.setTextBoxPinEnabled(enabled);
        editForm.setFxcmAccountIdEnabled(enabled);
        editForm.setFxcmUrlEnabled(enabled);
        editForm.setBrokerComboEnabled(enabled);
        if (enabled)
            roundEnded();
    }

    public void setgetIn(bool getIn)
    {
        this.getIn = getIn;
    }

    private void buttonNewAccount_Click(object sender, EventArgs e)
    {
        editForm.setNew();
        Enabled = false;
        editForm.show();
    }

    private void dataGridAccounts_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // A double-click on the header row gives RowIndex -1.
        if (e.RowIndex < 0)
            return;
        editForm.setEdit(dataGridAccounts.Rows[e.RowIndex].Cells[2].Value.ToString(), e.RowIndex);
        Enabled = false;
        editForm.show();
    }

    private void dataGridAccounts_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        // A check box edit stays pending until the cell is left; committing it here makes
        // CellValueChanged fire at once, so the enable flag is saved on the click.
        if (e.ColumnIndex == 0)
            dataGridAccounts.CommitEdit(DataGridViewDataErrorContexts.Commit);
    }

    private void dataGridAccounts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        // Mono paints a missing image as an error cross; a blank one stands for no status.
        if (e.ColumnIndex == 3 && e.Value == null)
            e.Value = blankImage;
    }

    private void dataGridAccounts_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        // Rows whose login cell is null are skipped, since no account can be looked up for them.
        if (e.ColumnIndex == 0 && e.RowIndex >= 0 && dataGridAccounts.Rows[e.RowIndex].Cells[2].Value != null)
            HashTableObject.updateEnable(dataGridAccounts.Rows[e.RowIndex].Cells[2].Value.ToString(), Convert.ToBoolean(dataGridAccounts.Rows[e.RowIndex].Cells[0].Value));
    }

    /// <summary>
    /// Pink marks a field whose text is a validation message, as in editForm; a click wipes it.
    /// </summary>
    private void publisherField_Click(object sender, EventArgs e)
    {
        TextBox box = (TextBox)sender;
        if (box.BackColor == Color.Pink)
        {
            box.BackColor = Color.White;
            box.Text = "";
            if (box == textBoxPass)
                box.PasswordChar = '*';
        }
    }

    private bool markInvalid(TextBox box, string message)
    {
        box.BackColor = Color.Pink;
        box.Text = message;
        // Clearing PasswordChar lets the message in the password box be read; publisherField_Click
        // masks the box again.
        box.PasswordChar = char.MinValue;
        return false;
    }

    private bool publisherDataValid()
    {
        bool isValid = true;
        if (textBoxEmail.BackColor == Color.Pink || textBoxEmail.Text.Length == 0)
            isValid = markInvalid(textBoxEmail, Definitions.message_required_field);
        else if (!Regex.IsMatch(textBoxEmail.Text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            isValid = markInvalid(textBoxEmail, Definitions.message_invalid_email);
        if (textBoxPass.BackColor == Color.Pink || textBoxPass.Text.Length == 0)
            isValid = markInvalid(textBoxPass, Definitions.message_required_field);
        return isValid;
    }

    /// <summary>
    /// Kept apart so that a missing fxcore2 assembly fails here, inside the caller's try.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static LogicThread createLogicThread(Main main)
    {
        return new LogicThread("publisher", main, new FXCoreWrapper(), main.dataGridAccounts);
    }

    private void buttonLogin_Click(object sender, EventArgs e)
    {
        // An invalid form returns before anything is saved or any thread is created.
        if (!publisherDataValid())
            return;
        try
        {
            logicThread = createLogicThread(this);
        }
        catch (Exception)
        {
            setStatusLabel(Definitions.message_no_order_to_go);
            showDownloadLink(true);
            return;
        }
        mfbEmail = textBoxEmail.Text;
        mfbPassword = textBoxPass.Text;
        // The designer limits the control to whole minutes from 1 to 1440.
        mfbPublishInterval = (long)numericInterval.Value;
        RegistryKey settings = Registry.CurrentUser.CreateSubKey(settingsKey);
        settings.SetValue("email", mfbEmail);
        // The password is encrypted and then Base64-encoded so it can be stored as a string value;
        // the constructor reverses both steps.
        settings.SetValue("password", Convert.ToBase64String(tripple.Encryption(mfbPassword, Definitions.protectedKey)));
        settings.SetValue("interval", mfbPublishInterval.ToString());
        settings.Close();

        // The flag and the control states are set before the thread starts.
        active = true;
        setButtonLoginEnabled(false);
        setButtonLogoutEnabled(true);
        setDataGridEnabled(false);
        setTableEnabled(false);
        logicThread.start();
    }

    private void buttonLogout_Click(object sender, EventArgs e)
    {
        active = false;
        // Before the first successful Start, logicThread is null, and Stop only clears the flag.
        if (logicThread != null)
            logicThread.abort(Definitions.message_user_aborted);
    }

    private void checkBoxRun_CheckedChanged(object sender, EventArgs e)
    {
        RegistryKey run = Registry.CurrentUser.CreateSubKey(runKey);
        if (checkBoxRun.Checked)
            run.SetValue(runValue, "\"" + Application.ExecutablePath + "\" /autorun");
        else
            run.DeleteValue(runValue, false);
        run.Close();
    }

    private void linkDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        System.Diagnostics.Process.Start(Definitions.message_order_to_go_link);
    }

    private void Main_Shown(object sender, EventArgs e)
    {
        // Shown runs after the form's handle exists, so the Invoke-based setters work; if
        // validation fails, the fields turn pink and nothing starts.
        if (Program.autorun || Program.runAndExit)
            buttonLogin_Click(sender, e);
    }

    private void Main_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Any answer other than Yes cancels the close and leaves the thread running.
        if (MessageBox.Show(Definitions.message_confirm_exit_question, Definitions.message_confirm_exit_title, MessageBoxButtons.YesNo) != DialogResult.Yes)
        {
            e.Cancel = true;
            return;
        }
        active = false;
        if (logicThread != null)
            logicThread.abort(Definitions.message_user_aborted);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// The column order set here fixes the indexes the handlers use: 0 Enable, 1 Name, 2 Login, 3
    /// Status.
    /// </summary>
    private void InitializeComponent()
    {
            this.dataGridAccounts = new System.Windows.Forms.DataGridView();
            this.columnEnable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.buttonNewAccount = new System.Windows.Forms.Button();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPass = new System.Windows.Forms.TextBox();
            this.labelInterval = new System.Windows.Forms.Label();
            this.numericInterval = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRun = new System.Windows.Forms.CheckBox();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.buttonLogout = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.timeLeftLabel = new System.Windows.Forms.Label();
            this.linkDownload = new System.Windows.Forms.LinkLabel();
            this.picProcessing = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAccounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridAccounts
            // 
            this.dataGridAccounts.AllowUserToAddRows = false;
            this.dataGridAccounts.AllowUserToDeleteRows = false;
            this.dataGridAccounts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnEnable,
            this.columnName,
            this.columnLogin,
            this.columnStatus});
            this.dataGridAccounts.Location = new System.Drawing.Point(12, 12);
            this.dataGridAccounts.MultiSelect = false;
            this.dataGridAccounts.Name = "dataGridAccounts";
            this.dataGridAccounts.RowHeadersVisible = false;
            this.dataGridAccounts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridAccounts.Size = new System.Drawing.Size(460, 200);
            this.dataGridAccounts.TabIndex = 0;
            this.dataGridAccounts.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridAccounts_CellDoubleClick);
            this.dataGridAccounts.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridAccounts_CellContentClick);
            this.dataGridAccounts.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridAccounts_CellFormatting);
            // 
            // columnEnable
            // 
            this.columnEnable.HeaderText = "Enable";
            this.columnEnable.Name = "columnEnable";
            this.columnEnable.Width = 60;
            // 
            // columnName
            // 
            this.columnName.HeaderText = "Name";
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            this.columnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnName.Width = 160;
            // 
            // columnLogin
            // 
            this.columnLogin.HeaderText = "Login";
            this.columnLogin.Name = "columnLogin";
            this.columnLogin.ReadOnly = true;
            this.columnLogin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnLogin.Width = 160;
            // 
            // columnStatus
            // 
            this.columnStatus.DefaultCellStyle.NullValue = null;
            this.columnStatus.HeaderText = "Status";
            this.columnStatus.Name = "columnStatus";
            this.columnStatus.ReadOnly = true;
            this.columnStatus.Width = 60;
            // 
            // buttonNewAccount
            // 
            this.buttonNewAccount.Location = new System.Drawing.Point(12, 218);
            this.buttonNewAccount.Name = "buttonNewAccount";
            this.buttonNewAccount.Size = new System.Drawing.Size(100, 25);
            this.buttonNewAccount.TabIndex = 1;
            this.buttonNewAccount.Text = "New account";
            this.buttonNewAccount.Click += new System.EventHandler(this.buttonNewAccount_Click);
            // 
            // labelEmail
            // 
            this.labelEmail.Location = new System.Drawing.Point(12, 258);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(110, 20);
            this.labelEmail.Text = "Publisher email";
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(125, 255);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(200, 20);
            this.textBoxEmail.TabIndex = 2;
            this.textBoxEmail.Click += new System.EventHandler(this.publisherField_Click);
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(12, 285);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(110, 20);
            this.labelPassword.Text = "Password";
            // 
            // textBoxPass
            // 
            this.textBoxPass.Location = new System.Drawing.Point(125, 282);
            this.textBoxPass.Name = "textBoxPass";
            this.textBoxPass.PasswordChar = '*';
            this.textBoxPass.Size = new System.Drawing.Size(200, 20);
            this.textBoxPass.TabIndex = 3;
            this.textBoxPass.Click += new System.EventHandler(this.publisherField_Click);
            // 
            // labelInterval
            // 
            this.labelInterval.Location = new System.Drawing.Point(12, 312);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Size = new System.Drawing.Size(110, 20);
            this.labelInterval.Text = "Every (minutes)";
            // 
            // numericInterval
            // 
            this.numericInterval.Location = new System.Drawing.Point(125, 309);
            this.numericInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numericInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericInterval.Name = "numericInterval";
            this.numericInterval.Size = new System.Drawing.Size(60, 20);
            this.numericInterval.TabIndex = 4;
            this.numericInterval.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // checkBoxRun
            // 
            this.checkBoxRun.Location = new System.Drawing.Point(12, 336);
            this.checkBoxRun.Name = "checkBoxRun";
            this.checkBoxRun.Size = new System.Drawing.Size(200, 20);
            this.checkBoxRun.TabIndex = 5;
            this.checkBoxRun.Text = "Run at startup";
            // 
            // buttonLogin
            // 
            this.buttonLogin.Location = new System.Drawing.Point(372, 253);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(100, 25);
            this.buttonLogin.TabIndex = 6;
            this.buttonLogin.Text = "Start";
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // buttonLogout
            // 
            this.buttonLogout.Enabled = false;
            this.buttonLogout.Location = new System.Drawing.Point(372, 282);
            this.buttonLogout.Name = "buttonLogout";
            this.buttonLogout.Size = new System.Drawing.Size(100, 25);
            this.buttonLogout.TabIndex = 7;
            this.buttonLogout.Text = "Stop";
            this.buttonLogout.Click += new System.EventHandler(this.buttonLogout_Click);
            // 
            // timeLeftLabel
            // 
            this.timeLeftLabel.Location = new System.Drawing.Point(372, 312);
            this.timeLeftLabel.Name = "timeLeftLabel";
            this.timeLeftLabel.Size = new System.Drawing.Size(100, 20);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 362);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(460, 20);
            // 
            // linkDownload
            // 
            this.linkDownload.Location = new System.Drawing.Point(12, 384);
            this.linkDownload.Name = "linkDownload";
            this.linkDownload.Size = new System.Drawing.Size(460, 20);
            this.linkDownload.TabIndex = 8;
            this.linkDownload.Text = Definitions.message_order_to_go_link;
            this.linkDownload.Visible = false;
            this.linkDownload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDownload_LinkClicked);
            // 
            // picProcessing
            // 
            this.picProcessing.Image = System.Drawing.SystemIcons.Application.ToBitmap();
            this.picProcessing.Name = "picProcessing";
            this.picProcessing.Visible = false;
            // 
            // Main
            // 
            this.ClientSize = new System.Drawing.Size(484, 411);
            this.Controls.Add(this.dataGridAccounts);
            this.Controls.Add(this.buttonNewAccount);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.textBoxEmail);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPass);
            this.Controls.Add(this.labelInterval);
            this.Controls.Add(this.numericInterval);
            this.Controls.Add(this.checkBoxRun);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.buttonLogout);
            this.Controls.Add(this.timeLeftLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.linkDownload);
            this.Controls.Add(this.picProcessing);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Text = Definitions.version;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Shown += new System.EventHandler(this.Main_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAccounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
}
