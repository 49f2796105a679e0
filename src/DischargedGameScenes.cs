/// <summary>
/// The game's scenes. A scene's file name is its two-digit number, a dash and its name, such as
/// "05-Bar".
/// </summary>
public static class DischargedGameScenes
{
    public enum SceneName
    {
        None,
        Intro,
        Track,
        Airport,
        Street,
        Bar,
        DrinkingGame,
        VAIntro,
        VA,
        UniversityIntro,
        University,
        Arcade
    }

    public static string GetSceneFileName(SceneName scene)
    {
        return ((int)scene).ToString("00") + "-" + scene;
    }
}
