/*
 * Edits one account profile that lives in the HashTableObject store and is mirrored in a
 * DataGridView row owned by the Main form. setNew or setEdit fills the fields before the form is
 * shown, and setEdit uses the row's column 2 login as the store key and decrypts the stored
 * password into its box. On save, userDataValid marks each bad field pink and puts a message in
 * place of its text. Only when every field passes is the password encrypted and the account
 * inserted, with column 1 holding the account name and column 2 the login. Cancel, Escape and the
 * close box all hide the form instead of closing it, so the same instance is reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

public class editForm : Form
{
   /// <summary>
   /// Owning window, which is re-enabled and focused here whenever this form hides after save,
   /// cancel or delete.
   /// </summary>
   private Main main;
   private DataGridView dataGridView1;
   /// <summary>
   /// Grid row being edited, set by setEdit; after a rename on save it moves to the newly added
   /// row.
   /// </summary>
   private int rowIndex;
   private bool getIn;
    private TripleDESCryptoServiceProvider tDESalg;

   /// <summary>
   /// Login the account had when setEdit ran. It is the store entry removed on rename or delete,
   /// and the one taken login that userDataValid still accepts.
   /// </summary>
   private string keyLogin;
   /// <summary>
   /// True after setEdit and false after setNew; it picks update or add on save and which
   /// duplicate-login check runs.
   /// </summary>
   private bool edit;

    private GroupBox groupBox2;
    private Button buttonCancelProfile;
    private Button buttonSaveProfile;
    private Label label14;
    private TextBox textBoxPin;
    private Label label13;
    private ComboBox brokerCombo;
    private Label label12;
    private TextBox fxcmUrl;
    private Label label11;
    private Label label9;
    private ComboBox accountTypeCombo;
    private TextBox fxcmAccountId;
    private Label label10;
    private System.Windows.Forms.TextBox textBoxUserName;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label2;

    /// <summary>
    /// Static, so a value set through setKey or setEdit is shared by every editForm instance.
    /// </summary>
    static String key;

    private Label labelAccountName;
    private TextBox textBoxAccountName;
    private Button buttonRemoveProfile;
    private Label statusLabel;
    private IContainer components = null;

    /// <summary>
    /// Builds the controls and starts hidden; save and remove change rows of the grid passed in
    /// here.
    /// </summary>
    public editForm(Main main, DataGridView table, bool getIn)
   {
      InitializeComponent();
      this.main = main;
        this.dataGridView1 = table;
      this.getIn = getIn;
      hide();
   }

   public void show()
   {
        Show();
   }

   public void hide()
   {
       this.Hide();
   }

    public void setKey(String k)
    {
        key = k;
    }

    public String getKey()
    {
        return key;
    }

   /// <summary>
   /// Column 2 of the row holds the login, which serves both as the store key and as keyLogin; k
   /// only sets the shared static key.
   /// </summary>
   public void setEdit(String k, int rowIndex)
   {
        keyLogin = dataGridView1.Rows[rowIndex].Cells[2].Value.ToString();
        edit = true;
        this.rowIndex = rowIndex;
        buttonRemoveProfile.Visible = true;

        key = k;

        AccountObject accountObject = (AccountObject)HashTableObject.getObject(dataGridView1.Rows[rowIndex].Cells[2].Value.ToString());
       
        textBoxAccountName.Text = accountObject.getName();
        this.Text  = accountObject.getName() + " account";

        brokerCombo.Text = accountObject.getbroker();
        textBoxUserName.Text = dataGridView1.Rows[rowIndex].Cells[2].Value.ToString();
        // The stored status message is shown in red, and save keeps it for an edited account.
        statusLabel.Text = accountObject.getMessage();
        statusLabel.ForeColor = Color.Red;

        // The stored bytes are turned into Base64 before decryption with Definitions.protectedKey,
        // the same key buttonSaveProfile_Click encrypts with.
        textBoxPassword.Text = tripple.Decryption(System.Convert.ToBase64String(accountObject.getPassword()),Definitions.protectedKey);

        textBoxPin.Text = accountObject.getPin();
        fxcmUrl.Text = accountObject.getUrl();
        accountTypeCombo.Text = accountObject.getType();
        fxcmAccountId.Text = accountObject.getAccountId();
    }

   /// <summary>
   /// Setting the broker text selects its list item; when the selection changes,
   /// brokerCombo_SelectedIndexChanged fills the server address.
   /// </summary>
   public void setNew()
   {
        edit = false;
        this.Text = "New account";

        buttonRemoveProfile.Visible = false;
        // The login box is re-enabled here because setTextBoxUserNameEnabled may have disabled it;
        // setEdit leaves its state unchanged.
        textBoxUserName.Enabled = true;
        textBoxAccountName.Text = "";
        brokerCombo.Text = "FXCM";
        textBoxUserName.Text = "";
        textBoxPassword.Text = "";
        textBoxPin.Text = "";
        accountTypeCombo.Text = "DEMO";
        fxcmAccountId.Text = "";
        statusLabel.Text = "";
    }

    /// <summary>
    /// The change is made through Invoke so it can be requested from a thread that does not own the
    /// control; a disabled box gets the Control background to look read-only.
    /// </summary>
    public void setTextBoxUserNameEnabled(Boolean enabled)
    {
        textBoxUserName.Invoke(new MethodInvoker(delegate {
            textBoxUserName.Enabled = enabled;
            if (enabled) textBoxUserName.BackColor = SystemColors.Window;
            else textBoxUserName.BackColor = SystemColors.Control;
        }));
    }

    public void setTextBoxPasswordEnabled(Boolean enabled)
    {
        textBoxPassword.Invoke(new MethodInvoker(delegate {
            textBoxPassword.Enabled = enabled;
            if (enabled) textBoxPassword.BackColor = SystemColors.Window;
            else textBoxPassword.BackColor = SystemColors.Control;
        }));
    }
     
    public void setAccountTypeComboEnabled(Boolean enabled)
    {
        accountTypeCombo.Invoke(new MethodInvoker(delegate {
            accountTypeCombo.Enabled = enabled;
            if (enabled) accountTypeCombo.BackColor = SystemColors.Window;
            else accountTypeCombo.BackColor = SystemColors.Control;
        }));
    }

    public void setTextBoxPinEnabled(Boolean enabled)
    {
        textBoxPin.Invoke(new MethodInvoker(delegate {
            textBoxPin.Enabled = enabled;
            if (enabled) textBoxPin.BackColor = SystemColors.Window;
            else textBoxPin.BackColor = SystemColors.Control;
        }));
    }

    public void setFxcmAccountIdEnabled(Boolean enabled)
    {
        fxcmAccountId.Invoke(new MethodInvoker(delegate {
            fxcmAccountId.Enabled = enabled;
            if (enabled) fxcmAccountId.BackColor = SystemColors.Window;
            else fxcmAccountId.BackColor = SystemColors.Control;
        }));
    }

    public void setFxcmUrlEnabled(Boolean enabled)
    {
        fxcmUrl.Invoke(new MethodInvoker(delegate {
            fxcmUrl.Enabled = enabled;
            if (enabled) fxcmUrl.BackColor = SystemColors.Window;
            else fxcmUrl.BackColor = SystemColors.Control;
        }));
    }

    /// <summary>
    /// Unlike the other setters, this one changes only Enabled and leaves the combo's colour alone.
    /// </summary>
    public void setBrokerComboEnabled(Boolean enabled)
    {
        brokerCombo.Invoke(new MethodInvoker(delegate {
            brokerCombo.Enabled = enabled;
        }));
    }

    /// <summary>
    /// Pink marks a field whose text is a validation message, not user input. A click wipes that
    /// message. Any other colour leaves the text alone.
    /// </summary>
    private void textBoxUserName_Click(object sender, EventArgs e)
    {
        if (textBoxUserName.BackColor == Color.Pink)
        {
            textBoxUserName.BackColor = Color.White;
            textBoxUserName.Text = "";
        }
    }

    private void textBoxPassword_Click(object sender, EventArgs e)
    {
        if (textBoxPassword.BackColor == Color.Pink)
        {
            textBoxPassword.BackColor = Color.White;
            textBoxPassword.Text = "";
            // The error message was shown unmasked, so the mask is put back before the user types
            // a password.
            textBoxPassword.PasswordChar = '*';
        }
    }

    private void textBoxAccountName_Click(object sender, EventArgs e)
    {
        if (textBoxAccountName.BackColor == Color.Pink)
        {
            textBoxAccountName.BackColor = Color.White;
            textBoxAccountName.Text = "";
        }
    }

    private void fxcmUrl_Click(object sender, EventArgs e)
    {
        if (fxcmUrl.BackColor == Color.Pink)
        {
            fxcmUrl.BackColor = Color.White;
            fxcmUrl.Text = "";
        }
    }

    /// <summary>
    /// Every field is checked without stopping at the first failure, so all bad fields are marked
    /// at once. A pink field fails even though it has text, because that text is a message.
    /// </summary>
    private bool userDataValid()
    {
        bool isValid = true;
        bool loginFree = true;

        if (!hasText(textBoxAccountName.Text) || textBoxAccountName.BackColor == Color.Pink)
        {
            isValid = false;
            textBoxAccountName.BackColor = Color.Pink;
            textBoxAccountName.Text = Definitions.message_required_field;
        }

        if (edit)
        {
            if (textBoxUserName.Enabled)
            {
                // While editing, a stored login clashes only if it differs from keyLogin. Keeping
                // "abc" on a row loaded as "abc" passes, but changing it to another stored login
                // fails. A disabled login box is not checked.
                if (HashTableObject.getObject(textBoxUserName.Text) != null && keyLogin != textBoxUserName.Text)
                {
                    loginFree = false;
                    isValid = false;
                    textBoxUserName.BackColor = Color.Pink;
                    textBoxUserName.Text = Definitions.message_account_exist;
                }
            }
        }
        else
        {
            // A new account may not reuse any login already in the store.
            if (HashTableObject.getObject(textBoxUserName.Text) != null)
            {
                loginFree = false;
                isValid = false;
                textBoxUserName.BackColor = Color.Pink;
                textBoxUserName.Text = Definitions.message_account_exist;
            }
        }

        // loginFree stops the required-field message from overwriting the "account exists"
        // message just set.
        if ((!hasText(textBoxUserName.Text) || textBoxUserName.BackColor == Color.Pink) && loginFree == true)
        {
            isValid = false;
            textBoxUserName.BackColor = Color.Pink;
            textBoxUserName.Text = Definitions.message_required_field;
        }

        if (!hasText(textBoxPassword.Text) || textBoxPassword.BackColor == Color.Pink)
        {
            isValid = false;
            textBoxPassword.BackColor = Color.Pink;
            textBoxPassword.Text = Definitions.message_required_field;
            // char.MinValue turns the mask off so the message can be read.
            textBoxPassword.PasswordChar = char.MinValue;
        }

        if (!hasText(fxcmUrl.Text) || fxcmUrl.BackColor == Color.Pink)
        {
            isValid = false;
            fxcmUrl.BackColor = Color.Pink;
            fxcmUrl.Text = Definitions.message_required_field;
        }

        return isValid;
    }

   /// <summary>
   /// Only null and empty fail; a string of spaces counts as text.
   /// </summary>
   private static bool hasText(string text)
   {
      return text != null && text.Length != 0;
   }

   private void fxcmUrl_TextChanged(object sender, EventArgs e)
   {
       // This handler and brokerCombo_SelectedIndexChanged drive each other. The loop stops once an
       // assignment picks the already selected item; for "Other" the address is left as typed.
       changeBrokerCombo(fxcmUrl.Text);
   }

    /// <summary>
    /// Any address other than the two known ones, an empty one included, selects Other.
    /// </summary>
    private void changeBrokerCombo(String url)
   {
        if(url == Definitions.fxcm_URL)
       {
           brokerCombo.Text = "FXCM";
       }
       else if (url == Definitions.dbfx_URL)
           brokerCombo.Text = "dbFX";
       else
           brokerCombo.Text = "Other";
   }

   private void brokerCombo_SelectedIndexChanged(object sender, EventArgs e)
   {
       // The comparison is done in lower case, so the items "FXCM" and "dbFX" both match.
       String cmbVal = brokerCombo.Text.ToLower();
       if (cmbVal == "fxcm")
           fxcmUrl.Text = Definitions.fxcm_URL;
       else if (cmbVal == "dbfx")
           fxcmUrl.Text = Definitions.dbfx_URL;
   }

   private void buttonSaveProfile_Click(object sender, EventArgs e)
   {
       main.setgetIn(true);

       if (userDataValid())
       {
           // Encryption runs only after validation, so the password box holds real input and not a
           // message.
           byte[] passwordEncrypt = tripple.Encryption(textBoxPassword.Text, Definitions.protectedKey);

           if (edit)
           {
               // A changed login is a new store key, so the old entry is removed before the
               // insert.
               if (keyLogin != textBoxUserName.Text)
               {
                    HashTableObject.removeByName(keyLogin);
                    dataGridView1.Rows[rowIndex].Cells[0].Value = false;
                    // The store appends the renamed account, so its row moves to the end as well.
                    dataGridView1.Rows.RemoveAt(rowIndex);
                    rowIndex = dataGridView1.Rows.Add();
               }

                // The status text loaded by setEdit is stored again; a new account gets an empty
                // message instead.
                HashTableObject.insert(textBoxUserName.Text, textBoxAccountName.Text, brokerCombo.Text, passwordEncrypt,textBoxPin.Text, fxcmUrl.Text, accountTypeCombo.Text, fxcmAccountId.Text, statusLabel.Text);

               dataGridView1.Rows[rowIndex].Cells[1].Value = textBoxAccountName.Text;

               dataGridView1.Rows[rowIndex].Cells[2].Value = textBoxUserName.Text;
               main.setgetIn(true);
           }
           else
           {
               HashTableObject.insert(textBoxUserName.Text, textBoxAccountName.Text, brokerCombo.Text, passwordEncrypt, textBoxPin.Text, fxcmUrl.Text, accountTypeCombo.Text, fxcmAccountId.Text,"");

                dataGridView1.Rows.Add();
                int c;
               // c is the index of the last row, for example 3 when the grid holds 4 rows.
               if (dataGridView1.RowCount > 0)
               {
                   c = (dataGridView1.RowCount - 1);

               }
               else
               {
                   c = 0;
               }

               dataGridView1.Rows[c].Cells[1].Value = textBoxAccountName.Text;
               dataGridView1.Rows[c].Cells[2].Value = textBoxUserName.Text;
               // With NullValue cleared, an empty cell in column 3 displays nothing.
               dataGridView1.Rows[c].Cells[3].Style.NullValue = null;
               main.setgetIn(true);
           }
           // The form hides only when validation passes; otherwise it stays open showing the pink
           // fields.
           main.Enabled = true;
           main.Focus();
           this.Hide();
       }
   }

   /// <summary>
   /// The pink colours and the password mask are reset so the next opening does not treat a field
   /// as still holding an error, nor show the password. Field texts stay until setNew or setEdit.
   /// </summary>
   private void cancel_Click(object sender, EventArgs e)
   {
       Hide();
       main.Enabled = true;
       main.Focus();
       textBoxAccountName.BackColor = Color.White;
       textBoxUserName.BackColor = Color.White;
       textBoxPassword.BackColor = Color.White;
       textBoxPassword.PasswordChar = '*';
       fxcmUrl.BackColor = Color.White;
   }

   /// <summary>
   /// The Remove button is shown by setEdit and hidden by setNew, so keyLogin and rowIndex refer to
   /// the loaded account. Declining the prompt leaves everything unchanged.
   /// </summary>
   private void remove_Click(object sender, EventArgs e)
   {
       if (MessageBox.Show(Definitions.message_delete, "Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
       {
           HashTableObject.removeByName(keyLogin);
           dataGridView1.Rows.RemoveAt(rowIndex);
           hide();
           main.Enabled = true;
           main.Focus();
       }
   }
       

   private void form_closing(object sender, FormClosingEventArgs e)
   {
       // The close is cancelled and, as with Cancel, the form is hidden and its validation marks
       // reset, so the same instance can be shown again.
       e.Cancel = true;
       // Passing the event on runs the same hide-and-reset steps as the Cancel button.
       cancel_Click(sender, e);
   }


    private void groupBox2_Enter(object sender, EventArgs e)
    {

    }

    private void editForm_Load(object sender, EventArgs e)
    {

    }

    private void labelAccountName_Click(object sender, EventArgs e)
    {

    }
    private void statusLabel_Click(object sender, EventArgs e)
    {

    }

    private void label12_Click(object sender, EventArgs e)
    {

    }

    private void textBoxUserName_TextChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Escape with no modifier calls Close, which form_closing turns into a hide; other keys keep
    /// the default handling.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData)
    {
        if (ModifierKeys == Keys.None && keyData == Keys.Escape)
        {
            Close();
            return true;
        }

        return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(editForm));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonRemoveProfile = new System.Windows.Forms.Button();
            this.labelAccountName = new System.Windows.Forms.Label();
            this.textBoxAccountName = new System.Windows.Forms.TextBox();
            this.buttonCancelProfile = new System.Windows.Forms.Button();
            this.buttonSaveProfile = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxPin = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.brokerCombo = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.fxcmUrl = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.accountTypeCombo = new System.Windows.Forms.ComboBox();
            this.fxcmAccountId = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonRemoveProfile);
            this.groupBox2.Controls.Add(this.labelAccountName);
            this.groupBox2.Controls.Add(this.textBoxAccountName);
            this.groupBox2.Controls.Add(this.buttonCancelProfile);
            this.groupBox2.Controls.Add(this.buttonSaveProfile);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.textBoxPin);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.brokerCombo);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.fxcmUrl);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.accountTypeCombo);
            this.groupBox2.Controls.Add(this.fxcmAccountId);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.textBoxUserName);
            this.groupBox2.Controls.Add(this.textBoxPassword);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // buttonRemoveProfile
            // 
            resources.ApplyResources(this.buttonRemoveProfile, "buttonRemoveProfile");
            this.buttonRemoveProfile.Name = "buttonRemoveProfile";
            this.buttonRemoveProfile.UseVisualStyleBackColor = true;
            this.buttonRemoveProfile.Click += new System.EventHandler(this.remove_Click);
            // 
            // labelAccountName
            // 
            resources.ApplyResources(this.labelAccountName, "labelAccountName");
            this.labelAccountName.Name = "labelAccountName";
            this.labelAccountName.Click += new System.EventHandler(this.labelAccountName_Click);
            // 
            // textBoxAccountName
            // 
            resources.ApplyResources(this.textBoxAccountName, "textBoxAccountName");
            this.textBoxAccountName.Name = "textBoxAccountName";
            this.textBoxAccountName.Click += new System.EventHandler(this.textBoxAccountName_Click);
            // 
            // buttonCancelProfile
            // 
            resources.ApplyResources(this.buttonCancelProfile, "buttonCancelProfile");
            this.buttonCancelProfile.Name = "buttonCancelProfile";
            this.buttonCancelProfile.UseVisualStyleBackColor = true;
            this.buttonCancelProfile.Click += new System.EventHandler(this.cancel_Click);
            // 
            // buttonSaveProfile
            // 
            resources.ApplyResources(this.buttonSaveProfile, "buttonSaveProfile");
            this.buttonSaveProfile.Name = "buttonSaveProfile";
            this.buttonSaveProfile.UseVisualStyleBackColor = true;
            this.buttonSaveProfile.Click += new System.EventHandler(this.buttonSaveProfile_Click);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // textBoxPin
            // 
            resources.ApplyResources(this.textBoxPin, "textBoxPin");
            this.textBoxPin.Name = "textBoxPin";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // brokerCombo
            // 
            this.brokerCombo.DisplayMember = "5";
            this.brokerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.brokerCombo.FormattingEnabled = true;
            this.brokerCombo.Items.AddRange(new object[] {
            resources.GetString("brokerCombo.Items"),
            resources.GetString("brokerCombo.Items1"),
            resources.GetString("brokerCombo.Items2")});
            resources.ApplyResources(this.brokerCombo, "brokerCombo");
            this.brokerCombo.Name = "brokerCombo";
            this.brokerCombo.ValueMember = "Demo";
            this.brokerCombo.SelectedIndexChanged += new System.EventHandler(this.brokerCombo_SelectedIndexChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            this.label12.Click += new System.EventHandler(this.label12_Click);
            // 
            // fxcmUrl
            // 
            resources.ApplyResources(this.fxcmUrl, "fxcmUrl");
            this.fxcmUrl.Name = "fxcmUrl";
            this.fxcmUrl.Click += new System.EventHandler(this.fxcmUrl_Click);
            this.fxcmUrl.TextChanged += new System.EventHandler(this.fxcmUrl_TextChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // accountTypeCombo
            // 
            this.accountTypeCombo.DisplayMember = "5";
            this.accountTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.accountTypeCombo.FormattingEnabled = true;
            this.accountTypeCombo.Items.AddRange(new object[] {
            resources.GetString("accountTypeCombo.Items"),
            resources.GetString("accountTypeCombo.Items1")});
            resources.ApplyResources(this.accountTypeCombo, "accountTypeCombo");
            this.accountTypeCombo.Name = "accountTypeCombo";
            this.accountTypeCombo.ValueMember = "Demo";
            // 
            // fxcmAccountId
            // 
            resources.ApplyResources(this.fxcmAccountId, "fxcmAccountId");
            this.fxcmAccountId.Name = "fxcmAccountId";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // textBoxUserName
            // 
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Click += new System.EventHandler(this.textBoxUserName_Click);
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBoxUserName_TextChanged);
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Click += new System.EventHandler(this.textBoxPassword_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Click += new System.EventHandler(this.statusLabel_Click);
            // 
            // editForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.groupBox2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "editForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.form_closing);
            this.Load += new System.EventHandler(this.editForm_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
}
