using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Drives the modal windows (dialogs, message boxes) that the code under test opens.
    /// </summary>
    internal static class TestUi
    {
        /// <summary>
        /// Runs action; while it runs, handle gets each window that opens until it returns true for it.
        /// </summary>
        internal static void Run(Action action, Func<Form, bool> handle)
        {
            using (Watch(handle, new HashSet<Form>())) action();
        }

        // A timer does not tick again while its own handler runs, so each handled window gets its own watcher.
        private static Timer Watch(Func<Form, bool> handle, HashSet<Form> done)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || !done.Add(form)) continue;
                    using (Watch(handle, done))
                    {
                        if (!handle(form)) done.Remove(form);
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Runs action, answers each message box it shows and returns their texts.
        /// </summary>
        internal static List<string> Messages(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            Run(action, form => IsMessage(form) && Answer(form, answer, texts));
            return texts;
        }

        /// <summary>
        /// Value of a field of o, declared on its type or a base type.
        /// </summary>
        internal static object Field(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
                if (field != null) return field.GetValue(o);
            }
        }

        internal static bool IsMessage(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>
        /// Answers a common dialog: a file dialog gets path in its file-name box, then OK (Save/Open) is pressed.
        /// </summary>
        internal static bool AnswerDialog(Form form, string path = null)
        {
            if (form.GetType().Name != "DialogForm") return false;
            List<Control> controls = Descendants(form).ToList();
            ComboBox name = controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            if (name != null) name.Text = path;
            controls.OfType<Button>().First(b => b == form.AcceptButton || b.Text == "OK").PerformClick();
            return true;
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        internal static bool Answer(Form form, DialogResult answer, List<string> texts)
        {
            texts.Add((string)Field(form, "msgbox_text"));
            form.DialogResult = answer;
            return true;
        }
    }
}
