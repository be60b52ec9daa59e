/*
 * Defines change notification: a handler delegate carrying UpdateEventArgs, an interface exposing
 * the Changed event and a method to raise it, and the kinds of update.
 */
namespace SELTEZA.Events
{
    public delegate void ChangedEventHandler(object sender, UpdateEventArgs e);

    internal interface IChangedNotification
    {
        event ChangedEventHandler Changed;
        void OnChanged(object sender, UpdateEventArgs e);
    }

    public enum UpdateActions : int
    {
        Update = 0,
        Add = 1,
        Insert = 2,
        Delete = 3,
        Sort = 4,
        ClearAll = 5,
    }
}
