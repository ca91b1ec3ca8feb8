using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Contains helper method for richtextbox.
/// </summary>
public static class RichTextBoxHelper
{
    /// <summary>
    /// Appends the text with color to richtextbox.
    /// </summary>
    /// <param name="box">The richtextbox.</param>
    /// <param name="text">The text to append.</param>
    /// <param name="color">The color.</param>
    public static void AppendColoredText(RichTextBox box, string text, Color color)
    {
        // Collapsing the selection at the end makes SelectionColor apply only to the text appended
        // next.
        box.SelectionStart = box.TextLength;
        box.SelectionLength = 0;

        box.SelectionColor = color;
        box.AppendText(text);
        // Restores the default colour so that text added later is not tinted.
        box.SelectionColor = box.ForeColor;
    }
}
