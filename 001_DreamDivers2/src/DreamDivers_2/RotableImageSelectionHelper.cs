/*
 * Maps each RotableImageSelection value to its image name string, checking the 16 handled values
 * one by one. Any other value returns an empty string. Several returned names differ in case or
 * wording from the enum member (RinoDarkRock gives "RinoFonce"), so they must be matched exactly
 * as written here.
 */
namespace DreamDivers_2
{
	public class RotableImageSelectionHelper
	{
		public static string getImageName(RotableImageSelection ris)
		{
			if (ris == RotableImageSelection.SmallCorailBack)
				return "smallCorailBack";
			if (ris == RotableImageSelection.BigCorailBack)
				return "bigCorailBack";
			if (ris == RotableImageSelection.bigDarkRock)
				return "bigDarkRock";
			if (ris == RotableImageSelection.smallDarkRock)
				return "smallDarkRock";
			if (ris == RotableImageSelection.smallLightRock)
				return "smallLightRock";
			if (ris == RotableImageSelection.RinoDarkRock)
				return "RinoFonce";
			if (ris == RotableImageSelection.RinoLightRock)
				return "RinoPale";
			if (ris == RotableImageSelection.AlgueGeante)
				return "AlgueGeante";
			if (ris == RotableImageSelection.SmallGreenRock)
				return "smallGreenRock";
			if (ris == RotableImageSelection.BigGreenRock)
				return "bigGreenRock";
			if (ris == RotableImageSelection.TrouNoir)
				return "TrouNoir";
			if (ris == RotableImageSelection.RocheRouge)
				return "RocheRouge";
			if (ris == RotableImageSelection.CorailBoule)
				return "Corail_Boule";
			if (ris == RotableImageSelection.AlgueVerte)
				return "algueVerte";
			if (ris == RotableImageSelection.CorailBack)
				return "CorailBack";
			if (ris == RotableImageSelection.PiquantRouge)
				return "piquantRouge";
			return "";
		}
	}
}
