/// <summary>
/// The rocks are kept as a level mask with one texel for each CLIP_SIZE square of the world.
/// </summary>
public static class RocksAbstractionManager
{
    public const int CLIP_SIZE = 8;
}
