/*
 * Answers modal dialogs while a UI action runs. A WinForms timer ticks on the same thread while a
 * dialog's modal loop pumps messages. On each tick it records every visible modal form's text and
 * passes the form to an answer callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace WindowTool.Tests
{
    /// <summary>Answers the modal dialogs that open while an action runs, as a user would.</summary>
    internal static class Dialogs
    {
        public static List<string> Answer(Action<Form> answer, Action act)
        {
            List<string> seen = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the forms first, because answering closes them and changes
                // Application.OpenForms during the loop. A form left open is met again, and
                // recorded again, on later ticks.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // A form with a private msgbox_text field is recorded by that field; any other
                    // form by its title.
                    seen.Add(text == null ? form.Text : (string)text.GetValue(form));
                    answer(form);
                }
            };
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                // The timer is disposed in finally, so it cannot tick into a later test even when
                // act throws.
                timer.Dispose();
            }
            return seen;
        }

        public static List<string> Answer(DialogResult result, Action act)
        {
            // Setting DialogResult on a modal form closes it with that result.
            return Answer(form => form.DialogResult = result, act);
        }

        /// <summary>Presses a key in a control, as the keyboard does.</summary>
        public static void Press(Control control, Keys key)
        {
            // OnKeyDown is called directly, so KeyDown handlers run without a real key message.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
        }
    }
}
