// Stand-in for Microsoft.WindowsMobile.PocketOutlook, the phone's calendar. It keeps the
// appointments in memory, in one calendar that every session of the process shares.
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class OutlookSession : IDisposable
    {
        internal static readonly List<Appointment> Calendar = new List<Appointment>();

        public OutlookSession()
        {
            Appointments = new AppointmentFolder();
        }

        public AppointmentFolder Appointments { get; private set; }

        public void Dispose()
        {
        }
    }

    public class AppointmentFolder
    {
        public AppointmentCollection Items
        {
            get { return new AppointmentCollection(); }
        }
    }

    /// <summary>
    /// The appointments stored in the calendar; AddNew gives one that is stored on its Update.
    /// </summary>
    public class AppointmentCollection
    {
        public int Count
        {
            get { lock (OutlookSession.Calendar) return OutlookSession.Calendar.Count; }
        }

        public Appointment this[int index]
        {
            get { lock (OutlookSession.Calendar) return OutlookSession.Calendar[index]; }
        }

        public Appointment AddNew()
        {
            return new Appointment();
        }
    }

    public class Appointment : IDisposable
    {
        public string Subject { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        /// <summary>
        /// The length of the appointment; setting it moves End.
        /// </summary>
        public TimeSpan Duration
        {
            get { return End - Start; }
            set { End = Start + value; }
        }

        /// <summary>
        /// Saves the appointment into the calendar; saving it again changes nothing more.
        /// </summary>
        public void Update()
        {
            lock (OutlookSession.Calendar)
            {
                if (!OutlookSession.Calendar.Contains(this))
                    OutlookSession.Calendar.Add(this);
            }
        }

        public void Delete()
        {
            lock (OutlookSession.Calendar) OutlookSession.Calendar.Remove(this);
        }

        /// <summary>
        /// Lets go of the item; a saved appointment stays in the calendar, which holds no handle.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
