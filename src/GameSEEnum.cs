/// <summary>
/// Sounds for SampleSoundManager.PlaySE(GameSEEnum), from their own table.
/// </summary>
public enum GameSEEnum
{
    DECISION,
    BACK,
    ERROR_2,
}
