// Stands in for NGUI's EventDelegate: a callback held in the lists of UIEventTrigger.onClick and UITweener.onFinished.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    // A one-shot handler is taken off its list once it has run.
    public bool oneShot;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public void Execute()
    {
        if (callback != null)
        {
            callback();
        }
    }

    // Equal when both hold the same method on the same target, as NGUI's EventDelegate.Add compares them.
    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        return other != null && Equals(callback, other.callback);
    }

    public override int GetHashCode()
    {
        return callback == null ? 0 : callback.GetHashCode();
    }

    // A handler may change the list while it runs, so a copy is walked.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
                if (del.oneShot)
                {
                    list.RemoveAll(d => ReferenceEquals(d, del));
                }
            }
        }
    }
}
