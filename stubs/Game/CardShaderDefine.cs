// Stand-in for the game's card shaders (not the real ones): puts the card shader on a material; nothing is drawn.
using UnityEngine;

public static class CardShaderDefine
{
	public const string CARD_SHADER = "Custom/Card";

	public static void ReplaceShader(Material material)
	{
		if (material != null)
		{
			material.shader = Shader.Find(CARD_SHADER);
		}
	}
}
