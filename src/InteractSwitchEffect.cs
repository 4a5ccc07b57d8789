/*
 * Interactable that sets the player's transformation index, either to a fixed effectIndex or by
 * cycling through the Transformations count.
 */
using Dravavex;
using UnityEngine;

public class InteractSwitchEffect : InteractableObjectAbstract
{
    public int effectIndex;
    public GameObject player;
    public bool incrementIndex;


    public override void onInteraction()
    {
        Debug.Log(
            $"ChangeEffect!{PlayerController.tranformationIndex++ % System.Enum.GetValues(typeof(PlayerController.Transformations)).Length}");
        if (incrementIndex)
        {
            // The log line has already bumped the index; with two transformations this turns 0
            // into 1 and 1 into 0.
            PlayerController.ChangeEffect(
                PlayerController.tranformationIndex++ % System.Enum.GetValues(typeof(PlayerController.Transformations)).Length);
        }
        else
        {
            PlayerController.ChangeEffect(effectIndex);
        }
    }

}
