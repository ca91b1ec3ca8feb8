/*
 * Builds a licensing dialog whose fields and buttons depend on the popup type, and shows each
 * adapter call's result code as text. The constructor lays everything out in one top-down panel
 * that the form sizes itself to. Each button's handler calls the adapter when clicked and writes
 * the returned enum's name into the answer label at the bottom.
 */
using System;
using System.Windows.Forms;
using WeldaLio.BusinessLogic.Implementation;
using WeldaLio.Constants;

namespace WeldaLio
{
    /// <summary>
    /// The licensing popup: trial activation, registration with or without the trial button, or
    /// renewal. Each button calls the adapter and shows its answer.
    /// </summary>
    internal sealed class FormPopup : Form
    {
        private readonly clsProductAdapter2 _adapter;
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
        private readonly TextBox _renewalCode = new TextBox { Width = 300 };
        private readonly TextBox _licenseCode = new TextBox { Width = 300 };
        private readonly Label _answer = new Label { AutoSize = true };

        public FormPopup(PopupType popupType, clsProductAdapter2 adapter)
        {
            _adapter = adapter;
            Text = adapter.GetProductName();
            Icon = Resources.GetIcon();
            TopMost = adapter.PopupsSettingsV2.UseTopMostFlag;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(_panel);

            // Any popup type other than the renewal and trial-activation ones gets the
            // registration layout; TrialRegistrationDirectly adds a trial button to it.
            if (popupType == PopupType.LicenseRenewalDirectly)
            {
                AddField("Renewal code:", _renewalCode);
                AddField("Licence code:", _licenseCode);
                // The lambdas read the text boxes when the button is clicked, so they send what
                // the user typed by then.
                AddButton("Renew", () => _adapter.RenewLicense(_renewalCode.Text, _licenseCode.Text));
            }
            else if (popupType == PopupType.TrialActivationDirectly)
            {
                // Text already holds the product name set above, so this label depends on that
                // order.
                _panel.Controls.Add(new Label { Text = "Activate the trial of " + Text + ".", AutoSize = true });
                AddButton("Activate trial", () => _adapter.ActivateTrialLicense());
            }
            else
            {
                AddField("Licence code:", _licenseCode);
                AddButton("Register", () => _adapter.RegisterLicense(_licenseCode.Text));
                if (popupType == PopupType.TrialRegistrationDirectly)
                {
                    AddButton("Activate trial", () => _adapter.ActivateTrialLicense());
                }
            }

            // DialogResult Cancel closes the dialog opened by ShowDialog, and CancelButton lets
            // Escape do the same.
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            _panel.Controls.Add(close);
            CancelButton = close;
            _panel.Controls.Add(_answer);
        }

        private void AddField(string caption, TextBox box)
        {
            _panel.Controls.Add(new Label { Text = caption, AutoSize = true });
            _panel.Controls.Add(box);
        }

        private void AddButton(string text, Func<Enum> call)
        {
            var button = new Button { Text = text, AutoSize = true };
            // The call runs on the dialog's thread, so the form does not respond until the adapter
            // returns.
            button.Click += (s, e) => _answer.Text = call().ToString();
            _panel.Controls.Add(button);
        }
    }
}
