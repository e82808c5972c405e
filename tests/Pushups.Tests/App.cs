using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Pushups;
using pushups;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pushups.Tests
{
    /// <summary>
    /// The program's state between tests, and ways into the private parts that the forms join.
    /// </summary>
    static class App
    {
        static readonly string PlanDir = Program.AppDir;
        public static readonly string LogDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\PushupLog";

        /// <summary>
        /// A first run: no log on file, nothing in memory, the shipped plan and an empty calendar.
        /// </summary>
        public static void Reset()
        {
            if (Directory.Exists(LogDir))
                Directory.Delete(LogDir, true);
            Program.AppDir = PlanDir;
            ClearMemory();
            Assert.True(Core.LoadPlan());
            AppointmentCollection calendar = new OutlookSession().Appointments.Items;
            while (calendar.Count > 0)
                calendar[0].Delete();
        }

        public static void ClearMemory()
        {
            Program.Tests = new List<TestEntry>();
            Program.Log = new List<LogEntry>();
            Program.CurrentLevel = 0;
            Program.ProgramWeek = 0;
            Program.CurrentWeek = 1;
            Program.AtFinalTest = false;
            Program.TodaysLog = null;
        }

        public static TestEntry Test(int week, int reps, int level)
        {
            return new TestEntry(DateTime.Today, reps, level, (short)week, (short)week, false);
        }

        /// <summary>
        /// Session number day of a plan done three sessions a week, two sets of 10 and 12.
        /// </summary>
        public static LogEntry Session(int day)
        {
            LogEntry entry = new LogEntry(day, (day - 1) % 3 + 1, (day - 1) / 3 + 1, new int[] { 10, 12 }, 60,
                new int[] { 60, 0 }, new bool[] { true, true }, 2, DateTime.Today, EntryStatus.Completed);
            entry.ArraysToString();
            return entry;
        }

        /// <summary>
        /// Writes a log of one test a week for the given weeks and the given number of sessions.
        /// </summary>
        public static void SaveHistory(int weeks, int sessions)
        {
            Directory.CreateDirectory(LogDir);
            for (int week = 1; week <= weeks; week++)
                Program.Tests.Add(Test(week, 10 * week, 2));
            for (int day = 1; day <= sessions; day++)
                Program.Log.Add(Session(day));
            Assert.True(Core.SaveLog());
            ClearMemory();
        }

        public static frmMain Start()
        {
            frmMain form = new frmMain();
            form.Show();
            return form;
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Runs action while pressing, in the modal dialogs it opens, the named buttons in turn.
        /// Gives back the message of each dialog answered.
        /// </summary>
        public static List<string> Answering(Action action, params string[] buttons)
        {
            List<string> messages = new List<string>();
            using (Timer answer = new Timer())
            {
                answer.Interval = 50;
                answer.Tick += delegate
                {
                    foreach (Form dialog in Application.OpenForms)
                    {
                        if (!dialog.Modal || messages.Count == buttons.Length)
                            continue;
                        string text = "";
                        Button press = null;
                        foreach (Control c in dialog.Controls)
                        {
                            if (c is Label)
                                text = c.Text;
                            if (c is Button && c.Text == buttons[messages.Count])
                                press = (Button)c;
                        }
                        if (press != null)
                        {
                            messages.Add(text);
                            press.PerformClick();
                            return;
                        }
                    }
                };
                answer.Start();
                action();
            }
            Assert.Equal(buttons.Length, messages.Count);
            return messages;
        }
    }
}
