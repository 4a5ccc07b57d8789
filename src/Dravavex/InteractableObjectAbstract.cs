/*
 * Base for objects the player triggers with Space; subclasses implement onInteraction.
 */
using System;
using UnityEngine;

namespace Dravavex
{
    public abstract class InteractableObjectAbstract : MonoBehaviour
    {
        public Action OnInteract { get; set; }
        public abstract void onInteraction();
    }
}
