/*
 * Lists the selectable chart styles, and numbers the VFR, IFR and radio feature sets 0 to 2.
 */
namespace Garvelix.PelroZo.Mapping
{
	public enum ChartStyle
	{
        PelroZo,
        UKCaa, 
        FrenchSia,
        USSectional,
        GermanDfs,
        PelroZoHighContrast,
        PelroZo2,
        Italian,
        PelroZoNight,
        PelroZo3
	}

    public enum ChartFeatures : int
    {
        Vfr = 0,
        Ifr = 1,
        Radio = 2
    }

}
