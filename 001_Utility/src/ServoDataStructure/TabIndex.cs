using System;

namespace Utility.ServoDataStructure
{
    /// <summary>
    /// RealTimemonitor界面上页面索引
    /// </summary>
    public class TabIndex : EventArgs
    {
        /// <summary>
        /// tabControl索引
        /// </summary>
        public int Tabindex
        {
            // Defaults to 0 until the raiser sets it before passing the args.
            get;
            set;
        }
    }
}
