// Stand-in for the game's battle UI (not the real UI): one row of the battle log, showing a card.
using UnityEngine;
using LogType = Wizard.Battle.UI.LogType;

public class BattleLogItem : MonoBehaviour
{
	public enum CardTextureOption
	{
		Null,
		ForceNormal,
		ForceEvolution,
	}

	private BattleCardBase _card;
	private bool _isCopiedBuff;
	private bool _isPlayer;
	private CardTextureOption _textureOption;
	private SkillBase _logSkill;

	public string DivergenceId { get; private set; } = string.Empty;
	public LogType LogType { get; private set; }
	public bool IsPlayer { get { return _isPlayer; } }

	public void Setup(BattleCardBase card, bool isCopiedBuff, bool isPlayer, CardTextureOption textureOption)
	{
		_card = card;
		_isCopiedBuff = isCopiedBuff;
		_isPlayer = isPlayer;
		_textureOption = textureOption;
	}

	public BattleCardBase GetCard() { return _card; }
	public bool IsCopiedBuff() { return _isCopiedBuff; }
	public CardTextureOption GetTextureOption() { return _textureOption; }
	public SkillBase GetLogSkill() { return _logSkill; }
	public void SetLogSkill(SkillBase skill) { _logSkill = skill; }
	public void SetDivergenceId(string divergenceId) { DivergenceId = divergenceId; }
	public void UpdateLogType(LogType type) { LogType = type; }
	public float GetPosX() { return transform.localPosition.x; }
	public void SetSelectSpriteActive(bool isActive) { }
	public void OnUnClickLog() { }
}
