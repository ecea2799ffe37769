// Stand-in for the native popup plug-in (MNPopup): the dialog is written to the log and the host
// answers it with MNPopup.Choose(actionName).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MNPopup
{
	private readonly string mTitle;
	private readonly string mMessage;
	private readonly List<KeyValuePair<string, Action>> mActions = new List<KeyValuePair<string, Action>>();

	/// <summary>The popup on screen, or null.</summary>
	public static MNPopup current { get; private set; }

	public MNPopup(string title, string message)
	{
		mTitle = title;
		mMessage = message;
	}

	public void AddAction(string name, Action action)
	{
		mActions.Add(new KeyValuePair<string, Action>(name, action));
	}

	public void Show()
	{
		current = this;
		Debug.Log("[Popup] " + mTitle + ": " + mMessage + " [" + string.Join(" | ", mActions.Select(a => a.Key)) + "]");
	}

	/// <summary>Host call: closes the open popup and runs its action of that name. False when no popup has it.</summary>
	public static bool Choose(string actionName)
	{
		if (current == null || !current.mActions.Any(a => a.Key == actionName)) {
			return false;
		}
		var action = current.mActions.First(a => a.Key == actionName).Value;
		current = null;
		action();
		return true;
	}
}
