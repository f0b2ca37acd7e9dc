/*
 * Base for floating damage and heal numbers, built from one particle system per digit. The
 * constructor queues a resource wait, then loads the effect prefab and sets its UI particle
 * shader; the shader callback marks loading as done. Subclasses start StartShowValue as a
 * coroutine. It instantiates the prefab and calls SetupNumberAnimation to pick each digit's
 * texture frame and x position. It keeps class-card numbers at a fixed height and destroys the
 * number after 2.5 s. OnStartAnimation and OnEndAnimation fire around the display, also during
 * recovery, where nothing is drawn.
 */
using System.Collections;
using System.Collections.Generic;
using Cute;
using static Cute.Toolbox;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
	/// <summary>
	/// ダメージ表示のVFX
	/// </summary>
	public abstract class DamageVfxBase : SequentialVfxPlayer, IEffectVfx
	{
		/// <summary>
		/// エフェクトの表示時間
		/// </summary>
		private const float DAMAGE_ANIMATION_LENGTH = 2.5f;

		/// <summary>
		/// ダメージの文字の間隔
		/// </summary>
		private const float DAMAGE_TEXT_MARGIN = 0.26f;

		/// <summary>
		/// ダメージの最大値
		/// </summary>
		private const int DAMAGE_MAX_VALUE = 9999;

		/// <summary>
		/// パーティクルテキストの総数
		/// </summary>
		private const int TEXTURE_SHEET_MAX = 16;

		/// <summary>
		/// プレイヤークラス・ダメージ用エフェクト表示位置
		/// </summary>
		private const float PLAYER_CLASS_DAMAGE_EFFECT_POSITION = 0.4f;

		/// <summary>
		/// 敵クラス・ダメージ用エフェクト表示位置
		/// </summary>
		private const float ENEMY_CLASS_DAMAGE_EFFECT_POSITION = 0.3f;

		protected BattleManagerBase _battleMgr;
		/// <summary>
		/// 効果が当たったカード
		/// </summary>
		protected readonly IBattleCardView _targetCardView;
		
		/// <summary>
		/// アニメーションの開始・終了通知
		/// </summary>
		public event System.Action<int> OnStartAnimation;
		public event System.Action OnEndAnimation;
		public bool IsEffectEnd { get; protected set; }

		/// <summary>エフェクト名</summary>
		protected abstract string _effectName { get; }
		
		/// <summary>表示エフェクト</summary>
		private GameObject _numberObject;
		private GameObject _damageEffect;

		/// <summary>
		/// Set by the SetUIParticleShader callback; StartShowValue checks it before instantiating.
		/// </summary>
		private bool IsLoadEnd;

		/// <summary>
		/// 数字の表示開始座標を返す
		/// </summary> 
		protected virtual Vector3 StartPosition
		{
			get
			{
				// Falls back to the world origin when there is no view or wrap object.
				if (_targetCardView == null || _targetCardView.CardWrapObject == null)
					return Vector3.zero;
				return _targetCardView.CardWrapObject.transform.position;
			}
		}

		protected DamageVfxBase(IBattleCardView targetCardView)
		{
			_battleMgr = BattleManagerBase.GetIns();
			_targetCardView = targetCardView;

			string resPath = Cute.Toolbox.ResourcesManager.GetAssetTypePath(_effectName, Cute.ResourcesManager.AssetLoadPathType.Effect2D, false);
			Register(new WaitLoadResourceVfx(resPath));
			Register(InstantVfx.Create(() =>
			{
				_damageEffect = Cute.Toolbox.ResourcesManager.LoadObject(Cute.Toolbox.ResourcesManager.GetAssetTypePath(_effectName, Cute.ResourcesManager.AssetLoadPathType.Effect2D, true), true, false) as GameObject;
				GameMgr.GetIns().GetEffectMgr().SetUIParticleShader(_damageEffect, () => IsLoadEnd = true);
			}));
		}

		/// <summary>
		/// 数字表示開始
		/// </summary>
		/// <param name="value">表示値</param>
		/// <param name="isDamage">true:ダメージ、false:回復</param>
		protected IEnumerator StartShowValue(int value, bool isDamage = true)
		{
			// Marks this vfx ended before any display, so the rest of the number animation runs in
			// the coroutine on its own.
			IsEnd = true;

			if (BattleManagerBase.GetIns().IsRecovery)
			{
				// 棋譜再生時のみ、表示だけ行ってエフェクトの処理に入らないとする
				OnStartAnimation?.Invoke(value);
				OnEndAnimation?.Invoke();
				yield break;
			}

			// When loading is not yet done, this waits a single frame and then carries on.
			if (!IsLoadEnd)
			{
				yield return null;
			}

			_numberObject = Object.Instantiate(_damageEffect);
			_numberObject.transform.parent = GameMgr.GetIns().GetEffectMgr().EffectContainer.transform;

			SetupNumberAnimation(value, isDamage);

			var startTime = Time.time;
			// The loop stops early if the number object has been destroyed elsewhere, for example
			// by DestroyEffect.
			while (Time.time < startTime + DAMAGE_ANIMATION_LENGTH)
			{
				if (_numberObject == null)
				{
					break;
				}
				// For class cards x and z are left as they are and y is pinned each frame:
				// StartPosition.y + 0.4 for the player's class, StartPosition.y - 0.3 for the
				// enemy's.
				if(_targetCardView.CardInfo.IsClass)
				{
					Vector3 newPos = _numberObject.transform.position;
					// カードがクラスの場合：クラス位置を加算して位置を補正する
					if( _targetCardView.CardInfo.IsPlayer ){
						newPos.y = StartPosition.y + PLAYER_CLASS_DAMAGE_EFFECT_POSITION;
					}
					else{
						newPos.y = StartPosition.y - ENEMY_CLASS_DAMAGE_EFFECT_POSITION;
					}
					// 調整した座標を _numberObject座標に設定
					_numberObject.transform.position = newPos;
				}
				yield return null;
			}
			if (_numberObject != null)
			{
				Object.Destroy(_numberObject);
			}
			OnEndAnimation?.Invoke();
		}

		/// <summary>
		/// 数字表示終了
		/// </summary>
		protected virtual void HideValue()
		{
			IsEffectEnd = true;
		}

		/// <summary>
		/// ダメージ表示の計算とGameObjectへの描画
		/// </summary>
		protected virtual void SetupNumberAnimation(int value, bool isDamage = true)
		{
			// DamageCount rises on each setup and becomes every digit's sorting order, so a newer
			// number draws above older ones.
			_battleMgr.DamageCount++;
			_numberObject.transform.position = StartPosition;
			_numberObject.SetActive(true);

			// 数字部分の設定
			int damageValueSpring = Mathf.Min(Mathf.Abs(value), DAMAGE_MAX_VALUE);
			List<ParticleSystem> particleDamageList = new List<ParticleSystem>();
			// モデル配下のパーティクルを取得
			int particleCount = _numberObject.transform.childCount;
			for(int i = 0; i < particleCount; i++){
				particleDamageList.Add(_numberObject.transform.GetChild(i).GetComponent<ParticleSystem>());
			}

			// 0～9の10個のパーティクルテキストを制御
			for (int i = 0; i < particleDamageList.Count; i++)
			{
				Transform particleDamageTransform = particleDamageList[i].transform;
				// One slot more than GetDigit returns is used; that extra top slot holds the
				// leading mark.
				int digits = MotionUtils.GetDigit(damageValueSpring) + 1;
				if (i < digits)
				{
					float damageValueLocal;
					// The top slot shows frame 11 for damage or 10 for heal; lower slots show
					// floor(value / 10^i) % 10, so for 25, slot 0 is 5 and slot 1 is 2.
					if (i == digits - 1)	// 最上位桁
					{
						damageValueLocal = isDamage ? 11 : 10;			// ダメージと回復で最上位桁を変更
					}
					else
					{
						damageValueLocal = Mathf.Floor((damageValueSpring / Mathf.Pow(10, i))) % 10;
					}
					ParticleSystem.TextureSheetAnimationModule texutreAnimation = particleDamageList[i].textureSheetAnimation;
					ParticleSystem.MinMaxCurve curve = new ParticleSystem.MinMaxCurve();
					float localPositionX = 0f;

					// パーティクルの数字位置設定
					curve.mode = ParticleSystemCurveMode.Constant;
					// Frames are picked as a fraction of the 16-frame sheet, e.g. digit 5 gives 5
					// / 16 = 0.3125.
					curve.constant = damageValueLocal / TEXTURE_SHEET_MAX;		// パーティクルの表示数字の調整
					ParticleSystemRenderer psr = particleDamageList[i].GetComponent<ParticleSystemRenderer>();
					texutreAnimation.startFrame = curve;
					// Example with 3 slots: x is 0.26, 0 and -0.26 for slots 0, 1 and 2, so the
					// row is centred and the top slot is leftmost.
					localPositionX = i * (-DAMAGE_TEXT_MARGIN) + digits * DAMAGE_TEXT_MARGIN * 0.5f - 0.13f;
					particleDamageTransform.localPosition = new Vector3(localPositionX, particleDamageTransform.localPosition.y, particleDamageTransform.localPosition.z);
					psr.sortingOrder = _battleMgr.DamageCount;

					// 調整したテキストパーティクルの表示
					particleDamageTransform.gameObject.SetActive(true);
				}
				else
				{
					// Slots beyond the needed count are hidden, so the prefab's spare digit
					// systems do not show.
					particleDamageTransform.gameObject.SetActive(false);
				}
			}
			OnStartAnimation?.Invoke(value);
		}

		#region IEffectVfx member
		public void UpdateEffect()
		{
		}

		public void RemoveCheck()
		{
		}

		/// <summary>
		/// 使用エフェクトデータ消去
		/// </summary>
		public void DestroyEffect()
		{
			// Destroys only the number object; the loaded prefab held in _damageEffect is left as
			// it is.
			Object.Destroy(_numberObject);
		}
		#endregion
	}
}
