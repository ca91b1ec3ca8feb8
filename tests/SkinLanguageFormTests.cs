/*
 * Drives SkinLanguageForm against a temporary folder whose subfolders are named after cultures,
 * checking after each action that the disk and the list agree. Every click and cell edit runs
 * inside the Shown handler, because the dialog is modal and its controls are only live once it is
 * shown. The Name helper gives a culture's DisplayName, the text the list shows for each row.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

public class SkinLanguageFormTests
{
    private static string Name(string culture)
    {
        return new CultureInfo(culture).DisplayName;
    }

    [Fact]
    public void DialogEditsTheLanguageFoldersOnDisk()
    {
        // The "junk" folder is not a culture name and must not appear as a row. The a.txt file in
        // de-DE shows whether folder contents follow renames and copies.
        string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        foreach (string folder in new[] { "en-US", "de-DE", "junk" })
            Directory.CreateDirectory(Path.Combine(root, folder));
        File.WriteAllText(Path.Combine(root, "de-DE", "a.txt"), "a");
        var notices = new System.Collections.Generic.List<string>();
        try
        {
            using (var form = new SkinLanguageForm(root, "de-DE", "en-US"))
            {
                form.Shown += (s, e) =>
                {
                    var list = (ObjectListView)form.Controls["_lvLanguages"];
                    Func<string, Button> button = name => (Button)form.Controls[name];
                    // Rows are listed en-US first, then de-DE. Column 2 holds the folder name.
                    Assert.Equal(new[] { Name("en-US"), Name("de-DE") }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    Assert.Equal("de-DE", list.SelectedItems[0].GetSubItem(2).Text);
                    Assert.True(button("_btnEdit").Enabled);

                    // Edit opens a combo box editor in the list. Choosing de-AT moves the folder
                    // with its file, updates the row and closes the editor.
                    button("_btnEdit").PerformClick();
                    list.Controls.OfType<ComboBox>().Single().SelectedItem = Name("de-AT");
                    Assert.True(File.Exists(Path.Combine(root, "de-AT", "a.txt")));
                    Assert.False(Directory.Exists(Path.Combine(root, "de-DE")));
                    Assert.Equal(Name("de-AT"), list.Items[1].Text);
                    Assert.Empty(list.Controls.OfType<ComboBox>());

                    // A folder that another row has is refused with a notice.
                    var timer = new Timer { Interval = 100 };
                    // Every open form other than this dialog is taken as a notice. Its private
                    // msgbox_text field is read by reflection, and then the form is closed.
                    timer.Tick += (t, a) =>
                    {
                        foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                        {
                            notices.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(open));
                            open.Close();
                        }
                    };
                    timer.Start();
                    // The editor is reopened on the folder column, and en-US, which the first row
                    // already uses, is chosen.
                    list.StartCellEdit(list.SelectedItems[0], 2);
                    list.Controls.OfType<ComboBox>().Single().SelectedItem = "en-US";
                    Assert.Equal(new[] { "This folder is already in the list." }, notices);
                    // Leaving the editor validates the value again, and nothing is written.
                    list.FinishCellEdit();
                    timer.Stop();
                    // The second notice comes from FinishCellEdit. The folder and the row both
                    // still say de-AT.
                    Assert.Equal(2, notices.Count);
                    Assert.True(Directory.Exists(Path.Combine(root, "de-AT")));
                    Assert.Equal("de-AT", list.Items[1].SubItems[2].Text);

                    button("_btnSetCurrent").PerformClick();
                    Assert.Equal("de-AT", form.GetDefaultFolder());

                    // The copy lands in "de-AT (1)" with its file, but the list keeps two rows.
                    button("_btnAddCulture").PerformClick();
                    Assert.True(File.Exists(Path.Combine(root, "de-AT (1)", "a.txt")));
                    Assert.Equal(2, list.Items.Count);

                    button("_btnAdd").PerformClick();
                    Assert.Equal(3, list.Items.Count);
                    // The new row's folder name is not known beforehand, so it is found as the one
                    // that is neither en-US nor de-AT.
                    string added = list.Items.Cast<OLVListItem>().Select(i => i.GetSubItem(2).Text).Single(f => f != "en-US" && f != "de-AT");
                    Assert.True(File.Exists(Path.Combine(root, added, "a.txt")));

                    // The selection is cleared first so that Remove acts only on the added row,
                    // which deletes both its folder and its row.
                    list.SelectedIndices.Clear();
                    list.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == added).Selected = true;
                    button("_btnRemove").PerformClick();
                    Assert.False(Directory.Exists(Path.Combine(root, added)));
                    Assert.Equal(2, list.Items.Count);

                    // Selecting and then deselecting the first row leaves nothing selected, and
                    // that disables Remove.
                    list.Items[0].Selected = true;
                    list.Items[0].Selected = false;
                    Assert.False(button("_btnRemove").Enabled);
                    button("_btnOk").PerformClick();
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                // The default folder chosen with _btnSetCurrent is still reported after the dialog
                // has closed.
                Assert.Equal("de-AT", form.GetDefaultFolder());
            }
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
