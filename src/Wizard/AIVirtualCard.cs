using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// A card as the AI simulates it: a copy of a battle card's numbers and states on an
	/// AIVirtualField, with the card's AI tags kept by type in TagCollectionContainer.
	/// </summary>
	public partial class AIVirtualCard
	{
		public BattleCardBase BaseCard { get; private set; }
		public AIVirtualField SelfField { get; set; }
		public TagCollectionContainer TagCollectionContainer { get; private set; }
		public AIBarrierInfoCollection BarrierInfoCollection { get; private set; }

		public int BaseId { get; set; }
		public int CardIndex { get; set; }
		public int Cost { get; set; }
		public int BaseCost { get; set; }
		public int Attack { get; set; }
		public int Life { get; set; }
		public int MaxLife { get; set; }
		public int BaseAttack { get; set; }
		public int BaseLife { get; set; }
		public int TempAttackBuff { get; private set; }
		public int TempLifeBuff { get; private set; }

		public bool IsAlly { get; set; }
		public bool IsUnit { get; set; }
		public bool IsAmulet { get; set; }
		public bool IsLeader { get; set; }
		public bool IsOnField { get; set; }
		public bool IsInHand { get { return !IsOnField && !IsDead && !IsLeader; } }
		public bool IsDead { get; set; }
		public bool IsEvolution { get; set; }
		public bool IsGuard { get; set; }
		public bool IsKiller { get; set; }
		public bool IsDrain { get; set; }
		public bool IsDestroyWhenAttack { get; set; }
		public bool IsIndependent { get; set; }
		private bool _isCantUnderAttack;
		public bool IsSkillCantAttackUnit { get; set; }
		public bool IsSkillCantAtkUnitNotHasGuard { get; set; }
		public bool IsIgnoreGuard { get; set; }
		public bool IsSneak { get; set; }
		public int ChantCount { get; set; }
		/// <summary>A card that is no follower, amulet or leader.</summary>
		public bool IsSpell { get { return !IsUnit && !IsAmulet && !IsLeader; } }
		/// <summary>Rush and quick (storm) as the battle card holds them.</summary>
		public bool IsRush { get { return BaseCard != null && BaseCard.SkillApplyInformation.IsRush; } }
		public bool IsQuick { get { return BaseCard != null && BaseCard.SkillApplyInformation.IsQuick; } }
		/// <summary>An amulet that counts down (holds a chant count).</summary>
		public bool IsCountdownAmulet { get { return IsAmulet && ChantCount > 0; } }
		public bool IsSkillCantAttackClass { get; set; }
		public bool IsSkillRemoved { get; private set; }
		public AIRemovalType RemovedBy { get; private set; }

		public int AttackableCount { get; set; }
		public int BuffCount { get; set; }
		public int HealCount { get; set; }
		public int SelfTurnDamagedCount { get; set; }
		public int OpponentTurnDamagedCount { get; set; }
		public int WhiteRitualCount { get; set; }
		public int AttackByLifeCount { get; set; }

		public List<string> BattleSkillHashList { get; set; }
		public AIFusionIngredients FusionIngredients { get; set; }
		public List<int> EnhanceCostList { get; set; }
		public List<AICrystalizeInformation> CrystalizeCostList { get; set; }
		public List<AIChoiceTransformCostInformation> ChoiceTransformCostList { get; set; }

		/// <summary>True in the turn of the card's own side.</summary>
		public bool IsSelfTurn { get { return SelfField != null && SelfField.IsAllyTurn == IsAlly; } }

		public AIVirtualCard( AIVirtualField field, BattleCardBase baseCard, bool isAlly )
		{
			SelfField = field;
			BaseCard = baseCard;
			IsAlly = isAlly;
			TagCollectionContainer = new TagCollectionContainer();
			BarrierInfoCollection = new AIBarrierInfoCollection();
			if( baseCard != null )
			{
				BaseId = baseCard.CardId;
				CardIndex = baseCard.Index;
				IsUnit = baseCard.IsUnit;
				BattleSkillHashList = CardSkillHashUtility.GetSingleSkillHashStringList( baseCard.Skills );
			}
			AttackableCount = 1;
		}

		/// <summary>A copy of original on field, made as Clone makes it.</summary>
		public AIVirtualCard( AIVirtualCard original, AIVirtualField field )
		{
			foreach( var member in typeof( AIVirtualCard ).GetFields( System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic ) )
			{
				member.SetValue( this, member.GetValue( original ) );
			}
			SelfField = field;
			TagCollectionContainer = original.TagCollectionContainer.Clone();
			BarrierInfoCollection = original.BarrierInfoCollection.Clone();
			BattleSkillHashList = original.BattleSkillHashList == null ? null : new List<string>( original.BattleSkillHashList );
		}

		/// <summary>A copy on another field; the tags are cloned with their collections.</summary>
		public AIVirtualCard Clone( AIVirtualField field )
		{
			var copy = (AIVirtualCard)MemberwiseClone();
			copy.SelfField = field;
			copy.TagCollectionContainer = TagCollectionContainer.Clone();
			copy.BarrierInfoCollection = BarrierInfoCollection.Clone();
			copy.BattleSkillHashList = BattleSkillHashList == null ? null : new List<string>( BattleSkillHashList );
			return copy;
		}

		/// <summary>The card that acts when this hand card is played in the record's pattern: its transformed form, or itself.</summary>
		public AIVirtualCard FindRealActor( AISinglePlayptnRecord record )
		{
			var info = record == null ? null : record.FindPlayedCardInfo( this );
			return info != null && info.TransformCard != null ? info.TransformCard : this;
		}

		/// <summary>The same card of the battle, on whatever field: same side and card index.</summary>
		public bool IsSameCard( AIVirtualCard card )
		{
			return card != null && card.IsAlly == IsAlly && card.CardIndex == CardIndex;
		}

		public bool IsFollower( List<int> playPtn )
		{
			return IsUnit && !IsDead;
		}

		/// <summary>Skill damage after the card's barriers.</summary>
		public int SimulateDamageAmount( int damage )
		{
			return BarrierInfoCollection.SimulateDamageAmount( damage, AIDamageType.Skill );
		}

		/// <summary>Damage after shields; the virtual card keeps no shield apart from its barriers, so it passes unchanged.</summary>
		public int SimulateDamageShield( int damage )
		{
			return damage;
		}

		/// <summary>A hash of the card's identity and state, for telling simulated actions apart.</summary>
		public ulong GetHash()
		{
			unchecked
			{
				ulong hash = (ulong)( CardIndex + 1 ) * 31 + (ulong)( IsAlly ? 1 : 2 );
				hash = hash * 131 + (ulong)Attack;
				hash = hash * 131 + (ulong)Life;
				return hash;
			}
		}

		public void ChangeIsCantUnderAttack( bool isCant )
		{
			_isCantUnderAttack = isCant;
		}

		/// <summary>True when the card can't be attacked, by its state or by its CantBeAttacked tags against this attacker.</summary>
		public bool IsCantUnderAttack( AIParamQuery query, AIVirtualCard attacker, List<int> playPtn, AIVirtualField field )
		{
			var cantBeAttacked = TagCollectionContainer.GetTagCollection( AIPlayTagType.CantBeAttacked ) as CantBeAttackedTagCollection;
			return _isCantUnderAttack || cantBeAttacked != null && cantBeAttacked.CantBeAttacked( this, attacker, playPtn, field );
		}

		/// <summary>The card's worth on the board: attack plus life.</summary>
		public float Value { get { return Attack + Life; } }

		/// <summary>The situation of this card attacking the opposing leader.</summary>
		public AIVirtualAttackInfo AttackLeaderSituation
		{
			get { return new AIVirtualAttackInfo( this, IsAlly ? SelfField.EnemyClass : SelfField.AllyClass ); }
		}

		/// <summary>A follower on the field with an attack left.</summary>
		public bool IsAttackable( List<int> playPtn )
		{
			return IsUnit && IsOnField && !IsDead && AttackableCount > 0;
		}

		public bool IsCantAttackClass()
		{
			return IsSkillCantAttackClass;
		}

		public bool IsBreakLast( List<int> playPtn )
		{
			var breakLast = TagCollectionContainer.GetTagCollection( AIPlayTagType.BreakLast ) as BreakLastTagCollection;
			return breakLast != null && breakLast.EnabledBreakLast( this, playPtn );
		}

		/// <summary>The tags of a type kept without a collection whose condition holds.</summary>
		public List<AIPlayTag> GetPassedOtherTags( AIPlayTagType type, List<int> playPtn, AISituationInfo situation )
		{
			var passed = new List<AIPlayTag>();
			if( TagCollectionContainer.OtherTags == null ) return passed;
			foreach( var tag in TagCollectionContainer.OtherTags )
			{
				if( tag.Type == type && tag.CheckCondition( this, playPtn, SelfField, situation ) ) passed.Add( tag );
			}
			return passed;
		}

		private float SumPassedOtherTags( AIPlayTagType type, List<int> playPtn, AISituationInfo situation )
		{
			float sum = 0f;
			foreach( var tag in GetPassedOtherTags( type, playPtn, situation ) ) sum += tag.EvalArg( this, playPtn, SelfField, situation );
			return sum;
		}

		/// <summary>The AttackBonus tags' evaluation of this card attacking.</summary>
		public float GetAttackBonus( List<int> playPtn, AISituationInfo situation )
		{
			var attackBonus = TagCollectionContainer.GetTagCollection<AttackBonusTagCollection>();
			return attackBonus == null ? 0f : attackBonus.GetAttackBonus( this, playPtn, situation );
		}

		public float EvaluateBreakValue( List<int> playPtn, bool isSimulation )
		{
			var breakBonus = TagCollectionContainer.GetTagCollection<BreakBonusTagCollection>();
			return breakBonus == null ? 0f : breakBonus.GetBreakBonus( this, playPtn );
		}

		public float EvaluateLeaveValue( List<int> playPtn, bool isSimulation, AISituationInfo situation )
		{
			return SumPassedOtherTags( AIPlayTagType.LeaveBonus, playPtn, situation );
		}

		public int SimulateAttackAmount( int attack, int addDamageFromAll )
		{
			return attack + addDamageFromAll;
		}

		/// <summary>Damage of a kind after the card's barriers.</summary>
		public int SimulateDamageAmount( int damage, bool isSkill, bool isSpell )
		{
			return BarrierInfoCollection.SimulateDamageAmount( damage, !isSkill ? AIDamageType.Attack : isSpell ? AIDamageType.Spell : AIDamageType.Skill );
		}

		/// <summary>
		/// Damage in a fight: after barriers it lowers life and marks a card at 0 dead; the caller removes it.
		/// A follower the other card of the fight damages with killer, or that a medusa attacker
		/// attacks, is marked dead too, unless it is indestructible.
		/// </summary>
		public int AddDamage( AISituationInfo situation, int damage, bool isSkill )
		{
			damage = SimulateDamageAmount( damage, isSkill, false );
			var source = isSkill || situation == null ? null : IsSameCard( situation.ActionTarget ) ? situation.Actor : situation.ActionTarget;
			bool isMedusaAttacked = source != null && source.IsDestroyWhenAttack && source.IsSameCard( situation.Actor ) && !IsLeader && !IsIndestructible;
			if( isMedusaAttacked && !IsDead && damage <= 0 ) IsDead = true;
			if( damage <= 0 || IsDead ) return 0;
			Life -= damage;
			if( IsSelfTurn ) SelfTurnDamagedCount++;
			else OpponentTurnDamagedCount++;
			if( Life <= 0 && !IsLeader || isMedusaAttacked || source != null && source.IsKiller && IsUnit && !IsIndestructible ) IsDead = true;
			return damage;
		}

		/// <summary>The when-attack skills of an attack on a follower: its attack buffs, then BeforeAttackProcess.</summary>
		public void ActivateSkillsWhenAttackFollower( AISituationInfo situation )
		{
			var buffs = AIAttackTagSimulator.GetBuffInfoListWhenCertainAttack( SelfField, situation );
			for( int i = 0; buffs != null && i < buffs.Count; i++ )
			{
				var info = buffs.GetBuffInfo( i );
				AISkillSimulationUtility.BuffSingle( buffs.GetBuffTarget( i ), SelfField, info.TempAttackBuff, info.TempLifeBuff, true, SelfField.BestPlayPtn, situation );
				AISkillSimulationUtility.BuffSingle( buffs.GetBuffTarget( i ), SelfField, info.TotalAttackBuff - info.TempAttackBuff, info.TotalLifeBuff - info.TempLifeBuff, false, SelfField.BestPlayPtn, situation );
			}
			BeforeAttackProcess( situation );
		}

		/// <summary>Registers the damage the AttackDamage tags deal to each leader and card in play.</summary>
		public void BeforeAttackProcess( AISituationInfo situation )
		{
			var field = SelfField;
			var process = situation.RegisterNewProcessInfo( this, AISituationTriggerInformation.TriggerType.Undefined );
			foreach( var card in field.CardListSet.BothClassAndInplayCards )
			{
				int damage = AIAttackTagSimulator.GetAttackDamageToCertainCard( field, situation, card );
				if( damage > 0 ) process.AddExecutingAction( () => card.AddDamage( card.SimulateDamageAmount( damage ), situation ) );
			}
		}

		/// <summary>The card's clash tags run for this fight.</summary>
		public void Clash( AISituationInfo situation, bool isSimulation )
		{
			var clash = TagCollectionContainer.ClashTags;
			if( clash != null ) clash.RegisterConditionPassedTagProgress( this, situation );
		}

		/// <summary>After a fight: a drain card heals its leader by the damage it dealt.</summary>
		public void AfterClash( AIVirtualCard opponent, int dealtDamage, bool isAttacker, List<int> playPtn, AISituationInfo situation )
		{
			if( IsDrain && dealtDamage > 0 ) ( IsAlly ? SelfField.AllyClass : SelfField.EnemyClass ).Heal( dealtDamage );
		}

		public void DepriveSneakWithGiveSneakTag()
		{
			IsSneak = false;
		}

		/// <summary>Counts the chant count down; an amulet at 0 is destroyed.</summary>
		public void ChantCountDown( AISituationInfo situation, int count )
		{
			ChantCount -= count;
			if( ChantCount <= 0 ) RemoveCard( situation, AIRemovalType.Destroy, true );
		}

		public void GiveAttackableCount( int count )
		{
			AttackableCount = count;
		}

		/// <summary>Damage lowers life; a unit at 0 life dies. Returns the damage dealt.</summary>
		public int AddDamage( int damage, AISituationInfo situation = null )
		{
			if( damage <= 0 || IsDead ) return 0;
			Life -= damage;
			if( IsSelfTurn ) SelfTurnDamagedCount++;
			else OpponentTurnDamagedCount++;
			if( Life <= 0 && !IsLeader ) RemoveCard( situation, AIRemovalType.Damage, true );
			return damage;
		}

		public void Heal( int amount )
		{
			if( amount <= 0 || IsDead ) return;
			Life = System.Math.Min( MaxLife, Life + amount );
			HealCount++;
		}

		public void Buff( int attack, int life, bool isTemp )
		{
			Attack += attack;
			Life += life;
			MaxLife += life;
			BuffCount++;
			if( isTemp )
			{
				TempAttackBuff += attack;
				TempLifeBuff += life;
			}
		}

		/// <summary>Takes back this turn's temporary buffs.</summary>
		public void RemoveTempBuff()
		{
			Attack -= TempAttackBuff;
			MaxLife -= TempLifeBuff;
			Life = System.Math.Min( Life, MaxLife );
			TempAttackBuff = 0;
			TempLifeBuff = 0;
		}

		public void RemoveAllSkills()
		{
			IsSkillRemoved = true;
			IsGuard = false;
			IsKiller = false;
			IsDrain = false;
			IsDestroyWhenAttack = false;
			BattleSkillHashList = null;
			TagCollectionContainer = new TagCollectionContainer();
		}

		/// <summary>Takes the card off the field (isBySkill: a skill, not a fight, removed it); all but a bounced card are gone.</summary>
		public void RemoveCard( AISituationInfo situation, AIRemovalType type, bool isBySkill )
		{
			if( IsDead && !IsOnField ) return;
			IsDead = type != AIRemovalType.Bounce;
			IsOnField = false;
			RemovedBy = type;
			if( SelfField != null ) SelfField.OnCardRemoved( this, type );
		}
	}
}
