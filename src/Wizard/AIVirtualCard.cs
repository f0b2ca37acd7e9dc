using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// A card as the AI simulates it: a copy of a battle card's numbers and states on an
	/// AIVirtualField, with the card's AI tags kept by type in TagCollectionContainer.
	/// </summary>
	public class AIVirtualCard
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
		public bool IsCantUnderAttack { get; private set; }
		public bool IsSkillCantAttackClass { get; set; }
		public bool IsSkillRemoved { get; private set; }
		public AIRemovalType RemovedBy { get; private set; }

		public int AttackableCount { get; private set; }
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
			IsCantUnderAttack = isCant;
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

		/// <summary>Takes the card off the field; isDead marks it as gone for the simulation.</summary>
		public void RemoveCard( AISituationInfo situation, AIRemovalType type, bool isDead )
		{
			IsDead = isDead;
			IsOnField = false;
			RemovedBy = type;
			if( SelfField != null ) SelfField.OnCardRemoved( this, type );
		}
	}
}
