/*
 * Maps each RotableImageSelection value to the image name used for it, returning an empty string
 * for any value without a match.
 */
using System;

public class RotableImageSelectionHelper
{
    public static String getImageName(RotableImageSelection ris)
    {
        if (RotableImageSelection.SmallCorailBack == ris)
            return "smallCorailBack";

        if (RotableImageSelection.BigCorailBack == ris)
            return "bigCorailBack";

        if (RotableImageSelection.bigDarkRock == ris)
            return "bigDarkRock";

        if (RotableImageSelection.smallDarkRock == ris)
            return "smallDarkRock";

        if (RotableImageSelection.smallLightRock == ris)
            return "smallLightRock";

        // Only the two Rino values map to names that differ from their enum names beyond letter
        // case.
        if (RotableImageSelection.RinoDarkRock == ris)
            return "RinoFonce";

        if (RotableImageSelection.RinoLightRock == ris)
            return "RinoPale";

        if (RotableImageSelection.AlgueGeante == ris)
            return "AlgueGeante";

        if (RotableImageSelection.SmallGreenRock == ris)
            return "smallGreenRock";

        if (RotableImageSelection.BigGreenRock == ris)
            return "bigGreenRock";

        if (RotableImageSelection.TrouNoir == ris)
            return "TrouNoir";

        if (RotableImageSelection.RocheRouge == ris)
            return "RocheRouge";

        // Checks run in order and each returns at its first match, so only unlisted values reach
        // this line.
        return "";
    }
}
