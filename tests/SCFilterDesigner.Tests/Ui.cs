using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share GlobalNotifier's static handlers: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SCFilterDesigner.Tests
{
    // Reaches the forms' designer fields and handlers, as a user's clicks would.
    static class Ui
    {
        /// <summary>
        /// Designer fields and event handlers are private instance members.
        /// </summary>
        const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object form, string field)
        {
            // A wrong field name makes GetField return null, so the test fails with a
            // NullReferenceException.
            return (T)form.GetType().GetField(field, Members).GetValue(form);
        }

        public static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, Members).Invoke(form, args);
        }

        public static frmMain StartMain()
        {
            frmMain main = new frmMain();
            // Showing the form raises its Load event, which the child windows may depend on.
            main.Show();
            return main;
        }

        // Designs a filter in the main window's analog panel and returns its SC window.
        public static frmSCDesign Design(frmMain main, FilterType type, FilterCoeffType coeffs, int order, string fc, string fs)
        {
            Get<ComboBox>(main, "cbFilterType").SelectedItem = type;
            Get<ComboBox>(main, "cbCoeffType").SelectedItem = coeffs;
            Get<NumericUpDown>(main, "nudOrder").Value = order;
            Get<TextBox>(main, "tbFc").Text = fc;
            Get<TextBox>(main, "tbFs").Text = fs;
            Get<Button>(main, "btnCalculate").PerformClick();
            return Get<frmSCDesign>(main, "scDesign");
        }

        // Runs the action, closes the message box that it shows and returns that box's text (null: none shown).
        public static string MessageOf(Action action)
        {
            string text = null;
            // A Windows Forms timer ticks on the UI thread, and it keeps ticking while the message
            // box runs its modal loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The message box form is not public, so it is found by type name and its text
                // read from a private field.
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        text = (string)f.GetType().GetField("msgbox_text", Members).GetValue(f);
                        f.Close();
                        return;
                    }
            };
            timer.Start();
            action();
            // Disposing also stops the timer, so it cannot close a box shown later.
            timer.Dispose();
            return text;
        }
    }
}
