using ObreDor;

/// <summary>
/// One loading window at a time; Hide without Show does nothing.
/// </summary>
public static class LoadingWindow
{
    static Window current;

    public static void Show()
    {
        if (current == null)
            current = Windows.Show(WindowType.Loading);
    }

    public static void Hide()
    {
        if (current != null)
            current.Hide();
        current = null;
    }
}
