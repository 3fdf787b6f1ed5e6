/// <summary>
/// Names for rotable images, numbered 1 to 18 explicitly, so stored values keep their meaning if
/// members are reordered.
/// </summary>
public enum RotableImageSelection
{
    SmallCorailBack = 1,
    BigCorailBack = 2,
    bigDarkRock = 3,
    smallDarkRock = 4,
    smallLightRock = 5,
    RinoDarkRock = 6,
    RinoLightRock = 7,
    AlgueGeante = 8,
    SmallGreenRock = 9,
    BigGreenRock = 10,
    TrouNoir = 11,
    RocheRouge = 12,
    Corail3D = 13,
    CorailBoule = 14,
    AlgueVerte = 15,
    CorailBack = 16,
    PiquantRouge = 17,
    Visage0 = 18
}
