/*
 * Shared WinForms helpers: a natural-order name comparer, localized message boxes, and ComboBox
 * extensions that map between ItemStruct names and integer values. There is also a clamped
 * NumericUpDown setter, an empty-text check and owner-drawn tab headers. The combo helpers skip
 * items that are not ItemStruct and give -1 or "" when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Utility.ServoDataStructure;

namespace Utility
{
    /// <summary>
    /// 界面公共方法
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// 按自然顺序比较名称，数字段按数值比较，如"P2-9"小于"P2-10"
        /// </summary>
        public static int CompareNameDelegate(string a, string b)
        {
            // The capture group keeps the digit runs, so they land at odd indexes: "P2-10" splits
            // to "P","2","-","10","". Null is treated as "".
            string[] x = Regex.Split(a ?? "", @"(\d+)");
            string[] y = Regex.Split(b ?? "", @"(\d+)");
            for (int i = 0; i < x.Length && i < y.Length; i++)
            {
                // Digit runs compare by value, so "P07" and "P7" compare equal. Runs too long for
                // decimal throw.
                int ret = i % 2 == 1 ? decimal.Parse(x[i]).CompareTo(decimal.Parse(y[i])) : string.CompareOrdinal(x[i], y[i]);
                if (ret != 0) return ret;
            }
            // When every shared segment is equal, the string that splits into fewer parts sorts
            // first.
            return x.Length.CompareTo(y.Length);
        }

        public static void ShowInfoMsg(string msg)
        {
            MessageBox.Show(msg, Lang.Tr("提示"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowErrMsg(string msg)
        {
            MessageBox.Show(msg, Lang.Tr("错误"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Returns OK or Cancel.
        /// </summary>
        public static DialogResult ShowAskMsg(string msg)
        {
            return MessageBox.Show(msg, Lang.Tr("提示"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public static int GetCombBoxItemValue(this ComboBox a)
        {
            // Gives -1 when nothing is selected or the item is not an ItemStruct. Value must
            // convert with Convert.ToInt32.
            return a.SelectedItem is ItemStruct ? Convert.ToInt32(((ItemStruct)a.SelectedItem).Value) : -1;
        }

        /// <summary>
        /// The first item with that name wins, and -1 means no match.
        /// </summary>
        public static int GetCombBoxItemValue(this ComboBox a, string name)
        {
            foreach (object item in a.Items)
            {
                if (item is ItemStruct && ((ItemStruct)item).Name == name) return Convert.ToInt32(((ItemStruct)item).Value);
            }
            return -1;
        }

        /// <summary>
        /// The first item with that value wins, and "" means no match.
        /// </summary>
        public static string GetCombBoxItemName(this ComboBox a, int value)
        {
            foreach (object item in a.Items)
            {
                if (item is ItemStruct && Convert.ToInt32(((ItemStruct)item).Value) == value) return ((ItemStruct)item).Name;
            }
            return "";
        }

        public static string GetUIControl(this Control a)
        {
            // Throws InvalidCastException for a control that is not a ComboBox. It looks the item
            // up by its displayed text, so unknown text gives "-1".
            return ((ComboBox)a).GetCombBoxItemValue(a.Text).ToString();
        }

        public static void SetUIControl(this ComboBox a, int value)
        {
            for (int i = 0; i < a.Items.Count; i++)
            {
                // There is no break, so with duplicate values the last match is selected. When
                // nothing matches, the selection stays as it is.
                if (a.Items[i] is ItemStruct && Convert.ToInt32(((ItemStruct)a.Items[i]).Value) == value) a.SelectedIndex = i;
            }
        }

        public static void SetUIControl(this NumericUpDown a, decimal value)
        {
            // Clamps into range, so Min 0, Max 100 and value 150 sets 100 instead of letting Value
            // throw.
            a.Value = Math.Max(a.Minimum, Math.Min(a.Maximum, value));
        }

        public static void InitCombox(this ComboBox a, IEnumerable<ItemStruct> items)
        {
            a.Items.Clear();
            foreach (ItemStruct item in items) a.Items.Add(item);
            // Selecting index 0 raises SelectedIndexChanged, so handlers run during filling. An
            // empty list leaves nothing selected.
            if (a.Items.Count > 0) a.SelectedIndex = 0;
        }

        public static bool IsNullOrEmpty(this Control a, string msg)
        {
            // Returns false when there is text. When there is none, it shows msg and returns true.
            if (!string.IsNullOrEmpty(a.Text)) return false;
            ShowInfoMsg(msg);
            return true;
        }

        /// <summary>
        /// 绘制OwnerDrawFixed的选项卡标题
        /// </summary>
        public static void TabControlDrawItem(object sender, DrawItemEventArgs e)
        {
            TabControl tab = (TabControl)sender;
            Rectangle rect = tab.GetTabRect(e.Index);
            // The selected tab is drawn on white and the others on light gray.
            e.Graphics.FillRectangle(e.Index == tab.SelectedIndex ? Brushes.White : Brushes.LightGray, rect);
            TextRenderer.DrawText(e.Graphics, tab.TabPages[e.Index].Text, tab.Font, rect, Color.Black);
        }
    }
}
