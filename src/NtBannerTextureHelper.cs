using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The banner images of the home screen, kept by the part of their name after the last slash.
/// Banner images come from the web; the art is blank here, so each is a blank texture.
/// OnDownloadTextureDone runs each time images came.
/// </summary>
public class NtBannerTextureHelper
{
	public static readonly NtBannerTextureHelper instance = new NtBannerTextureHelper();

	public List<EventDelegate> OnDownloadTextureDone = new List<EventDelegate>();

	private readonly Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();

	public int GetTextureAmount()
	{
		return _textures.Count;
	}

	public Texture2D GetImage(string name)
	{
		Texture2D texture;
		return _textures.TryGetValue(name, out texture) ? texture : null;
	}

	/// <summary>Gets the images not yet held, one a frame, then tells OnDownloadTextureDone.</summary>
	public IEnumerator DownloadTextures(List<string> imageNames)
	{
		foreach (string imageName in imageNames) {
			string name = imageName.Substring(imageName.LastIndexOf("/") + 1);
			if (!_textures.ContainsKey(name)) {
				yield return null;
				_textures[name] = new Texture2D(1, 1);
			}
		}
		EventDelegate.Execute(OnDownloadTextureDone);
	}

	/// <summary>Forgets the images, e.g. when the banners change.</summary>
	public void Clear()
	{
		_textures.Clear();
	}
}
