namespace WelleNex.JalreLia.Code
{
    /// <summary>
    /// Die Aufgaben, die JalreLia ausführt
    /// </summary>
    public enum ApplicationTask
    {
        Backup,
        Recovery,
        Optimize
    }

    /// <summary>
    /// Status der laufenden Aufgabe
    /// </summary>
    public enum TaskState
    {
        InProgress,
        FinishedWithSuccess,
        FinishedWithError,
        IsBackuping
    }
}
