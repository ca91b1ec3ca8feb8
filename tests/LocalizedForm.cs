/*
 * A form with a label, a button and a two-level main menu, built in code with placeholder texts,
 * so the FormLocalizer test can see that resources from LocalizedForm.resx replace them.
 */
using System.Windows.Forms;

/// <summary>Form whose texts come from LocalizedForm.resx.</summary>
public class LocalizedForm : Form
{
    private Label labelTitle = new Label { Name = "labelTitle", Text = "title" };
    private Button buttonGo = new Button { Name = "buttonGo", Text = "go" };
    private MenuItem menuFile = new MenuItem("file");
    private MenuItem menuOpen = new MenuItem("open");

    public LocalizedForm()
    {
        menuFile.MenuItems.Add(menuOpen);
        Menu = new MainMenu(new[] { menuFile });
        Controls.Add(labelTitle);
        Controls.Add(buttonGo);
    }

    public Label Title => labelTitle;

    public Button Go => buttonGo;
}
