// Stand-in for Stan's Assets' SA_WWWTextureLoader (downloads an image): nothing is downloaded; on the next frame of the
// engine's loop it calls back with a blank placeholder texture and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class SA_WWWTextureLoader : MonoBehaviour
{
	public event Action<Texture2D> OnLoad = delegate { };

	public static SA_WWWTextureLoader Create() => new GameObject("WWWTextureLoader").AddComponent<SA_WWWTextureLoader>();

	public void LoadTexture(string url) => StartCoroutine(Load(url));

	IEnumerator Load(string url)
	{
		yield return null;
		OnLoad(new Texture2D(1, 1) { name = url });
		Destroy(gameObject);
	}
}
