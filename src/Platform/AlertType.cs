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
        Click_Ok
    }

    public delegate void OnAlertAction(AlertActionType action);
}
