namespace pushups
{
    /// <summary>
    /// Where a log entry stands: a session still to do, a test due or entered, a session done, or
    /// the final test.
    /// </summary>
    public enum EntryStatus
    {
        New,
        TestRequired,
        TestEntered,
        Completed,
        FinalTest
    }
}
