using UnityEngine;
using System;
using System.Collections;
using System.IO;

/// <summary>
/// Cross promo data.
/// </summary>
public class CrossPromoData
{
	public string imageURL;
	public Sprite sprite;
	public string bundleID;
}

/// <summary>
/// Abstract cross promo class.
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class CrossPromo<T> : ProtectedSingleton<CrossPromo<T>> where T : CrossPromoData, new()
{
	public const string FILE_NAME = "cross_promo.png";
	public const string CACHED_KEY = "cached_cross_promo";

	[SerializeField]
	private string enabledKey = "crossPromo_enabled";
	[SerializeField]
	private string imageURLKey = "crossPromo_image";
	[SerializeField]
	private string bundleIDKey = "crossPromo_bundleID";

	private bool mIsReady = false;
	private T mData;
	private T newData;

	#region Properties

	private static string cachedImage {
		set { PlayerPrefs.SetString (CACHED_KEY, value); }
		get { return PlayerPrefs.GetString (CACHED_KEY, string.Empty); }
	}

	public bool isReady { get { return mIsReady; } }
	public T data { get { return mData; } }

	public static bool isDataReady { get { return instance.isReady; } }
	public static T currentData { get { return instance.data; } }

	#endregion

	#region Unity methods

	void OnEnable ()
	{
		RemoteConfig.OnChange += Refresh;
	}

	void OnDisable()
	{
		RemoteConfig.OnChange -= Refresh;
	}

	/// <summary>
	/// Refresh this instance on start.
	/// </summary>
	private void Start()
	{
		Refresh ();
	}
	#endregion

	/// <summary>
	/// Refresh with values from RemoteConfig
	/// </summary>
	private void Refresh()
	{
		bool enabled = RemoteConfig.GetBool (enabledKey, true);
		if (enabled) {
			string imageURL = RemoteConfig.GetString (imageURLKey, string.Empty);
			string bundleID = RemoteConfig.GetString (bundleIDKey, string.Empty);
			Setup (imageURL, bundleID);
		} else {
			mData = null;
			newData = null;
			mIsReady = false;
		}
	}

	/// <summary>
	/// Setup cross promo data.
	/// </summary>
	/// <param name="imageURL">Image URL</param>
	public void Setup(string imageURL, string bundleID)
	{
		if (string.IsNullOrEmpty (imageURL)) {
			return;
		}
		if (mData != null && mData.imageURL == imageURL) {
			return;
		}
		newData = new T ();
		newData.imageURL = imageURL;
		newData.bundleID = bundleID;
		SetupData (newData);
		TryDownload ();
	}

	/// <summary>
	/// Fill generic data.
	/// </summary>
	/// <param name="data">Generic data</param>
	protected virtual void SetupData(T data)
	{
		
	}

	#region Downloading/caching

	/// <summary>
	/// Try to download promo sprite.
	/// </summary>
	private void TryDownload()
	{
		if (cachedImage == newData.imageURL) {
			SetupSprite (TextureToSprite (Load ()));
		} else {
			StopAllCoroutines ();
			StartCoroutine (DownloadAndCacheImage (newData.imageURL));
		}
	}

	/// <summary>
	/// Dowloads and caches image.
	/// </summary>
	/// <returns>Empty enumerator.</returns>
	/// <param name="url">URL.</param>
	private IEnumerator DownloadAndCacheImage(string url)
	{
		if (!String.IsNullOrEmpty (url)) {
			Debug.Log ("[BI.Backend] Downloading cross promo image.");
			WWW www = new WWW (url);
			while (!www.isDone) {
				yield return null;
			}
			if (string.IsNullOrEmpty (www.error)) {
				Texture2D tex = new Texture2D (4, 4, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture (tex);
				tex.filterMode = FilterMode.Bilinear;
				Save (tex);
				cachedImage = url;
				SetupSprite (TextureToSprite (tex));
			}
		} else {
			Debug.LogError ("[BI.Backend] Incorrect cross promo image url: " + url);
		}
	}

	/// <summary>
	/// Setups the sprite. Enable promo for next session.
	/// </summary>
	/// <param name="sprite">Sprite.</param>
	private void SetupSprite(Sprite sprite)
	{
		Debug.Log ("[BI.Backend] Cross promo data ready.");
		newData.sprite = sprite;
		mData = newData;
		newData = null;
		mIsReady = true;
	}

	/// <summary>
	/// Disable promo for next session.
	/// </summary>
	private void RejectNewData()
	{
		newData = null;
	}
	#endregion

	#region Save/load

	/// <summary>
	/// Converts the texture to sprite.
	/// </summary>
	/// <returns>The texture to sprite.</returns>
	/// <param name="texture">Texture.</param>
	private static Sprite TextureToSprite(Texture2D texture)
	{
		Rect rect = new Rect (0, 0, texture.width, texture.height);
		Vector2 pivot = new Vector2 (0.5f, 0.5f);
		return Sprite.Create (texture, rect, pivot);
	}

	/// <summary>
	/// Saves texture to disc.
	/// </summary>
	/// <param name="texture">Texture.</param>
	private static void Save(Texture2D texture)
	{
		Debug.Log ("[BI.Backend] Caching cross promo image.");
		byte[] imageBytes = texture.EncodeToPNG ();
		FileStream file = File.Open (Application.persistentDataPath + "/" + FILE_NAME, FileMode.Create, FileAccess.Write);     
		BinaryWriter writer = new BinaryWriter (file);
		writer.Write (imageBytes);
		file.Close ();
	}

	/// <summary>
	/// Loads texture from disc.
	/// </summary>
	/// <returns>Texture2D</returns>
	private static Texture2D Load()
	{
		Debug.Log ("[BI.Backend] Loading cross promo image from cache.");
		Texture2D tex = new Texture2D (4, 4, TextureFormat.RGB24, false);
		FileStream file = new FileStream (Application.persistentDataPath + "/" + FILE_NAME, FileMode.OpenOrCreate, FileAccess.Read);    
		byte[] imageBytes = new byte[file.Length];
		file.Read (imageBytes, 0, (int)file.Length);
		tex.LoadImage (imageBytes);
		file.Close ();
		tex.filterMode = FilterMode.Bilinear;

		return tex;
	}
	#endregion
}
