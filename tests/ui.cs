using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The programs use the working folder and port 21, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	/// <summary>
	/// Runs windows code on one UI thread and answers the windows it opens, as a user would:
	/// message boxes from replies (else OK, or Yes), every other new window by the next step.
	/// </summary>
	public static class ui
	{
		public static Queue<DialogResult> replies = new Queue<DialogResult>();
		public static List<string> boxes = new List<string>();
		static BlockingCollection<Action> work = new BlockingCollection<Action>();
		static System.Windows.Forms.Timer ticker;
		static Queue<Action<Form>> steps;
		static List<Form> handled = new List<Form>();
		static string fault;
		static DateTime waiting;

		static ui()
		{
			Thread thread = new Thread(delegate() { foreach (Action act in work.GetConsumingEnumerable()) act(); });
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		public static void run(Action act, params Action<Form>[] script)
		{
			Exception error = null;
			ManualResetEvent done = new ManualResetEvent(false);
			work.Add(delegate()
			{
				boxes.Clear();
				fault = null;
				steps = new Queue<Action<Form>>(script);
				handled.Clear();
				foreach (Form open in Application.OpenForms)
					handled.Add(open);
				if (ticker == null)
				{
					ticker = new System.Windows.Forms.Timer();
					ticker.Interval = 50;
					ticker.Tick += new EventHandler(tick);
				}
				waiting = DateTime.MinValue;
				ticker.Start();
				try { act(); }
				catch (Exception e) { error = e; }
				// takes up a quit that Application.Exit left for the next dialog
				Application.DoEvents();
				ticker.Stop();
				done.Set();
			});
			done.WaitOne();
			if (error is TargetInvocationException)
				error = error.InnerException;
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
			if (fault != null)
				throw new Exception(fault);
			if (steps.Count > 0)
				throw new Exception(steps.Count + " steps left over");
		}

		/// <summary>
		/// Never blocks: a step runs from the message queue, so its own modal windows are answered too.
		/// </summary>
		static void tick(object sender, EventArgs e)
		{
			Form top = null;
			foreach (Form open in Application.OpenForms)
				if (open.Visible && !handled.Contains(open))
					top = open;
			if (top == null)
			{
				waiting = DateTime.MinValue;
				return;
			}
			if (top.GetType().Name == "MessageBoxForm")
			{
				handled.Add(top);
				boxes.Add(top.Text + ": " + get<string>(top, "msgbox_text"));
				MessageBoxButtons kind = get<MessageBoxButtons>(top, "msgbox_buttons");
				if (replies.Count > 0)
					top.DialogResult = replies.Dequeue();
				else if (kind == MessageBoxButtons.YesNo || kind == MessageBoxButtons.YesNoCancel)
					top.DialogResult = DialogResult.Yes;
				else
					top.DialogResult = DialogResult.OK;
				return;
			}
			if (steps.Count > 0)
			{
				handled.Add(top);
				Action<Form> step = steps.Dequeue();
				Form target = top;
				top.BeginInvoke((MethodInvoker)delegate()
				{
					try { step(target); }
					catch (Exception x)
					{
						if (x is TargetInvocationException)
							x = x.InnerException;
						fault = target.GetType().Name + ": " + x;
						// a disabled modal window under Mono closes only through its DialogResult
						target.DialogResult = DialogResult.Cancel;
						target.Close();
					}
				});
				return;
			}
			if (waiting == DateTime.MinValue)
				waiting = DateTime.Now;
			else if ((DateTime.Now - waiting).TotalSeconds > 5)
			{
				fault = "no step for window " + top.GetType().Name + " '" + top.Text + "'";
				handled.Add(top);
				top.DialogResult = DialogResult.Cancel;
				top.Close();
			}
		}

		public static T get<T>(object target, string field)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (info != null)
					return (T)info.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		/// <summary>
		/// Clicks as a user would: a disabled button can't be clicked.
		/// </summary>
		public static void click(object form, string button)
		{
			Button pressed = get<Button>(form, button);
			if (!pressed.Enabled)
				throw new InvalidOperationException(button + " is disabled");
			call(pressed, "OnClick", EventArgs.Empty);
		}

		public static object call(object target, string method, params object[] args)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (info != null)
				{
					try { return info.Invoke(target, args); }
					catch (TargetInvocationException x) { ExceptionDispatchInfo.Capture(x.InnerException).Throw(); }
				}
			}
			throw new MissingMethodException(target.GetType().Name, method);
		}
	}
}
