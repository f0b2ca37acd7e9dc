using System.Collections.Generic;

/// <summary>The conventions the player can enter.</summary>
public class ConventionList
{
	public List<ConventionInfo> List = new List<ConventionInfo>();
}
