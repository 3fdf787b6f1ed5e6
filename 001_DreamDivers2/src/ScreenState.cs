/// <summary>
/// Four screen states; with no explicit values, TransitionOn is 0 and Hidden is 3.
/// </summary>
public enum ScreenState
{
    TransitionOn,
    Active,
    TransitionOff,
    Hidden
}
