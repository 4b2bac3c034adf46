using System;
using System.Windows.Forms;

namespace MelteTor.Common
{
    static class USB_Insert_Remove_Event
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// Calls back with true when a device arrived, false when one was removed.
        /// </summary>
        internal static void Do(Message m, Action<bool> onChange)
        {
            if (m.Msg != WM_DEVICECHANGE)
                return;
            int evt = m.WParam.ToInt32();
            if (evt == DBT_DEVICEARRIVAL || evt == DBT_DEVICEREMOVECOMPLETE)
                onChange(evt == DBT_DEVICEARRIVAL);
        }
    }
}
