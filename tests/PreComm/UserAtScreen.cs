using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.PreComm
{
    /// <summary>
    /// Answers the dialogs the view opens, as a user at the screen would: it reads each message
    /// box (kept in Messages) and presses Yes or OK, and hands other dialogs to the answers queued
    /// for their type. It watches the open forms on a timer of the test's UI thread and acts on a
    /// form through the form's own thread.
    /// </summary>
    internal sealed class UserAtScreen : IDisposable
    {
        internal readonly List<string> Messages = new List<string>();
        private readonly Dictionary<string, Queue<Action<Form>>> m_answers = new Dictionary<string, Queue<Action<Form>>>();
        private readonly HashSet<Form> m_handled = new HashSet<Form>();
        private readonly Timer m_timer = new Timer { Interval = 100 };

        /// <summary>
        /// While a job's program runs (PreCommProgram, from its start to its End), the users of the
        /// job go on answering until its End is done: an operation still running when the job's body
        /// ends (left by a failure) reports to someone, and the job fails with its own message.
        /// </summary>
        internal static List<UserAtScreen> UntilEnd;

        internal UserAtScreen()
        {
            m_timer.Tick += Timer_Tick;
            m_timer.Start();
        }

        /// <summary>Queues what to do with the next form of the given type name.</summary>
        internal void Answer(string formType, Action<Form> action)
        {
            lock (m_answers)
            {
                if (!m_answers.ContainsKey(formType)) m_answers[formType] = new Queue<Action<Form>>();
                m_answers[formType].Enqueue(action);
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            List<Form> open;
            // The program opens some dialogs on threads of their own (the busy spinner);
            // one opened or closed there while Mono's list of open forms is read fails the reading,
            // which is made again on the next tick.
            try { open = Application.OpenForms.Cast<Form>().ToList(); }
            catch (InvalidOperationException) { return; }
            // A dialog closed and shown again (the same form) is answered again.
            m_handled.RemoveWhere(f => !open.Contains(f));
            foreach (Form form in open)
            {
                if (m_handled.Contains(form) || !form.Visible) continue;
                string type = form.GetType().Name;
                // Mono shows a file dialog in a form of its own; it is answered as the dialog.
                if (type == "FileDialogForm" || (type == "DialogForm" && !m_answers.ContainsKey(type)) || form.Text == "Save As") type = "SaveFileDialog";
                if (type == "MessageBoxForm")
                {
                    m_handled.Add(form);
                    string text = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    lock (Messages) Messages.Add(text);
                    Button[] buttons = form.Controls.OfType<Button>().ToArray();
                    Button button = buttons.FirstOrDefault(b => b.Text.Replace("&", "") == "Yes") ?? buttons.FirstOrDefault(b => b.Text.Replace("&", "") == "OK") ?? buttons.First();
                    form.BeginInvoke(new MethodInvoker(button.PerformClick));
                    continue;
                }
                Action<Form> action = null;
                lock (m_answers)
                {
                    if (m_answers.ContainsKey(type) && m_answers[type].Count > 0) action = m_answers[type].Dequeue();
                }
                if (action != null)
                {
                    m_handled.Add(form);
                    form.BeginInvoke(new MethodInvoker(() =>
                    {
                        try { action(form); }
                        catch (Exception ex)
                        {
                            lock (Messages) Messages.Add("answer to " + type + " failed: " + ex.Message);
                            form.Close();
                        }
                    }));
                }
            }
        }

        public void Dispose()
        {
            if (UntilEnd != null)
            {
                UntilEnd.Add(this);
                return;
            }
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
