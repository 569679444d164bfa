/*
 * Drives the main window's account grid and the account dialog through their controls, then checks
 * the grid cells against the records held by HashTableObject and written to hash.dat. Each test
 * seeds the store with addAccount, opens the window with openMain, and then clicks buttons or
 * raises grid events before reading back both the grid and the stored AccountObject. Grid cells
 * are read by column index: column 0 holds the enable tick, 1 the account name and 2 the login.
 * dialog() returns the visible editForm, so a null result means the dialog has closed.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

/// <summary>
/// Jobs 1 to 5: the main window's grid and the account dialog.
/// </summary>
[TestFixture]
public class AccountTests : Helpers
{
    /// <summary>
    /// Reads through main on every use, so after a restart it follows the window that openMain
    /// created last.
    /// </summary>
    DataGridView grid { get { return main.dataGridAccounts; } }

    [Test]
    public void StartShowsStoredAccountsInStoreOrder()
    {
        // The store is filled before the window opens, so the grid must build its rows from it in
        // insertion order: row 0 is unticked "First"/"demo1" and row 1 is ticked
        // "Second"/"dbdemo".
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", false);
        addAccount("dbdemo", "Second", "secret3", Definitions.dbfx_URL, "3001", true);
        openMain();
        Assert.AreEqual(Definitions.version, main.Text);
        Assert.AreEqual(2, grid.Rows.Count);
        Assert.AreEqual(new object[] { false, "First", "demo1" }, new object[] { grid[0, 0].Value, grid[1, 0].Value, grid[2, 0].Value });
        Assert.AreEqual(new object[] { true, "Second", "dbdemo" }, new object[] { grid[0, 1].Value, grid[1, 1].Value, grid[2, 1].Value });
    }

    [Test]
    public void StartLeavesADamagedStoreAsItIs()
    {
        // The file cannot be read as an account store. The window must start with an empty grid
        // and leave the file's text unchanged rather than writing a new store over it.
        File.WriteAllText("hash.dat", "damaged account store");
        openMain();
        Assert.AreEqual(0, grid.Rows.Count);
        Assert.AreEqual("damaged account store", File.ReadAllText("hash.dat"));
    }

    [Test]
    public void NewAccountIsStoredWithEncryptedPasswordAndGetsARow()
    {
        openMain();
        button(main, "buttonNewAccount").PerformClick();
        // The dialog opens over a disabled main window, and a successful save must enable the
        // window again.
        editForm form = dialog();
        Assert.IsFalse(main.Enabled);
        text(form, "textBoxAccountName").Text = "Mine";
        text(form, "textBoxUserName").Text = "demo1";
        text(form, "textBoxPassword").Text = "secret1";
        text(form, "fxcmAccountId").Text = "1001";
        button(form, "buttonSaveProfile").PerformClick();

        Assert.IsTrue(main.Enabled);
        Assert.IsNull(dialog());
        AccountObject account = (AccountObject)HashTableObject.getObject("demo1");
        // The stored password is raw bytes. Turning them into Base64 and decrypting with the key
        // that addAccount also uses must give back the typed text.
        Assert.AreEqual("secret1", tripple.Decryption(System.Convert.ToBase64String(account.getPassword()), Definitions.protectedKey));
        // The broker, URL and type were never touched, so these are the dialog's defaults: the
        // first broker item, its URL and the "DEMO" type.
        Assert.AreEqual(new object[] { "Mine", "FXCM", Definitions.fxcm_URL, "DEMO", "1001" },
            new object[] { account.getName(), account.getbroker(), account.getUrl(), account.getType(), account.getAccountId() });
        // A new account is added as the last grid row.
        Assert.AreEqual("demo1", grid[2, grid.Rows.Count - 1].Value);
    }

    [Test]
    public void SaveRefusesEmptyFieldsAndAnExistingLogin()
    {
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", false);
        openMain();
        button(main, "buttonNewAccount").PerformClick();
        editForm form = dialog();
        // Saving an empty form marks each of the three required boxes pink and writes the
        // required-field message into the box itself, in place of its text.
        button(form, "buttonSaveProfile").PerformClick();
        foreach (string name in new string[] { "textBoxAccountName", "textBoxUserName", "textBoxPassword" })
        {
            Assert.AreEqual(Color.Pink, text(form, name).BackColor, name);
            Assert.AreEqual(Definitions.message_required_field, text(form, name).Text, name);
        }

        // The login box gets a login that is already stored and loses its pink mark. The save must
        // then be refused with the exists message, leaving one record, one row and the same dialog
        // still open.
        text(form, "textBoxUserName").Text = "demo1";
        text(form, "textBoxUserName").BackColor = Color.White;
        button(form, "buttonSaveProfile").PerformClick();
        Assert.AreEqual(Definitions.message_account_exist, text(form, "textBoxUserName").Text);
        Assert.AreEqual(1, HashTableObject.getHashAccountObject().Count);
        Assert.AreEqual(1, grid.Rows.Count);
        Assert.AreSame(form, dialog());
    }

    [Test]
    public void CancelAndCloseClearTheValidationMarks()
    {
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", false);
        openMain();
        button(main, "buttonNewAccount").PerformClick();
        // A failed save marks the boxes, and Cancel closes the dialog. Double-clicking the name
        // cell of row 0 then opens the stored account, whose password box must be masked with '*'
        // again, so no marks carried over.
        button(dialog(), "buttonSaveProfile").PerformClick();
        button(dialog(), "buttonCancelProfile").PerformClick();
        raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
        Assert.AreEqual('*', text(dialog(), "textBoxPassword").PasswordChar);

        button(dialog(), "buttonCancelProfile").PerformClick();
        button(main, "buttonNewAccount").PerformClick();
        button(dialog(), "buttonSaveProfile").PerformClick();
        // Close instead of Cancel takes the other way out. The next dialog for demo1 must then
        // save at once and close, keeping the name "First", so no message text from the failed
        // save reached the store.
        dialog().Close();
        raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
        button(dialog(), "buttonSaveProfile").PerformClick();
        Assert.IsNull(dialog());
        Assert.AreEqual("First", ((AccountObject)HashTableObject.getObject("demo1")).getName());
    }

    [Test]
    public void BrokerAndServerUrlFollowEachOther()
    {
        openMain();
        button(main, "buttonNewAccount").PerformClick();
        ComboBox broker = find<ComboBox>(dialog(), "brokerCombo");
        TextBox url = text(dialog(), "fxcmUrl");
        Assert.AreEqual(Definitions.fxcm_URL, url.Text);
        // Picking a broker fills in its URL. Typing an unknown URL switches the combo to "Other",
        // and typing a known URL back selects that broker again.
        broker.SelectedItem = "dbFX";
        Assert.AreEqual(Definitions.dbfx_URL, url.Text);
        url.Text = "http://other.example";
        Assert.AreEqual("Other", broker.Text);
        url.Text = Definitions.fxcm_URL;
        Assert.AreEqual("FXCM", broker.Text);
    }

    [Test]
    public void OpeningARowShowsTheAccountAndSaveKeepsARename()
    {
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", true);
        addAccount("dbdemo", "Second", "secret3", Definitions.dbfx_URL, "3001", true);
        // Inserting the same login again gives the record a message text, which the dialog must
        // show in its status label when the row is opened.
        HashTableObject.insert("demo1", "First", "FXCM", tripple.Encryption("secret1", Definitions.protectedKey), "", Definitions.fxcm_URL, "DEMO", "1001", "Wrong URL.");
        openMain();
        raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
        editForm form = dialog();
        Assert.AreEqual("First", text(form, "textBoxAccountName").Text);
        Assert.AreEqual("demo1", text(form, "textBoxUserName").Text);
        Assert.AreEqual("secret1", text(form, "textBoxPassword").Text);
        Assert.AreEqual("DEMO", find<ComboBox>(form, "accountTypeCombo").Text);
        Assert.AreEqual("Wrong URL.", find<Label>(form, "statusLabel").Text);

        // Changing the login in the dialog moves the record to the new key: "demo1" disappears and
        // "demo2" holds the new name.
        text(form, "textBoxUserName").Text = "demo2";
        text(form, "textBoxAccountName").Text = "Renamed";
        button(form, "buttonSaveProfile").PerformClick();
        Assert.IsNull(HashTableObject.getObject("demo1"));
        Assert.AreEqual("Renamed", ((AccountObject)HashTableObject.getObject("demo2")).getName());
        // Grid rows stay in store order: the renamed account is the last in both.
        Assert.AreEqual(new object[] { "dbdemo", "demo2" }, new object[] { grid[2, 0].Value, grid[2, 1].Value });
        // The store's keys, read in enumeration order, must match the grid's row order.
        Assert.AreEqual(new object[] { "dbdemo", "demo2" }, new System.Collections.ArrayList(HashTableObject.getHash().Keys).ToArray());
    }

    [Test]
    public void RemoveDeletesOnlyAfterYes()
    {
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", false);
        openMain();
        raise(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 0));
        // answer has to arm its timer before the click. The confirmation box is modal, so
        // PerformClick returns only after the timer has pressed a button in it.
        answer("No");
        button(dialog(), "buttonRemoveProfile").PerformClick();
        Assert.IsNotNull(HashTableObject.getObject("demo1"));
        Assert.AreEqual(1, grid.Rows.Count);

        answer("Yes");
        // After "No" the dialog is still open, so the same Remove button can be clicked again.
        // "Yes" removes the record and the row, closes the dialog and enables the main window.
        button(dialog(), "buttonRemoveProfile").PerformClick();
        Assert.IsNull(HashTableObject.getObject("demo1"));
        Assert.AreEqual(0, grid.Rows.Count);
        Assert.IsTrue(main.Enabled);
    }

    [Test]
    public void EnableTickIsKeptThroughARestart()
    {
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", false);
        openMain();
        // A tick is simulated by making the check cell current, then raising mouse down, click and
        // up at the centre of its display rectangle, as a real click on the grid would.
        grid.CurrentCell = grid[0, 0];
        Rectangle box = grid.GetCellDisplayRectangle(0, 0, false);
        Point centre = new Point(box.X + box.Width / 2, box.Y + box.Height / 2);
        raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
        raise(grid, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
        raise(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
        Assert.IsTrue(((AccountObject)HashTableObject.getObject("demo1")).getEnable());

        // Dispose ends the window without the closing prompt. The new window must rebuild the tick
        // from the store alone.
        main.Dispose();
        openMain();
        Assert.AreEqual(true, grid[0, 0].Value);
    }
}
