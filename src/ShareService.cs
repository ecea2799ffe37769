/*
 * Captures a screenshot shortly after each win and shares it with a hashtag and URL through the
 * native share sheet.
 */
using UnityEngine;
using System.IO;

public class ShareService : SingletonBehaviour<ShareService>
{
    private const string URL = "http://puzzle-game.example";

	private void Awake()
	{
        Gameplay.OnWin += OnWin;
	}

	public void Share()
	{
        // Share expects the capture under persistentDataPath; before any win there may be no file
        // there yet.
        string path = GetPath();
        NativeShare.Instance.Share("#SquareIt", path, URL, string.Empty);
	}

    private void OnWin(GameplayModel model)
    {
        Invoke("CaptureScreenshot", 0.55f);
    }

    private void CaptureScreenshot()
    {
        Application.CaptureScreenshot(GetFileName());
    }

    private string GetFileName()
    {
        return "SquareIt_screenshot.png";
    }

    private string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, GetFileName());
    }
}
