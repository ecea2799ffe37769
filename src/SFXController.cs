/*
 * Plays sound effects through one AudioSource in response to gameplay events, and subscribes only
 * while enabled. The win sound is delayed by 0.3 seconds, and move sounds are limited to one per
 * frame.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SFXController : SingletonBehaviour<SFXController>
{
    [SerializeField]
    private AudioClip winClip;

    [SerializeField]
    private AudioClip moveClip;

    [SerializeField]
    private AudioClip emptyMoveClip;

    [SerializeField]
    private AudioClip clickClip;

    private AudioSource audioSource;

    /// <summary>
    /// Set when a move clip plays and cleared in every Update, so several pieces moving in the same
    /// frame produce one sound.
    /// </summary>
    private bool isPlayingMove;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        Gameplay.OnWin += OnWin;
        Gameplay.OnMovableMoved += OnMove;
        Gameplay.OnEmptyMove += OnEmptyMove;
    }

    private void OnDisable()
    {
        Gameplay.OnWin -= OnWin;
        Gameplay.OnMovableMoved -= OnMove;
        Gameplay.OnEmptyMove -= OnEmptyMove;
    }

    private void Update()
    {
        isPlayingMove = false;
    }

    public void Click()
    {
        audioSource.PlayOneShot(clickClip);
    }

    private void OnWin(GameplayModel model)
    {
        // Invoke looks the method up by name, so renaming OnWinDelayed breaks the call without a
        // compile error.
        Invoke("OnWinDelayed", 0.3f);
    }

    private void OnWinDelayed()
    {
        audioSource.PlayOneShot(winClip);
    }

    private void OnMove(MoveData data)
    {
        if (!isPlayingMove)
        {
            audioSource.PlayOneShot(moveClip);
            isPlayingMove = true;
        }

    }

    private void OnEmptyMove()
    {
        audioSource.PlayOneShot(emptyMoveClip);
    }
}
