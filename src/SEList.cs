/// <summary>
/// Numbers for SampleSoundManager.PlaySE(int), as in UISoundManager's handler names.
/// </summary>
public enum SEList
{
    SlideOpen = 0,
    Open = 1,
    EventSave = 17,
    EventTest = 18,
    Stamp = 21,
    YButton = 24,
    NButton = 25,
    CantStamp = 39,
}
