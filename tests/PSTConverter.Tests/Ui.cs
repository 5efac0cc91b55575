using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PSTConverter.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: a timer answers the dialogs that open (a
    /// modal dialog runs its own message loop, in which the timer still ticks) and closes the
    /// message boxes, keeping their texts.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly List<string> messages = new List<string>();

        public Ui()
        {
            timer.Tick += delegate { Tick(); };
            timer.Start();
        }

        /// <summary>samples/Sample.pst, found once above the test assembly's folder.</summary>
        public static readonly string Sample = FindSample();

        /// <summary>The texts of the message boxes closed so far.</summary>
        public List<string> Messages
        {
            get { return messages.ToList(); }
        }

        /// <summary>Once a form of type T is open, does the action on it, once.</summary>
        public void On<T>(Action<T> action, Func<T, bool> ready = null) where T : Form
        {
            steps.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T && f.Visible && (ready == null || ready((T)f)), f => action((T)f)));
        }

        /// <summary>Pumps the message loop until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] arguments)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, arguments);
        }

        private static string FindSample()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "samples", "Sample.pst")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.Combine(folder, "samples", "Sample.pst");
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        private void Tick()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null && form.Visible && form.Tag == null)
                {
                    form.Tag = "closing";
                    messages.Add((string)text.GetValue(form));
                    form.BeginInvoke(new MethodInvoker(form.Close));
                    continue;
                }
                KeyValuePair<Func<Form, bool>, Action<Form>> step = steps.FirstOrDefault(s => s.Key(form));
                if (step.Key != null)
                {
                    steps.Remove(step);
                    // Run outside the tick: Mono does not tick a timer again while its handler
                    // runs, and the action may open a modal dialog.
                    form.BeginInvoke(new MethodInvoker(() => step.Value(form)));
                }
            }
        }
    }
}
