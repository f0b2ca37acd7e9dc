// Stand-in for the game's battle engine (not the real engine): a class character drawn by a Spine
// figure; it places the figure and its mask with plain values and changes its face.
using UnityEngine;

namespace Wizard.Battle.Player.ClassCharacter
{
	public class ClassCharacterBase : IClassCharacter
	{
		public SpineObject Spine { get; } = new SpineObject();

		public bool IsPlayer { get; private set; }

		public ClassCharacterBase(bool isPlayer)
		{
			IsPlayer = isPlayer;
		}

		/// <summary>Loads the skin's figure under the card's wrap object.</summary>
		public void Load(string skinId, Transform wrapObject, bool isBack = false)
		{
			Spine.LoadAndSet(skinId, this, wrapObject, isBack);
		}

		public void ChangeFace(ClassCharaPrm.FaceType face)
		{
			Spine.WaitChangeFace(face.ToString());
		}

		public virtual Vector3 ConvertSpineScale(Vector3 scale) { return scale; }
		public virtual Vector3 GetMaskImagePosition() { return Vector3.zero; }
		public virtual Quaternion GetMaskImageRotation() { return Quaternion.identity; }
		public virtual int GetMaskSortingOrder(bool isBack) { return isBack ? 1 : 11; }
		public virtual Vector3 GetSpinePosition() { return Vector3.zero; }
		public virtual int GetSpineSortingOrder(bool isBack) { return isBack ? 0 : 10; }
		public virtual int GetStencil() { return IsPlayer ? 1 : 2; }
		public virtual bool IsNoEvolveShift() { return false; }
		public virtual bool IsOpponentReverse() { return !IsPlayer; }
	}
}
