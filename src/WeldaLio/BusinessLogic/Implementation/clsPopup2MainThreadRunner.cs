using System.Threading;
using WeldaLio.Bo;
using WeldaLio.Constants;

namespace WeldaLio.BusinessLogic.Implementation
{
    /// <summary>
    /// Shows one licensing popup on a UI thread of its own.
    /// </summary>
    internal sealed class clsPopup2MainThreadRunner
    {
        private readonly PopupType _popupType;
        private readonly clsProductAdapter2 _adapter;
        private Thread _thread;

        public clsPopup2MainThreadRunner(PlatformType platformType, PopupType popupType, string version, clsProductAdapter2 adapter)
        {
            _popupType = popupType;
            _adapter = adapter;
        }

        public void Start()
        {
            _thread = new Thread(() =>
            {
                using (var popup = new FormPopup(_popupType, _adapter))
                {
                    popup.ShowDialog();
                }
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
        }

        /// <summary>
        /// Blocks until the popup is closed.
        /// </summary>
        public void Wait()
        {
            _thread.Join();
        }
    }
}
