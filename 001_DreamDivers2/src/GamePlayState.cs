/// <summary>
/// States of play, passed to ICamera to pick the camera information.
/// </summary>
public enum GamePlayState
{
    IsSailing,
    IsDiving,
    IsSwimming,
}
