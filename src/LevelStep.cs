using UnityEngine;

/// <summary>
/// One step of a mission. A plain step is a free flight that never ends; the subclasses say when
/// theirs is accomplished and then call Level.NextStep.
/// </summary>
public class LevelStep
{
	public string TargetName = string.Empty;
	public GameObject TargetGO;
	public string Message = string.Empty;
	public string MessageBriefing = string.Empty;
	public float MessageDelay = 0;
	public string AudioClipName = string.Empty;
	public float Distance = 0;
	public float AltLimit = 0;
	public float Duration = 0;
	public bool Accomplished = false;

	public virtual void Start()
	{
		if (!string.IsNullOrEmpty(Message))
			Level.ActiveLevel.ShowMessage(Message, MessageDelay);
		if (!string.IsNullOrEmpty(AudioClipName))
			Object.FindObjectOfType<AudioRadio>().AddAudioMessage(AudioClipName);
	}

	public virtual void Update()
	{
	}
}
