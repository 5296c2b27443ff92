/*
 * Downloads a URL's bytes and, when they decode as an image, shows them as a sprite on the given
 * Image; a failed download is only logged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AsyncImageDownload
{
	public static readonly AsyncImageDownload Instance = new AsyncImageDownload();

	public async void SetAsyncImage(string url, Image image)
	{
		byte[] data;
		try
		{
			data = await HttpHelper.Client.GetByteArrayAsync(url);
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			return;
		}
		var texture = new Texture2D(2, 2);
		if (texture.LoadImage(data))
			image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
}
