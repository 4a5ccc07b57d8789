/*
 * Interactable that quits the application when the player interacts with it.
 */
using UnityEngine;

namespace Dravavex
{
    public class GirlScript : InteractableObjectAbstract
    {
        public string[] textArray;

        public override void onInteraction()
        {
            Application.Quit();
        }
    }
}
