using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuavaBex.Tests
{
    /// <summary>
    /// Drives the program's modal dialogs as a user does. The program runs on a UI thread of its
    /// own; while it waits in ShowDialog, a timer closes each message box, keeping its text, and
    /// carries out the steps one at a time on the dialog that is open.
    /// </summary>
    public static class Ui
    {
        private static readonly FieldInfo MessageText = typeof(MessageBox).Assembly
            .GetType("System.Windows.Forms.MessageBox+MessageBoxForm")
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        public static List<string> Run(Action program, params Action<Form>[] steps)
        {
            var messages = new List<string>();
            Exception failure = null;
            int next = 0;
            var thread = new Thread(() =>
            {
                bool busy = false;
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (top == null || busy)
                    {
                        return;
                    }
                    if (top.GetType() == MessageText.DeclaringType)
                    {
                        messages.Add((string)MessageText.GetValue(top));
                        top.Close();
                    }
                    else if (next < steps.Length)
                    {
                        // Run the step from the message queue, so that a message box it opens
                        // does not block this timer.
                        Action<Form> step = steps[next++];
                        busy = true;
                        top.BeginInvoke((Action)(() =>
                        {
                            busy = false;
                            try
                            {
                                step(top);
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                                top.Close();
                            }
                        }));
                    }
                };
                timer.Start();
                try
                {
                    program();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                throw new Exception("The program failed", failure);
            }
            Assert.True(next == steps.Length, $"only {next} of {steps.Length} steps ran; messages: " + string.Join(" | ", messages));
            return messages;
        }

        public static T Find<T>(this Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Press(this Form form, string button)
        {
            form.Find<Button>(button).PerformClick();
        }

        public static void Type(this Form form, string textBox, string text)
        {
            form.Find<Control>(textBox).Text = text;
        }
    }
}
