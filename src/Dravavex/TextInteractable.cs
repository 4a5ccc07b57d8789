/*
 * Copies its text array, in order, into a queue and hands it to UIManager to open a dialogue; an
 * empty array opens nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dravavex
{
    public class TextInteractable : InteractableObjectAbstract
    {
        public string[] textArray;

        public override void onInteraction()
        {
            Debug.Log("Inteacted!");
            Queue<string> helperQ = new Queue<string>();
            foreach (var str in textArray)
            {
                helperQ.Enqueue(str);
            }

            UIManager.setDialogue(helperQ);
        }
    }
}
