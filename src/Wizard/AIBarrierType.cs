namespace Wizard
{
	/// <summary>A barrier halves (cuts) damage by its value or clips damage to its value.</summary>
	public enum AIBarrierType
	{
		None,
		DamageCut,
		DamageClipping,
	}
}
