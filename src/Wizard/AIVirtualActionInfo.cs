/*
 * Base for simulated AI actions that can be marked used and may depend on a premise action, with a
 * hash built from actor, target and premise. Turn end and turn start return fixed hashes instead.
 */
using UnityEngine;

namespace Wizard
{
	public abstract class AIVirtualActionInfo : AISituationInfo
    {
        public bool IsAlreadyUsed
        {
            get;
            set;
        }

        public AIVirtualActionInfo PremiseAction
        {
            get;
            private set;
        }

		public AIVirtualActionInfo(AIVirtualCard sourceCard, AIOperationType type, AISelectedTargetInfoSet targetSet, AIVirtualActionInfo premise = null) : base(sourceCard, type, targetSet)
        {
            IsAlreadyUsed = false;
            // Without a premise the action points at itself, which GetHash checks so that it does
            // not hash itself again.
            PremiseAction = premise == null ? this : premise;
        }

		public virtual ulong GetHash()
        {
            // A used action hashes to 0, while the constant overrides below ignore IsAlreadyUsed.
            if (IsAlreadyUsed)
                return 0;

            ulong ret = 0;
            ret += Actor.GetHash() * 6343;

            if(ActionTarget != null)
                ret += ActionTarget.GetHash() * 211;
            if(PremiseAction != this)
                ret += PremiseAction.GetHash() * 735173;

            return ret;
        }
    }

	public class AIVirtualTurnEndInfo : AIVirtualActionInfo
    {
		public AIVirtualTurnEndInfo(AIVirtualCard leader) : base(leader, AIOperationType.TURNEND, null)
		{
		}

		public override ulong GetHash()
		{
            return 9999991;
		}
	}

	public class AIVirtualTurnStartInfo : AIVirtualActionInfo
	{
		public AIVirtualTurnStartInfo(AIVirtualCard leader) : base(leader, AIOperationType.TURNSTART, null)
		{
		}

		public override ulong GetHash()
		{
			return 99929;
		}
	}
}
