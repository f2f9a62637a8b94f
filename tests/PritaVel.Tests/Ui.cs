/* Shared test helpers: a body run on an STA thread, the main window built (and shown) as Program
   builds it, and reflection access to Form1's private members that the tests drive. */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PritaVel.Tests
{
    internal static class Ui
    {
        private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static void Sta(Action body)
        {
            Exception error = null;
            Thread ui = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            if (error != null) throw new Exception("UI thread failed", error);
        }

        public static void OnForm(Action<Form1> body, bool show = false)
        {
            Sta(() =>
            {
                using (Form1 form = new Form1())
                {
                    if (show)
                    {
                        form.Show();
                        Application.DoEvents();
                    }
                    body(form);
                    form.Hide();
                }
            });
        }

        public static object Call(Form1 form, string name, params object[] args)
        {
            return typeof(Form1).GetMethod(name, Members).Invoke(form, args);
        }

        public static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, Members).GetValue(form);
        }
    }
}
