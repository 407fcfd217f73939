using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Jalvanor.Tests
{
    /// <summary>
    /// Runs the Windows Forms code of the tests on one UI thread with a message loop,
    /// and finds, reads and clicks the programs' windows and dialogs from the test thread.
    /// </summary>
    internal static class Gui
    {
        #region Private Variables
        /// <summary>
        /// Created on the UI thread, so Invoke and BeginInvoke on it run their delegates on that
        /// thread.
        /// </summary>
        private static readonly Control s_Marshal;
        #endregion

        /// <summary>
        /// Runs once, before the first use of Gui, and returns only when the UI thread can take
        /// calls.
        /// </summary>
        static Gui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Control marshal = null;
            Thread thread = new Thread(() =>
            {
                // CreateControl forces the handle now, on this thread. Invoke on a control without
                // a handle throws, and the handle's thread is where delegates run.
                marshal = new Control();
                marshal.CreateControl();
                // Set before Application.Run, which never returns here.
                ready.Set();
                // A loop with no main form runs until the thread exits. It handles Invoke,
                // BeginInvoke and the programs' modal dialogs.
                Application.Run();
            });
            // Keeps the endless loop from holding the test process open.
            thread.IsBackground = true;
            // Must be set before Start. Windows Forms and its common dialogs need a
            // single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Also makes the assignment to marshal visible to this thread before it is read.
            ready.WaitOne();
            s_Marshal = marshal;
        }

        #region UI thread
        /// <summary>
        /// Runs the function on the UI thread and returns its result.
        /// </summary>
        public static T Run<T>(Func<T> Function)
        {
            T result = default(T);
            Exception error = null;
            // Blocks until the delegate has run. A Function that opens a modal dialog would hold
            // the test thread until the dialog closed, so use Post for that.
            s_Marshal.Invoke((MethodInvoker)delegate
            {
                // The catch keeps the exception off the UI loop. The original, with its UI-thread
                // stack, ends up as InnerException of the rethrown one.
                try
                {
                    result = Function();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            if (error != null)
            {
                throw new TargetInvocationException(error);
            }
            return result;
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it.
        /// </summary>
        public static void Run(Action Action)
        {
            // The bool only lets this reuse Run<T>; it is discarded.
            Run<bool>(() => { Action(); return true; });
        }

        /// <summary>
        /// Starts the action on the UI thread without waiting (for actions that open a modal dialog).
        /// </summary>
        public static void Post(Action Action)
        {
            // Returns at once. An exception thrown by Action is raised on the UI thread and never
            // reaches the caller.
            s_Marshal.BeginInvoke(Action);
        }

        /// <summary>
        /// Waits until the condition, evaluated on the UI thread, holds.
        /// </summary>
        public static void WaitUntil(Func<bool> Condition, string What, int TimeoutMs = 15000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(TimeoutMs);
            // Condition is checked at least once, even with TimeoutMs 0. A modal dialog runs its
            // own message loop, so these calls still get through while one is open.
            while (!Run(Condition))
            {
                if (DateTime.UtcNow > end)
                {
                    // Lists the open forms so the failure shows what appeared instead.
                    throw new TimeoutException("Timed out waiting for: " + What + OpenFormsText());
                }
                // The wait can overrun TimeoutMs by one 50 ms sleep plus one check.
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Lets the programs work for a while.
        /// </summary>
        public static void Pause(int Milliseconds)
        {
            Thread.Sleep(Milliseconds);
            // Returns only after the UI thread has handled the messages queued ahead of this call.
            Run(() => { });
        }
        #endregion

        #region Forms and controls
        /// <summary>
        /// The titles of the open forms, for failure messages.
        /// </summary>
        public static string OpenFormsText()
        {
            return Run(() =>
            {
                List<string> titles = new List<string>();
                // Application.OpenForms must be read on the UI thread.
                foreach (Form form in Application.OpenForms)
                {
                    titles.Add(form.GetType().Name + " '" + form.Text + "'");
                }
                return " (open: " + string.Join(", ", titles.ToArray()) + ")";
            });
        }

        /// <summary>
        /// Finds an open form whose title contains the text, or null.
        /// </summary>
        public static Form FindForm(string TitlePart)
        {
            return Run(() =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Hidden forms can stay in OpenForms after closing, so only visible ones
                    // count. Contains is case-sensitive, and an empty TitlePart matches any
                    // visible form.
                    if (form.Visible && form.Text.Contains(TitlePart))
                    {
                        return form;
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// Waits for a form whose title contains the text.
        /// </summary>
        public static Form WaitForForm(string TitlePart, int TimeoutMs = 15000)
        {
            Form found = null;
            // The lambda already runs on the UI thread, so it searches directly. found keeps the
            // last, non-null result.
            WaitUntil(() => (found = FindFormOnUi(TitlePart)) != null, "form '" + TitlePart + "'", TimeoutMs);
            return found;
        }

        /// <summary>
        /// Same search as FindForm, for callers already on the UI thread.
        /// </summary>
        private static Form FindFormOnUi(string TitlePart)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Visible && form.Text.Contains(TitlePart))
                {
                    return form;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a control below the parent by name, or the first of type T when Name is null.
        /// </summary>
        public static T Find<T>(Control Parent, string Name) where T : Control
        {
            // Depth-first in Controls order, so the first match wins. A child of the right type
            // with the wrong name still has its children searched.
            foreach (Control child in Parent.Controls)
            {
                T match = child as T;
                if (match != null && (Name == null || child.Name == Name))
                {
                    return match;
                }
                T inner = Find<T>(child, Name);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        /// <summary>
        /// The text of every control below the parent, for failure messages and text checks.
        /// </summary>
        public static string AllText(Control Parent)
        {
            List<string> texts = new List<string>();
            CollectText(Parent, texts);
            return string.Join(" | ", texts.ToArray());
        }

        private static void CollectText(Control Parent, List<string> Texts)
        {
            // GetField with NonPublic only sees fields declared on the runtime type itself. Types
            // without msgbox_text add nothing.
            FieldInfo message = Parent.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (message != null)
            {
                Texts.Add((string)message.GetValue(Parent));
            }
            foreach (Control child in Parent.Controls)
            {
                // Empty texts are skipped so separators do not pile up. The parent's own Text is
                // never added; Answer prefixes form.Text itself.
                if (!string.IsNullOrEmpty(child.Text))
                {
                    Texts.Add(child.Text);
                }
                CollectText(child, Texts);
            }
        }

        /// <summary>
        /// Clicks the button with this text in the form (on the UI thread, without waiting for what the click opens).
        /// </summary>
        public static void ClickButton(Form Form, string ButtonText)
        {
            // Posted because the click may open a modal dialog. A missing button throws on the UI
            // thread, so the caller only sees a later timeout.
            Post(() =>
            {
                Button button = FindButton(Form, ButtonText);
                if (button == null)
                {
                    throw new InvalidOperationException("No button '" + ButtonText + "' in " + Form.Text);
                }
                button.PerformClick();
            });
        }

        private static Button FindButton(Control Parent, string ButtonText)
        {
            foreach (Control child in Parent.Controls)
            {
                Button button = child as Button;
                // Mnemonic ampersands are removed, so "&OK" matches "OK". The match is exact and
                // case-sensitive.
                if (button != null && button.Text.Replace("&", "") == ButtonText)
                {
                    return button;
                }
                Button inner = FindButton(child, ButtonText);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        /// <summary>
        /// Waits for a message box or dialog whose title contains the text and clicks one of its buttons.
        /// Returns the text shown in it.
        /// </summary>
        public static string Answer(string TitlePart, string ButtonText, int TimeoutMs = 15000)
        {
            Form form = WaitForForm(TitlePart, TimeoutMs);
            // Read while the dialog is still open.
            string text = Run(() => form.Text + ": " + AllText(form));
            ClickButton(form, ButtonText);
            // A closed dialog may only be hidden, not disposed, so either counts. This wait uses
            // the default timeout, not TimeoutMs.
            WaitUntil(() => form.IsDisposed || !form.Visible, "'" + TitlePart + "' to close");
            return text;
        }

        /// <summary>
        /// Waits for a file dialog whose title contains the text, enters the path and confirms it.
        /// </summary>
        public static void AnswerFileDialog(string TitlePart, string Path)
        {
            Form form = WaitForForm(TitlePart);
            Run(() =>
            {
                // Only direct children of the form are looked at. Every plain ComboBox (not a
                // subclass) with an editable DropDown style gets the path.
                foreach (Control child in form.Controls)
                {
                    ComboBox box = child as ComboBox;
                    if (box != null && box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        box.Text = Path;
                    }
                }
            });
            // "Save" when the dialog has such a button, else "Open".
            ClickButton(form, Run(() => FindButton(form, "Save") != null) ? "Save" : "Open");
            WaitUntil(() => form.IsDisposed || !form.Visible, "'" + TitlePart + "' to close");
        }

        /// <summary>
        /// Presses a key on the form as the keyboard would (KeyDown then KeyUp), without waiting for what it opens.
        /// </summary>
        public static void PressKey(Form Form, Keys KeyData)
        {
            // OnKeyDown and OnKeyUp are protected. Invoked through reflection they dispatch to the
            // form's overrides and KeyDown/KeyUp handlers, bypassing focus and key routing.
            MethodInfo down = typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo up = typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic);
            Post(() =>
            {
                // A fresh KeyEventArgs each time, so Handled set by KeyDown does not reach KeyUp.
                down.Invoke(Form, new object[] { new KeyEventArgs(KeyData) });
                up.Invoke(Form, new object[] { new KeyEventArgs(KeyData) });
            });
        }

        /// <summary>
        /// Reads a private or protected field of the object (the tests look into the programs as a user looks at the screen).
        /// </summary>
        public static T Field<T>(object Target, string Name)
        {
            // Walks base types because private fields of a base class are not returned for the
            // derived type. A wrong T throws InvalidCastException.
            for (Type type = Target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(Target);
                }
            }
            throw new MissingFieldException(Target.GetType().Name, Name);
        }
        #endregion
    }
}
