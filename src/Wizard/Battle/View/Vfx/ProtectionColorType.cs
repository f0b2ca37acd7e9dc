/*
 * Four protection kinds for CreateProtectionStart, implicitly numbered 0 to 3.
 */
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
    public enum ProtectionColorType
    {
        DamageCut,
		Indestructible,
        MultiInvalid,
        DamageReflection,
    }
}
