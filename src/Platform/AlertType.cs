namespace LorreVia.Platform
{
    public enum AlertType
    {
        Error,
        Info,
        UserAction_Ok_Calcel
    }

    public enum AlertActionType
    {
        Click_Ok,
        Click_Cancel
    }

    /// <summary>
    /// Tells the callback which button closed the alert.
    /// </summary>
    public delegate void OnAlertAction(AlertActionType action);
}
