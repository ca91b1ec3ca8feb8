using System.Windows.Forms;

/// <summary>Form whose texts come from LocalizedForm.resx.</summary>
public class LocalizedForm : Form
{
    private Label labelTitle = new Label { Name = "labelTitle", Text = "title" };
    private Button buttonGo = new Button { Name = "buttonGo", Text = "go" };

    public LocalizedForm()
    {
        Controls.Add(labelTitle);
        Controls.Add(buttonGo);
    }

    public Label Title => labelTitle;

    public Button Go => buttonGo;
}
