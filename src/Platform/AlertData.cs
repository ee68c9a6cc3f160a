/*
 * Plain holders for an alert's action type with its payload, and for an alert's type, message and
 * button captions.
 */
namespace LorreVia.Platform
{
    public class AlertAction
    {
        public AlertActionType ActionType;
        public object ActionData;
    }

    public class AlertData
    {
        public AlertType Type;
        public string Message;
        public string OkString;
        public string CancelString;
    }
}
