/// <summary>
/// Event data for a loaded ad, carrying its source and id strings.
/// </summary>
public class AdLoadedEventArgs : System.EventArgs {
    public AdLoadedEventArgs()
    {
    }

    public string Source { 
        get;
        set;
    }

    public string Id { 
        get;
        set;
    }
}
