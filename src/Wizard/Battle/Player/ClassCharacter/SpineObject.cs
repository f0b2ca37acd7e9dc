/*
 * Builds a Spine character under a wrapper transform and drives it between its resting pose and an
 * enlarged out-of-frame pose. LoadAndSet, or LoadAndSetTest, which loads from Resources, must run
 * first. They create two mask sprites that share one stencil material, instantiate the skeleton
 * prefab, and cache the skeleton, animator, animation transform and character that the later
 * methods read. OutFrame changes layers and sorting orders and starts 0.3 s iTween moves toward
 * the enlarged pose. WaitReturnFrame tweens back, waits, and then calls SetDefaultLayer, which
 * restores layers and sorting orders from the character and hides the mask-out sprite. Clear
 * destroys the instantiated Spine object and drops the cached references.
 */
using Spine.Unity;
using System.Linq;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace Wizard.Battle.Player.ClassCharacter
{
    /// <summary>
    /// spine objectを扱うObject
    /// </summary>
    public class SpineObject
    {
        #region Readonly
        /// <summary>
        /// Child looked up on each instantiated prefab. Its local scale feeds _spineEvolveScale and
        /// its local position offsets the out-of-frame tween target.
        /// </summary>
        protected readonly string ANIMATION_TRANSFORM_NAME = "AnimationTransform";
        /// <summary>
        /// Scale that WaitReturnFrame tweens back to. With the correction factor it is (6.42, 6.42,
        /// 20.544).
        /// </summary>
        protected readonly Vector3 SPINE_DEFAULT_SCALE = new Vector3(6.4f, 6.4f, 20.48f) * SPINE_CORRECTION_SCALE;
        /// <summary>
        /// Default local rotation of the Spine root. The reverse variant below adds 180 degrees
        /// about z and is picked by GetDefaultRotate when IsOpponentReverse is set.
        /// </summary>
        public static readonly Vector3 BILLBOARD_ROTATE = new Vector3(-12f, 0, 0);
        public static readonly Vector3 BILLBOARD_ROTATE_REVERSE_VERTICAL = new Vector3(-12f, 0, 180);
        /// <summary>
        /// Applied to the SkeletonMecanim transform, not the root, and only for a reversed
        /// opponent.
        /// </summary>
        public static readonly Vector3 OPPONENT_MECANIM_POSITION = new Vector3(0, -0.2f, 0);
        /// <summary>
        /// Target rotation in OutFrame for ordinary characters. PlayerHighRankSpineClassCharacter
        /// uses BILLBOARD_ROTATE_EVOLVE instead, which has the same -29 degree tilt.
        /// </summary>
        protected readonly Vector3 SPINE_EVOLVE_ROTATION = new Vector3(-29, 0f, 0f);
        /// <summary>
        /// Added to _animationTransform's local position to form the out-of-frame move target.
        /// </summary>
        protected readonly Vector3 OUT_OF_FRAME_POSITION = new Vector3(3f, 2f, -6f);
        protected readonly Vector3 BILLBOARD_ROTATE_EVOLVE = new Vector3(-29f, 0f, 0f);

        /// <summary>
        /// Fixed target scale for PlayerHighRankSpineClassCharacter in OutFrame. After correction
        /// it is (5.818125, 6.5203125, 20.544).
        /// </summary>
        protected readonly Vector3 SPINE_EVOLVE_SCALE = new Vector3(5.8f, 6.5f, 20.48f) * SPINE_CORRECTION_SCALE;
        /// <summary>
        /// 自分で調べたスパインのオルソサイズの比率
        /// </summary>
        public const float SPINE_ORTHO_SCALE_Y = 1.1207f;
        /// <summary>
        /// 補正スケール
        /// </summary>
        public const float SPINE_CORRECTION_SCALE = 1.003125f;
        #endregion
        /// <summary>
        /// Stays null if the prefab, or a high-rank prefab's front/back child, is missing. Later
        /// methods check it before touching the Spine object.
        /// </summary>
        public GameObject _spineObject;
        public SkeletonMecanim _skeletonMecanim { get; private set; }
        public Animator _animator { get; private set; }
        protected Transform _animationTransform;
        public SpriteRenderer _maskSprite { get; protected set; }
        /// <summary>
        /// Hidden after loading and shown only from OutFrame until SetDefaultLayer. It shares
        /// _maskMaterial, and so the stencil value, with _maskSprite.
        /// </summary>
        protected SpriteRenderer _maskOutSprite = null;
        protected Material _spineMaterial;
        protected Material _maskMaterial;
        /// <summary>
        /// 背後に表示されているかどうか
        /// </summary>
        public bool IsBack { get; private set; }
        /// <summary>
        /// Computed once at load from the animation transform's scale. It is the OutFrame target
        /// scale for non-high-rank characters.
        /// </summary>
        protected Vector3 _spineEvolveScale;
        /// <summary>
        /// SetDefaultLayer reads sorting orders from this again, so it must stay set after loading.
        /// </summary>
        protected ClassCharacterBase _character;
        /// <summary>
        /// NoEvolveShiftかどうか
        /// </summary>
        public bool IsNoEvolveShift { get; private set; }
        /// <summary>
        /// Opponentが反転表示されているかどうか
        /// </summary>
        public bool IsOpponentReverse { get; private set; }

        /// <summary>
        /// マスク画像の名前を返す
        /// </summary>
        private string MaskTextureName(string skinId)
        {
            // High-rank characters get a per-skin mask, e.g. skinId "100" gives
            // "tx_Encampment_100_mask". All others share one mask texture.
            if (_character is HighRankSpineClassCharacter)
            {
                return "tx_Encampment_" + skinId + "_mask";
            }
            else
            {
                return "tx_encampment_mask";
            }
        }

        /// <summary>
        /// Gives the renderer a private copy of its main material with the given _Stencil. It then
        /// walks sharedMaterials and swaps any non-null material whose _Stencil differs for a copy
        /// carrying the stencil, so every slot ends up matching.
        /// </summary>
        private void SetMaterialInfo(MeshRenderer meshRenderer, int stencil)
        {
            // Instantiating first keeps the loaded asset unchanged. The loop below then finds this
            // copy already matching and leaves it as it is.
            this._spineMaterial = GameObject.Instantiate(meshRenderer.material);
            this._spineMaterial.SetInt("_Stencil", stencil);
            meshRenderer.material = this._spineMaterial;

			// The sharedMaterials getter returns an array, so the edits take effect only through
			// the assignment after the loop.
			Material[] materials = meshRenderer.sharedMaterials;
			for (int i = 0; i < materials.Length; i++)
			{
				Material material = materials[i];
				if (material)
				{
					if (material.GetInt("_Stencil") != stencil)
					{
						materials[i] = GameObject.Instantiate(material);
						materials[i].SetInt("_Stencil", stencil);
					}
				}
			}
			meshRenderer.sharedMaterials = materials;
        }

        public void LoadAndSetTest(string skinId, ClassCharacterBase character, Transform wrapObject, bool isBack = false)
        {
            this._spineObject = null;
            this._character = character;
            this.IsBack = isBack;
            this.IsNoEvolveShift = this._character.IsNoEvolveShift();
            // Path example: skinId "100" loads "Ui/ClassChar/Prefab/class_100". Mask sprites are
            // created only when this prefab exists.
            GameObject load = Resources.Load<GameObject>("Ui/ClassChar/Prefab/class_" + skinId);
            if (load != null)
            {
                this._maskSprite = new GameObject().AddComponent<SpriteRenderer>();
                this._maskSprite.sprite = Resources.Load<Sprite>("Ui/ClassChar/Textures/" + this.MaskTextureName(skinId));
                this._maskMaterial = GameObject.Instantiate(Resources.Load<Material>("Ui/ClassChar/Materials/mt_encampment_mask"));
                this._maskMaterial.SetInt("_Stencil", character.GetStencil());
                this._maskSprite.material = this._maskMaterial;
                this._maskSprite.transform.parent = wrapObject;
                this._maskSprite.transform.localPosition = character.GetMaskImagePosition();
                // 46/100 gives a uniform scale of 0.46.
                this._maskSprite.transform.localScale = Vector3.one * 46.0f / 100.0f;
                // Layer 15 matches the layer the Spine object is put on. The mask-out sprite
                // starts on layer 10.
                this._maskSprite.gameObject.layer = 15;
                this._maskSprite.sortingOrder = character.GetMaskSortingOrder(this.IsBack);
                this._maskSprite.name = "SpineMask";
                this._maskSprite.transform.localRotation = character.GetMaskImageRotation();

                this._maskOutSprite = new GameObject().AddComponent<SpriteRenderer>();
                this._maskOutSprite.sprite = Resources.Load<Sprite>("Ui/ClassChar/Textures/tx_encampment_mask_out");
                this._maskOutSprite.material = this._maskMaterial;
                this._maskOutSprite.transform.parent = wrapObject;
                this._maskOutSprite.transform.localPosition = character.GetMaskImagePosition();
                this._maskOutSprite.transform.localScale = new Vector3(30.0f, 30.0f, 1);
                this._maskOutSprite.gameObject.layer = 10;
                this._maskOutSprite.sortingOrder = character.GetMaskSortingOrder(this.IsBack);
                this._maskOutSprite.name = "SpineMaskOut";
                // Shown again only by OutFrame.
                this._maskOutSprite.gameObject.SetActive(false);
                Transform child;
                MeshRenderer component;

                // A high-rank prefab is a container with "back" and "front" children, and only the
                // one matching IsBack is instantiated. If it is absent the method returns with
                // _spineObject null, but the mask sprites already exist.
                if (character is HighRankSpineClassCharacter)
                {
                    GameObject obj = null;
                    foreach (Transform tra in load.transform)
                    {
                        if (tra.gameObject.name == (this.IsBack ? "back" : "front"))
                        {
                            obj = tra.gameObject;
                            break;
                        }
                    }
                    if (obj != null)
                    {
                        load = obj;
                    }
                    else
                    {
                        return;
                    }
                }
                // The parent is set before the local position, scale and rotation, so those values
                // are relative to wrapObject. ConvertSpineScale receives the prefab's own scale.
                this._spineObject = GameObject.Instantiate(load);
                this._animationTransform = this._spineObject.transform.Find(ANIMATION_TRANSFORM_NAME);
                this._spineObject.SetLayerAll(15);
                child = this._spineObject.transform;
                child.parent = wrapObject;
                child.localPosition = character.GetSpinePosition();
                child.localScale = character.ConvertSpineScale(child.localScale);
                child.localEulerAngles = GetDefaultRotate();
                this._skeletonMecanim = child.GetComponentInChildren<SkeletonMecanim>();
                if (IsOpponentReverse)
                {
                    this._skeletonMecanim.transform.localPosition = OPPONENT_MECANIM_POSITION;
                }
                component = this._skeletonMecanim.GetComponent<MeshRenderer>();
                component.sortingOrder = character.GetSpineSortingOrder(this.IsBack);
                this._animator = child.GetComponentInChildren<Animator>();
                this._animator.speed = 1f;
                // Uses the same stencil value as _maskMaterial, so the skeleton's materials and
                // both mask sprites share one _Stencil.
                this.SetMaterialInfo(component, character.GetStencil());
                // Example: with an animation transform scale of (1, 1, 1) this is (6.42×1.3,
                // 6.42×1.1207×1.3, 20.544×1.3) ≈ (8.346, 9.353, 26.707). Abs keeps a mirrored
                // (negative) scale from flipping the result.
                this._spineEvolveScale = new Vector3(this.SPINE_DEFAULT_SCALE.x * Mathf.Abs(this._animationTransform.localScale.x), this.SPINE_DEFAULT_SCALE.y * Mathf.Abs(this._animationTransform.localScale.y) * SPINE_ORTHO_SCALE_Y, this.SPINE_DEFAULT_SCALE.z * Mathf.Abs(this._animationTransform.localScale.z)) * 1.3f;;
            }
        }

        public void LoadAndSet(string skinId, ClassCharacterBase character, Transform wrapObject, bool isBack = false)
        {
            this.IsBack = isBack;
            this._character = character;
            this.IsNoEvolveShift = this._character.IsNoEvolveShift();
            // Must be set before GetDefaultRotate and the mecanim offset check further down this
            // method.
            this.IsOpponentReverse = this._character.IsOpponentReverse();    // ← Opponentが反転して表示される仕様になったので
            this._maskSprite = new GameObject().AddComponent<SpriteRenderer>();
            // Unlike the Resources path, the mask sprites are created before the Spine prefab
            // load, so they exist even if that load fails.
            this._maskSprite.sprite = Cute.Toolbox.ResourcesManager.LoadObject<Sprite>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(this.MaskTextureName(skinId), Cute.ResourcesManager.AssetLoadPathType.ClassCharaTexture));
            this._maskMaterial = GameObject.Instantiate(Cute.Toolbox.ResourcesManager.LoadObject<Material>(Cute.Toolbox.ResourcesManager.GetAssetTypePath("mt_encampment_mask", Cute.ResourcesManager.AssetLoadPathType.ClassCharaMaterial)));
            this._maskMaterial.SetInt("_Stencil", character.GetStencil());

            this._maskSprite.material = this._maskMaterial;
            this._maskSprite.transform.parent = wrapObject;
            this._maskSprite.transform.localPosition = character.GetMaskImagePosition();
            this._maskSprite.transform.localScale = Vector3.one * 46.0f / 100.0f;
            this._maskSprite.gameObject.layer = 15;
            this._maskSprite.sortingOrder = character.GetMaskSortingOrder(this.IsBack);
            this._maskSprite.name = "SpineMask";
            this._maskSprite.transform.localRotation = character.GetMaskImageRotation();

            this._maskOutSprite = new GameObject().AddComponent<SpriteRenderer>();
            this._maskOutSprite.sprite = Cute.Toolbox.ResourcesManager.LoadObject<Sprite>(Cute.Toolbox.ResourcesManager.GetAssetTypePath("tx_encampment_mask_out", Cute.ResourcesManager.AssetLoadPathType.ClassCharaTexture));
            this._maskOutSprite.material = this._maskMaterial;
            this._maskOutSprite.transform.parent = wrapObject;
            this._maskOutSprite.transform.localPosition = character.GetMaskImagePosition();
            this._maskOutSprite.transform.localScale = new Vector3(30.0f, 30.0f, 1);
            this._maskOutSprite.gameObject.layer = 10;
            this._maskOutSprite.sortingOrder = character.GetMaskSortingOrder(this.IsBack);
            this._maskOutSprite.name = "SpineMaskOut";
            this._maskOutSprite.gameObject.SetActive(false);

            // Reset before loading so that a failed load or a missing front/back child leaves it
            // null.
            this._spineObject = null;
            GameObject load = Cute.Toolbox.ResourcesManager.LoadObject<GameObject>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(skinId, Cute.ResourcesManager.AssetLoadPathType.ClassCharaSpine));
            if (load != null)
            {
                var flag = true;
                // Same front/back selection as in LoadAndSetTest: on a miss the method returns
                // with the masks created and no Spine object.
                if (character is HighRankSpineClassCharacter && flag)
                {
                    GameObject obj = null;
                    foreach (Transform tra in load.transform)
                    {
                        if (tra.gameObject.name == (this.IsBack ? "back" : "front"))
                        {
                            obj = tra.gameObject;
                            break;
                        }
                    }
                    if (obj != null)
                    {
                        load = obj;
                    }
                    else
                    {
                        return;
                    }
                }
                this._spineObject = GameObject.Instantiate(load);
                this._animationTransform = this._spineObject.transform.Find(ANIMATION_TRANSFORM_NAME);
                this._spineObject.SetLayerAll(15);
                Transform child = this._spineObject.transform;
                child.parent = wrapObject;
                child.localPosition = character.GetSpinePosition();
                child.localScale = character.ConvertSpineScale(child.localScale);
                child.localEulerAngles = this.GetDefaultRotate();
                this._skeletonMecanim = child.GetComponentInChildren<SkeletonMecanim>();
                if (IsOpponentReverse)
                {
                    this._skeletonMecanim.transform.localPosition = OPPONENT_MECANIM_POSITION;
                }
                MeshRenderer component = this._skeletonMecanim.GetComponent<MeshRenderer>();
                component.sortingOrder = character.GetSpineSortingOrder(this.IsBack);
                this._animator = child.GetComponentInChildren<Animator>();
                this._animator.speed = 1f;
                this.SetMaterialInfo(component, character.GetStencil());
                // Same formula as in LoadAndSetTest, e.g. ≈ (8.346, 9.353, 26.707) for a unit
                // animation transform scale.
                this._spineEvolveScale = new Vector3(this.SPINE_DEFAULT_SCALE.x * Mathf.Abs(this._animationTransform.localScale.x), this.SPINE_DEFAULT_SCALE.y * Mathf.Abs(this._animationTransform.localScale.y) * SPINE_ORTHO_SCALE_Y, this.SPINE_DEFAULT_SCALE.z * Mathf.Abs(this._animationTransform.localScale.z)) * 1.3f;;
            }
        }

        /// <summary>
        /// Spineの初期回転ベクトルを取得する
        /// </summary>
        private Vector3 GetDefaultRotate()
        {
            // Also the rotation WaitReturnFrame tweens back to, so a reversed opponent returns to
            // its flipped pose.
            if (!this.IsOpponentReverse)
            {
                return BILLBOARD_ROTATE;
            }
            else
            {
                return BILLBOARD_ROTATE_REVERSE_VERTICAL;
            }
        }

        /// <summary>
        /// クリア
        /// オブジェクトの削除など
        /// </summary>
        public void Clear()
        {
            // Only the Spine instance is destroyed. The mask sprite objects stay under wrapObject,
            // and _maskSprite and _maskOutSprite keep their references.
            if (this._spineObject != null)
            {
                GameObject.Destroy(this._spineObject);
            }
            this._spineObject = null;
            this._skeletonMecanim = null;
            this._animator = null;
            this._spineMaterial = null;
            this._maskMaterial = null;
        }

        /// <summary>
        /// 次の表情を待つ
        /// </summary>
        public void WaitChangeFace(string faceStr)
        {
            if (this._skeletonMecanim != null)
            {
                // The skin switches only if the skeleton data has a skin with exactly this name.
                // Otherwise the current skin stays, and nothing happens before loading.
                var bool_skin_01 = this._skeletonMecanim.skeleton.Data.Skins.Any((Spine.Skin a) => a.Name == faceStr);
                if (bool_skin_01)
                {
                    this._skeletonMecanim.skeleton.SetSkin(faceStr);
                }
            }
        }

        /// <summary>
        /// 枠外に表示する
        /// </summary>
        public void OutFrame(bool isHighRank)
        {
            // Before loading there is no mask-out sprite, so the call does nothing.
            if (this._maskOutSprite == null)
            {
                return;
            }
            this._maskOutSprite.gameObject.SetActive(true);
            if (this._spineObject != null)
            {
                // High rank: the mask-out sprite, the Spine root and the skeleton move to layer
                // 13. Only PlayerHighRankSpineClassCharacter also tweens rotation and scale, and
                // there is no position move.
                if (isHighRank)
                {
                    this._maskOutSprite.gameObject.layer = 13;
                    // GameObject.layer is per object, so the skeleton's GameObject is set
                    // separately from the root.
                    this._spineObject.layer = 13;
                    this._skeletonMecanim.gameObject.layer = 13;
                    if (this._character is PlayerHighRankSpineClassCharacter)
                    {
                        iTween.RotateTo(this._spineObject, iTween.Hash(new object[]
                        {
                            "rotation",
                            this.BILLBOARD_ROTATE_EVOLVE,
                            "time",
                            0.3f,
                            "islocal",
                            true,
                            "easetype",
                            iTween.EaseType.easeOutExpo
                        }));
                        iTween.ScaleTo(this._spineObject, iTween.Hash(new object[]
                        {
                            "scale",
                            this.SPINE_EVOLVE_SCALE,
                            "time",
                            0.3f,
                            "easetype",
                            iTween.EaseType.easeOutExpo
                        }));
                    }
                }
                else
                {
                    // Non-high-rank: the objects go to layer 10 and sorting order 1000 so the
                    // skeleton and mask-out sprite sort above the normal orders. SetDefaultLayer
                    // restores them.
                    if (this._skeletonMecanim != null)
                    {
                        this._spineObject.layer = 10;
                        this._skeletonMecanim.gameObject.layer = 10;
                        this._skeletonMecanim.gameObject.GetComponent<MeshRenderer>().sortingOrder = 1000;
                        this._maskOutSprite.sortingOrder = 1000;
                    }
                    // NoEvolveShift characters switch to layer 13 and skip all tweens, keeping the
                    // sorting order of 1000.
                    if (this.IsNoEvolveShift)
                    {
                        this._maskOutSprite.gameObject.layer = 13;
                        this._spineObject.layer = 13;
                        this._skeletonMecanim.gameObject.layer = 13;
                        return;
                    }
                    // Three 0.3 s tweens run together. Example: an animation transform at (0, 0.5,
                    // 0) gives a move target of (3, 2.5, -6).
                    iTween.MoveTo(this._spineObject, iTween.Hash(new object[]
                    {
                        "position",
                        this.OUT_OF_FRAME_POSITION + this._animationTransform.localPosition,
                        "time",
                        0.3f,
                        "islocal",
                        true,
                        "easetype",
                        iTween.EaseType.easeOutExpo
                    }));
                    iTween.ScaleTo(this._spineObject, iTween.Hash(new object[]
                    {
                        "scale",
                        this._spineEvolveScale,
                        "time",
                        0.3f,
                        "easetype",
                        iTween.EaseType.easeOutExpo
                    }));
                    iTween.RotateTo(this._spineObject, iTween.Hash(new object[]
                    {
                        "rotation",
                        this.SPINE_EVOLVE_ROTATION,
                        "time",
                        0.3f,
                        "islocal",
                        true,
                        "easetype",
                        iTween.EaseType.easeOutExpo
                    }));
                }
            }
        }

        /// <summary>
        /// Spineを複製用にアニメーション停止させる
        /// </summary>
        /// <param name="isAnimation">アニメーションさせるか</param>
        /// <param name="enable">アニメーションを再開させるか</param>
        public void SetAnimationEnable(bool isAnimation, bool enable)
        {
            // Does nothing before loading or after Clear.
            if (this._animator == null)
            {
                return;
            }
            // Cycling the GameObject off and on reinitialises the Animator before it is left
            // running or stopped.
            this._animator.gameObject.SetActive(false);
            this._animator.gameObject.SetActive(true);

            if (isAnimation)
            {
                this._animator.enabled = true;
            }
            else
            {
                // When frozen, the face is reset to skin_01 if the skeleton defines that skin.
                this._animator.enabled = false;
                string faceStr = ClassCharaPrm.FaceType.skin_01.ToString();
                var bool_skin_01 = this._skeletonMecanim.skeleton.Data.Skins.Any((Spine.Skin a) => a.Name == faceStr);
                if (bool_skin_01)
                {
                    this._skeletonMecanim.skeleton.SetSkin(faceStr);
                }
            }
            // Runs in both branches and advances the skeleton's time by this frame's deltaTime.
            this._skeletonMecanim.skeleton.Update(Time.deltaTime);
        }

        /// <summary>
        /// 元の位置に戻るまで待つ
        /// </summary>
        public IEnumerator WaitReturnFrame(Vector3 position, bool isHighRank)
        {
            // position is the caller's local target. High-rank characters skip the move and use
            // 0.1 s for scale and rotation. NoEvolveShift characters skip every tween.
            if (this._spineObject != null)
            {
                if (!this.IsNoEvolveShift)
                {
                    if (!isHighRank)
                    {
                        iTween.MoveTo(this._spineObject, iTween.Hash(new object[]
                        {
                            "position",
                            position,
                            "time",
                            0.3f,
                            "islocal",
                            true,
                            "easetype",
                            iTween.EaseType.easeInExpo
                        }));
                    }
                    // Returns to SPINE_DEFAULT_SCALE, not to the value ConvertSpineScale set at
                    // load.
                    iTween.ScaleTo(this._spineObject, iTween.Hash(new object[]
                    {
                        "scale",
                        this.SPINE_DEFAULT_SCALE,
                        "time",
                        (!isHighRank) ? 0.3f : 0.1f,
                        "easetype",
                        iTween.EaseType.easeInExpo
                    }));
                    iTween.RotateTo(this._spineObject, iTween.Hash(new object[]
                    {
                        "rotation",
                        this.GetDefaultRotate(),
                        "time",
                        (!isHighRank) ? 0.3f : 0.1f,
                        "islocal",
                        true,
                        "easetype",
                        iTween.EaseType.easeInExpo
                    }));
                }
            }
            // Waits 0.33 s after the 0.3 s tweens, or 0.3 s after the 0.1 s high-rank ones. It
            // waits even when there is no Spine object.
            yield return new WaitForSeconds((!isHighRank) ? 0.33f : 0.3f);
            if (!this.IsNoEvolveShift)
            {
                // NoEvolveShift characters keep the layers and sorting OutFrame set until
                // SetDefaultLayer is called directly.
                this.SetDefaultLayer(isHighRank);
            }
        }

        /// <summary>
        /// Spine消費枚数告知後のデフォルトの状態に戻す
        /// </summary>
        public void SetDefaultLayer(bool isHighRank)
        {
            if (this._spineObject != null)
            {
                // Only the high-rank and NoEvolveShift paths of OutFrame moved the mask-out sprite
                // to layer 13. The other path left it on 10.
                if (isHighRank || this.IsNoEvolveShift)
                {
                    this._maskOutSprite.gameObject.layer = 10;
                }
                this._spineObject.layer = 15;
                this._skeletonMecanim.gameObject.layer = 15;
            }
            if (this._skeletonMecanim != null)
            {
                // Sorting orders come from the character again, undoing the 1000 set in OutFrame.
                this._skeletonMecanim.gameObject.GetComponent<MeshRenderer>().sortingOrder = this._character.GetSpineSortingOrder(this.IsBack);
                this._maskOutSprite.sortingOrder = this._character.GetMaskSortingOrder(this.IsBack);
                this._maskSprite.sortingOrder = this._character.GetMaskSortingOrder(this.IsBack);
            }
            if (this._maskOutSprite != null)
            {
                this._maskOutSprite.gameObject.SetActive(false);
            }
        }
    }
}
