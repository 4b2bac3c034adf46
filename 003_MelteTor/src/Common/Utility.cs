using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MelteTor.Common
{
    static class Utility
    {
        /// <summary>
        /// The settings INI beside the program.
        /// </summary>
        internal static string ConfigIniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelteTor.ini");

        /// <summary>
        /// Value of the item shown as name; 0 when no item has that name.
        /// </summary>
        internal static object GetComboBoxValue(ComboBox cbx, string name)
        {
            foreach (ItemStruct item in cbx.Items)
            {
                if (item.Name == name)
                    return item.Value;
            }
            return 0;
        }

        /// <summary>
        /// Fills the box and leaves nothing selected.
        /// </summary>
        internal static void InitComboBox(ComboBox cbx, List<ItemStruct> items)
        {
            cbx.Items.Clear();
            foreach (ItemStruct item in items)
                cbx.Items.Add(item);
        }

        /// <summary>
        /// Selects the item whose value equals value; the selection stays as it is when none does.
        /// </summary>
        internal static void SetUIControl(ComboBox cbx, object value)
        {
            for (int i = 0; i < cbx.Items.Count; i++)
            {
                if (Equals(((ItemStruct)cbx.Items[i]).Value, value))
                    cbx.SelectedIndex = i;
            }
        }
    }
}
