/*
 * Turns pointer and mouse input into game events. A pointer press while no game is running is
 * sent, by the pressed object's tag, to a menu action. Other mouse presses and releases raise
 * playerClicked and playerUnclicked unless OnUiClicked or PannelOn is set. OnUiClicked is set on a
 * UI press and cleared on pointer up, or at the end of the frame through SetOffUiClicked, so one
 * tap never counts as both a menu action and a player click. Escape quits the application.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections;

public class InputManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public delegate void PlayerClicked();
    public delegate void PlyerUnclicked();
    public delegate void ManuAction(GameUtils.MenuItems item);

    /// <summary>
    /// Update and ActionInvoke invoke these events without a null check, so each one needs a
    /// subscriber before it can fire.
    /// </summary>
    public event PlayerClicked playerClicked;
    public event PlyerUnclicked playerUnclicked;
    public event ManuAction manuAction;

    public const string MAIN_MENU_TAG = "Menu";

    public static InputManager Instance { get; private set; }

    bool OnUiClicked;
    bool PannelOn;

    public bool isPressing;

    // Use this for initialization
    void Start()
    {
        // The first component to run Start becomes Instance; any later one removes itself.
        if( Instance != null)
        {
            Destroy(this);
            return;
        }
        Instance = this;
        isPressing = false;
        OnUiClicked = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // During play this handler does nothing, so taps reach Update as player clicks.
        if (!GameUtils.Instance.GameOn)
        {
            OnUiClicked = true;
            GameObject gameObject = eventData.pointerPressRaycast.gameObject;
            ActionInvoke(gameObject);
        }        
    }

    IEnumerator UiClickedToFalse()
    {
        // Update has already run this frame when the flag clears, so a tap handled this frame is
        // not also read as a player click.
        yield return new WaitForEndOfFrame();
        OnUiClicked = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnUiClicked = false;
    }

    // Update is called once per frame
    void Update () {

        if (!OnUiClicked && !PannelOn)
        {
            if (Input.GetMouseButtonDown(0))
            {
                playerClicked();
                isPressing = true;
            }
            
            if (Input.GetMouseButtonUp(0))
            {
                playerUnclicked();
                isPressing = false;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    
    private void ActionInvoke(GameObject gameObject)
    {
        switch (gameObject.tag)
        {
            case MAIN_MENU_TAG:
                // The object's name must match a MenuItems member exactly, because Enum.Parse
                // throws otherwise.
                manuAction((GameUtils.MenuItems)Enum.Parse(typeof(GameUtils.MenuItems), gameObject.name));
                break;
            default:
                break;
        }        
    }

    public void PannelOnClick( bool value)
    {
        PannelOn = value;
    }

    public void SetOffUiClicked()
    {
        StartCoroutine(UiClickedToFalse());
    }
}
