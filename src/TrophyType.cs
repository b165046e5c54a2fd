/// <summary>
/// Trophies in the order the score reaches them; the shark trophy after GoldTrophy is 9.
/// </summary>
public enum TrophyType
{
	BronzeBowl = 0,
	SilverBowl,
	GoldBowl,
	BronzeCup,
	SilverCup,
	GoldCup,
	BronzeTrophy,
	SilverTrophy,
	GoldTrophy
}
