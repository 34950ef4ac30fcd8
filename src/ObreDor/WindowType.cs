namespace ObreDor
{
    /// <summary>
    /// Each name is also the view file under Resources/Windows.
    /// </summary>
    public enum WindowType
    {
        Ok,
        OkCancel,
        Exit,
        PauseGame,
        NotEnoughMoney,
        FinishGame,
        Booster,
        ScreenshotShareWindow,
        Loading
    }
}
