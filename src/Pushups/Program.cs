using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using pushups;

namespace Pushups
{
    static class Program
    {
        public static string AppDir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        public static string LogPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\PushupLog\log";
        public static List<Plan> ThePlan = new List<Plan>();
        public static List<TestEntry> Tests = new List<TestEntry>();
        public static List<LogEntry> Log = new List<LogEntry>();
        public static short CurrentLevel = 0;
        public static short ProgramWeek = 0;
        public static short CurrentWeek = 1;
        public static Boolean FinalWeek = false;
        public static Boolean AtFinalTest = false;
        public static LogEntry TodaysLog;
        /// <summary>
        /// The other version's core, behind ucReset; nothing in this version opens it.
        /// </summary>
        public static pushups.Core AppCore = new pushups.Core();
        public static ProgramStatus CoreStatus;
        /// <summary>
        /// Counts nested DisableDeviceSleep calls; the timer exists only while the count is above
        /// zero.
        /// </summary>
        private static int nDisableSleepCalls = 0;
        private static System.Threading.Timer preventSleepTimer = null;

        [DllImport("CoreDll.dll")]
        public static extern void SystemIdleTimerReset();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Program.DisableDeviceSleep();

            Application.Run(new frmMain());

            Program.EnableDeviceSleep();
        }

        //
        // Called by Windows Forms apps to ensure that the device stays on
        //
        public static void DisableDeviceSleep()
        {
            ++nDisableSleepCalls;
            if (nDisableSleepCalls == 1)
            {
                //
                //  First caller starts the timer going,
                //
                preventSleepTimer = new System.Threading.Timer(new System.Threading.TimerCallback(PokeDeviceToKeepAwake), null, 0, 30000);
            }
            return;
        }

        //
        // Balancing call to DisableDeviceSleep - don't forget to call it
        //
        public static void EnableDeviceSleep()
        {
            // Each call must match one DisableDeviceSleep. An extra call drives the count
            // negative, and the next disable then starts no timer.
            --nDisableSleepCalls;
            if (nDisableSleepCalls == 0 && preventSleepTimer != null)
            {
                //
                //  Kill the timer and release the object
                //
                preventSleepTimer.Dispose();
                preventSleepTimer = null;
            }
            return;
        }

        private static void PokeDeviceToKeepAwake(Object extra)
        {
            // Errors from the native call are ignored, because an exception in a timer callback
            // would end the process.
            try
            {
                SystemIdleTimerReset();
            }
            catch (Exception)
            {
            }

            return;
        }
    }

    public enum ProgramStatus
    {
        FirstRun
    }
}
