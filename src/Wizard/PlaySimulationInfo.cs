/*
 * Holds the card being played, the cost it uses and its play simulation type.
 */
using System;

namespace Wizard
{
	public class PlaySimulationInfo
	{
		public PlaySimulationInfo(AIVirtualCard actor, int cost, PlaySimulationType type)
		{
			this.Actor = actor;
			this.UseCost = cost;
			this.Type = type;
		}

		public AIVirtualCard Actor;

		public int UseCost;

		public PlaySimulationType Type;
	}
}
