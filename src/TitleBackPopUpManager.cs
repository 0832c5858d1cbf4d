/// <summary>
/// A stage's back-to-title popup: opens and closes as the quit popup does, but Yes goes back to the
/// Title scene.
/// </summary>
public class TitleBackPopUpManager : GameEndPopUpManager
{
    /// <summary>
    /// BackKey opens popup 1, the only one: back to the title.
    /// </summary>
    public void PopUp(int num)
    {
        PopUp();
    }

    /// <summary>
    /// Yes invokes "GameEnd" by name, which finds this method first.
    /// </summary>
    void GameEnd()
    {
        UnityEngine.Application.LoadLevel("Title");
    }
}
