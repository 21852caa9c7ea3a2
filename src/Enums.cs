/// <summary>
/// Declares two serializable enums, each with two named values.
/// </summary>
[System.Serializable]
public enum Type
{
    LoadingType,
    LogoType
}
[System.Serializable]
public enum TypeADS
{
    StartGame,
    Button
}
