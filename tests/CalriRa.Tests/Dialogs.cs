using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalriRa.Tests
{
    /// <summary>A modal dialog seen while an action ran: its form, caption, title and message.</summary>
    public class SeenDialog
    {
        public Form Form;
        public string Caption;
        public string Title;
        public string Message;
        public MessageBoxDefaultButton DefaultButton;
    }

    /// <summary>Answers the modal dialogs that open while an action runs, and tells what they showed.</summary>
    public static class Dialogs
    {
        public static List<SeenDialog> Answer(DialogResult answer, Action action)
        {
            var seen = new List<SeenDialog>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.All(d => d.Form != f)).ToList())
                {
                    seen.Add(new SeenDialog
                    {
                        Form = form,
                        Caption = form.Text,
                        Title = Text(form, "lblTitle"),
                        Message = Text(form, "txtMessage") ?? (string)Field(form, "msgbox_text"),
                        DefaultButton = (MessageBoxDefaultButton)(Field(form, "msgbox_default") ?? MessageBoxDefaultButton.Button1),
                    });
                    form.DialogResult = answer;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        public static void Pump(Func<bool> until, int timeoutMilliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static string Text(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Select(c => c.Text).FirstOrDefault();
        }

        private static object Field(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? null : field.GetValue(target);
        }
    }
}
