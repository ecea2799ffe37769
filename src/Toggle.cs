/*
 * A two-state image button: On picks onImage or offImage for the attached Image, and each real
 * change raises OnToggle with the toggle itself. When toggleOnClick is set, a click flips the
 * state. In this code, Toggle means this class and not the UI one, because a global type outranks
 * a using import.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class ToggleEvent : UnityEvent<Toggle>
{
}

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Button))]
[ExecuteInEditMode]
public class Toggle : MonoBehaviour 
{
    [SerializeField] bool on = true;
	[SerializeField] Sprite onImage;
	[SerializeField] Sprite offImage;
    [SerializeField] bool toggleOnClick = true;

    private Button mButton;
	private Image mImage;

    public ToggleEvent OnToggle = new ToggleEvent();

    private void Awake()
    {
        mButton = GetComponent<Button>();
        mImage = GetComponent<Image>();

        if (toggleOnClick)
        {
            mButton.onClick.AddListener(OnClick);
        }

        Refresh();
    }

    public bool On
	{
        get { return on; }
		set 
		{ 
            bool oldValue = on;
            on = value;

            // Assigning the same value again does nothing, so listeners run only on real changes,
            // including changes made from code.
            if (oldValue != value)
            {
                Refresh();

                if (OnToggle != null)
                {
                    OnToggle.Invoke(this);
                }
            }
		}
	}

    private void OnClick()
    {
        On = !On;
    }

	private void Refresh()
	{
        if (mImage)
        {
            if (on)
            {
                mImage.sprite = onImage;
            }
            else
            {
                mImage.sprite = offImage;
            }
        }
	}
}
