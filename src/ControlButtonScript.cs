/*
 * Turns presses on an on-screen button into bike control calls: pressing starts the action chosen
 * in the Inspector and releasing stops it. Each handler looks up the object tagged "bikebody" at
 * the moment of the event and calls the matching start or stop method on its BikeController, so
 * the scene needs such an object with that component whenever the button is used.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ControlButtonScript : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public myAction action;

    /// <summary>
    /// Starts the action picked by action; an enum value outside the four cases does nothing.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        switch (this.action)
        {
            case myAction.leanBack:
                GameObject.FindWithTag("bikebody").GetComponent<BikeController>().doLeanBack();
                return;

            case myAction.LeanForward:
                GameObject.FindWithTag("bikebody").GetComponent<BikeController>().doLeanForward();
                return;

            case myAction.Brake:
                GameObject.FindWithTag("bikebody").GetComponent<BikeController>().doBrake();
                return;

            case myAction.Accelerate:
                GameObject.FindWithTag("bikebody").GetComponent<BikeController>().doAccelerate();
                return;
        }
    }

    /// <summary>
    /// Leaving the button does nothing, so the action keeps running until OnPointerUp.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Mirrors OnPointerDown case for case, so every action that was started is stopped on release.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        switch (this.action)
        {
            case myAction.leanBack:
                GameObject.FindWithTag("bikebody").GetComponent<BikeController>().stopLeanBack();
                return;

            case myAction.LeanForward:
                GameObject.FindWithTag("bikebody").GetComponent<BikeController>().stopLeanForward();
                return;

            case myAction.Brake:
                GameObject.FindWithTag("bikebody").GetComponent<BikeController>().stopBrake();
                return;

            case myAction.Accelerate:
                GameObject.FindWithTag("bikebody").GetComponent<BikeController>().stopAccelerate();
                return;
        }
    }

    public enum myAction
    {
        leanBack,
        LeanForward,
        Brake,
        Accelerate
    }
}
