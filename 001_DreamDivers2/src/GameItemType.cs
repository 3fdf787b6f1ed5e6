/// <summary>
/// Kinds of game item, numbered 1 to 14; GameItem_Corail reports Corail.
/// </summary>
public enum GameItemType
{
    Mine = 1,
    Medusa = 2,
    Bubble = 3,
    SmallBubble = 4,
    Treasure = 5,
    Line = 6,
    Corail = 7,
    RotableImage = 8,
    Shark = 9,
    Algue = 10,
    Furry = 11,
    Octopus = 12,
    Squid = 13,
    Starfish = 14
}
