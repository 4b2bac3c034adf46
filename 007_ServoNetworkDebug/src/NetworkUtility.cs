/*
 * Static helpers for the servo network debug tool that work independently of each other and share
 * no state. They turn a signed value into its unsigned 16-bit form, order parameter lists by name
 * or serial number, owner-draw a two-tab TabControl, and move data between unmanaged memory and
 * managed structs or strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Windows;
using Utility;
using ServoDataStructure = Utility.ServoDataStructure;
using FormApplication = System.Windows.Forms.Application;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Font = System.Drawing.Font;
using SystemFonts = System.Drawing.SystemFonts;

namespace ServoNetworkDebug
{
    class NetworkUtility
    {
        /// <summary>
        /// When isunsigned is true, only the low 16 bits are kept and read as unsigned. For
        /// example, -1 becomes 65535 and 70000 becomes 4464 (70000 - 65536). Otherwise the value is
        /// returned unchanged.
        /// </summary>
        internal static int CheckUnsigned(bool isunsigned, int val)
        {
            if (!isunsigned)
            {
                return val;
            }
            return (ushort)val;
        }

        /// <summary>
        /// Sorts the list in place with an insertion sort that uses Util.CompareNameDelegate on
        /// SerialName.
        /// </summary>
        internal static void SortList(ref List<ServoDataStructure.PropertyChanges> parasPropertyChange)
        {
            for (int j = 1; j < parasPropertyChange.Count; j++)
            {
                int i;
                var tmp = parasPropertyChange[j];
                // Entries are shifted right only while the comparison is strictly positive, so
                // entries with equal names keep their original relative order.
                for (i = j - 1; i >= 0 && Util.CompareNameDelegate(parasPropertyChange[i].SerialName, tmp.SerialName) > 0; i--)
                {
                    parasPropertyChange[i + 1] = parasPropertyChange[i];
                }
                parasPropertyChange[i + 1] = tmp;
            }
        }

        /// <summary>
        /// A comparison for sorting by SerialNumber in three groups: entries without "P5" first in
        /// ordinal order, then "P5" entries without "P5-20" in ordinal order, then "P5-20" entries
        /// last. Contains matches the text anywhere in the serial number, not only at the start.
        /// </summary>
        internal static int SortWriteParams(ServoDataStructure.ServoParaVal a, ServoDataStructure.ServoParaVal b)
        {
            int result;
            if (a.SerialNumber.Contains("P5") && b.SerialNumber.Contains("P5"))
            {
                if (a.SerialNumber.Contains("P5-20") && b.SerialNumber.Contains("P5-20"))
                {
                    // Negating the ordinal result reverses the order inside the "P5-20" group. For
                    // example, "P5-20.1" against "P5-20.2" compares negative, becomes positive,
                    // and so sorts after it.
                    result = string.Compare(a.SerialNumber, b.SerialNumber, StringComparison.Ordinal);
                    if (result < 0)
                    {
                        result = Math.Abs(result);
                    }
                    else if (result > 0)
                    {
                        result = 0 - result;
                    }
                }
                else if (!a.SerialNumber.Contains("P5-20") && b.SerialNumber.Contains("P5-20"))
                {
                    result = -1;
                }
                else if (a.SerialNumber.Contains("P5-20") && !b.SerialNumber.Contains("P5-20"))
                {
                    result = 1;
                }
                else
                {
                    result = string.Compare(a.SerialNumber, b.SerialNumber, StringComparison.Ordinal);
                }
            }
            else if (!a.SerialNumber.Contains("P5") && b.SerialNumber.Contains("P5"))
            {
                result = -1;
            }
            else if (a.SerialNumber.Contains("P5") && !b.SerialNumber.Contains("P5"))
            {
                result = 1;
            }
            else
            {
                result = string.Compare(a.SerialNumber, b.SerialNumber, StringComparison.Ordinal);
            }
            return result;
        }

        /// <summary>
        /// Redraws both tabs on every DrawItem call, whatever e.Index is. Requires at least two tab
        /// pages, because indexes 0 and 1 are read directly.
        /// </summary>
        public static void DrawTab(TabControl tabControl, DrawItemEventArgs e)
        {
            var selectedBrush = new SolidBrush(Color.White);
            var unselectedBrush = new SolidBrush(Color.LightGray);
            var tabRects = new List<Rectangle> { tabControl.GetTabRect(0), tabControl.GetTabRect(1) };
            // The selected tab is filled white and the other light gray. If SelectedIndex is
            // neither 0 nor 1, no fill is drawn.
            if (tabControl.SelectedIndex == 1)
            {
                e.Graphics.FillRectangle(unselectedBrush, tabRects[0]);
                e.Graphics.FillRectangle(selectedBrush, tabRects[1]);
            }
            if (tabControl.SelectedIndex == 0)
            {
                e.Graphics.FillRectangle(unselectedBrush, tabRects[1]);
                e.Graphics.FillRectangle(selectedBrush, tabRects[0]);
            }
            var tabTexts = new List<string> { tabControl.TabPages[0].Text, tabControl.TabPages[1].Text };
            var textBrush = new SolidBrush(Color.Black);
            // DirectionVertical turns the text vertically, and both alignments centre it inside
            // each tab rectangle.
            var textFormat = new StringFormat(StringFormatFlags.DirectionVertical)
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            var textFont = new Font("宋体", 9, System.Drawing.FontStyle.Regular);
            for (var index = 0; index < 2; index++)
            {
                e.Graphics.DrawString(tabTexts[index], textFont, textBrush, tabRects[index], textFormat);
            }
            var borderPen = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Solid };
            // Draws a gray border around both tab rectangles after the text.
            e.Graphics.DrawRectangles(borderPen, tabRects.ToArray());
            // Every GDI object created above is released once drawing is finished.
            selectedBrush.Dispose();
            unselectedBrush.Dispose();
            textBrush.Dispose();
            textFormat.Dispose();
            textFont.Dispose();
            borderPen.Dispose();
        }

        internal static T IntPtrToStruct<T>(IntPtr info)
        {
            // Copies the unmanaged data at info into a new T, so the memory must hold a layout
            // matching T.
            return (T)Marshal.PtrToStructure(info, typeof(T));
        }

        /// <summary>
        /// Returns a zero-terminated copy of the string in unmanaged memory, encoded with
        /// Encoding.Default. The caller owns the block and releases it with Marshal.FreeHGlobal.
        /// </summary>
        internal static IntPtr MallocIntPtr(string strData)
        {
            var stringBytes = Encoding.Default.GetBytes(strData);
            var intPtr = Marshal.AllocHGlobal(stringBytes.Length + 1);
            var data = new byte[stringBytes.Length + 1];
            // Zero-fills the whole block first, so the extra byte after the string bytes stays
            // zero as the terminator. For example, "abc" gets 4 bytes with the last one zero.
            Marshal.Copy(data, 0, intPtr, data.Length);
            Marshal.Copy(stringBytes, 0, intPtr, stringBytes.Length);
            return intPtr;
        }
    }
}
