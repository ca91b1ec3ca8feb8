using System;
using WeldaLio.Bo.PluginsXml;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// Shows the client's errors in a message box captioned with the product name.
    /// </summary>
    internal sealed class clsErrorManager
    {
        private readonly string _productName;
        private readonly PopupCloseBehavior _howToClose;

        public clsErrorManager(string productName, PopupCloseBehavior howToClose)
        {
            _productName = productName;
            _howToClose = howToClose;
        }

        /// <summary>
        /// With PopupCloseBehavior.CloseSoftware the program ends once the box is closed.
        /// </summary>
        public void ShowError(string message)
        {
            using (var box = new FormMessageBox(message, _productName, true))
            {
                box.ShowDialog();
            }

            if (_howToClose == PopupCloseBehavior.CloseSoftware)
            {
                Environment.Exit(0);
            }
        }
    }
}
