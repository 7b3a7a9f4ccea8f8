/*
 * Tracks whether a response is unseen, seen or completed, valued 0–2.
 */
namespace DSExamCoreUI
{
    // ResponseStatus
    public enum ResponseStatus
    {
        Unseen=0,
        Seen=1,
       Completed=2
    }

    }
