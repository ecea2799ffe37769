/*
 * Runs the previous and next level buttons: a tap steps the level by one, holding a button for
 * holdDuration jumps to level 1 or to maxLevelID, and each change is reported through OnSwitch. A
 * press raises OnSwitchStart, and Update raises OnSwitchEnd once no press is pending and delay
 * seconds of real time have passed with no further change. RefreshView keeps both buttons'
 * interactable state matching levelID against 1 and maxLevelID.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

// View component

public class LevelButtons : MonoBehaviour 
{
    [SerializeField] private Button leftBtn;
    [SerializeField] private Button rightBtn;

    [SerializeField] private Text levelIDText;

    [SerializeField] private float delay = 0.5f;
    [SerializeField] private float holdDuration = 0.3f;

    private bool switchingInProgress;
    private float startTime;

    private int levelID;
    private int maxLevelID;

    private bool pointerDown;

    // Mediator delegates
    public UnityAction<int> OnSwitchStart;
    public UnityAction<int> OnSwitch;
    public UnityAction<int> OnSwitchEnd;

    private void Awake()
    {
        leftBtn.onClick.AddListener(LeftButtonClick);
        rightBtn.onClick.AddListener(RightButtonClick);
    }

	private void Start() 
	{
        RefreshView();
    }

    private void Update()
    {
        // startTime is reset by SwitchStart and by each step, so a step at 10.0 s ends the switch
        // after 10.5 s unless another step comes first.
        if (switchingInProgress && !pointerDown && Time.realtimeSinceStartup > startTime + delay)
        {
            SwitchEnd();
        }
    }

    public void OnLeftDown()
    {
        if (leftBtn.interactable)
        {
            pointerDown = true;
            // Cancels a hold that is still pending from an earlier press, so only the latest press
            // can jump.
            StopAllCoroutines();
            StartCoroutine(PointerDownCor(1));
            SwitchStart();
        }
    }

    public void OnRightDown()
    {
        if (rightBtn.interactable)
        {
            pointerDown = true;
            StopAllCoroutines();
            StartCoroutine(PointerDownCor(maxLevelID));
            SwitchStart();
        }
    }

    IEnumerator PointerDownCor(int levelID)
    {
        yield return new WaitForSeconds(holdDuration);

        // A tap clears pointerDown through OnProgress before this runs, so only a press held past
        // holdDuration jumps. The jump makes the held button non-interactable, so its release adds
        // no extra step.
        if (pointerDown)
        {
            SetLevelID(levelID);
            OnProgress();

            SingletonBehaviour<SFXController>.Instance.Click();
        }
    }

    private void LeftButtonClick()
    {
        SetLevelID(levelID - 1);
        OnProgress();
    }

    private void RightButtonClick()
    {
        SetLevelID(levelID + 1);
        OnProgress();
    }

    // Mediator methods

    public void SetLevelID(int levelID)
    {
        // Only the upper bound is clamped here: with maxLevelID 7, a value of 9 becomes 7 and the
        // label reads #7.
        this.levelID = levelID > maxLevelID ? maxLevelID : levelID;
        levelIDText.text = "#" + this.levelID;

        RefreshView();
    }

    public void SetMaxLevelID(int levelID)
    {
        maxLevelID = levelID;

        RefreshView();
    }

    // Private methods

    private void OnProgress()
    {
        startTime = Time.realtimeSinceStartup;
        pointerDown = false;

        Switch();
    }

    private void SwitchStart()
    {
        startTime = Time.realtimeSinceStartup;
        switchingInProgress = true;

        if (OnSwitchStart != null)
        {
            OnSwitchStart(levelID);
        }
    }

    private void Switch()
    {
        if (OnSwitch != null)
        {
            OnSwitch(levelID);
        }
    }

    private void SwitchEnd()
    {
        switchingInProgress = false;

        if (OnSwitchEnd != null)
        {
            OnSwitchEnd(levelID);
        }
    }

    private void RefreshView()
    {
        leftBtn.interactable = levelID > 1;
        rightBtn.interactable = levelID < maxLevelID;
    }
}
